/*
 * Reads a gateway's network settings over a point-to-point connection to a local bus device, then
 * changes its IP through the modify form. It then reads the gateway back at the new address. The
 * connection target is IPAddressForConnectTmp, so the save must update it before the second read
 * can reach the moved gateway. closeClient runs in finally, so the connection is closed even when
 * an assertion fails.
 */
using DeviceCommon;
using LinkGateWay;
using Xunit;

namespace EvtaLia5.Tests
{
    public class LinkGateWayTests
    {
        [Fact]
        public void ModifyNetworkInfoSavesOnlyTheChangedIpAndReadsTheGatewayBackAtItsNewAddress()
        {
            using (var bus = new BusDeviceStandIn())
            {
                var gate = new GateWayCommon { IPAddressForConnectTmp = bus.Address };
                gate.objects.device_mac = "AABBCCDDEEFF0011"; // eight bytes, as SysMAC reads it
                try
                {
                    Assert.True(gate.GetGateWayInfoP2P());
                    Assert.Equal(bus.Address, gate.objects.ip_address);
                    // A local value whose save flag is clear is not sent.
                    gate.objects.netmask = "255.255.255.0";
                    gate.objects.isSavenetmask = false;

                    // A free loopback address for port 8586 is taken as the gateway's new IP.
                    string moved = BusDeviceStandIn.FreeLoopback(8586);
                    using (var form = new FrmModifyNetworkInfo(gate))
                    {
                        form.Controls["txtIP"].Text = moved;
                        // SaveInfo is called directly rather than through a button.
                        Assert.True(form.SaveInfo());
                    }
                    // After the save, the IP's save flag is clear again.
                    Assert.False(gate.objects.isSaveip_address);
                    Assert.Equal(moved, gate.IPAddressForConnectTmp);

                    Assert.True(gate.GetGateWayInfoP2P());
                    Assert.Equal(moved, gate.objects.ip_address);
                    // The netmask was not sent because its save flag was clear, and the device
                    // reports none back.
                    Assert.Null(gate.objects.netmask);
                }
                finally
                {
                    gate.closeClient();
                }
            }
        }
    }
}
