/*
 * Forwards integer progress codes from any thread to the form's controls: each Action_ method
 * checks InvokeRequired and, when called off the UI thread, re-invokes itself through
 * UpdateProgressDelegate with the same integer, so the control updates always run on the UI
 * thread. The integer is either a count or a status code (-2, -1, 0, 1) that picks a message or a
 * step. Action_UpdateExchangeUserList also builds the user-mapping grid: a call with 0 clears
 * dataGridView1, MdaemonUsersMapped and contextMenuStrip1, and a later call with 1 refills them
 * from MdaemonUsers and either aspContacts or strTargetEmailID. The file also loads an
 * Aspose.Email licence from a Base64 value and provides a byte-wise XOR helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.PersonalInfo;
using Aspose.Email;
using System.Diagnostics.CodeAnalysis;

namespace QuadeRio
{
    public partial class frmMainControl : System.Windows.Forms.Form
    {
        #region Methods
        /// <summary>
        /// Shows progressBar1 and writes a status line into lblStatus. There is no try/catch here,
        /// so an exception from the controls reaches the caller, or the invoking thread when the
        /// call was marshalled.
        /// </summary>
        private void Action_UpdateProgressBar(int iCount)
        {
            if (lblStatus.InvokeRequired == false)
            {
                progressBar1.Visible = true;
                // A nonzero count is appended to a prefix, so 37 produces the prefix followed by
                // "37". Zero and negative values differ: 0 gets a separate message, and -5 gets
                // the prefix followed by "-5".
                if (iCount != 0)
                    lblStatus.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41643) + iCount;
                else
                    lblStatus.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41680);

                // Only positive counts move the bar. A value above progressBar1.Maximum throws
                // ArgumentOutOfRangeException, and nothing here catches it.
                if (iCount > 0)
                    progressBar1.Value = iCount;
            }
            else
            {
                // Control.Invoke blocks the worker thread until the UI thread has run this method
                // again with the same argument. That second run then takes the branch above.
                UpdateProgressDelegate d = new UpdateProgressDelegate(Action_UpdateProgressBar);
                object[] o = { iCount };
                this.Invoke(d, o);
            }
        }
        /// <summary>
        /// Writes the running count into lblMailCount. Any failure, including one raised during
        /// marshalling, is swallowed, so a missed update goes unnoticed.
        /// </summary>
        private void Action_ExchageCount(int iCount)
        {
            try
            {
                if (lblMailCount.InvokeRequired == false)
                {
                    lblMailCount.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41711) + iCount;
                }
                else
                {
                    UpdateProgressDelegate d = new UpdateProgressDelegate(Action_ExchageCount);
                    object[] o = { iCount };
                    object obj = this.Invoke(d, o);
                }
            }
            catch { }
        }
        /// <summary>
        /// Drives the mapping screen by code: 0 resets the grid and headers, 1 fills and
        /// auto-matches the grid, -1 only shows a message, and any other positive value only moves
        /// progressBar2. The 0 call has to come before the 1 call, because the fill step addresses
        /// grid rows by index and expects them to start at 0.
        /// </summary>
        private void Action_UpdateExchangeUserList(int iCount)
        {
            try
            {
                if (pnlMain.InvokeRequired == false)
                {
                    progressBar2.Visible = true;
                    c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                    // Runs for every positive code, including 1, before the branch below, so the 1
                    // call also sets progressBar2.Value to 1 before the bar is hidden.
                    if (iCount > 0)
                        progressBar2.Value = iCount;

                    try
                    {
                        if (iCount == 0)
                        {
                            c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                            c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41744);
                            btnMapUsers.Enabled = false;
                            // Clearing the rows, the mapped list and the menu items here keeps the
                            // later fill from adding duplicates when the screen is rebuilt. The
                            // fill loops append and never clear.
                            dataGridView1.Rows.Clear();
                            MdaemonUsersMapped.Clear();
                            contextMenuStrip1.Items.Clear();
                            // The value of c78866c75315e40703da4114f768d2e97 chooses the column-1
                            // header text. Only 16 and 17 get their own headers. Every other value
                            // also renames tabPageExtra and lblTargetType.
                            if (c78866c75315e40703da4114f768d2e97 == 16)
                                dataGridView1.Columns[1].HeaderText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41799);
                            else if (c78866c75315e40703da4114f768d2e97 == 17)
                                dataGridView1.Columns[1].HeaderText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(40912);
                            else
                            {
                                tabPageExtra.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41832);
                                dataGridView1.Columns[1].HeaderText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41883);
                                lblTargetType.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41926);
                            }
                        }
                        else if (iCount == 1)
                        {
                            // Values 16 and 17 take their candidate list from aspContacts. Any
                            // other value uses strTargetEmailID in the else branch.
                            if (c78866c75315e40703da4114f768d2e97 == 16 || c78866c75315e40703da4114f768d2e97 == 17)
                            {
                                List<string> strAccountNames = new List<string>();
                                List<string> strUserName = new List<string>();

                                // With 100 or more entries, a modal SearchUsersExchange dialog
                                // lets the user pick a subset instead of listing everything. Below
                                // 100 the dialog is skipped, and the full list is built further
                                // down.
                                if (aspContacts.Length >= 100)
                                {
                                    SearchUsersExchange sEx = new SearchUsersExchange(aspContacts, c78866c75315e40703da4114f768d2e97);
                                    try
                                    {
                                        sEx.strMessageBoxCaption = strMessageBoxCaption;
                                        sEx.iListViewSelectedIndex = c78866c75315e40703da4114f768d2e97;
                                    }
                                    catch { }
                                    DialogResult dlgResult = sEx.ShowDialog();
                                    // The selection is used only when iButtonPressed is 2. Any
                                    // other button leaves MdaemonUsersMapped empty, so the
                                    // fallback below adds every contact.
                                    if (sEx.iButtonPressed == 2)
                                    {
                                        strUserName = sEx.strUserName;
                                        strAccountNames = sEx.strAccountsSelected;
                                        // strUserName and strAccountsSelected are read as parallel
                                        // lists with matching indexes. If strAccountsSelected is
                                        // shorter, the IndexOutOfRange exception is swallowed for
                                        // that index and the entry is skipped.
                                        for (int i = 0; i < strUserName.Count; i++)
                                        {
                                            try
                                            {
                                                string EmailId = strAccountNames[i];
                                                string DisplayName = strUserName[i];
                                                // Each menu entry is the display name, one separator
                                                // from A, the address and a closing piece from A.
                                                // The matching loops below only search inside this
                                                // whole string.
                                                string strLVAccountName = DisplayName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(22185) + EmailId + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41999);
                                                MdaemonUsersMapped.Add(strLVAccountName);
                                            }
                                            catch { }
                                        }
                                    }
                                    // Disposed explicitly because a form shown with ShowDialog is
                                    // not disposed when it closes.
                                    sEx.Dispose();
                                }

                                // Runs when the dialog was skipped, cancelled or returned nothing,
                                // so a selection made in the dialog keeps the full contact list
                                // out.
                                if (MdaemonUsersMapped.Count == 0)
                                {
                                    for (int i = 0; i < aspContacts.Length; i++)
                                    {
                                        try
                                        {
                                            // The first address is cast to
                                            // Aspose.Email.MailAddress. A contact with no
                                            // addresses throws here, is skipped by the catch, and
                                            // adds no entry.
                                            string strEmailId = ((Aspose.Email.MailAddress)aspContacts[i].EmailAddresses[0]).Address;
                                            // If the first address begins with the A value for
                                            // 4425 (case-insensitive, position 0), the second
                                            // address is used when there is one. Otherwise the
                                            // first address is kept as is.
                                            if (strEmailId.IndexOf(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4425), 0, StringComparison.OrdinalIgnoreCase) == 0)
                                            {
                                                if (aspContacts[i].EmailAddresses.Count > 1)
                                                    strEmailId = ((Aspose.Email.MailAddress)aspContacts[i].EmailAddresses[1]).Address;
                                            }
                                            string strTemp = strEmailId;
                                            ListViewItem lstitm = new ListViewItem();
                                            string[] strArr = strTemp.Split(new char[] { ',' });
                                            string strLVAccountName = aspContacts[i].DisplayName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(22185) + strArr[0] + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(41999);
                                            MdaemonUsersMapped.Add(strLVAccountName);
                                        }
                                        catch { }
                                    }
                                }

                                // Removing the page and inserting it at index 1 makes it the
                                // second tab, whether or not it was already shown. Insert(1) needs
                                // at least one other page left in the control.
                                tabControlMain.TabPages.Remove(tabPageExtra);
                                tabControlMain.TabPages.Insert(1, tabPageExtra);
                                c25a3401c7501d9d59befc6d8a5fd1103.Visible = false;
                                c25a3401c7501d9d59befc6d8a5fd1103.Text = "";
                                progressBar2.Visible = false;
                                tabControlMain.SelectedIndex = 1;
                                btnMapUsers.Enabled = true;
                                // Every MdaemonUsers entry gets a row with a default value in
                                // columns 1 and 2. Rows[iInt] matches the new row only because the
                                // 0 call emptied the grid first.
                                for (int iInt = 0; iInt < MdaemonUsers.Count; iInt++)
                                {
                                    try
                                    {
                                        int strLen = dataGridView1.Rows.Add();
                                        dataGridView1.Rows[iInt].Cells[0].Value = MdaemonUsers[iInt];
                                        dataGridView1.Rows[iInt].Cells[1].Value = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6691);
                                        dataGridView1.Rows[iInt].Cells[2].Value = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(40964);
                                    }
                                    catch { }
                                }
                                // Each menu entry shares the one tsmDataGridControl_Click handler.
                                // If several 1 calls come without a 0 call in between, the menu
                                // keeps collecting duplicate entries.
                                ToolStripMenuItem tsim = null;
                                for (int i = 0; i < MdaemonUsersMapped.Count; i++)
                                {
                                    try
                                    {
                                        tsim = ((ToolStripMenuItem)(contextMenuStrip1.Items.Add(MdaemonUsersMapped[i])));
                                        tsim.Click += new System.EventHandler(tsmDataGridControl_Click);
                                    }
                                    catch { }
                                }
                                // Auto-matching: every source user is compared with every mapped
                                // entry, and there is no break. When several entries match, the
                                // last one in MdaemonUsersMapped ends up in column 1, and rows
                                // with no match keep the default.
                                for (int iMd = 0; iMd < MdaemonUsers.Count; iMd++)
                                {
                                    try
                                    {
                                        string strMDUser = MdaemonUsers[iMd];
                                        for (int iEx = 0; iEx < MdaemonUsersMapped.Count; iEx++)
                                        {
                                            try
                                            {
                                                string strExUser = MdaemonUsersMapped[iEx];
                                                // The culture-sensitive Contains check runs first
                                                // and the ordinal case-insensitive IndexOf runs
                                                // second. "JSmith@corp" therefore still matches an
                                                // entry containing "jsmith@corp".
                                                if (strExUser.Contains(strMDUser))
                                                    dataGridView1.Rows[iMd].Cells[1].Value = strExUser;
                                                else if (strExUser.IndexOf(strMDUser, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                    dataGridView1.Rows[iMd].Cells[1].Value = strExUser;
                                                else
                                                {
                                                    string strMD_TempName = strMDUser;
                                                    int iAttChar = strMD_TempName.IndexOf('@');
                                                    if (iAttChar == -1)
                                                        iAttChar = strMD_TempName.IndexOf('.');
                                                    if (iAttChar != -1)
                                                    {
                                                        // A name with neither '@' nor '.' gets no prefix
                                                        // match, so only the two full-name checks above
                                                        // apply to it.
                                                        strMD_TempName = strMD_TempName.Substring(0, iAttChar);
                                                        if (strExUser.Contains(strMD_TempName))
                                                            dataGridView1.Rows[iMd].Cells[1].Value = strExUser;
                                                        else if (strExUser.IndexOf(strMD_TempName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                            dataGridView1.Rows[iMd].Cells[1].Value = strExUser;
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                // In this branch the page goes to index 2 instead of 1, and the
                                // target list comes from strTargetEmailID rather
                                // than the directory entries.
                                tabControlMain.TabPages.Remove(tabPageExtra);
                                tabControlMain.TabPages.Insert(2, tabPageExtra);
                                c25a3401c7501d9d59befc6d8a5fd1103.Visible = false;
                                c25a3401c7501d9d59befc6d8a5fd1103.Text = "";
                                progressBar2.Visible = false;
                                tabControlMain.SelectedIndex = 2;
                                btnMapUsers.Enabled = true;
                                // The same row setup as the 16/17 branch, so the grid must be
                                // empty here too for the Rows[iInt] indexing to hit the new row.
                                for (int iInt = 0; iInt < MdaemonUsers.Count; iInt++)
                                {
                                    try
                                    {
                                        int strLen = dataGridView1.Rows.Add();
                                        dataGridView1.Rows[iInt].Cells[0].Value = MdaemonUsers[iInt];
                                        dataGridView1.Rows[iInt].Cells[1].Value = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6691);
                                        dataGridView1.Rows[iInt].Cells[2].Value = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(40964);
                                    }
                                    catch { }
                                }
                                ToolStripMenuItem tsim = null;
                                for (int i = 0; i < strTargetEmailID.Count; i++)
                                {
                                    try
                                    {
                                        tsim = ((ToolStripMenuItem)(contextMenuStrip1.Items.Add(strTargetEmailID[i])));
                                        tsim.Click += new System.EventHandler(tsmDataGridControl_Click);
                                    }
                                    catch { }
                                }
                                // Unlike the branch above, a full-name match breaks out of the
                                // target loop, so the first full match wins. Prefix matches do not
                                // break and can be overwritten by later targets.
                                for (int iMd = 0; iMd < MdaemonUsers.Count; iMd++)
                                {
                                    try
                                    {
                                        string strMDUser = MdaemonUsers[iMd];
                                        for (int iMbx = 0; iMbx < strTargetEmailID.Count; iMbx++)
                                        {
                                            try
                                            {
                                                // strMDUser is reset from MdaemonUsers on every
                                                // target, because the prefix step below shortens it.
                                                // Without the reset, later targets would be compared
                                                // with the shortened name.
                                                strMDUser = MdaemonUsers[iMd];
                                                string strMBUser = strTargetEmailID[iMbx];
                                                if (strMBUser.Contains(strMDUser))
                                                {
                                                    dataGridView1.Rows[iMd].Cells[1].Value = strMBUser;
                                                    break;
                                                }
                                                else if (strMBUser.IndexOf(strMDUser, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    dataGridView1.Rows[iMd].Cells[1].Value = strMBUser;
                                                    break;
                                                }
                                                else
                                                {
                                                    // Only '.' is used as the cut point here, not '@'.
                                                    // For "anna.lee@x" the cut is at 4, giving "anna",
                                                    // while "annalee@x" has no '.' and gets no prefix
                                                    // match.
                                                    int iAttChar = strMDUser.IndexOf('.');
                                                    if (iAttChar != -1)
                                                    {
                                                        strMDUser = strMDUser.Substring(0, iAttChar);
                                                        if (strMBUser.Contains(strMDUser))
                                                            dataGridView1.Rows[iMd].Cells[1].Value = strMBUser;
                                                        else if (strMBUser.IndexOf(strMDUser, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                            dataGridView1.Rows[iMd].Cells[1].Value = strMBUser;
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                        else if (iCount == -1)
                        {
                            // -1 only shows a message in the status control. It leaves the grid,
                            // the tabs and btnMapUsers as they were.
                            c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                            c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42002);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // Marshals to the UI thread. Because this whole call sits inside the outer
                    // try, a failure on either thread is swallowed.
                    UpdateProgressDelegate d = new UpdateProgressDelegate(Action_UpdateExchangeUserList);
                    object[] o = { iCount };
                    object obj = this.Invoke(d, o);
                }
            }
            catch { }
        }

        /// <summary>
        /// Updates lblMigrationCount and progressBar2, then picks a message for the status control
        /// from the code. Each of the two try blocks does its own thread check.
        /// </summary>
        private void Action_UpdateMigrationLog(int iCount)
        {
            try
            {
                // On a worker thread this first block invokes the whole method, and that run
                // performs both blocks on the UI thread. The second block then invokes it once
                // more, so every UI assignment is applied twice with the same values.
                if (lblMigrationCount.InvokeRequired == false)
                {
                    lblMigrationCount.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42091) + iCount;
                    progressBar2.Visible = true;
                    c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                    // An out-of-range Value throws inside this try and is swallowed, but the label
                    // and visibility changes made just above are kept, and the second block still
                    // runs.
                    if (iCount > 0)
                        progressBar2.Value = iCount;
                }
                else
                {
                    UpdateProgressDelegate d = new UpdateProgressDelegate(Action_UpdateMigrationLog);
                    object[] o = { iCount };
                    object obj = this.Invoke(d, o);
                }
            }
            catch { }
            try
            {
                if (c25a3401c7501d9d59befc6d8a5fd1103.InvokeRequired == true)
                {
                    UpdateProgressDelegate d = new UpdateProgressDelegate(Action_UpdateMigrationLog);
                    object[] o = { iCount };
                    object obj = this.Invoke(d, o);
                }
                else
                {
                    // -1, 0 and 1 each get a fixed message. -2 changes nothing in this block, and
                    // every other value, including negatives below -2, gets the count message.
                    if (iCount == -1)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42146);
                    }
                    else if (iCount == 0)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42251);
                    }
                    else if (iCount == 1)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        string iResult = string.Empty;
                        // The message is strMigrationLogPrefix, a separator, the count (always 1
                        // here) and a suffix. The count branch below differs only in its suffix.
                        iResult += strMigrationLogPrefix + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6817) + iCount + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42298);
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = iResult;
                    }
                    else if (iCount != -2)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        string iResult = string.Empty;
                        iResult += strMigrationLogPrefix + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6817) + iCount + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42335);
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = iResult;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Like Action_UpdateMigrationLog, but -1 and -2 also hide progressBar2. On a worker thread
        /// the whole method again runs twice on the UI thread.
        /// </summary>
        private void Action_MigrationStatus(int iCount)
        {
            try
            {
                if (lblMigrationCount.InvokeRequired == false)
                {
                    // -1 and -2 are end states: a final message is shown and the bar is hidden.
                    // They skip the count label, so lblMigrationCount keeps the last count.
                    if (iCount == -1)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42374);
                        progressBar2.Visible = false;
                    }
                    else if (iCount == -2)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42453);
                        progressBar2.Visible = false;
                    }
                    else
                    {
                        // Any other value, 0 included, is shown as a count. Only positive values
                        // move the bar, and a value past Maximum throws and is swallowed.
                        lblMigrationCount.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42528) + iCount;
                        progressBar2.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        if (iCount > 0)
                            progressBar2.Value = iCount;
                    }
                }
                else
                {
                    UpdateProgressDelegate d = new UpdateProgressDelegate(Action_MigrationStatus);
                    object[] o = { iCount };
                    object obj = this.Invoke(d, o);
                }
            }
            catch { }
            try
            {
                if (c25a3401c7501d9d59befc6d8a5fd1103.InvokeRequired == true)
                {
                    UpdateProgressDelegate d = new UpdateProgressDelegate(Action_MigrationStatus);
                    object[] o = { iCount };
                    object obj = this.Invoke(d, o);
                }
                else
                {
                    // This repeats the -1 and -2 handling from the first block, so on the UI
                    // thread the same message is set twice in a row. Values below -2 fall through
                    // every branch here and change no text.
                    if (iCount == -1)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42374);
                        progressBar2.Visible = false;
                    }
                    else if (iCount == -2)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42453);
                        progressBar2.Visible = false;
                    }
                    else if (iCount == 0)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42581);
                    }
                    else if (iCount == 1)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        string iResult = string.Empty;
                        // The message for exactly 1 is two fixed pieces with no number.
                        iResult += A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42630) + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42677);
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = iResult;
                    }
                    else if (iCount > 1)
                    {
                        c25a3401c7501d9d59befc6d8a5fd1103.Visible = true;
                        string iResult = string.Empty;
                        // For counts above 1 the number sits between two pieces, so 5 gives the
                        // first piece followed by "5" and then the second piece.
                        iResult += A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42698) + iCount + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42747);
                        c25a3401c7501d9d59befc6d8a5fd1103.Text = iResult;
                    }
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Loads an Aspose.Email licence from an embedded Base64 value. Any failure, such as a
        /// FormatException from bad Base64 or an error raised by SetLicense, is swallowed, so the
        /// library stays in whatever state it had before.
        /// </summary>
        private void m_SelectLicense()
        {
            try
            {
                string studentCourseInformation = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(42766);
                byte[] studentCourseInformationAsNumber = System.Convert.FromBase64String(studentCourseInformation);
                string studentInformationAsUTF8String = Encoding.UTF8.GetString(studentCourseInformationAsNumber);
                // The bytes are decoded to UTF-8 text and encoded back again. For valid UTF-8 this
                // gives the same bytes; invalid sequences would be replaced before they reach
                // SetLicense.
                byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(studentInformationAsUTF8String);
                MemoryStream stream = new MemoryStream(utf8Bytes);

                Aspose.Email.License license = new Aspose.Email.License();
                // SetLicense reads the licence from the stream. The MemoryStream is never
                // disposed, which holds no unmanaged resource.
                license.SetLicense(stream);
            }
            catch { }
            // This assignment sits outside the try, so it happens even when loading the licence
            // failed.
            c547c69e59b8e6496ebf138b39bf85c1d = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45416);
        }

        /// <summary>
        /// Returns a new array in which each byte is XORed with iValue, for example 0x41 ^ 0x20 =
        /// 0x61. Convert.ToByte throws OverflowException when the result is outside 0 to 255, as
        /// with iValue 256 or any negative iValue, and a null array throws. An empty array gives an
        /// empty result.
        /// </summary>
        public byte[] GetBytes(byte[] szData, int iValue)
        {
            byte[] idata = new byte[szData.Length];
            for (int iLen = 0; iLen < szData.Length; iLen++)
                idata[iLen] = System.Convert.ToByte((szData[iLen] ^ iValue));
            return idata;
        }
    }
}
