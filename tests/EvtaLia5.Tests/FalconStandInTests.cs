/*
 * Writes a two-connection settings file beside the driver's assembly and points the program's ini
 * at a temporary file. It then drives FrmCommunication through its private members by reflection:
 * it fills the interface list, selects the second connection and applies it. The test expects the
 * choice in three places: the driver's default connection, the static
 * KnxFalconCommunicate.strInterface and the Connection section of the ini. The finally block
 * resets the static name and deletes both files, because statics and the settings file outlive the
 * test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using EvtaLia._5;
using KnxCommunication;
using Xunit;

namespace EvtaLia5.Tests
{
    // The KNX interface driver stand-in (stubs/Falcon), through the program's own callers.
    [Collection("Falcon")]
    public class FalconStandInTests
    {
        /// <summary>
        /// Built from the folder of the assembly that contains ConnectionManagerClass; internal, so
        /// other tests can reach the same path.
        /// </summary>
        internal static readonly string Settings =
            Path.Combine(Path.GetDirectoryName(typeof(ConnectionManagerClass).Assembly.Location), "FalconConnections.xml");

        /// <summary>
        /// Finds a non-public instance method by name only. A wrong name makes GetMethod return
        /// null, so Invoke fails with NullReferenceException. An overloaded name throws
        /// AmbiguousMatchException.
        /// </summary>
        private static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        [Fact]
        public void CommunicationApplyMakesTheChosenConnectionTheDefault()
        {
            const string edi = "{1aa85487-4a36-477f-ba07-5020743d4cb2}";
            File.WriteAllText(Settings, "<FalconConnections Default=\"Line A\">" +
                "<Connection Name=\"Line A\" Edi=\"" + edi + "\" Parameters=\"Line=Simulated;MaxApdu=55\" LocalAddress=\"4607\" />" +
                "<Connection Name=\"Line B\" Edi=\"" + edi + "\" Parameters=\"Line=Simulated;MaxApdu=15\" LocalAddress=\"4606\" />" +
                "</FalconConnections>");
            string ini = Path.GetTempFileName();
            PublicVariable.iniDefault = new IniReaderWriter(ini);
            try
            {
                using (var frm = new FrmCommunication(""))
                {
                    Call(frm, "getInterface");
                    var cb = (ComboBox)typeof(FrmCommunication).GetField("cbInterface", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm);
                    // The combo box must list the connection names in the order the file gives
                    // them.
                    Assert.Equal(new[] { "Line A", "Line B" }, cb.Items.Cast<object>().Select(x => x.ToString()));
                    // Index 1 is "Line B", the connection that is not the file's current default,
                    // so a passing test shows the default really moved.
                    cb.SelectedIndex = 1;
                    Call(frm, "ApplyAndClose", false);
                }
                Assert.Equal("Line B", new ConnectionManagerClass().GetDefaultConnection().Name);
                Assert.Equal("Line B", KnxFalconCommunicate.strInterface);
                Assert.Equal("Line B", PublicVariable.iniDefault.ReadValue("Connection", "Name"));
            }
            finally
            {
                KnxFalconCommunicate.strInterface = "";
                File.Delete(Settings);
                File.Delete(ini);
            }
        }
    }
}
