// Stand-in for the KNX interface driver's connection object (EIBA.Interop.Falcon: ClassCreatorClass, IConnection,
// IConnection3, IConnectionCustom, IConnectionCustom3). A connection opens one of the configured connections
// (ConnectionManager.cs) onto the simulated line; TargetAddress names the device that memory, property and
// device accesses over it reach.
using System;
using System.Linq;

namespace EIBA.Interop.Falcon
{
    public interface IConnection
    {
        ConnectionMode Mode { get; set; }
        /// <summary>Individual address "area.line.device" of the remote device.</summary>
        string TargetAddress { get; set; }
    }

    public interface IConnection3 : IConnection
    {
        DeviceOpenError Open2(string ediGuid, object parameters);
    }

    public interface IConnectionCustom : IConnection
    {
        DeviceOpenError Open2(Guid ediGuid, object parameters);
        /// <summary>Mask version of the target device.</summary>
        int FirmwareDescriptor { get; }
    }

    public interface IConnectionCustom3 : IConnectionCustom
    {
        int MaxAPDULengthSupported { get; }
        int MaxAPDULengthToUse { get; set; }
    }

    public class ClassCreatorClass
    {
        /// <summary>Only "Falcon.ConnectionObject" is known; a licence key is required.</summary>
        public object CreateInstanceLic(string progId, tagCLSCTX context, string server, string licenceKey)
        {
            if (progId != "Falcon.ConnectionObject") throw new ArgumentException("Unknown class " + progId);
            if (string.IsNullOrEmpty(licenceKey)) throw new UnauthorizedAccessException("A licence key is required");
            return new ConnectionObject();
        }
    }

    internal sealed class ConnectionObject : IConnection3, IConnectionCustom3
    {
        private ConnectionMode mode = ConnectionMode.ASK;
        internal FalconConnection Link;

        /// <summary>Setting CONFIGURE_SCREEN shows the connection dialog.</summary>
        public ConnectionMode Mode
        {
            get => mode;
            set
            {
                mode = value;
                if (value == ConnectionMode.CONFIGURE_SCREEN) FrmConnections.ShowConnections(null);
            }
        }

        public string TargetAddress { get; set; }

        public int MaxAPDULengthToUse { get; set; } = 15;

        public int MaxAPDULengthSupported
        {
            get
            {
                Open();
                var p = (Link.Parameters ?? "").Split(';').Select(s => s.Split('=')).FirstOrDefault(kv => kv.Length == 2 && kv[0].Trim() == "MaxApdu");
                return p != null && int.TryParse(p[1], out int n) ? n : 15;
            }
        }

        public int FirmwareDescriptor => Target().MaskVersion;

        public DeviceOpenError Open2(string ediGuid, object parameters)
        {
            return Open2(Guid.Parse(ediGuid), parameters);
        }

        /// <summary>Opens the configured connection with this interface id and parameters; in TEST_SCREEN mode shows the outcome.</summary>
        public DeviceOpenError Open2(Guid ediGuid, object parameters)
        {
            var manager = new ConnectionManagerClass();
            Link = null;
            for (int i = 0; i < manager.Count; i++)
            {
                var c = manager.Item(i);
                if (c.guidEdi == ediGuid && c.Parameters == (parameters ?? "").ToString()) { Link = c; break; }
            }
            var result = Link == null ? DeviceOpenError.DOE_NotPresent : DeviceOpenError.DOE_ok;
            if (mode == ConnectionMode.TEST_SCREEN)
                FrmConnections.ShowConnections(Link == null ? "Test: no configured connection has these parameters" : "Test of \"" + Link.Name + "\": OK");
            return result;
        }

        internal void Open()
        {
            if (Link == null) throw new InvalidOperationException("The KNX connection is not open");
        }

        /// <summary>The device at TargetAddress on the simulated line.</summary>
        internal SimDevice Target()
        {
            Open();
            return SimulatedLine.Device(TargetAddress);
        }

        internal static ConnectionObject Of(IConnection connection)
        {
            var c = connection as ConnectionObject;
            if (c == null) throw new InvalidOperationException("No KNX connection is attached");
            return c;
        }
    }
}
