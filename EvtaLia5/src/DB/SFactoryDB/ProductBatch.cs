/*
 * Plain property bag with no logic, carrying a batch's id, BatchMin and BatchMax bounds, company,
 * deleted flag, audit times and people, batch name and orderId.
 */
namespace EvtaLia._5.DB.SFactoryDB
{
   
    public class ProductBatch
    {
        public long Id { get; set; }
        public long BatchMin { get; set; }
        public long BatchMax { get; set; }
        public long CompanyNo { get; set; }
        public int Deleted { get; set; }
        public long Region { get; set; }
        public long TenantId { get; set; }
        public long CreateTime { get; set; }
        public string CreatePeople { get; set; }
        public long ModifyTime { get; set; }
        public string ModifyPeople { get; set; }
        public string UserId { get; set; }
        public string BatchName { get; set; }
        public long orderId { get; set; }
    }
}
