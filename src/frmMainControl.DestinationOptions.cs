/*
 * Event handlers of the main form that pick where migration output goes and show or hide the
 * controls for each export or import mode. The destination choice depends on the rdbPst and rdbMsg
 * radio buttons, then on the numeric field c78866c75315e40703da4114f768d2e97. The handlers build
 * default names from a timestamp and share state through txtDestinationPath, saveFileDialogOutput
 * and destMailFile, which is set to "None" when output is a folder and to "default" when it is a
 * file picked through the save dialog. A grid cell click must come before the context menu
 * handler, because the click stores the row index that the menu handler reads. startImportThread
 * then starts the migration on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using Domino;



namespace QuadeRio
{
    public partial class frmMainControl : Form
    {

        /// <summary>
        /// Chooses the destination: a new timestamped folder, a PST file name, or a multi-format
        /// export target, depending on the output mode.
        /// </summary>
        private void btnDestPath_Click(object sender, EventArgs e)
        {
            // For PST or MSG output, a subfolder named zMigrator_ plus the timestamp is created at
            // once under the folder the user picks.
            if (rdbPst.Checked || rdbMsg.Checked)
            {
                // The text box and dialog are cleared first, so a cancelled dialog leaves the
                // destination blank rather than stale.
                txtDestinationPath.Text = "";
                folderBrowserDialog1.SelectedPath = "";

                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The format uses a 12-hour clock, so tt adds the AM/PM marker to keep names
                    // distinct. Dots replace colons because Windows does not allow colons in file
                    // names.
                    string curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");
                    string resultPath = folderBrowserDialog1.SelectedPath;
                    resultPath = resultPath + "\\zMigrator_" + curdate;
                    // CreateDirectory makes the folder before any migration runs, and does nothing
                    // if the folder already exists.
                    Directory.CreateDirectory(resultPath);
                    txtDestinationPath.Text = resultPath;
                    destMailFile = "None";

                }
            }
            else
            {


                // Values other than 0 and 14 use the folder picker. 0 opens the PST save dialog
                // and 14 opens the multi-format save dialog.
                if (c78866c75315e40703da4114f768d2e97 != 0 && c78866c75315e40703da4114f768d2e97 != 14)
                {
                    txtDestinationPath.Text = "";
                    folderBrowserDialog1.SelectedPath = "";

                    if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                    {

                        string curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");
                        string resultPath = folderBrowserDialog1.SelectedPath;
                        resultPath = resultPath + "\\zMigrator_" + curdate;

                        // For 15 the chosen folder is used as it is, with no timestamped
                        // subfolder. It goes into strBaseImportPath, and destMailFile is left
                        // unchanged.
                        if (c78866c75315e40703da4114f768d2e97 != 15)
                        {
                            DirectoryInfo result = Directory.CreateDirectory(resultPath);
                            txtDestinationPath.Text = resultPath;
                            destMailFile = "None";
                        }
                        else
                        {
                            resultPath = folderBrowserDialog1.SelectedPath;
                            txtDestinationPath.Text = resultPath;
                            strBaseImportPath = resultPath;

                        }

                    }
                }
                else if (c78866c75315e40703da4114f768d2e97 == 0)
                {
                    string strResultFile = "";

                    string curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");

                    // With one source file the default name is built from it. For example,
                    // "C:\mail\inbox.mbx" gives "inbox.mbx" after the last backslash, then
                    // "<timestamp>_inbox".
                    if (srcMboxFiles.Count == 1)
                    {
                        string tmpFilePath = "";
                        int index1 = srcMboxFiles[0].ToString().LastIndexOf('\\');
                        // A source path with no backslash leaves strResultFile empty, so the
                        // dialog opens with a blank name.
                        if (index1 != -1)
                        {
                            tmpFilePath = (srcMboxFiles[0].ToString().Substring(index1 + 1));

                            // This drops the extension, so "inbox.mbx" becomes "inbox". With
                            // folders added, the whole last segment is kept.
                            if (!blAddFolders)
                                tmpFilePath = Path.GetFileNameWithoutExtension(tmpFilePath);

                            strResultFile = curdate + "_" + tmpFilePath;
                            saveFileDialogOutput.FileName = strResultFile;

                        }
                    }
                    else
                    {
                        // With several sources, separate output files get only the timestamp as a
                        // base name, while one combined file gets the "Archives_" prefix.
                        if (chkSeparateFiles.Checked)
                        {
                            strResultFile = curdate;
                            saveFileDialogOutput.FileName = strResultFile;
                        }
                        else
                        {
                            strResultFile = "Archives_" + curdate;
                            saveFileDialogOutput.FileName = strResultFile;
                        }
                    }


                    saveFileDialogOutput.Filter = "PST Files (*.pst)|*.pst";

                    // On cancel the method returns before touching txtDestinationPath, so any
                    // earlier destination stays in place.
                    if (saveFileDialogOutput.ShowDialog() != DialogResult.OK)
                        return;


                    // The folder part of the chosen path becomes InitialDirectory, so the next
                    // save dialog opens where the user last saved.
                    int index = saveFileDialogOutput.FileName.ToString().LastIndexOf('\\');
                    if (index != -1)
                    {
                        string tmpstr = saveFileDialogOutput.FileName.Substring(0, index);
                        saveFileDialogOutput.InitialDirectory = tmpstr;
                    }

                    txtDestinationPath.Text = saveFileDialogOutput.FileName;
                    // After the full path is copied to the text box, FileName goes back to the
                    // suggested default name instead of the chosen path.
                    saveFileDialogOutput.FileName = strResultFile;
                    destMailFile = "default";
                }
                else if (c78866c75315e40703da4114f768d2e97 == 14)
                {
                    string curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");
                    string defaultFile = "Archives_" + curdate;
                    saveFileDialogOutput.FileName = defaultFile;

                    // Four filter entries are offered, but only the chosen path is stored here.
                    // Which filter was picked is not read in this handler.
                    saveFileDialogOutput.Filter = "Office365 CSV Files (*.csv)|*.csv|Google CSV Files (*.csv)|*.csv|Box (*.tgz)|*.tgz|Folder|.";

                    if (saveFileDialogOutput.ShowDialog() == DialogResult.OK)
                    {
                        txtDestinationPath.Text = saveFileDialogOutput.FileName;
                        destMailFile = "default";
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the suggested output name when the output type changes, using the same
        /// separate-files rule as the other handlers.
        /// </summary>
        private void rdbMsgOrPst_CheckedChanged(object sender, EventArgs e)
        {
            string curdate;

            if (chkSeparateFiles.Checked == false)
            {
                curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");
                String defaultFile = "\\Archives_" + curdate;
                saveFileDialogOutput.FileName = defaultFile;
                // The text box shows the folder, the name and a "(See created folder)" note. It is
                // display text, not a usable path.
                txtDestinationPath.Text = saveFileDialogOutput.InitialDirectory + "\\" + defaultFile + " (See created folder)";
            }
            else
            {
                curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");
                String defaultFile = curdate;
                saveFileDialogOutput.FileName = defaultFile;
                txtDestinationPath.Text = saveFileDialogOutput.InitialDirectory + "\\" + defaultFile + " (See created folder)";
            }



        }

        /// <summary>
        /// Row index -1 is the header row, so only data cells in column 2 open the menu. The row is
        /// kept in the menu's Tag for tsmDataGridControl_Click.
        /// </summary>
        private void tblCollectionView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 2)
            {
                contextMenuStrip1.Tag = e.RowIndex;
                contextMenuStrip1.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Switches the form to PST export. It shows the save-as and mbox controls, hides the
        /// credential and server fields, and resets the destination to the Desktop.
        /// </summary>
        private void optExportPst_Click(object sender, EventArgs e)
        {
            cmbSaveAs.Visible = true;
            cmbSaveAs.Enabled = true;
            cmbImportType.Visible = false;
            cmbSaveAs.SelectedIndex = 0;
            tabControlMain.TabPages.Remove(tabPageExtra);
            lblDestPath.Visible = true;
            txtDestinationPath.Visible = true;
            btnDestPath.Visible = true;
            lblUserName.Visible = false;
            emailID.Visible = false;
            lblPassword.Visible = false;
            password.Visible = false;
            lblDomain.Visible = false;
            lblServer.Visible = false;
            txtServer.Visible = false;
            txtDomain.Visible = false;
            ckbMboxImport.Visible = true;
            cmbMboxImport.Visible = true;
            cmbMailbox.Visible = false;
            lblMailbox.Visible = false;
            txtDestinationPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialogOutput.InitialDirectory = txtDestinationPath.Text;
            destMailFile = "default";
            saveFileDialogOutput.Filter = "PST Files (*.pst)|*.pst";

            string curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");

            // When folders are added, the first source entry's last path segment is kept whole,
            // extension included. This branch expects srcMboxFiles to hold at least one entry.
            if (blAddFolders)
            {
                string folderName = "";
                int index = srcMboxFiles[0].ToString().LastIndexOf('\\');
                if (index != -1)
                {
                    folderName = srcMboxFiles[0].ToString().Substring(index + 1);
                    string resultFile = curdate + "_" + folderName;
                    saveFileDialogOutput.FileName = resultFile;
                    txtDestinationPath.Text = txtDestinationPath.Text + "\\" + resultFile + " (See created folder)";
                }
                // Separate files are turned off and locked while folders are added, so output is
                // named only from the first source.
                chkSeparateFiles.Enabled = false;
                chkSeparateFiles.Checked = false;
            }
            else if (srcMboxFiles.Count == 1)
            {
                string fileName = "";
                int index = srcMboxFiles[0].ToString().LastIndexOf('\\');
                if (index != -1)
                {
                    fileName = srcMboxFiles[0].ToString().Substring(index + 1);
                    // Same extension strip as in btnDestPath_Click.
                    fileName = Path.GetFileNameWithoutExtension(fileName);
                    string resultFile = curdate + "_" + fileName;
                    saveFileDialogOutput.FileName = resultFile;
                    txtDestinationPath.Text = txtDestinationPath.Text + "\\" + resultFile + " (See created folder)";
                }
            }
            else if (!chkSeparateFiles.Checked)
            {
                string defaultFile = "\\Archives_" + curdate;
                saveFileDialogOutput.FileName = defaultFile;
                txtDestinationPath.Text = saveFileDialogOutput.InitialDirectory + "\\" + defaultFile + " (See created folder)";
            }
            else
            {
                string defaultFile = curdate;
                saveFileDialogOutput.FileName = defaultFile;
                txtDestinationPath.Text = saveFileDialogOutput.InitialDirectory + "\\" + defaultFile + " (See created folder)";
            }
            chkSeparateFiles.Visible = true;
        }

        /// <summary>
        /// Switches the form to mailbox import. The import type combo gets five blank entries and
        /// the first one is selected.
        /// </summary>
        private void optImportMailbox_Click(object sender, EventArgs e)
        {
            tabControlMain.TabPages.Remove(tabPageExtra);
            btnStart.Text = "";
            lblFilter.Visible = false;
            ckbFilter.Visible = false;
            cmbSaveAs.Visible = false;
            lblServer.Visible = false;
            lblDomain.Visible = false;
            txtDomain.Visible = false;
            txtServer.Visible = false;
            lblDestPath.Visible = true;
            txtDestinationPath.Visible = true;
            btnDestPath.Visible = true;
            lblUserName.Visible = false;
            emailID.Visible = false;
            lblPassword.Visible = false;
            password.Visible = false;
            ckbMboxImport.Visible = false;
            cmbMboxImport.Visible = false;
            chkSeparateFiles.Visible = false;
            cmbMailbox.Visible = false;
            lblMailbox.Visible = false;
            cmbImportType.Visible = true;
            cmbImportType.Items.Clear();
            cmbImportType.Items.Add("");
            cmbImportType.Items.Add("");
            cmbImportType.Items.Add("");
            cmbImportType.Items.Add("");
            cmbImportType.Items.Add("");
            cmbImportType.SelectedIndex = 0;

            string curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");
            string resultPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The suggested Desktop folder is only shown here. Unlike btnDestPath_Click, it is not
            // created by this handler.
            resultPath += "\\zMigrator_" + curdate;
            txtDestinationPath.Text = resultPath;
            destMailFile = "None";
        }

        /// <summary>
        /// Same layout as optImportMailbox_Click, but the import type combo gets a single entry.
        /// </summary>
        private void optImportSingle_Click(object sender, EventArgs e)
        {
            tabControlMain.TabPages.Remove(tabPageExtra);
            btnStart.Text = "";
            lblFilter.Visible = false;
            ckbFilter.Visible = false;
            cmbSaveAs.Visible = false;
            lblServer.Visible = false;
            lblDomain.Visible = false;
            txtDomain.Visible = false;
            txtServer.Visible = false;
            lblDestPath.Visible = true;
            txtDestinationPath.Visible = true;
            btnDestPath.Visible = true;
            lblUserName.Visible = false;
            emailID.Visible = false;
            lblPassword.Visible = false;
            password.Visible = false;
            ckbMboxImport.Visible = false;
            cmbMboxImport.Visible = false;
            chkSeparateFiles.Visible = false;
            cmbMailbox.Visible = false;
            lblMailbox.Visible = false;
            cmbImportType.Items.Clear();
            cmbImportType.Items.Add("");
            cmbImportType.SelectedIndex = 0;
            cmbImportType.Visible = true;

            string curdate = DateTime.Now.ToString("MM-dd-yyyy-hh.mm.ss-tt");
            string resultPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            resultPath += "\\zMigrator_" + curdate;
            txtDestinationPath.Text = resultPath;
            destMailFile = "None";
        }

        private void cmbImportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the latest selection in oldComboIndex2 so later code can read it.
            oldComboIndex2 = cmbImportType.SelectedIndex;
        }

        private void ckbMboxImport_CheckedChanged(object sender, EventArgs e)
        {
            // The mbox import combo is usable only while its checkbox is ticked.
            if (ckbMboxImport.Checked)
            {
                cmbMboxImport.Enabled = true;
                return;
            }
            cmbMboxImport.Enabled = false;
        }

        private void cmbMboxImport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the latest mbox import selection in oldMboxImportComboIndex.
            oldMboxImportComboIndex = cmbMboxImport.SelectedIndex;
        }

        /// <summary>
        /// Writes the chosen menu item's text into column 1 of the row stored by the cell click.
        /// The unboxing cast needs that Tag to hold an Int32 first.
        /// </summary>
        private void tsmDataGridControl_Click(object sender, EventArgs e)
        {

            if (sender is ToolStripItem)
            {
                ToolStripItem item = (ToolStripItem)sender;
                // "None" clears the cell to an empty string rather than storing the word.
                if (item.Text == "None")
                {
                    dataGridView1.Rows[((Int32)contextMenuStrip1.Tag)].Cells[1].Value = "";
                    return;
                }
                else
                {
                    dataGridView1.Rows[((Int32)contextMenuStrip1.Tag)].Cells[1].Value = item.Text;
                }
            }
        }

        /// <summary>
        /// Starts startMigrationMbox on a new thread and disables the source, destination and
        /// credential controls while it runs.
        /// </summary>
        private void startImportThread()
        {
            try
            {
                // Any control created on the UI thread answers InvokeRequired for the whole form.
                // When this is called from another thread, the method re-runs itself on the UI
                // thread through Invoke.
                if (!lblStatus.InvokeRequired)
                {
                    btnStart.Enabled = true;
                    this.workerThread = new Thread(new ThreadStart(startMigrationMbox));
                    if (workerThread != null)
                    {
                        btnStart.Text = "";
                        btnBrowseSource.Enabled = false;
                        btnDestPath.Enabled = false;
                        emailID.Enabled = false;
                        password.Enabled = false;
                    }
                    // Start returns at once. Exceptions thrown later inside startMigrationMbox run
                    // on the worker thread and are not caught by this try block.
                    workerThread.Start();
                }
                else
                {
                    DisableButtonsDelegate callback = new DisableButtonsDelegate(startImportThread);
                    this.Invoke(callback, new object[0]);
                }
            }
            catch
            {
                ClearAllFields();
            }
        }

    }
}
