/*
 * Reconfigures the options form whenever the output format selection changes. The handler first
 * resets the shared option controls to a hidden or unchecked baseline. It then reads
 * cmbSaveAs.SelectedIndex into a field and rebuilds labels, visibility and a proposed destination
 * path for that index. Index 0 proposes an .mbox file from a timestamp and srcMboxFiles and
 * returns early; indexes 16 to 23 swap the path controls for the emailID, password, server and
 * port inputs; 14 proposes a .csv file; 15 looks under application data for a calendar folder; the
 * rest show the sub-option combo. State shared with other code lives in fields such as
 * strFoundPath, blCalendarFound, strCalendarNsfPath and saveFileDialogOutput.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class frmMainControl : Form
    {
        /// <summary>
        /// The resets must come before the branches. Each branch only turns on what it needs, so
        /// without them a control shown for an earlier selection, such as lblServer, would stay
        /// visible.
        /// </summary>
        private void cboOutputFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnStart.Text = "Convert All";
            lblServer.Visible = false;
            txtServer.Visible = false;
            lblCategoryFilter.Visible = false;
            chkGGoogle.Visible = false;
            chkMapUsers.Checked = false;
            chkMapUsers.Visible = false;
            chkWordOption.Checked = false;
            chkPdfOption.Checked = false;
            lblMapUsersNote.Visible = false;
            // Cleared so no earlier path survives a change of format; each branch that wants a
            // path writes a new one.
            txtDestinationPath.Text = "";
            btnDestPath.Enabled = true;
            lblMailboxExportOptions.Visible = false;
            rdbWholeMailbox.Visible = false;
            rdbSelectedFolders.Visible = false;
            lblEmailStartIndex.Visible = false;
            lblIndexFileStartIndex.Visible = false;
            lblIndexFileStartIndex.Text = "Starting index for the new index file (optional)";
            lblEmailStartIndex.Text = "Starting index for emails (optional)";
            // tabPageExtra is taken out on every change and this handler never adds it back,
            // though 16 and 17 still retitle it.
            tabControlMain.TabPages.Remove(tabPageExtra);
            // Kept in a field rather than a local, so the chosen index outlives this call; it is
            // read from cmbSaveAs, not from sender.
            c78866c75315e40703da4114f768d2e97 = cmbSaveAs.SelectedIndex;
            // Index 0 is the only branch that shows chkSeparateFiles, and it returns before any
            // later index test can run.
            if (c78866c75315e40703da4114f768d2e97 == 0)
            {
                lblDestPath.Visible = true;
                txtDestinationPath.Visible = true;
                btnDestPath.Visible = true;
                // file open dialog control parameters
                lblUserName.Visible = false;
                emailID.Visible = false;
                lblPassword.Visible = false;
                password.Visible = false;
                lblServer.Visible = false;
                lblTargetPort.Visible = false;
                txtServer.Visible = false;
                txtTargetPort.Visible = false;

                // export to mbox parameters
                chkUseFolder.Visible = true;
                txtFolderPath.Visible = true;

                cmbSubOption.Visible = false;
                lblSubOption.Visible = false;

                //file selection dialog window
                txtDestinationPath.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                // InitialDirectory keeps the bare desktop folder even after the text box gets a
                // file name appended; the two multi-file cases below build their path from it.
                saveFileDialogOutput.InitialDirectory = txtDestinationPath.Text;
                // document default title
                strFoundPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5397);
                saveFileDialogOutput.Filter = "Export MBOX Files (*.mbox) | *.mbox";

                // The stamp holds only digits, hyphens and one underscore, so it can sit inside a
                // Windows file name.
                DateTime dtTimeStamp = DateTime.Now;
                // "HH" is the 24-hour clock, so 14:05:09 gives "14-05-09". The stamp is 19
                // characters long.
                string strTimeStamp = dtTimeStamp.ToString("yyyy-MM-dd_HH-mm-ss");

                // 3.4 regular export to mailbox option
                if (blAddFolders)
                {
                    // The four cases are tried in order, so blAddFolders wins even when
                    // srcMboxFiles has one entry; this case keeps the source extension.
                    string strSaveFile = String.Empty;
                    // LastIndexOf gives -1 when there is no backslash, and then no name is
                    // proposed. For C:\data\inbox.mbx it gives 7, and Substring(8) yields
                    // inbox.mbx.
                    int intSaveFile = ((String)srcMboxFiles[0]).LastIndexOf('\\');
                    if (intSaveFile != -1)
                    {
                        strSaveFile = ((String)srcMboxFiles[0]).Substring(intSaveFile + 1);
                        string strProposedFileName = strTimeStamp + "_" + strSaveFile;
                        saveFileDialogOutput.FileName = strProposedFileName;
                        // Because the extension is kept, a source named inbox.mbx gives a path
                        // ending in _inbox.mbx.mbox.
                        txtDestinationPath.Text = txtDestinationPath.Text + "\\" + strProposedFileName + ".mbox";
                    }

                    // With blAddFolders set, separate files is unchecked and disabled; the other
                    // cases leave its Enabled state as it was.
                    chkSeparateFiles.Enabled = false;
                    chkSeparateFiles.Checked = false;
                }
                else if (srcMboxFiles.Count == 1)
                {
                    // 3.6 regular export to mailbox option
                    string strSaveFile = String.Empty;
                    // Single-source case: C:\data\inbox.mbx becomes inbox, so the path is the
                    // desktop folder plus the stamp, _inbox and .mbox.
                    int intSaveFile = ((String)srcMboxFiles[0]).LastIndexOf('\\');
                    if (intSaveFile != -1)
                    {
                        strSaveFile = ((String)srcMboxFiles[0]).Substring(intSaveFile + 1);
                        // Drops the extension: "inbox.abc" becomes "inbox".
                        strSaveFile = Path.GetFileNameWithoutExtension(strSaveFile);
                        string strProposedFileName = strTimeStamp + "_" + strSaveFile;
                        saveFileDialogOutput.FileName = strProposedFileName;
                        txtDestinationPath.Text = txtDestinationPath.Text + "\\" + strProposedFileName + ".mbox";
                    }
                }
                else if (chkSeparateFiles.Checked == false)
                {
                    // 3.7.1 - new: use export to mailbox option
                    string strProposedFileName = "Convert_Mailbox" + "_" + strTimeStamp;
                    // Reached with zero or several sources and separate files unchecked: the name
                    // is Convert_Mailbox_ followed by the 19-character stamp.
                    saveFileDialogOutput.FileName = strProposedFileName;
                    txtDestinationPath.Text = saveFileDialogOutput.InitialDirectory + "\\" + strProposedFileName + ".mbox";
                }
                else
                {
                    // Separate files checked with zero or several sources: only the stamp is
                    // proposed, giving the desktop folder plus the stamp and .mbox.
                    string strProposedFileName = strTimeStamp;
                    saveFileDialogOutput.FileName = strProposedFileName;
                    txtDestinationPath.Text = saveFileDialogOutput.InitialDirectory + "\\" + strProposedFileName + ".mbox";
                }
                // Shown only on this path; the else below hides it for every other index.
                chkSeparateFiles.Visible = true;
                return;
            }
            else
            {
                // default export parameters
                chkUseFolder.Visible = false;
                txtFolderPath.Visible = false;
                chkSeparateFiles.Visible = false;
            }

            // Indexes 16 to 23 share this block. The separate ifs first set per-index labels, then
            // common code hides the destination controls and shows lblUserName and emailID.
            if (c78866c75315e40703da4114f768d2e97 == 16 || c78866c75315e40703da4114f768d2e97 == 17 || c78866c75315e40703da4114f768d2e97 == 18 || c78866c75315e40703da4114f768d2e97 == 19
                || c78866c75315e40703da4114f768d2e97 == 20 || c78866c75315e40703da4114f768d2e97 == 21 || c78866c75315e40703da4114f768d2e97 == 22 || c78866c75315e40703da4114f768d2e97 == 23)
            {
                // 16 and 17 set the same labels and radio defaults. They differ later: 16 hides
                // the password fields, and 17 shows txtServer for a depth value.
                if (c78866c75315e40703da4114f768d2e97 == 16)
                {
                    tabPageExtra.Text = "Export Options - Mailbox";
                    lblTargetType.Text = "Mailbox";
                    lblUserName.Text = "Attachment $\\Attach\\ Folder (optional):";
                    lblMailboxExportOptions.Visible = true;
                    chkUseFolder.Visible = true;
                    txtFolderPath.Visible = true;
                    chkUseFolder.Enabled = true;
                    // txtFolderPath's Enabled state copies chkUseFolder's Checked state as it is
                    // at this moment.
                    if (chkUseFolder.Checked)
                        txtFolderPath.Enabled = true;
                    else
                        txtFolderPath.Enabled = false;
                    chkGGoogle.Visible = true;
                    lblCategoryFilter.Visible = true;
                    lblCategoryFilter.Text = "Filter by Category (optional):";
                    // If chkGGoogle is already checked, the button reads STOP instead of the
                    // Convert All set during the reset.
                    if (chkGGoogle.Checked)
                        btnStart.Text = "STOP";
                    rdbWholeMailbox.Visible = true;
                    rdbSelectedFolders.Visible = true;
                    // Whole mailbox is forced on each time 16 or 17 is picked, dropping any
                    // earlier folder choice.
                    rdbWholeMailbox.Checked = true;
                    rdbSelectedFolders.Checked = false;
                }

                if (c78866c75315e40703da4114f768d2e97 == 17)
                {
                    tabPageExtra.Text = "Export Options - Mailbox";
                    lblTargetType.Text = "Mailbox";
                    lblUserName.Text = "Attachment $\\Attach\\ Folder (optional):";
                    lblMailboxExportOptions.Visible = true;
                    chkUseFolder.Visible = true;
                    txtFolderPath.Visible = true;
                    chkUseFolder.Enabled = true;
                    if (chkUseFolder.Checked)
                        txtFolderPath.Enabled = true;
                    else
                        txtFolderPath.Enabled = false;
                    chkGGoogle.Visible = true;
                    lblCategoryFilter.Visible = true;
                    lblCategoryFilter.Text = "Filter by Category (optional):";
                    if (chkGGoogle.Checked)
                        btnStart.Text = "STOP";
                    rdbWholeMailbox.Visible = true;
                    rdbSelectedFolders.Visible = true;
                    rdbWholeMailbox.Checked = true;
                    rdbSelectedFolders.Checked = false;
                }

                // 18 and 19 differ only in lblUserName's text. Both show the map-users controls,
                // and the index-file label drops the word optional.
                if (c78866c75315e40703da4114f768d2e97 == 18)
                {
                    lblEmailStartIndex.Visible = true;
                    lblIndexFileStartIndex.Visible = true;
                    lblUserName.Text = "Index File Path (new file):";
                    chkMapUsers.Visible = true;
                    lblMapUsersNote.Visible = true;
                    lblIndexFileStartIndex.Text = "Starting index for the new index file";
                    lblEmailStartIndex.Visible = true;
                    lblEmailStartIndex.Text = "Starting index for emails (optional)";
                }

                if (c78866c75315e40703da4114f768d2e97 == 19)
                {
                    lblEmailStartIndex.Visible = true;
                    lblIndexFileStartIndex.Visible = true;
                    lblUserName.Text = "Index File Path (replace file):";
                    chkMapUsers.Visible = true;
                    lblMapUsersNote.Visible = true;
                    lblIndexFileStartIndex.Text = "Starting index for the new index file";
                    lblEmailStartIndex.Visible = true;
                    lblEmailStartIndex.Text = "Starting index for emails (optional)";
                }

                // 20 only relabels, so the start-index labels and map-users controls stay hidden
                // from the reset.
                if (c78866c75315e40703da4114f768d2e97 == 20)
                    lblUserName.Text = "Index File Path (append to file):";

                // 21 shows both start-index labels but not the map-users controls.
                if (c78866c75315e40703da4114f768d2e97 == 21)
                {
                    lblEmailStartIndex.Visible = true;
                    lblIndexFileStartIndex.Visible = true;
                    lblIndexFileStartIndex.Text = "Relocating index file starting index";
                    lblEmailStartIndex.Text = "Starting index for emails (optional)";
                    lblUserName.Text = "Relocating index file path (optional):";
                }

                if (c78866c75315e40703da4114f768d2e97 == 22)
                    lblUserName.Text = "Index File Path (delete index file):";

                if (c78866c75315e40703da4114f768d2e97 == 23)
                    lblUserName.Text = "Index File Path (query index file):";

                // A fixed literal replaces any strFoundPath set by an earlier selection, for every
                // index from 16 to 23.
                strFoundPath = "Lotus_Notes";
                cmbSubOption.Visible = false;
                lblSubOption.Visible = false;
                lblDestPath.Visible = false;
                txtDestinationPath.Visible = false;
                btnDestPath.Visible = false;
                lblUserName.Visible = true;
                emailID.Visible = true;
                // Only 16 hides the password fields; 17 to 23 all show them.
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
                DateTime dtTimeStamp = DateTime.Now;
                string strTimeStamp = dtTimeStamp.ToString("yyyy-MM-dd_HH-mm-ss");
                string strFile = strTimeStamp;
                // The destination box is hidden in this block, yet it still receives the bare
                // stamp with no folder or extension.
                txtDestinationPath.Text = strFile;
                // Only 16 and 17 enable chkGGoogle; for 18 to 23 it stays hidden from the reset
                // and its Enabled state is untouched.
                if (c78866c75315e40703da4114f768d2e97 == 16)
                {
                    chkGGoogle.Enabled = true;
                }
                else if (c78866c75315e40703da4114f768d2e97 == 17)
                {
                    lblServer.Visible = true;
                    lblServer.Text = "View Depth Level of sub-folders (Default Level = 5)";
                    txtServer.Visible = true;
                    lblTargetPort.Visible = false;
                    txtTargetPort.Visible = false;
                    chkGGoogle.Enabled = true;
                }
                else
                {
                    // Only 23 shows both txtServer and txtTargetPort, and it re-shows the
                    // map-users controls; 18 to 22 hide all four server and port controls.
                    if (c78866c75315e40703da4114f768d2e97 == 23)
                    {
                        lblServer.Visible = true;
                        lblServer.Text = "Maximum number of results (Default Result = 5)";
                        lblTargetPort.Visible = true;
                        txtServer.Visible = true;
                        txtTargetPort.Visible = true;
                        chkMapUsers.Visible = true;
                        lblMapUsersNote.Visible = true;
                    }
                    else
                    {
                        lblServer.Visible = false;
                        lblTargetPort.Visible = false;
                        txtServer.Visible = false;
                        txtTargetPort.Visible = false;
                    }
                }
            }
            else if (c78866c75315e40703da4114f768d2e97 == 11)
                chkWordOption.Checked = true;

            else if (c78866c75315e40703da4114f768d2e97 == 12)
                chkPdfOption.Checked = true;

            else if (c78866c75315e40703da4114f768d2e97 == 14)
            {
                // Indexes 11 and 12 above only tick chkWordOption or chkPdfOption, leaving other
                // controls as they were; 14 restores the destination controls and proposes a .csv
                // file.
                lblDestPath.Visible = true;
                txtDestinationPath.Visible = true;
                btnDestPath.Visible = true;
                // file open dialog control parameters
                lblUserName.Visible = false;
                emailID.Visible = false;
                lblPassword.Visible = false;
                password.Visible = false;
                lblServer.Visible = false;
                lblTargetPort.Visible = false;
                txtServer.Visible = false;
                txtTargetPort.Visible = false;
                cmbSubOption.Visible = false;
                lblSubOption.Visible = false;
                //file selection dialog window
                txtDestinationPath.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                saveFileDialogOutput.InitialDirectory = txtDestinationPath.Text;
                // document default title
                strFoundPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5397);

                DateTime dtTimeStamp = DateTime.Now;
                string strTimeStamp = dtTimeStamp.ToString("yyyy-MM-dd_HH-mm-ss");
                // The proposed path is the desktop folder plus Database_, the stamp and .csv; the
                // filter lists only .csv files in the dialog.
                string strProposedFileName = "Database_" + strTimeStamp;
                saveFileDialogOutput.FileName = strProposedFileName;
                saveFileDialogOutput.Filter = "Export Metadata (*.csv) | *.csv";
                txtDestinationPath.Text = txtDestinationPath.Text + "\\" + strProposedFileName + ".csv";
            }
            else
            {
                // The sub-option combo is shown and enabled first; 15 hides it again, and 4 hides
                // it in the switch below.
                cmbSubOption.Visible = true;
                lblSubOption.Visible = true;
                cmbSubOption.Enabled = true;
                lblSubOption.Enabled = true;

                lblDestPath.Visible = true;
                txtDestinationPath.Visible = true;
                btnDestPath.Visible = true;
                // file open dialog control parameters
                lblUserName.Visible = false;
                emailID.Visible = false;
                lblPassword.Visible = false;
                password.Visible = false;
                lblServer.Visible = false;
                lblTargetPort.Visible = false;
                txtServer.Visible = false;
                txtTargetPort.Visible = false;

                if (c78866c75315e40703da4114f768d2e97 == 15)
                {
                    // Reset before the search, so a failed search leaves it false even if an
                    // earlier selection found a calendar.
                    blCalendarFound = false;
                    cmbSubOption.Visible = false;
                    lblSubOption.Visible = false;

                    // 4.0 export calendar
                    string strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    strFolder += "\\Microsoft";
                    // Without a Microsoft folder under application data the user is warned and the
                    // handler returns, leaving the destination box empty from the reset.
                    if (!Directory.Exists(strFolder))
                    {
                        string strCalendarProfileError = "The default Lotus Notes Outlook calendar synchronization profile does not exist in %appdata% \\Microsoft folder";
                        MessageBoxButtons profileErrorButtons = MessageBoxButtons.OK;
                        DialogResult profileErrorResult = MessageBox.Show(strCalendarProfileError, strMessageBoxCaption, profileErrorButtons, MessageBoxIcon.Exclamation);
                        return;
                    }
                    string strMailFile = String.Empty;
                    // The second line of the text file names a mail folder, and every \mail in it
                    // is removed, so abc\mail becomes abc. Any exception while reading is caught
                    // and ignored, so strMailFile may be empty or null.
                    try
                    {
                        String strTextFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                        strTextFile += "\\Microsoft\\Calendar\\Calendar_Convert.txt";
                        using (StreamReader oALineReader = new StreamReader(strTextFile))
                        {
                            string strLine1 = oALineReader.ReadLine();
                            strMailFile = oALineReader.ReadLine();
                            strMailFile = strMailFile.Replace("\\mail", "");
                        }
                    }
                    catch
                    {
                    }
                    // 3.7.1
                    strFoundPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45506);
                    DirectoryInfo dir = new DirectoryInfo(strFolder);
                    string strFoundDirectory = String.Empty;
                    // The IsNullOrEmpty test keeps an empty or null name from selecting the
                    // Microsoft folder itself.
                    if (Directory.Exists(strFolder + "\\" + strMailFile) && !String.IsNullOrEmpty(strMailFile))
                    {
                        strFoundDirectory = strFolder + "\\" + strMailFile;
                    }
                    else
                    {
                        // Fallback: the first subfolder the enumeration returns whose name ends
                        // with mail.
                        foreach (DirectoryInfo subDirectory in dir.EnumerateDirectories())
                        {
                            if (subDirectory.Name.EndsWith("mail"))
                            {
                                strFoundDirectory = subDirectory.FullName;
                                break;
                            }
                        }
                    }

                    // Only the folder's existence is tested; calendar.nsf is appended as is,
                    // stored in strCalendarNsfPath and shown before returning.
                    if (strFoundDirectory.Length > 0)
                    {
                        blCalendarFound = true;
                        strFoundDirectory = strFoundDirectory + "\\calendar.nsf";
                        strCalendarNsfPath = strFoundDirectory;
                        txtDestinationPath.Text = strCalendarNsfPath;
                        return;
                    }
                    // Neither lookup found a folder: the user is warned, blCalendarFound stays
                    // false and the destination box stays empty.
                    string strCalendarNotFound = "Your Lotus Notes Outlook Calendar synchronization mail file cannot be located. A calendar database (calendar.nsf) is required for this conversion process to select the calendar that is syncronized with Outlook Calendar.";
                    MessageBoxButtons notFoundButtons = MessageBoxButtons.OK;
                    DialogResult notFoundResult = MessageBox.Show(strCalendarNotFound, strMessageBoxCaption, notFoundButtons, MessageBoxIcon.Exclamation);
                    return;
                }
                // Reached by index 4 and every other index not handled above; only 4 hides the
                // sub-option controls.
                switch (c78866c75315e40703da4114f768d2e97)
                {
                    case 4:
                        cmbSubOption.Visible = false;
                        lblSubOption.Visible = false;
                        break;

                    default:
                        cmbSubOption.Visible = true;
                        lblSubOption.Visible = true;
                        break;
                }
                // The path is the desktop folder plus Database_ and the stamp, with no extension,
                // unlike the .csv name of index 14.
                DateTime dtTimeStamp = DateTime.Now;
                string strTimeStamp = dtTimeStamp.ToString("yyyy-MM-dd_HH-mm-ss");
                string strFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                strFile += "\\Database_" + strTimeStamp;
                txtDestinationPath.Text = strFile;
                // document default title
                strFoundPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45506);
            }
        }

        /// <summary>
        /// Empty handler: clicking a grid cell's content does nothing here.
        /// </summary>
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
    }
}
