/*
 * Handles the account-mapping step of the main form. OtherAccount opens a SearchUsersExchange
 * dialog and builds "Name <address>" entries from the picked accounts, or from aspContacts when
 * none come back. It then fills dataGridView1 with one row per MdaemonUsers entry, pre-fills
 * destinations by text matching and lists the entries in contextMenuStrip1. MapUsers reads the
 * destination column back into MdaemonUsersMapped as bare addresses and starts a migration or
 * FileConversion depending on c78866c75315e40703da4114f768d2e97. PerformMigration resets controls
 * for a new run, and SaveButtonClicked writes the filter choices through AppendFilterSetting as
 * slash-separated text, Base64-encoded, to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
namespace QuadeRio
{
    public partial class frmMainControl
    {

        /// <summary>
        /// Take selected Accounts 
        /// </summary>
        private void MapUsers(object sender, EventArgs e)
        {
            bool NotSelected = true;//Bug78:If not selected should not proceed for conversion
            // MdaemonUsersMapped is shared with OtherAccount, which filled it with display
            // entries; it is rebuilt here from the grid so it holds the destinations now chosen.
            MdaemonUsersMapped.Clear();

            foreach (DataGridViewRow itemChecked_loopVariable in dataGridView1.Rows)
            {
                var itemChecked = itemChecked_loopVariable;
                try
                {
                    // Column 1 holds the destination picked for the row; if its value is null,
                    // ToString throws, the outer catch skips the row and nothing is added, so
                    // later list positions no longer line up with grid rows.
                    string Mapi = itemChecked.Cells[1].Value.ToString();
                    
                    try
                    {
                       
                        var index = Mapi.IndexOf(@" <", 0);
                        
                        if (index != -1)
                        {
                            Mapi = Mapi.Remove(0, index + 1);
                            Mapi = Mapi.Replace("<", "");
                            Mapi = Mapi.Replace(">", "");   
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    MdaemonUsersMapped.Add(Mapi);
                    // The placeholder "<No Account Selected>" contains no " <", so it passes the
                    // stripping step unchanged and can be compared literally here.
                    if(Mapi!="<No Account Selected>") NotSelected = false;

                }
                catch (Exception ex)
                {
                }
            }

            if (NotSelected) //If no accounts are selected, such message to be prompted to the user
            {
                var Message = "No Account is selected in Destination To proceed with the conversion please Select the Destination Account";
                var Buttons = MessageBoxButtons.OK;
                var Responce = MessageBox.Show(Message, strMessageBoxCaption, Buttons, MessageBoxIcon.Warning);
                return;
            }
            
            // Disabling the button stops the same mapping from being started twice while the
            // migration runs.
            btnMapUsers.Enabled = false;
           
            tabControlMain.SelectedIndex = 0;

            // Values 16 and 17 each run their own migration and return, so FileConversion is
            // reached only for other values, and then only when mapping is checked and visible.
            if (c78866c75315e40703da4114f768d2e97 == 16)
            {
                MigrationExchangeToExchange();
                return;
            }

            if (c78866c75315e40703da4114f768d2e97 == 17)
            {
                MigrationOutlookToOutlook();
                return;
            }

            if (chkMapUsers.Checked && chkMapUsers.Visible)
            {
                FileConversion();
            }

        }

        /// <summary>
        /// Method to Refresh for new migration
        /// </summary>
        private void PerformMigration(object sender, EventArgs e)
        {

            // The extra tab page is removed only in mapping mode.
            if (chkMapUsers.Checked && chkMapUsers.Visible)
            {
                tabControlMain.TabPages.Remove(tabPageExtra);

            }
            tabControlMain.SelectedIndex = 0;
            progressBar2.Visible = false;
            c25a3401c7501d9d59befc6d8a5fd1103.Visible = false;
            c25a3401c7501d9d59befc6d8a5fd1103.Text = "";
            // strFoundPath is reset to the string "0", not to empty.
            strFoundPath = "0";

            cmbSubOption.Enabled = false;
            cmbSubOption.Visible = false;
            lblSubOption.Visible = false;
            lblDestPath.Visible = false;
            txtDestinationPath.Visible = false;
            btnDestPath.Visible = false;
            lblUserName.Visible = true;
            emailID.Visible = true;

            // When c78866c75315e40703da4114f768d2e97 is 16 only the user name is asked for; every
            // other value shows the password field too.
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

            // Mapping mode then hides the credential fields again, overriding the settings just
            // made above, because the accounts come from the grid.
            if (chkMapUsers.Checked && chkMapUsers.Visible)
            {
                emailID.Visible = false;
                password.Visible = false;
                lblUserName.Visible = false;
                lblPassword.Visible = false;

                // For value 23 in mapping mode the server and port fields are hidden as well.
                if (c78866c75315e40703da4114f768d2e97 == 23)
                {
                    txtServer.Visible = false;
                    txtTargetPort.Visible = false;
                    lblServer.Visible = false;
                    lblTargetPort.Visible = false;
                }
            }

            //Common events for UI controls
            btnStart.Text = "Get OU list";
            btnStart.Enabled = true;

        }

        private void OtherAccount(object sender, EventArgs e)
        {


            // The box is cleared before the dialog opens, so it acts like a one-shot button and
            // can be checked again for a new search.
            if (chkOtherAccounts.Checked)
            {
                chkOtherAccounts.Checked = false;
                SearchUsersExchange objSeacrchUsersExchange = new SearchUsersExchange(aspContacts, c78866c75315e40703da4114f768d2e97);
                try
                {
                    objSeacrchUsersExchange.strMessageBoxCaption = strMessageBoxCaption;
                    objSeacrchUsersExchange.iListViewSelectedIndex = c78866c75315e40703da4114f768d2e97;
                }
                catch (Exception ex)
                {
                }

                // Only iButtonPressed equal to 2 goes on; any other outcome returns with the grid
                // and lists untouched.
                DialogResult Answer = objSeacrchUsersExchange.ShowDialog();

                if (objSeacrchUsersExchange.iButtonPressed == 2)
                {
                    dataGridView1.Rows.Clear();
                    
                    MdaemonUsersMapped.Clear();
                    contextMenuStrip1.Items.Clear();

                    var userNames = objSeacrchUsersExchange.strUserName;
                    var accountsSelected = objSeacrchUsersExchange.strAccountsSelected;
                    // strUserName and strAccountsSelected are paired by position; if the second
                    // list is shorter, the index error is caught and that user is skipped.
                    for (int i = 0, loopTo = userNames.Count - 1; i <= loopTo; i++)
                    {
                        try
                        {
                           
                            string change = userNames[i];
                            string usermapdata = change + " <" + accountsSelected[i] + ">";

                            MdaemonUsersMapped.Add(usermapdata);

                        }
                        catch (Exception ex)
                        {
                        }
                    }

                }
                else
                    return;
                
                // When the dialog yields no entries, aspContacts is used instead, giving one
                // "DisplayName <address>" entry per contact whose address can be read.
                if (MdaemonUsersMapped.Count == 0)
                {
                    for (int i = 0, loopTo1 = aspContacts.Length - 1; i <= loopTo1; i++)
                    {
                        try
                        {

                            // A first address that begins with "EX:" (any case) is replaced by the
                            // second address when the contact has one; otherwise it is kept as is.
                            var SmtpId = ((MailAddress)aspContacts[i].EmailAddresses[0]).Address;
                            
                            if (SmtpId.IndexOf("EX:", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    if (aspContacts[i].EmailAddresses.Count > 1)
                                        SmtpId = ((MailAddress)aspContacts[i].EmailAddresses[1]).Address;
                                }
                                var array1 = SmtpId;
                                string[] array = array1.Split(new char[] { ',' });
                                string bb = (aspContacts[i].DisplayName) + " <" + array[0] + ">";

                                MdaemonUsersMapped.Add(bb);
                            
                        }
                        catch (Exception ex)
                        {
                        }

                    }
                }


                c25a3401c7501d9d59befc6d8a5fd1103.Visible = false;

                c25a3401c7501d9d59befc6d8a5fd1103.Text = "";
                progressBar2.Visible = false;

                tabControlMain.SelectedIndex = 2;

                btnMapUsers.Enabled = true;

                // Rows are added and addressed by the same index, so this relies on the grid
                // having been cleared at the start; each source user starts with the placeholder
                // and "Preserve".
                for (int index = 0; index < MdaemonUsers.Count; index++)
                {
                    try
                    {
                        dataGridView1.Rows.Add();
                        dataGridView1.Rows[index].Cells[0].Value = MdaemonUsers[index];
                        dataGridView1.Rows[index].Cells[1].Value = "<No Account Selected>";
                        dataGridView1.Rows[index].Cells[2].Value = "Preserve";
                    }
                    catch (Exception ex)
                    {
                    }
                }


                ToolStripMenuItem Itemx = null;
                
                    // Each entry becomes a context-menu item, and choosing one goes through
                    // tsmDataGridControl_Click.
                    for (int i = 0, loopTo2 = MdaemonUsersMapped.Count-1; i <= loopTo2; i++)
                    {
                        try
                        {
                            Itemx = (ToolStripMenuItem)contextMenuStrip1.Items.Add(MdaemonUsersMapped[i]);
                            Itemx.Click += tsmDataGridControl_Click;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    
                    // Every source user is compared with every entry, and each match overwrites
                    // column 1, so when several entries match, the last one in MdaemonUsersMapped
                    // wins.
                    for (int i = 0, loopTo3 = MdaemonUsers.Count - 1; i <= loopTo3; i++)
                    {
                        try
                        {
                            var MappedUser = MdaemonUsers[i];
                            for (int j = 0, loopTo4 = MdaemonUsersMapped.Count-1; j <= loopTo4; j++)
                            {
                                try
                                {
                                    var SrcUser = MdaemonUsersMapped[j];
                                    
                                    // The exact test is tried first, then a case-insensitive one;
                                    // the prefix test below runs only when both fail.
                                    if (SrcUser.Contains(MappedUser)) dataGridView1.Rows[i].Cells[1].Value = SrcUser;
                                    else if (SrcUser.IndexOf(MappedUser, 0, StringComparison.OrdinalIgnoreCase) != -1) dataGridView1.Rows[i].Cells[1].Value= SrcUser;
                                    else
                                    {
                                      
                                        {
                                            string check = MappedUser;
                                            int index = check.IndexOf('@');

                                            // The prefix is the text before "@", or before the
                                            // first "." when there is no "@"; a name with neither
                                            // gets no fallback match.
                                            if (index == -1) 
                                              index = check.IndexOf('.');


                                            if (index != -1)
                                            {

                                                check = check.Substring(0, index);

                                                if (SrcUser.Contains(check))  dataGridView1.Rows[i].Cells[1].Value= SrcUser;
                                                else if (SrcUser.IndexOf(check, 0, StringComparison.OrdinalIgnoreCase) != -1)  dataGridView1.Rows[i].Cells[1].Value = SrcUser; 
                                            }
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // The earlier switch to tab 2 is followed by this one, so the dialog flow ends
                    // on tab 1 with the grid filled.
                    tabControlMain.SelectedIndex = 1;

            }
        }


        /// <summary>
        /// All twenty-one filter controls follow this single check box together.
        /// </summary>
        private void cboFilterEnableCheckedChanged(object sender, EventArgs e)
        {
            if (ckbFilter.Checked)
            {
                lblDateRange.Visible = true;
                chkExchangeDate.Visible = true;
                chkExchangeMailbox.Visible = true;
                chkExpireModifiedAfter.Visible = true;
                chkExpireOnDate.Visible = true;
                chkCopyAllItemsFromDate.Visible = true;
                chkCopyItemsModifiedBefore.Visible = true;
                lblTextFilters.Visible = true;
                dtpExchangeFrom.Visible = true;
                dtpExchangeTo.Visible = true;
                lblCopyFilters.Visible = true;
                txtExchangeMailbox.Visible = true;
                txtExpireOnDate.Visible = true;
                txtExpireModifiedAfter.Visible = true;
                txtCopyAllItemsFromDate.Visible = true;
                txtCopyItemsModifiedBefore.Visible = true;
                chkCopyAllItemsInAPeriod.Visible = true;
                txtCopyAllItemsInAPeriod.Visible = true;
                chkMoveAllItemsInAPeriod.Visible = true;
                chkMoveAllItemsFromDate.Visible = true;
                chkMoveItemsModifiedBefore.Visible = true;
            }
            else {
                lblDateRange.Visible = false;
                chkExchangeDate.Visible = false;
                chkExchangeMailbox.Visible = false;
                chkExpireModifiedAfter.Visible = false;
                chkExpireOnDate.Visible = false;
                chkCopyAllItemsFromDate.Visible = false;
                chkCopyItemsModifiedBefore.Visible = false;
                lblTextFilters.Visible = false;
                dtpExchangeFrom.Visible = false;
                dtpExchangeTo.Visible = false;
                lblCopyFilters.Visible = false;
                txtExchangeMailbox.Visible = false;
                txtExpireOnDate.Visible = false;
                txtExpireModifiedAfter.Visible = false;
                txtCopyAllItemsFromDate.Visible = false;
                txtCopyItemsModifiedBefore.Visible = false;
                chkCopyAllItemsInAPeriod.Visible = false;
                txtCopyAllItemsInAPeriod.Visible = false;
                chkMoveAllItemsInAPeriod.Visible = false;
                chkMoveAllItemsFromDate.Visible = false;
                chkMoveItemsModifiedBefore.Visible = false;

            }
        }

        private void SaveButtonClicked(object sender, EventArgs e)
        {
            try
            {
                // The default name is the current date as eight digits (yyyyMMdd) followed by
                // "_filters.dat".
                string defaultFileName = DateTime.Now.ToString("yyyyMMdd") + "_filters.dat";
                dlgExport.FileName = defaultFileName;

                if (dlgExport.ShowDialog() != DialogResult.OK)
                    return;

                string filePath = dlgExport.FileName;
                var settings = new StringBuilder();
                // The field order below fixes the file layout: the literal "zMigrator", the
                // date-range flag and its two dates, then the nine filters in call order.
                settings.Append("zMigrator").Append("/");

                try
                {
                    if (chkExchangeDate.Checked)
                    {
                        settings.Append("True").Append("/");
                        // The "s" format writes sortable ISO 8601 text such as
                        // yyyy-MM-ddTHH:mm:ss, which contains no "/", so the separator stays
                        // unambiguous for the dates.
                        settings.Append(dtpExchangeFrom.Value.ToString("s")).Append("/");
                        settings.Append(dtpExchangeTo.Value.ToString("s")).Append("/");
                    }
                    else
                    {
                        settings.Append("False").Append("/");
                    }
                }
                catch (Exception ex)
                {
                }

                // A disabled filter writes only "False/", so the number of fields varies with the
                // choices and a reader must walk them in this same order.
                AppendFilterSetting(settings, chkExchangeMailbox.Checked, txtExchangeMailbox.Text);
                AppendFilterSetting(settings, chkExpireOnDate.Checked, txtExpireOnDate.Text);
                AppendFilterSetting(settings, chkExpireModifiedAfter.Checked, txtExpireModifiedAfter.Text);
                AppendFilterSetting(settings, chkCopyAllItemsInAPeriod.Checked, txtCopyAllItemsInAPeriod.Text);
                AppendFilterSetting(settings, chkCopyAllItemsFromDate.Checked, txtCopyAllItemsFromDate.Text);
                AppendFilterSetting(settings, chkCopyItemsModifiedBefore.Checked, txtCopyItemsModifiedBefore.Text);
                // The three move filters pass null and so record only their True or False state.
                AppendFilterSetting(settings, chkMoveAllItemsInAPeriod.Checked, null);
                AppendFilterSetting(settings, chkMoveAllItemsFromDate.Checked, null);
                AppendFilterSetting(settings, chkMoveItemsModifiedBefore.Checked, null);

                try
                {
                    // The text is UTF-8 encoded, turned into Base64, and the Base64 characters are
                    // written to the file as UTF-8 bytes.
                    string encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(settings.ToString()));
                    File.WriteAllBytes(filePath, Encoding.UTF8.GetBytes(encoded));
                }
                catch (Exception ex)
                {
                    // A write failure is reported and returns before the success message; any
                    // other exception is swallowed by the outer catch.
                    MessageBox.Show(ex.Message, strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                MessageBox.Show("The filter settings are saved.", strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Appends the state of one filter, and its value when one is given, to the settings text
        /// </summary>
        private static void AppendFilterSetting(StringBuilder settings, bool enabled, string value)
        {
            // Enabled with value "30" appends "True/30/"; disabled appends "False/" whatever the
            // value is.
            if (enabled)
            {
                settings.Append("True").Append("/");
                // Only null skips the value field; an empty string still appends an empty field
                // followed by "/".
                if (value != null)
                    settings.Append(value).Append("/");
            }
            else
            {
                settings.Append("False").Append("/");
            }
        }
    }
}
