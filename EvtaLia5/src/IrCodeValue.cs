/*
 * Plain property holders with no behaviour. IrCodeValue carries a code string with its type, ID
 * and remark, and IRCodeType names a save type by ID with a remark.
 */
namespace EvtaLia._5
{
    /// <summary>
    /// 红外码（IrCodeList表的一行）
    /// </summary>
    public class IrCodeValue
    {
        public int Type { get; set; }
        public int ID { get; set; }
        public string Remark { get; set; }
        public string Code { get; set; }
    }

    /// <summary>
    /// 红外通道保存类型（IRCodeType表的一行）
    /// </summary>
    public class IRCodeType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
    }
}
