// Stand-in for the KNX interface driver's connection manager (EIBA.Interop.Falcon: ConnectionManagerClass,
// IConnectionManager, FalconConnection). The connections and the default one are kept in FalconConnections.xml
// next to this assembly, created with one simulated connection when absent:
//   <FalconConnections Default="Simulated KNX line">
//     <Connection Name="Simulated KNX line" Edi="{guid}" Parameters="Line=Simulated;MaxApdu=55" LocalAddress="4607" />
//     <DaliGateway Request="1/0/1" Response="1/0/2" />
//     <Memory Device="1.1.20" Address="0" Data="10 33 49 16 2" />
//     <Memory Device="1.1.30" Address="65282" Data="8 64" />
//     <Property Device="1.1.30" Object="0" Id="12" Data="0 1" />   (and 0/11, 6/200, 0/15, 4/13, 0/78)
//   </FalconConnections>
// A Memory entry presets bytes (decimal) of a device's memory at an address; the default one at 1.1.20 is an MPTLC
// (type 14) whose signature the download reads at the catalogue's start address 0. A Property entry gives the
// initial value (decimal bytes) of a device's property (object index, property id). The default 1.1.30 is an S panel
// that passes the S panel's read: app version 8, revision 64 at 0xFF02 (8 * 256 + 64 = 2112); properties 0/12 = 1,
// serial 0/11 = 00 01 00 00 03 01, machine code 6/200 (bytes 2..9, 30801318810100000301 as the panel shows it),
// type 0/15 = 5WG1 211-2AB13, application 4/13 = 00 01 9A 26 01, hardware 0/78 = 00 04 00 00 00 00.
// Every connection leads to the same simulated line (SimulatedLine.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace EIBA.Interop.Falcon
{
    public class FalconConnection
    {
        public string Name { get; set; }
        /// <summary>"key=value;key=value"; MaxApdu gives the longest APDU the interface supports.</summary>
        public string Parameters { get; set; }
        public Guid guidEdi { get; set; }
        /// <summary>Individual address of the interface itself (see FalconClass.GetLocalConfiguration).</summary>
        internal int LocalAddress { get; set; }
    }

    public interface IConnectionManager
    {
        int Count { get; }
        FalconConnection Item(object index);
        FalconConnection GetDefaultConnection();
        FalconConnection GetConnection(string name, int flags);
        void SetAsDefaultConnection(string name);
    }

    /// <summary>Reads the settings file when created; SetAsDefaultConnection writes it.</summary>
    public class ConnectionManagerClass : IConnectionManager
    {
        private readonly List<FalconConnection> connections;
        private string defaultName;

        public ConnectionManagerClass()
        {
            FalconSettings.Load(out connections, out defaultName);
        }

        public int Count => connections.Count;

        /// <summary>By position (int) or by name (string).</summary>
        public FalconConnection Item(object index)
        {
            return index is string name ? Find(name) : connections[Convert.ToInt32(index)];
        }

        public FalconConnection GetDefaultConnection()
        {
            var c = connections.FirstOrDefault(x => x.Name == defaultName) ?? connections.FirstOrDefault();
            if (c == null) throw new InvalidOperationException("No KNX connection is configured");
            return c;
        }

        public FalconConnection GetConnection(string name, int flags)
        {
            return Find(name);
        }

        public void SetAsDefaultConnection(string name)
        {
            defaultName = Find(name).Name;
            FalconSettings.Save(connections, defaultName);
        }

        private FalconConnection Find(string name)
        {
            var c = connections.FirstOrDefault(x => x.Name == name);
            if (c == null) throw new ArgumentException("No KNX connection named \"" + name + "\"");
            return c;
        }
    }

    internal static class FalconSettings
    {
        /// <summary>Interface id of the simulated line's connections.</summary>
        internal static readonly Guid SimulatedEdi = new Guid("1aa85487-4a36-477f-ba07-5020743d4cb2");
        private static readonly object Sync = new object();

        internal static string FilePath =>
            Path.Combine(Path.GetDirectoryName(typeof(FalconSettings).Assembly.Location), "FalconConnections.xml");

        private static XDocument Document()
        {
            if (File.Exists(FilePath)) return XDocument.Load(FilePath);
            var doc = new XDocument(new XElement("FalconConnections", new XAttribute("Default", "Simulated KNX line"),
                new XElement("Connection", new XAttribute("Name", "Simulated KNX line"), new XAttribute("Edi", SimulatedEdi.ToString("B")),
                    new XAttribute("Parameters", "Line=Simulated;MaxApdu=55"), new XAttribute("LocalAddress", 0x11FF)),
                new XElement("DaliGateway", new XAttribute("Request", "1/0/1"), new XAttribute("Response", "1/0/2")),
                new XElement("Memory", new XAttribute("Device", "1.1.20"), new XAttribute("Address", 0), new XAttribute("Data", "10 33 49 16 2")),
                new XElement("Memory", new XAttribute("Device", "1.1.30"), new XAttribute("Address", 0xFF02), new XAttribute("Data", "8 64")),
                SPanelProperty(0, 12, "0 1"), SPanelProperty(0, 11, "0 1 0 0 3 1"), SPanelProperty(6, 200, "0 0 11 30 219 54 83 217 102 45"),
                SPanelProperty(0, 15, "22 117 193 8 16 66 69 32 67 0"), SPanelProperty(4, 13, "0 1 154 38 1"), SPanelProperty(0, 78, "0 4 0 0 0 0")));
            doc.Save(FilePath);
            return doc;
        }

        private static XElement SPanelProperty(int objectIndex, int id, string data) => new XElement("Property", new XAttribute("Device", "1.1.30"),
            new XAttribute("Object", objectIndex), new XAttribute("Id", id), new XAttribute("Data", data));

        internal static void Load(out List<FalconConnection> connections, out string defaultName)
        {
            lock (Sync)
            {
                var root = Document().Root;
                defaultName = (string)root.Attribute("Default") ?? "";
                connections = root.Elements("Connection").Select(e => new FalconConnection
                {
                    Name = (string)e.Attribute("Name") ?? "",
                    Parameters = (string)e.Attribute("Parameters") ?? "",
                    guidEdi = Guid.Parse((string)e.Attribute("Edi") ?? SimulatedEdi.ToString()),
                    LocalAddress = (int?)e.Attribute("LocalAddress") ?? 0x11FF
                }).ToList();
            }
        }

        /// <summary>Rewrites the connections and the default; other entries (DALI gateways) stay.</summary>
        internal static void Save(List<FalconConnection> connections, string defaultName)
        {
            lock (Sync)
            {
                var doc = Document();
                doc.Root.SetAttributeValue("Default", defaultName);
                doc.Root.Elements("Connection").Remove();
                doc.Root.AddFirst(connections.Select(c => new XElement("Connection", new XAttribute("Name", c.Name),
                    new XAttribute("Edi", c.guidEdi.ToString("B")), new XAttribute("Parameters", c.Parameters ?? ""),
                    new XAttribute("LocalAddress", c.LocalAddress))));
                doc.Save(FilePath);
            }
        }

        /// <summary>(request, response) group addresses of the DALI gateways on the simulated line.</summary>
        internal static List<KeyValuePair<string, string>> DaliGateways()
        {
            lock (Sync)
                return Document().Root.Elements("DaliGateway")
                    .Select(e => new KeyValuePair<string, string>((string)e.Attribute("Request"), (string)e.Attribute("Response"))).ToList();
        }

        /// <summary>(memory address, bytes) preset for the device at an individual address.</summary>
        internal static List<KeyValuePair<int, byte[]>> MemoryPresets(int individualAddress)
        {
            lock (Sync)
                return Document().Root.Elements("Memory").Where(e => SimulatedLine.ParseIndividual((string)e.Attribute("Device")) == individualAddress)
                    .Select(e => new KeyValuePair<int, byte[]>((int)e.Attribute("Address"), Bytes.Parse((string)e.Attribute("Data")))).ToList();
        }

        /// <summary>(object index, property id, bytes) preset for the device at an individual address.</summary>
        internal static List<Tuple<int, int, byte[]>> PropertyPresets(int individualAddress)
        {
            lock (Sync)
                return Document().Root.Elements("Property").Where(e => SimulatedLine.ParseIndividual((string)e.Attribute("Device")) == individualAddress)
                    .Select(e => Tuple.Create((int)e.Attribute("Object"), (int)e.Attribute("Id"), Bytes.Parse((string)e.Attribute("Data")))).ToList();
        }
    }
}
