// Stand-in for the enums of the KNX interface driver's interop assembly (EIBA.Interop.Falcon).
// The program spells several values in more than one way; each spelling is a name for the same value.
namespace EIBA.Interop.Falcon
{
    public enum tagCLSCTX
    {
        CLSCTX_LOCAL_SERVER = 4
    }

    /// <summary>Setting CONFIGURE_SCREEN shows the connection dialog; opening in TEST_SCREEN shows the test result.</summary>
    public enum ConnectionMode
    {
        ASK,
        CONFIGURE_SCREEN,
        TEST_SCREEN,
        Routing,
        Eibnet,
        CM_eTpduBusmonitor,
        CM_eConnectionless
    }

    public enum DeviceOpenError
    {
        DOE_ok = 0,
        Ok = 0,
        OpenNoError = 0,
        Open_Success = 0,
        None = 0,
        /// <summary>No configured connection has this interface id and these parameters.</summary>
        DOE_NotPresent = 1
    }

    /// <summary>The value is the size of one element in bytes.</summary>
    public enum EibPropertyDataType
    {
        UnsignedInt = 2,
        Generic05 = 5,
        Generic06 = 6,
        PDT_GENERIC_06 = 6,
        Generic10 = 10,
        PDT_GENERIC_10 = 10
    }

    public enum Priority
    {
        prTransportControl = 0,
        Low = 3,
        pr_Low = 3,
        PriorityLow = 3,
        Priority_Low = 3
    }
}
