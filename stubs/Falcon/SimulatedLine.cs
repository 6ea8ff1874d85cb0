// Stand-in for the hardware behind the KNX interface driver: one simulated KNX line in this process, shared by
// every connection (what one form writes, another reads).
// - Devices by individual address, created on first use, each with a 64 KB memory image and properties that
//   reads return as writes left them. A new device holds: 0xFF00 device info (product id 0x12 0x34, app version
//   0x11, revision 0x02, 16 bytes type "DALI-GW", 12 bytes CPU "STM32"), 0xFF20 wave version 1.0, 0xFF30 mode 1
//   (APP; 2 = Boot). Writing a first byte 0x02 at 0xFFFA makes 0xFFFA..+11 read "IR V1.02". The settings file's
//   Memory entries preset bytes of one device; writes leave them as they are (the device's own, e.g. its signature).
//   Its Property entries give a device's initial property values; other properties read as zeros.
// - Group telegrams go out in order on a bus thread to every GroupDataTransferClass with an open connection.
// - DALI gateways (the settings file's DaliGateway entries; default request 1/0/1, response 1/0/2) hold 64
//   ballasts (0..7 present) and 16 groups. Request, 14 bytes: b0=0, b1=cmd, b2=255, b3=255, b4..b13 parameters.
//   Reply on the response address: b0=0, b1=cmd, b2=status (0 OK, 1 refused), b3=0, b4..b13 data.
//   T = target type: 1 short address, 2 group, 3 broadcast.
//   2  b4 src, b5 dst: move a ballast (src present, dst free)     23 b4, b5: swap two present ballasts
//   13 b4 T, b5 addr, b6 1, b7 arc level                          35/37/31/33 b4 T, b5 addr, b6 level: MIN/MAX/POWER_ON/FAILURE
//   47 b4 T, b5, b6 1, b7 b8 kelvin                               88 b4 T, b5, b6 1, b7 type (16 xy b8 b9; 32 kelvin b8 b9; 128 RGBWAF b8..b13)
//   50 b4 addr: reply b5 exists, b6 MAX, b7 MIN, b8 PHYSICAL_MIN, b9 POWER_ON, b10 FAILURE, b11 STATUS (4 = lamp on), b12 VERSION, b13 light type
//   51 b4 addr: reply b5 groups 0-7, b6 groups 8-15, b7 actual level, b8 colour type
//   52 b4 addr, b5 b6 group masks: write groups                   53 b4 addr, b5 scene: reply b6 level, b7 colour type, b8..b13 colour
//   54 b4 addr, b5 scene, b6 level, b7 colour type, b8..b13: write scene. Other commands: status 1.
//   Level commands echo b4..b13; a short address with no ballast is refused; 52/54 on a free address are refused.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace EIBA.Interop.Falcon
{
    public static class SimulatedLine
    {
        private static readonly Dictionary<int, SimDevice> devices = new Dictionary<int, SimDevice>();
        private static readonly Dictionary<int, DaliGateway> gateways = new Dictionary<int, DaliGateway>();
        private static readonly BlockingCollection<Action> bus = new BlockingCollection<Action>();
        internal static readonly List<GroupDataTransferClass> Listeners = new List<GroupDataTransferClass>();

        static SimulatedLine()
        {
            foreach (var g in FalconSettings.DaliGateways()) AddDaliGateway(g.Key, g.Value);
            new Thread(() => { foreach (var a in bus.GetConsumingEnumerable()) a(); }) { IsBackground = true, Name = "Simulated KNX line" }.Start();
        }

        /// <summary>Adds a DALI gateway in its initial state, or puts the one on requestGroupAddress back to it.</summary>
        public static void AddDaliGateway(string requestGroupAddress, string responseGroupAddress)
        {
            lock (gateways) gateways[ParseGroup(requestGroupAddress)] = new DaliGateway(ParseGroup(responseGroupAddress));
        }

        internal static SimDevice Device(string individualAddress)
        {
            int ia = ParseIndividual(individualAddress);
            lock (devices)
            {
                if (devices.TryGetValue(ia, out var d)) return d;
                devices[ia] = d = new SimDevice(FalconSettings.MemoryPresets(ia));
                foreach (var p in FalconSettings.PropertyPresets(ia)) d.WriteProperty(p.Item1, p.Item2, 0, p.Item3);
                return d;
            }
        }

        /// <summary>Queues a group write; the bus thread hands it to the other listeners and to a gateway on that address.</summary>
        internal static void Send(GroupDataTransferClass sender, string source, int groupAddress, byte[] data, ManualResetEventSlim sent)
        {
            bus.Add(() =>
            {
                Deliver(sender, source, groupAddress, data);
                DaliGateway gw;
                lock (gateways) gateways.TryGetValue(groupAddress, out gw);
                byte[] reply = gw?.Apply(data);
                if (reply != null) Deliver(null, "1.0.250", gw.Response, reply);
                sent?.Set();
            });
        }

        private static void Deliver(GroupDataTransferClass sender, string source, int groupAddress, byte[] data)
        {
            GroupDataTransferClass[] to;
            lock (Listeners) to = Listeners.Where(l => l != sender).ToArray();
            foreach (var l in to)
            {
                try { l.Raise(source, FormatGroup(groupAddress), (byte[])data.Clone()); }
                catch (Exception ex) { System.Diagnostics.Debug.WriteLine(ex); }
            }
        }

        /// <summary>"main/middle/sub", "main/sub" or a number.</summary>
        internal static int ParseGroup(string ga)
        {
            int[] p = ga.Split('/').Select(s => int.Parse(s.Trim())).ToArray();
            return p.Length == 3 ? p[0] << 11 | p[1] << 8 | p[2] : p.Length == 2 ? p[0] << 11 | p[1] : p[0];
        }

        internal static string FormatGroup(int ga) => (ga >> 11 & 0x1F) + "/" + (ga >> 8 & 7) + "/" + (ga & 0xFF);

        /// <summary>"area.line.device".</summary>
        internal static int ParseIndividual(string ia)
        {
            int[] p = (ia ?? "").Split('.').Select(s => int.Parse(s.Trim())).ToArray();
            if (p.Length != 3) throw new ArgumentException("Not an individual address: " + ia);
            return p[0] << 12 | p[1] << 8 | p[2];
        }

        internal static string FormatIndividual(int ia) => (ia >> 12 & 15) + "." + (ia >> 8 & 15) + "." + (ia & 0xFF);
    }

    internal sealed class SimDevice
    {
        private readonly byte[] memory = new byte[0x10000 + 16];
        private readonly Dictionary<long, byte[]> properties = new Dictionary<long, byte[]>();
        internal int MaskVersion = 0x07B0;
        internal int Restarts;
        private readonly List<KeyValuePair<int, byte[]>> presets;

        internal SimDevice(List<KeyValuePair<int, byte[]>> presets)
        {
            this.presets = presets;
            var info = new byte[] { 0x12, 0x34, 0x11, 0x02 }.Concat(Ascii("DALI-GW", 16)).Concat(Ascii("STM32", 12)).ToArray();
            info.CopyTo(memory, 0xFF00);
            memory[0xFF20] = 1;
            memory[0xFF30] = 1;
            foreach (var p in presets) p.Value.CopyTo(memory, p.Key);
        }

        private static byte[] Ascii(string s, int n)
        {
            var b = new byte[n];
            Encoding.ASCII.GetBytes(s).CopyTo(b, 0);
            return b;
        }

        internal byte[] ReadMemory(int address, int length)
        {
            lock (this) return memory.Skip(address).Take(length).ToArray();
        }

        internal void WriteMemory(int address, byte[] data)
        {
            lock (this)
            {
                data.CopyTo(memory, address);
                if (address == 0xFFFA && data.Length > 0 && data[0] == 0x02) Ascii("IR V1.02", 12).CopyTo(memory, 0xFFFA);
                foreach (var p in presets) p.Value.CopyTo(memory, p.Key);
            }
        }

        internal byte[] ReadProperty(int objectIndex, int propertyId, int offset, int length)
        {
            lock (this)
            {
                properties.TryGetValue((long)objectIndex << 32 | (uint)propertyId, out var v);
                var b = new byte[length];
                if (v != null) Array.Copy(v, offset, b, 0, Math.Max(0, Math.Min(length, v.Length - offset)));
                return b;
            }
        }

        internal void WriteProperty(int objectIndex, int propertyId, int offset, byte[] data)
        {
            lock (this)
            {
                long key = (long)objectIndex << 32 | (uint)propertyId;
                properties.TryGetValue(key, out var v);
                if (v == null || v.Length < offset + data.Length) Array.Resize(ref v, offset + data.Length);
                data.CopyTo(v, offset);
                properties[key] = v;
            }
        }

        internal void Restart()
        {
            lock (this) Restarts++;
        }
    }

    internal sealed class DaliGateway
    {
        private sealed class Ballast
        {
            internal bool Present;
            internal byte Max = 254, Min = 1, PhysicalMin = 1, PowerOn = 254, Failure = 254, Version = 1, LightType = 6, Level, ColourType;
            internal int Groups;
            internal byte[] Colour = new byte[6];
            internal byte[] SceneLevel = Enumerable.Repeat((byte)255, 16).ToArray();
            internal byte[] SceneColourType = Enumerable.Repeat((byte)255, 16).ToArray();
            internal byte[][] SceneColour = Enumerable.Range(0, 16).Select(i => new byte[6]).ToArray();
        }

        internal readonly int Response;
        private readonly Ballast[] ballasts = Enumerable.Range(0, 64).Select(i => new Ballast { Present = i < 8 }).ToArray();

        internal DaliGateway(int response)
        {
            Response = response;
        }

        /// <summary>Applies one request; null when it is not a gateway request.</summary>
        internal byte[] Apply(byte[] q)
        {
            if (q.Length < 6 || q[0] != 0 || q[2] != 255 || q[3] != 255) return null;
            var r = new byte[14];
            r[1] = q[1];
            Array.Copy(q, 4, r, 4, Math.Min(10, q.Length - 4));
            byte At(int i) => i < q.Length ? q[i] : (byte)0;
            bool ok = true;
            lock (this)
            {
                Ballast b = q[4] < 64 ? ballasts[q[4]] : null;
                switch (q[1])
                {
                    case 2:
                        ok = b != null && b.Present && q[5] < 64 && !ballasts[q[5]].Present;
                        if (ok) { ballasts[q[5]] = b; ballasts[q[4]] = new Ballast(); }
                        break;
                    case 23:
                        ok = b != null && b.Present && q[5] < 64 && ballasts[q[5]].Present;
                        if (ok) { ballasts[q[4]] = ballasts[q[5]]; ballasts[q[5]] = b; }
                        break;
                    case 13: ok = Each(q, x => x.Level = At(7) == 0 ? (byte)0 : Math.Min(Math.Max(At(7), x.Min), x.Max)); break;
                    case 35: ok = Each(q, x => x.Min = At(6)); break;
                    case 37: ok = Each(q, x => x.Max = At(6)); break;
                    case 31: ok = Each(q, x => x.PowerOn = At(6)); break;
                    case 33: ok = Each(q, x => x.Failure = At(6)); break;
                    case 47: ok = Each(q, x => { x.ColourType = 32; x.Colour = new byte[] { At(7), At(8), 0, 0, 0, 0 }; }); break;
                    case 88:
                        ok = At(7) == 16 || At(7) == 32 || At(7) == 128;
                        if (ok) ok = Each(q, x => { x.ColourType = At(7); x.Colour = new byte[] { At(8), At(9), At(10), At(11), At(12), At(13) }; });
                        break;
                    case 50:
                        ok = b != null;
                        if (ok && b.Present)
                            new byte[] { 1, b.Max, b.Min, b.PhysicalMin, b.PowerOn, b.Failure, (byte)(b.Level > 0 ? 4 : 0), b.Version, b.LightType }.CopyTo(r, 5);
                        else Array.Clear(r, 5, 9);
                        break;
                    case 51:
                        ok = b != null;
                        Array.Clear(r, 5, 9);
                        if (ok && b.Present) new byte[] { (byte)b.Groups, (byte)(b.Groups >> 8), b.Level, b.ColourType }.CopyTo(r, 5);
                        break;
                    case 52:
                        ok = b != null && b.Present;
                        if (ok) b.Groups = At(5) | At(6) << 8;
                        break;
                    case 53:
                        ok = b != null && At(5) < 16;
                        Array.Clear(r, 6, 8);
                        if (ok)
                        {
                            r[6] = b.Present ? b.SceneLevel[At(5)] : (byte)255;
                            r[7] = b.Present ? b.SceneColourType[At(5)] : (byte)255;
                            if (b.Present) b.SceneColour[At(5)].CopyTo(r, 8);
                        }
                        break;
                    case 54:
                        ok = b != null && b.Present && At(5) < 16;
                        if (ok)
                        {
                            b.SceneLevel[At(5)] = At(6);
                            b.SceneColourType[At(5)] = At(7);
                            b.SceneColour[At(5)] = new byte[] { At(8), At(9), At(10), At(11), At(12), At(13) };
                        }
                        break;
                    default: ok = false; break;
                }
            }
            r[2] = ok ? (byte)0 : (byte)1;
            return r;
        }

        /// <summary>Applies set to the targets of b4 (T) and b5; false for a short address with no ballast.</summary>
        private bool Each(byte[] q, Action<Ballast> set)
        {
            IEnumerable<Ballast> targets;
            if (q[4] == 1)
            {
                if (q[5] >= 64 || !ballasts[q[5]].Present) return false;
                targets = new[] { ballasts[q[5]] };
            }
            else if (q[4] == 2 && q[5] < 16) targets = ballasts.Where(x => x.Present && (x.Groups >> q[5] & 1) == 1);
            else if (q[4] == 3) targets = ballasts.Where(x => x.Present);
            else return false;
            foreach (var x in targets) set(x);
            return true;
        }
    }
}
