/*
 * Exercises the device table through DeviceInfo. Rows are added, listed into a grid, and deleted
 * one at a time by id or all at once, and model names are mapped to type ids. The database is
 * shared, so the first test clears every row before counting and again when it finishes.
 */
using System;
using System.Windows.Forms;
using EvtaLia._5;
using Xunit;

namespace EvtaLia5.Tests
{
    // The device database through DeviceInfo, as FrmMain and the editors call it, on the SQLite-backed
    // OleDb stand-in (DataBase/*.mdb created from the shipped .sql schema files).
    public class DatabaseTests
    {
        private static DataGridView NewGrid()
        {
            var grid = new DataGridView();
            // Six columns are enough for the list to fill indices 1 to 4 (address, model, remark,
            // id).
            for (int i = 0; i < 6; i++) grid.Columns.Add("c" + i, "c" + i);
            // With the new-row placeholder off, RowCount counts only device rows.
            grid.AllowUserToAddRows = false;
            return grid;
        }

        [Fact]
        public void AddedDeviceShowsInTheGridAndDeleteRemovesOnlyIt()
        {
            DeviceInfo.Delete();
            int dali = DeviceInfo.Add("1.1.21", "DALI Gateway 02", "hall");
            int ir = DeviceInfo.Add("1.1.22", "IR Learner 01", "room");
            // Ids are positive and rise in the order of adding.
            Assert.True(dali > 0 && ir > dali);

            var grid = NewGrid();
            DeviceInfo.ReadDeviceListToDatagridView(grid);
            Assert.Equal(2, grid.RowCount);
            Assert.Equal("1.1.21", grid[1, 0].Value);
            Assert.Equal("DALI Gateway 02", grid[2, 0].Value);
            Assert.Equal("hall", grid[3, 0].Value);
            Assert.Equal(dali.ToString(), grid[4, 0].Value);

            // Delete with an id removes that one row and reports success; with no argument it
            // removes all rows.
            Assert.True(DeviceInfo.Delete(dali));
            Assert.False(DeviceInfo.Exists("1.1.21"));
            Assert.True(DeviceInfo.Exists("1.1.22"));

            DeviceInfo.Delete();
            Assert.False(DeviceInfo.Exists("1.1.22"));
        }

        [Fact]
        public void TypeNamesMapToTheIdsFrmMainBranchesOnAndAnUnknownNameFails()
        {
            Assert.Equal(2, DeviceInfo.GetDevieTypeIDFromName("DALI Gateway 02"));
            Assert.Equal(6, DeviceInfo.GetDevieTypeIDFromNameForHW("MPTLC 06"));
            Assert.ThrowsAny<Exception>(() => DeviceInfo.GetDevieTypeIDFromName("no such model"));
            // Add returns -1 rather than throwing when the model name has no type id.
            Assert.Equal(-1, DeviceInfo.Add("1.1.23", "no such model", ""));
        }
    }
}
