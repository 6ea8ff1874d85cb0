// Stand-in for the KNX interface driver's group-data transfer object (EIBA.Interop.Falcon).
// Use:  var conn = (IConnectionCustom)new ClassCreatorClass().CreateInstanceLic("Falcon.ConnectionObject", tagCLSCTX.CLSCTX_LOCAL_SERVER, "", "Demo");
//       conn.Open2(manager.GetDefaultConnection().guidEdi, manager.GetDefaultConnection().Parameters);
//       var g = new GroupDataTransferClass(); g.GroupData += (src, ga, data) => ...; g.Connection = (IConnection)conn;
//       g.Write("1/0/1", Priority.Low, 6, false, "0 13 255 255 1 5 1 200 0 0 0 0 0 0");
// Write takes space-separated decimal bytes. GroupData is raised on the line's bus thread for every group write
// another object (or a DALI gateway, see SimulatedLine.cs) makes while this one's connection is open.
// Setting Connection to null stops delivery.
using System;
using System.Threading;

namespace EIBA.Interop.Falcon
{
    public delegate void GroupDataEventHandler(string sourceAddress, string groupAddress, byte[] data);

    public interface IGroupDataTransfer
    {
        IConnection Connection { get; set; }
        /// <summary>waitForAck: return only once the telegram is on the line (and any gateway reply delivered).</summary>
        void Write(string groupAddress, Priority priority, int routingCount, bool waitForAck, string data);
        event GroupDataEventHandler GroupData;
    }

    public class GroupDataTransferClass : IGroupDataTransfer
    {
        private IConnection connection;

        public event GroupDataEventHandler GroupData;

        public IConnection Connection
        {
            get => connection;
            set
            {
                if (value != null) ConnectionObject.Of(value).Open();
                connection = value;
                lock (SimulatedLine.Listeners)
                {
                    SimulatedLine.Listeners.Remove(this);
                    if (value != null) SimulatedLine.Listeners.Add(this);
                }
            }
        }

        public void Write(string groupAddress, Priority priority, int routingCount, bool waitForAck, string data)
        {
            var c = ConnectionObject.Of(connection);
            c.Open();
            using (var sent = waitForAck ? new ManualResetEventSlim() : null)
            {
                SimulatedLine.Send(this, SimulatedLine.FormatIndividual(c.Link.LocalAddress), SimulatedLine.ParseGroup(groupAddress), Bytes.Parse(data), sent);
                sent?.Wait();
            }
        }

        internal void Raise(string source, string groupAddress, byte[] data)
        {
            GroupData?.Invoke(source, groupAddress, data);
        }
    }
}
