/*
 * Packs two 0xE54D frames and corrupts the last byte of one. Both are fed to the receive path with
 * the receive CRC check turned on, and only the intact frame may appear in the E54D queue.
 */
using System.Linq;
using System.Text;
using DeviceCommon;
using Xunit;

namespace EvtaLia5.Tests
{
    public class CrcTests
    {
        [Fact]
        public void PackedFrameIsAcceptedByTheReceiveCrcCheckAndACorruptedOneIsNot()
        {
            // These flags are static and RevBuf reads them, so they are set before any frame is
            // fed in.
            CsConst.isCheckCRCWhenReceive = true;
            CsConst.MyBlnCapture = false;
            // 0xE54D (58701) frames are queued in UDPReceive.CMD_E54DQueue once the CRC check passes.
            var good = HDLUDP.PackAndSend(new byte[] { 0x11, 0x22, 0x33 }, 58701, 1, 2, false);
            // The payload differs from the good frame so the two can never match each other in the
            // queue checks.
            var bad = HDLUDP.PackAndSend(new byte[] { 0x11, 0x22, 0x44 }, 58701, 1, 2, false);
            // Flipping all bits of the last byte changes the frame, so its CRC no longer matches.
            bad[bad.Length - 1] ^= 0xFF;

            HDLUDP.RevBuf(new AppSession { BytesData = good, ReceiveLength = good.Length });
            HDLUDP.RevBuf(new AppSession { BytesData = bad, ReceiveLength = bad.Length });

            Assert.Contains(UDPReceive.CMD_E54DQueue, s => s.BytesData.SequenceEqual(good));
            Assert.DoesNotContain(UDPReceive.CMD_E54DQueue, s => s.BytesData.SequenceEqual(bad));
        }

    }
}
