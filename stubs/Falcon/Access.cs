// Stand-in for the KNX interface driver's device services (EIBA.Interop.Falcon: MemoryAccessClass/IMemoryAccess,
// PropertyAccessClass/IPropertyAccess, DeviceClass, FalconClass/ILocalGatewayManagement, LocalConfiguration).
// Each works on the device at the attached connection's TargetAddress on the simulated line.
// Data strings are space-separated decimal bytes, e.g. "1 33 48 16".
using System;
using System.Linq;

namespace EIBA.Interop.Falcon
{
    public interface IMemoryAccess
    {
        IConnection Connection { get; set; }
        /// <summary>Returns byte[length] from the device memory at address.</summary>
        object Read(int length, int address);
        void Write(int address, string data);
    }

    public class MemoryAccessClass : IMemoryAccess
    {
        public IConnection Connection { get; set; }

        public object Read(int length, int address)
        {
            return ConnectionObject.Of(Connection).Target().ReadMemory(address, length);
        }

        public void Write(int address, string data)
        {
            ConnectionObject.Of(Connection).Target().WriteMemory(address, Bytes.Parse(data));
        }
    }

    public interface IPropertyAccess
    {
        IConnection Connection { get; set; }
        /// <summary>count elements from element start (1 = first); byte[] for generic types, int for UnsignedInt.</summary>
        object Read(int objectIndex, int propertyId, EibPropertyDataType type, int count, int start);
        void Write(int objectIndex, int propertyId, EibPropertyDataType type, int count, int start, string data, bool confirmed);
    }

    public class PropertyAccessClass : IPropertyAccess
    {
        public IConnection Connection { get; set; }

        public object Read(int objectIndex, int propertyId, EibPropertyDataType type, int count, int start)
        {
            byte[] b = ConnectionObject.Of(Connection).Target().ReadProperty(objectIndex, propertyId, (start - 1) * (int)type, count * (int)type);
            return type == EibPropertyDataType.UnsignedInt && count == 1 ? (object)(b[0] << 8 | b[1]) : b;
        }

        public void Write(int objectIndex, int propertyId, EibPropertyDataType type, int count, int start, string data, bool confirmed)
        {
            byte[] b = Bytes.Parse(data);
            if (b.Length != count * (int)type) throw new ArgumentException("Expected " + count * (int)type + " bytes, got " + b.Length);
            ConnectionObject.Of(Connection).Target().WriteProperty(objectIndex, propertyId, (start - 1) * (int)type, b);
        }
    }

    public class DeviceClass
    {
        public IConnection Connection { get; set; }

        /// <summary>Restarts the target device.</summary>
        public void Reset()
        {
            ConnectionObject.Of(Connection).Target().Restart();
        }
    }

    public class LocalConfiguration
    {
        /// <summary>Individual address of the interface: area in bits 12-15, line in 8-11, device in 0-7.</summary>
        public int nIndividualAddress;
    }

    public interface ILocalGatewayManagement
    {
        LocalConfiguration GetLocalConfiguration(string ediGuid, string parameters);
        void SetLocalConfiguration(string ediGuid, string parameters, LocalConfiguration configuration);
    }

    /// <summary>Local settings of the interface named by its id ("{guid}") and parameters, kept in the settings file.</summary>
    public class FalconClass : ILocalGatewayManagement
    {
        public LocalConfiguration GetLocalConfiguration(string ediGuid, string parameters)
        {
            FalconSettings.Load(out var list, out _);
            return new LocalConfiguration { nIndividualAddress = Find(list, ediGuid, parameters).LocalAddress };
        }

        public void SetLocalConfiguration(string ediGuid, string parameters, LocalConfiguration configuration)
        {
            FalconSettings.Load(out var list, out string defaultName);
            Find(list, ediGuid, parameters).LocalAddress = configuration.nIndividualAddress & 0xFFFF;
            FalconSettings.Save(list, defaultName);
        }

        private static FalconConnection Find(System.Collections.Generic.List<FalconConnection> list, string ediGuid, string parameters)
        {
            Guid id = Guid.Parse(ediGuid);
            var c = list.FirstOrDefault(x => x.guidEdi == id && x.Parameters == parameters);
            if (c == null) throw new ArgumentException("No KNX interface with these parameters");
            return c;
        }
    }

    internal static class Bytes
    {
        internal static byte[] Parse(string data)
        {
            return (data ?? "").Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(byte.Parse).ToArray();
        }
    }
}
