/*
 * Holds the main form's helpers and event handlers for resetting the screen after a migration,
 * splitting paths, opening result files and picking the destination. The integer field
 * c78866c75315e40703da4114f768d2e97 steers both ClearAllFields and BtnDestinFolder_Click. Zero
 * takes one branch, 16 through 23 take another, and 0 and 4 also hide the sub-option controls.
 * Both methods write strFoundPath, and the two process-launching handlers pass strResultFilePath
 * to the program they start. ClearAllFields may be called from any thread, because it re-enters
 * itself on the UI thread through Invoke.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using QuadeRio.Properties;

namespace QuadeRio
{
    public partial class frmMainControl : Form
    {
        #region Methods and Events

        #region All Responses
        #region Clear all field and text
        /// <summary>
        /// Reset all fields and controls after a migration
        /// </summary>
        private void ClearAllFields()
        {
            try
            {
                // The control's InvokeRequired decides the thread: on the UI thread the reset runs
                // directly, otherwise the else branch marshals the whole method back to it.
                if (!c503ed10e0485122812d15d62967b7126.InvokeRequired)
                {
                    btnStart.Enabled = true;
                    btnAbout.Enabled = true;
                    c0b743f4769c396e1284b84d71cf7240e.Clear();
                    bool fc = cf913b2659379ae13e0a9e66b7c736688.Focus();
                    c503ed10e0485122812d15d62967b7126.Text = string.Empty;
                    txtDestinationPath.Text = string.Empty;
                    progressBar1.Value = 0;
                    progressBar1.Visible = false;
                    progressBar2.Visible = false;
                    c25a3401c7501d9d59befc6d8a5fd1103.Visible = false;
                    lblStatus.Text = string.Empty;
                    cf913b2659379ae13e0a9e66b7c736688.Text = string.Empty;
                    lblMigrationCount.Text = string.Empty;
                    btnStart.Text = Resources.FileFindFolder;
                    btnAbout.Text = Resources.BtnAboRetext;
                    // Cleared together with the counters below, so no flag from the finished run
                    // carries into the next one.
                    c92ca4476c0a49bf9d2f6127427875024 = false;
                    cmbSaveAs.Enabled = true;
                    // Values 16 and 17 relabel the start button with the public-folder text, but
                    // only when chkGGoogle is ticked; otherwise the text set just above stays.
                    if (c78866c75315e40703da4114f768d2e97 == 16 || c78866c75315e40703da4114f768d2e97 == 17)
                    {
                        if (chkGGoogle.Checked)
                            btnStart.Text = Resources.FileFindPublicFolder;
                    }
                    // Values 0 and 4 hide and disable the sub-option combo and its label; every
                    // other value shows them, although the 16–23 branch below hides them again.
                    if (c78866c75315e40703da4114f768d2e97 == 0 || c78866c75315e40703da4114f768d2e97 == 4)
                    {
                        cmbSubOption.Visible = false;
                        lblSubOption.Visible = false;
                        cmbSubOption.Enabled = false;
                        lblSubOption.Enabled = false;
                    }
                    else
                    {
                        cmbSubOption.Visible = true;
                        lblSubOption.Visible = true;
                        cmbSubOption.Enabled = true;
                        lblSubOption.Enabled = true;
                    }
                    // Separate output files are offered only when more than one mbox file is
                    // loaded; with zero or one, the box keeps its current enabled state.
                    if (srcMboxFiles.Count > 1)
                        chkSeparateFiles.Enabled = true;
                    chkUseFolder.Enabled = true;
                    txtFolderPath.Enabled = true;
                    // Values 16 through 23 inclusive share this branch, which tears down the
                    // client and swaps the destination-path controls for the account fields.
                    if (c78866c75315e40703da4114f768d2e97 == 16 || c78866c75315e40703da4114f768d2e97 == 17 || c78866c75315e40703da4114f768d2e97 == 18 || c78866c75315e40703da4114f768d2e97 == 19 || c78866c75315e40703da4114f768d2e97 == 20 || c78866c75315e40703da4114f768d2e97 == 21 || c78866c75315e40703da4114f768d2e97 == 22 || c78866c75315e40703da4114f768d2e97 == 23)
                    {
                        //dispose client so it is created again for the next migration
                        try
                        {
                            // Any exception from Dispose is swallowed, so a client that is already
                            // broken still reaches the null assignment below.
                            Client.Dispose();
                        }
                        catch
                        {
                        }
                        // With the field null, the next migration has to build a new client
                        // instead of reusing this one.
                        Client = null;
                        // A mapped run ticks chkPST; the next run starts unmapped.
                        chkPST.Checked = false;
                        strFoundPath = Resources.PgbEqual;
                        cmbSubOption.Visible = false;
                        lblSubOption.Visible = false;
                        lblDestPath.Visible = false;
                        txtDestinationPath.Visible = false;
                        btnDestPath.Visible = false;
                        lblUserName.Visible = true;
                        emailID.Visible = true;
                        // Value 16 hides the password row; 17 to 23 show it, while the user-name
                        // row is shown for all of them.
                        if (c78866c75315e40703da4114f768d2e97 == 16)
                        {
                            lblPassword.Visible = false;
                            password.Visible = false;
                        }
                        else
                        {
                            lblPassword.Visible = true;
                            password.Visible = true;
                        }
                        emailID.Enabled = true;
                        password.Enabled = true;
                        txtServer.Enabled = true;
                        txtTargetPort.Enabled = true;
                    }
                    else if (c78866c75315e40703da4114f768d2e97 == 0)
                        chkSeparateFiles.Visible = true;
                    else
                        chkSeparateFiles.Visible = false;
                    chkReportOutputFormat.Enabled = true;
                    chkWordOption.Enabled = true;
                    chkPdfOption.Enabled = true;
                    txtDestinationPath.Enabled = true;
                    btnDestPath.Enabled = true;
                    // The string, the counter and the two collections below are emptied last,
                    // after the controls, so the next run starts from zero state.
                    c18eedd4ec258abc43445537c00aacd5d = string.Empty;
                    ceedaa933b9eb8a33e407c716a2b9543d = 0;
                    c67cf7c1d60590d43e264ef9798d9d1bc.Clear();
                    c02c70a2fc35286a51ddad1a14e5bf1f0.Clear();
                    lblMailCount.Visible = false;
                }
                else
                {
                    // Invoke blocks until the call has finished on the UI thread, where
                    // InvokeRequired is false and the first branch does the reset.
                    ResetFormDelegate a = new ResetFormDelegate(ClearAllFields);
                    object d = this.Invoke(a, new object[] { });
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Get folder name without / got and got \ 
        /// <summary>
        /// Get the part after the last \
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        private string GetLastFolderName(string log)
        {
            // Example: "C:\a\b.txt" gives n = 4, so Substring(5, 10 - 4 - 1) returns "b.txt". A
            // trailing backslash yields an empty string, and a path with no backslash comes back
            // unchanged.
            int n = log.LastIndexOf("\\");
            if (n != -1)
            {
                string value = log.Substring(n + 1, log.Length - n - 1);
                return value;
            }
            else
                return log;
        }
        #endregion

        #region Take out folder name from path
        /// <summary>
        /// Get the part before the last \
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        private string replaceLastBy(string log)
        {
            // Example: "C:\a\b.txt" returns "C:\a", the counterpart of GetLastFolderName. Input
            // without a backslash is returned as is.
            int n = log.LastIndexOf(@"\");
            return n != -1 ? log.Substring(0, n) : log;
        }
        #endregion

        #region Change string to upper char at first
        /// <summary>
        /// Take a string and change it be like Abc
        /// </summary>
        /// <param name="Txt"></param>
        /// <returns></returns>
        private string TitleStr(string Txt) => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Txt.ToLower());
        #endregion

        #region Open result file
        //Open result file in an external program
        private void BtnDesComputer_Click(object _, EventArgs __)
        {
            // WaitForExit blocks the UI thread, so the form stays unresponsive until the external
            // program is closed. Only then is ResultFileExists checked.
            var child = Process.Start(Resources.ProcessNotepad, strResultFilePath);
            child.WaitForExit();
            child.Dispose();
            bool c = ResultFileExists();
        }
        #endregion

        #region Confirm exit on form close
        private void frmMainControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            string msgbox_str = Resources.MsgExit;
            MessageBoxButtons msgbox_button = MessageBoxButtons.YesNo;
            // Only Yes lets the form close; No, or closing the box, sets Cancel and keeps the form
            // open.
            DialogResult msgbox_result = MessageBox.Show(msgbox_str, strMessageBoxCaption, msgbox_button, MessageBoxIcon.Question);
            if (msgbox_result == DialogResult.Yes)
                e.Cancel = false;
            else
                e.Cancel = true;
        }
        #endregion

        #region Validating
        /// <summary>
        /// Validating handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMainControl_Validating(object sender, CancelEventArgs e)
        {
        }
        #endregion

        #region Open destination form
        /// <summary>
        /// Open destination folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDestinFolder_Click(object _, EventArgs __)
        {
            // A nonzero value means the output goes into a folder, picked with the folder browser.
            // Zero means a single file, chosen through the save dialog.
            if (c78866c75315e40703da4114f768d2e97 != 0)
            {
                txtDestinationPath.Text = string.Empty;
                // Emptying SelectedPath makes the browser open with nothing preselected, rather
                // than on the last choice.
                folderBrowserDialog1.SelectedPath = string.Empty;
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Add a subfolder named by the migration date
                    string cd = DateTime.Now.ToString("D");
                    string newFolderName = folderBrowserDialog1.SelectedPath;
                    // The long date text ("D" format, current culture) is joined on as a
                    // subfolder. CreateDirectory builds any missing levels and does not fail if
                    // the folder already exists.
                    newFolderName += Resources.BckSlsh + cd;
                    DirectoryInfo di = System.IO.Directory.CreateDirectory(newFolderName);
                    txtDestinationPath.Text = newFolderName;
                    // Each branch writes its own resource value into strFoundPath, so the choice
                    // made here is recorded for code that reads that field later.
                    strFoundPath = Resources.PgbEqual;
                }
            }
            else if (c78866c75315e40703da4114f768d2e97 == 0)
            {
                txtDestinationPath.Text = string.Empty;
                // The suggested file name is the resource prefix followed by the long date. The
                // user can still change it in the dialog.
                string dt = DateTime.Now.ToString("D");
                string fileNameSave = Resources.FIleNameMergedStar + dt;
                saveFileDialogOutput.FileName = fileNameSave;
                if (saveFileDialogOutput.ShowDialog() == DialogResult.OK)
                {
                    // The path box is filled only on OK; a cancelled dialog leaves it empty,
                    // because it was cleared above.
                    txtDestinationPath.Text = saveFileDialogOutput.FileName;
                    strFoundPath = Resources.FileFindPublicFolder;
                }
            }
        }
        #endregion

        #region About form show
        /// <summary>
        /// Show the about box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAbout_Click(object _, EventArgs __)
        {
            // ShowDialog is modal, so the main form waits until the About box is closed.
            DialogResult result = new About().ShowDialog();
        }
        #endregion

        #region Check for huge file
        /// <summary>
        /// Run the file count tool if it exists
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHowManyFiles(object sender, EventArgs e)
        {
            // The tool starts only if a file exists at the resource path, and it gets
            // strResultFilePath as its argument. Otherwise the click does nothing.
            if (File.Exists(Resources.HowManyFilesTools))
            {
                // As in BtnDesComputer_Click, the UI thread waits for the tool to exit before the
                // result file is checked.
                var child = Process.Start(Resources.HowManyFilesTools, strResultFilePath);
                child.WaitForExit();
                child.Dispose();
                bool b = ResultFileExists();
            }
        }
        #endregion

        #region Focus on form
        private void Btn_MasageDestFolder(object _, EventArgs __)
        {
        }
        #endregion

        #region Change destination folder selection
        /// <summary>
        /// Store the selected destination folder index
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChooseDestinationExtension(object _, EventArgs __)
        {
            // The stored index is -1 when the combo has no selection.
            intSubOptionIndex = cmbSubOption.SelectedIndex;
        }
        #endregion
        #endregion

        #endregion
    }
}
