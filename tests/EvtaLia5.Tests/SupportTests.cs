/*
 * Two language-support tests. The first points PublicVariable.iniDefault at a temporary ini and
 * writes LanguageID values there. It then checks that ReadProgramNameAndVersion maps 0 to
 * constEnglish and 1 to constChanese. The second writes a caption into Language\Eng.ini beside the
 * test output and checks that ReadLanguage puts it on a button nested inside a panel.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EIBA.Interop.Falcon;
using EvtaLia._5;
using Xunit;

namespace EvtaLia5.Tests
{
    public class SupportTests
    {
        [Fact]
        public void LanguageIdWrittenBySwitchIsReadBackAtStart()
        {
            // A Guid name keeps the file unique, and the finally block deletes it.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                PublicVariable.iniDefault = new IniReaderWriter(file);
                // what FrmMain.tsmiEnglish_Click / tsmiChinese_Click write
                PublicVariable.iniDefault.WriteValue("Language", "LanguageID", "0");
                // This is called again after each write so that the language read always reflects
                // the latest value.
                PublicFunction.ReadProgramNameAndVersion();
                Assert.Equal(PublicVariable.constEnglish, PublicVariable.ProgramLanguage);

                PublicVariable.iniDefault.WriteValue("Language", "LanguageID", "1");
                PublicFunction.ReadProgramNameAndVersion();
                Assert.Equal(PublicVariable.constChanese, PublicVariable.ProgramLanguage);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ReadLanguagePutsTheIniCaptionOnTheFormsControl()
        {
            // Localization reads Language\Eng.ini under the program (here: test output) folder, section = form name, key = control name
            new IniReaderWriter(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "\\Language\\Eng.ini").WriteValue("SupportTestForm", "btnOk", "Confirm");
            PublicVariable.ProgramLanguage = PublicVariable.constEnglish;
            using (Form frm = new Form { Name = "SupportTestForm" })
            {
                // The button sits in a panel, not directly on the form, so the test also covers
                // controls below the top level.
                Panel pnl = new Panel();
                Button btn = new Button { Name = "btnOk", Text = "OK" };
                pnl.Controls.Add(btn);
                frm.Controls.Add(pnl);
                Localization.ReadLanguage(frm);
                Assert.Equal("Confirm", btn.Text);
            }
        }
    }
}
