/*
 * Copies the database file named by the Data Source part of OledbHelper.DbDataConnString out to,
 * or in from, a path the user types or picks. DataFile extracts that path on every click, Save
 * copies the live file to txtPath, and Open copies txtPath over the live file. Both overwrite
 * their target, and a failure shows a localized prefix and the exception text in lbStatus.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// FrmMain tsmP1 (not wired in the first commit): the project is the user device database
    /// (OledbHelper.DbDataConnString). Save copies it to the chosen file; Open replaces it with one.
    /// </summary>
    public partial class FrmProject : Form
    {
        private string strSection = "FrmProject";

        public FrmProject()
        {
            InitializeComponent();
        }

        private void FrmProject_Load(object sender, EventArgs e)
        {
            Localization.ReadLanguage(this);
        }

        private static string DataFile()
        {
            // Takes the text after "Data Source=" up to the next semicolon, ignoring case, e.g.
            // "Provider=X;Data Source=C:\db\a.mdb;" gives "C:\db\a.mdb"; with no match the group
            // is empty and the copy calls then throw into their catch.
            return Regex.Match(OledbHelper.DbDataConnString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar);
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "mdb|*.mdb";
            // No overwrite prompt, because the same picked path also feeds Open, which needs an
            // existing file.
            sfd.OverwritePrompt = false;
            if (sfd.ShowDialog() == DialogResult.OK) txtPath.Text = sfd.FileName;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                File.Copy(DataFile(), txtPath.Text.Trim(), true);
                lbStatus.Text = "OK";
            }
            catch (Exception ex)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00000") + " " + ex.Message;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // The explicit throw makes the exception message the path itself, so the status
                // reads prefix plus path.
                if (!File.Exists(txtPath.Text.Trim())) throw new FileNotFoundException(txtPath.Text.Trim());
                File.Copy(txtPath.Text.Trim(), DataFile(), true);
                lbStatus.Text = "OK";
            }
            catch (Exception ex)
            {
                lbStatus.Text = PublicVariable.iniOthers.ReadValue(strSection, "00001") + " " + ex.Message;
            }
        }
    }
}
