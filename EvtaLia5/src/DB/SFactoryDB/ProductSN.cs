/*
 * Holds one serial-number record in plain properties with public get and set and no logic or
 * validation, so its values are whatever a caller assigns. Numeric members default to zero and
 * string members to null until they are set.
 */
namespace EvtaLia._5.DB.SFactoryDB
{
    public class ProductSN
    {
        public long Id { get; set; }
        public int Count { get; set; }
        public string SN { get; set; }
        public long SerialNo { get; set; }
        public int Status { get; set; }
        public int Deleted { get; set; }
        public long Region { get; set; }
        public long TenantId { get; set; }
        public long CreateTime { get; set; }
        public string CreatePeople { get; set; }
        public long ModifyTime { get; set; }
        public string ModifyPeople { get; set; }
        public long UserId { get; set; }
        public int CompanyNo { get; set; }
        public int TestStatus { get; set; }
        public int PrintStatus { get; set; }
        public string Remark { get; set; }
        public int dcm { get; set; }
    }
}
