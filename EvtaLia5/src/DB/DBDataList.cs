/*
 * Holds the process-wide static lists that each table's Load method replaces and then fills.
 * Readers see whichever list the last load assigned.
 */
using System.Collections.Generic;

namespace EvtaLia._5.DB
{
    public class DBDataList
    {
        public static List<BagFileList> myBagFileListClass = new List<BagFileList>();
        public static List<BagLink> myBagLink = new List<BagLink>();
        public static List<DeviceList> myDeviceList = new List<DeviceList>();
        public static List<ImageListForMPTLC> myImageListForMPTLC = new List<ImageListForMPTLC>();
        public static List<IrCodeList> myIrCodeList = new List<IrCodeList>();
        public static List<MACList> myMACList = new List<MACList>();
       
    }
}
