/*
 * Holds constants and process-wide static state shared across the program: broadcast and multicast
 * targets with gateway ports, paths built from the install folder, the local IP, a receive-buffer
 * size, and account and cloud login response holders. Every member is static, so changes made in
 * one place are seen everywhere.
 */
using CommonUserControl;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;
namespace DeviceCommon
{
    [System.Serializable]
    public static class CommonHelper
    {
        //multicasr ip search gateway
        public const string strGatewayGroupBroadCast = "239.0.168.188";
        //multicasr ip search device(TV,DVD......)
        public const string strGroupBroadCastAddress = "224.0.168.188";

        public const string strWholeBroadcast = "255.255.255.255";
        public const int GateWayGroupBroadcastPort = 8585;
        public const int GateWayTCPPort = 8586;
        /// <summary>
        /// These paths are built from Application.StartupPath when the class is first used, and
        /// stay fixed for the rest of the process.
        /// </summary>
        public static readonly string mstrCurPathIR = System.Windows.Forms.Application.StartupPath + "\\BusproStudio_Database\\IR.mdb";
        public static readonly string strDefaultPath = System.Windows.Forms.Application.StartupPath + "\\DefualtPath";
        public static readonly string strDefaultHomeSavePath = System.Windows.Forms.Application.StartupPath + "\\HomePath";
        public static int CurrentChooseFloorLayout = 0;//The current layout has selected the floor item

        public static List<string> mstrActiveIPs = new List<string>();//current local hostname,ip

        public const string strInValid = "N/A"; //invalid param

        /// <summary>
        /// The IP address of the local machine
        /// </summary>
        public static string myLocalIP = "127.0.0.1";

        /// <summary>
        /// Receive buffers sized from this constant hold 11264 bytes.
        /// </summary>
        public static readonly int Len_Receive_Buf = 11264;

        /// <summary>
        /// A mutable shared list. Every part of the program that reads or writes accounts works on
        /// this same instance.
        /// </summary>
        public static List<AccountInfo> myAccountInfo = new List<AccountInfo>();//accounts

        public static string SignInFailHint = "";

        /// <summary>
        /// The response holders start as empty instances rather than null, so they can be read
        /// before any sign-in has filled them.
        /// </summary>
        public static CloundStruct.AccountInfoRespon AccountInfoResponTmp = new CloundStruct.AccountInfoRespon();
        public static CloundStruct.LoginParamRespone SignResponeDataTm = new CloundStruct.LoginParamRespone();

        public static CloundStruct.GetAccountRegionRespon GetAccountRegionResponTmp = new CloundStruct.GetAccountRegionRespon();
    }
}
