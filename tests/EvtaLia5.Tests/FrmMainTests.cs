/*
 * Builds the main window over a table that holds two devices added out of address order. It checks
 * that the device grid lists both, then empties the table. Constructing the form fills the grid;
 * the form is never shown.
 */
using System.Windows.Forms;
using EvtaLia._5;
using Xunit;

namespace EvtaLia5.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void MainWindowListsTheDevicesOfItsDatabase()
        {
            DeviceInfo.Delete();
            DeviceInfo.Add("1.1.31", "DALI Gateway 02", "hall");
            DeviceInfo.Add("1.1.30", "IR Learner 01", "room");

            using (var main = new FrmMain())
            {
                var grid = (DataGridView)main.Controls.Find("dgvDeviceList", true)[0];
                Assert.Equal(2, grid.RowCount);
                // 1.1.30 was added second but is listed first.
                Assert.Equal("1.1.30", grid[1, 0].Value);
                Assert.Equal("IR Learner 01", grid[2, 0].Value);
                Assert.Equal("1.1.31", grid[1, 1].Value);
            }
            DeviceInfo.Delete();
        }
    }
}
