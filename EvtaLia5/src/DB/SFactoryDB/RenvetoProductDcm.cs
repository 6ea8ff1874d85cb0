/*
 * Plain property bag; unlike ProductBatch, SnId, Deleted, Region, CreateTime and ModifyTime are
 * nullable, so a missing value stays null instead of becoming 0.
 */
namespace EvtaLia._5.DB.SFactoryDB
{
    public class RenvetoProductDcm
    {
        public long Id { get; set; }
        public string Sn { get; set; }
        public long? SnId { get; set; }
        public int Status { get; set; }
        public int? Deleted { get; set; }
        public long? Region { get; set; }
        public long? CreateTime { get; set; }
        public string CreatePeople { get; set; }
        public long? ModifyTime { get; set; }
        public string ModifyPeople { get; set; }
        public string UserId { get; set; }
        public int CompanyNo { get; set; }
        public int Dcm { get; set; }
    }
}
