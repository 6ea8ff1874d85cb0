/*
 * Runs the factory database queries against a SQL Server process that the StandIn fixture starts
 * once for the whole class. Rows go in directly through AddSn or through the query classes. The
 * tests read them back through the query classes, and two of them through FrmPrintCodeFrm, whose
 * private handlers are called by reflection. The database is shared by every test in the class and
 * never cleared, so each test uses its own serial numbers, order ids and company numbers; reusing
 * one would make the results depend on test order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using EvtaLia._5;
using EvtaLia._5.DB.SFactoryDB;
using Xunit;

namespace EvtaLia5.Tests
{
    // The factory database jobs (serial numbers, S orders, S panel) through the SFactoryDB classes, against the
    // SQL Server stand-in started on a free port; the connection string comes from [SFactoryDB] of the settings.
    public class SFactoryDbTests : IClassFixture<SFactoryDbTests.StandIn>
    {
        /// <summary>
        /// Class fixture: xUnit builds it once before the tests of SFactoryDbTests and disposes it
        /// after them.
        /// </summary>
        public sealed class StandIn : IDisposable
        {
            private readonly Process process;
            /// <summary>
            /// GetTempFileName creates the file; the constructor deletes it at once and keeps only
            /// the unique path for the server.
            /// </summary>
            private readonly string database = Path.GetTempFileName();

            public StandIn()
            {
                File.Delete(database);
                string exe = Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "SqlServer.exe");
                // Port 0 lets the system pick a free port. The output is redirected so the
                // constructor can read the port the server reports.
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 127.0.0.1:0 \"" + database + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                string port = Regex.Match(process.StandardOutput.ReadLine() ?? "", @":(\d+),").Groups[1].Value;
                string ini = Path.GetTempFileName();
                // SQL Server's "server=host,port" form; the assert below looks for ",port;" in the
                // connection string.
                File.WriteAllText(ini, "[SFactoryDB]\nConnectionString=server=127.0.0.1," + port + ";Database=renvetoProductCheckDb;user id=sa;pwd=sa\n");
                IniReaderWriter previous = PublicVariable.iniDefault;
                PublicVariable.iniDefault = new IniReaderWriter(ini);
                // The first read of DbConfig happens while the temporary ini is current. The
                // previous ini is put back only afterwards, and the later queries keep using this
                // connection string.
                Assert.Contains("," + port + ";", ConnectionString());
                PublicVariable.iniDefault = previous;
            }

            // Its own method, so that DbConfig is first used after the settings point at the stand-in.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static string ConnectionString() => DbConfig.connectionString;

            public void Dispose()
            {
                // Kill, then wait up to five seconds, so the server has let go of the database
                // file before it is deleted.
                process.Kill();
                process.WaitForExit(5000);
                File.Delete(database);
            }
        }

        // A serial number row as the factory writes it (count 1, region and tenant 20, made by admin).
        private static void AddSn(string sn, long serialNo, int status, int testStatus, long orderId)
        {
            // Each call opens and closes its own connection.
            using (var connection = new SqlConnection(DbConfig.connectionString))
            using (var command = new SqlCommand(@"INSERT INTO renveto_product_SN (id, count, sn, serial_no, status, deleted, region, tenant_id, create_time, create_people, modify_time, modify_people, companyNo, order_id, test_status, dcm)
                VALUES (@id, 1, @sn, @serialNo, @status, 0, 20, 20, @id, 'admin', @id, 'admin', 1, @orderId, @testStatus, 1)", connection))
            {
                // @id also fills create_time and modify_time, so every row's id equals its serial
                // number.
                command.Parameters.AddWithValue("@id", serialNo);
                command.Parameters.AddWithValue("@sn", sn);
                command.Parameters.AddWithValue("@serialNo", serialNo);
                command.Parameters.AddWithValue("@status", status);
                command.Parameters.AddWithValue("@testStatus", testStatus);
                command.Parameters.AddWithValue("@orderId", orderId);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds an order whose name comes from its id; the Status property is left unset.
        /// </summary>
        private static RenvetoOrderInfo Order(long id, long startSn, long endSn, int companyNo) =>
            new RenvetoOrderInfo { Id = id, orderName = "order " + id, StartSn = startSn, EndSn = endSn, CompanyNo = companyNo };

        [Fact]
        public void FindBySnReturnsOnlyTheSerialNumberUnderTest()
        {
            AddSn("30801318810100000101", 0x000100000101, 1, 1, 0);
            AddSn("30801318810100000102", 0x000100000102, 0, 0, 0);

            ProductSN found = ProductSNQuery.findBySn("30801318810100000101");
            Assert.Equal(0x000100000101, found.SerialNo);
            Assert.Equal(1, found.Status);
            // The second row has status 0. The one-argument lookup returns null for it, just as it
            // does for a number that does not exist.
            Assert.Null(ProductSNQuery.findBySn("30801318810100000102"));
            Assert.Null(ProductSNQuery.findBySn("30801318810199999999"));
        }

        [Fact]
        public void PrintingALabelMarksTheTestedSerialNumberPrinted()
        {
            AddSn("30801318810100000201", 0x000100000201, 1, 1, 0);
            // The two-argument overload finds the row, and a new row has PrintStatus 0.
            Assert.Equal(0, ProductSNQuery.findBySn(1, "30801318810100000201").PrintStatus);
            Assert.Equal(1, ProductSNQuery.findBySn(1, "30801318810100000201").dcm); // the S panel's customer DCM check

            // After this call the row must have PrintStatus 1 and appear in the list for test
            // status 2.
            Assert.True(ProductSNQuery.UpdateTestStatus("30801318810100000201", 1, 1));
            Assert.Equal(1, ProductSNQuery.findBySn(1, "30801318810100000201").PrintStatus);
            Assert.Contains(ProductSNQuery.GetListByTestStatus(2), p => p.SN == "30801318810100000201" && p.PrintStatus == 1);
            // The KNX lookup takes the numeric serial_no and returns the same row.
            Assert.Equal("30801318810100000201", ProductSNQuery.findByKnxID(0x000100000201).SN);
            Assert.Null(ProductSNQuery.findBySn(1, "30801318810199999999"));
        }

        [Fact]
        public void ASerialNumberWithItsTestStatusIsMarkedUsed()
        {
            AddSn("30801318810100000501", 0x000100000501, 0, 1, 0);
            // The one-argument lookup does not return a status 0 row until UpdateTestStatus sets
            // its Status to 1.
            Assert.Null(ProductSNQuery.findBySn("30801318810100000501"));
            Assert.True(ProductSNQuery.UpdateTestStatus("30801318810100000501", 1));
            Assert.Equal(1, ProductSNQuery.findBySn("30801318810100000501").Status);
        }

        [Fact]
        public void TheHistoryListsPrintedSerialNumbersPastAnUnprintedOne()
        {
            AddSn("30801318810100000601", 0x000100000601, 1, 1, 0);
            Assert.True(ProductSNQuery.UpdateTestStatus("30801318810100000601", 1, 1));
            AddSn("30801318810100000602", 0x000100000602, 1, 1, 0);
            Assert.True(ProductSNQuery.UpdateTestStatus("30801318810100000602", 2, "retest")); // newest, so listed first
            // Adds a print log entry so the history page has log data next to the serial numbers.
            Assert.True(RenvetoLogQuery.Insert(new RenvetoLog { DoAction = "print", CreateTime = "1", ModifyTime = "1", ActionType = 1 }));
            PublicVariable.iniOthers = new IniReaderWriter(Path.Combine(Path.GetTempPath(), "forms-no-language.ini"));
            IniReaderWriter previous = PublicVariable.iniDefault;
            string ini = Path.GetTempFileName();
            PublicVariable.iniDefault = new IniReaderWriter(ini);
            try
            {
                using (var f = new FrmPrintCodeFrm())
                {
                    ((TabControl)f.Controls.Find("printPage", true)[0]).SelectedIndex = 1;
                    // The handler is called directly after the tab change, so the history grid is
                    // filled before it is read.
                    typeof(FrmPrintCodeFrm).GetMethod("printPage_SelectedIndexChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(f, new object[] { null, EventArgs.Empty });
                    // Column 1 of the history grid holds the serial number.
                    var sns = ((DataGridView)f.Controls.Find("snDataGridview", true)[0]).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value as string);
                    Assert.Contains("30801318810100000601", sns);
                    // The row updated with status 2 and "retest" must not be listed.
                    Assert.DoesNotContain("30801318810100000602", sns);
                }
            }
            finally
            {
                PublicVariable.iniDefault = previous;
                File.Delete(ini);
            }
        }

        [Fact]
        public void TheSPanelReadsThePresetDeviceAndFindsItsSerialNumberInTheDatabase()
        {
            AddSn("30801318810100000301", 0x000100000301, 1, 1, 0);
            // the simulated line's default settings preset the S panel at 1.1.30
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(SimulatedLine).Assembly.Location), "FalconConnections.xml"));
            string ini = Path.GetTempFileName();
            File.WriteAllText(ini, "[Print]\naddress=1.1.30\n");
            IniReaderWriter previous = PublicVariable.iniDefault;
            PublicVariable.iniDefault = new IniReaderWriter(ini);
            PublicVariable.iniOthers = new IniReaderWriter(Path.Combine(Path.GetTempPath(), "forms-no-language.ini"));
            // Turns on the S panel path for this test; the finally block turns it off again.
            PublicVariable.isS = true;
            // A failed check or lookup shows a message box (Mono's MessageBoxForm): its text is kept and the box closed.
            var boxes = new List<object>();
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                // ToArray copies the open forms first, because closing a box changes
                // Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    // Keeps the box's private text, so a failing test can show what the form
                    // reported.
                    boxes.Add(box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            try
            {
                using (var f = new FrmPrintCodeFrm())
                {
                    closer.Start();
                    typeof(FrmPrintCodeFrm).GetMethod("btnRead_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(f, new object[] { null, EventArgs.Empty });
                    // The form fields must show these values for the device preset at 1.1.30 and
                    // its serial number row.
                    Assert.Equal(new[] { "2112", "0001:00000301", "30801318810100000301", "5WG1 211-2AB13", "Siemens 9A26 V0.1", "$000400000000" },
                        new[] { "lbDeviceAppVersionHex", "txtHex1", "tbMacDec", "lbDeviceProductType", "applicationTbox", "hardwareTbox" }
                            .Select(n => f.Controls.Find(n, true)[0].Text));
                }
                // No box was seen, so no check or lookup failed while the button handler ran.
                Assert.Empty(boxes);
            }
            finally
            {
                closer.Dispose();
                PublicVariable.isS = false;
                PublicVariable.iniDefault = previous;
                File.Delete(ini);
            }
        }

        [Fact]
        public void AnOrderWhoseRangeOverlapsALiveOneIsRefused()
        {
            Assert.True(RenvetoOrderInfoQuery.InsertData(Order(301, 1000, 1999, 3)));
            // 1500 to 2500 overlaps 1000 to 1999 for the same company, so this order is refused.
            Assert.False(RenvetoOrderInfoQuery.InsertData(Order(302, 1500, 2500, 3)));
            // 2000 comes right after 1999, so adjacent ranges are accepted.
            Assert.True(RenvetoOrderInfoQuery.InsertData(Order(303, 2000, 2999, 3)));

            Assert.Equal(new long[] { 301, 303 }, RenvetoOrderInfoQuery.GetOrderList().Where(o => o.CompanyNo == 3).Select(o => o.Id).OrderBy(id => id));
        }

        [Fact]
        public void ClosingAnOrderClosesItsBatchesAndSerialNumbersTogether()
        {
            RenvetoOrderInfo order = Order(401, 4000, 4999, 4);
            Assert.True(RenvetoOrderInfoQuery.InsertData(order));
            Assert.True(ProductBatchQuery.Insert(new ProductBatch { BatchMin = 4000, BatchMax = 4099, CompanyNo = 4, BatchName = "batch 1", orderId = 401 }));
            AddSn("30801318810100000401", 0x000100000401, 0, 0, 401);
            AddSn("30801318810100000402", 0x000100000402, 0, 0, 402);

            // Status 1 is set on the order before deleteOrder is called.
            order.Status = 1;
            Assert.True(RenvetoOrderInfoQuery.deleteOrder(order));

            // The order stays in the list with status 1 instead of being removed.
            Assert.Equal(1, RenvetoOrderInfoQuery.GetOrderList().Single(o => o.Id == 401).Status);
            Assert.Empty(ProductBatchQuery.GetListByOrderId(401));
            // This number, which belongs to order 401, was added with status 0, which the
            // one-argument lookup ignores. Finding it now shows that closing the order changed its
            // status.
            Assert.NotNull(ProductSNQuery.findBySn("30801318810100000401"));
            // The number belonging to order 402 is left alone and stays invisible.
            Assert.Null(ProductSNQuery.findBySn("30801318810100000402"));
        }

        [Fact]
        public void DeletingACompanysTwoBatchesReportsSuccess()
        {
            Assert.True(ProductBatchQuery.Insert(new ProductBatch { BatchMin = 6000, BatchMax = 6099, CompanyNo = 6, BatchName = "batch 1", orderId = 601 }));
            Assert.True(ProductBatchQuery.Insert(new ProductBatch { BatchMin = 6100, BatchMax = 6199, CompanyNo = 6, BatchName = "batch 2", orderId = 601 }));

            Assert.True(ProductBatchQuery.DeleteByCompanyNo(6));
            // With both batches deleted, the lookup by company number returns null.
            Assert.Null(ProductBatchQuery.GetBycompanyNo(6));
        }

        [Fact]
        public void AFailingStatementReachesTheCallerAsAnError()
        {
            Assert.True(RenvetoOrderInfoQuery.InsertData(Order(501, 5000, 5999, 5)));
            // Two orders made in the same tick share their id.
            var error = Assert.Throws<SqlException>(() => RenvetoOrderInfoQuery.InsertData(Order(501, 6000, 6999, 5)));
            Assert.Contains("UNIQUE", error.Message, StringComparison.OrdinalIgnoreCase);
        }
    }
}
