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
            // This stays true only when every row still holds the placeholder. In that case
            // nothing is started.
            bool NotSelected = true;//Bug78:If not selected should not proceed for conversion
            // The list is rebuilt from the grid on every call, one entry per row, in row order.
            ca8497dd74418439a2e712ed7268896b6.Clear();

            foreach (DataGridViewRow itemChecked_loopVariable in c7ccb7e93ab3839f1951b48383da2febc.Rows)
            {
                var itemChecked = itemChecked_loopVariable;
                try
                {
                    string Mapi = itemChecked.Cells[1].Value.ToString();
                    
                    try
                    {
                       
                        // The name and account are joined as "name <account>" further down, and
                        // this reverses that. For "Ab <cd>", " <" is at index 2, so Remove(0, 3)
                        // leaves "<cd>", and stripping the brackets gives "cd". Text without " <"
                        // passes through unchanged.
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
                    ca8497dd74418439a2e712ed7268896b6.Add(Mapi);
                    // The placeholder contains no " <", so it reaches this comparison unchanged.
                    // The text must stay identical to the value written into new grid rows, or
                    // every row would count as selected.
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
            
            // These two steps run before the mode dispatch, so they apply on every path below,
            // including the early returns.
            cf1e456fa0be77362b89ad561d199b984.Enabled = false;
           
            c05a55b89cb361a0ce422646d9cfb3132.SelectedIndex = 0;

            // Modes 16 and 17 start their migration and return. Any other mode goes on to file
            // conversion only when the box is both checked and visible. Otherwise nothing starts.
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

            if (cf7be18715879eec567e2a2c7a69e5f60.Checked && cf7be18715879eec567e2a2c7a69e5f60.Visible)
            {
                FileConversion();
            }

        }

        /// <summary>
        /// Method to Refresh for new migration
        /// </summary>
        private void PerformMigration(object sender, EventArgs e)
        {

            // The tab page is removed only in conversion mode, the same test used in MapUsers.
            if (cf7be18715879eec567e2a2c7a69e5f60.Checked && cf7be18715879eec567e2a2c7a69e5f60.Visible)
            {
                c05a55b89cb361a0ce422646d9cfb3132.TabPages.Remove(cfc1ee6b9ce03d810676361482a0f570b);

            }
            c05a55b89cb361a0ce422646d9cfb3132.SelectedIndex = 0;
            c98180765d60288745afead6cad2996ed.Visible = false;
            c25a3401c7501d9d59befc6d8a5fd1103.Visible = false;
            c25a3401c7501d9d59befc6d8a5fd1103.Text = "";
            c7d5207fdc6e5d3e4d0b010561ac66f72 = "0";

            cb4a49708e0aa58412177eaa5aca937f6.Enabled = false;
            cb4a49708e0aa58412177eaa5aca937f6.Visible = false;
            c6ed75d524e16620080d1eb32cf8ce81c.Visible = false;
            cb91b5fb3e3d618ac00392ef3d4f12604.Visible = false;
            cd27d005e28587409f4754da28ee1bf64.Visible = false;
            cde4b787dec54f5950a66e80e5f52cd13.Visible = false;
            cf21cd41be1be56ceadc847030d78c449.Visible = true;
            cbf51c2f34e515e0961f8b73889f9fe76.Visible = true;

            // Mode 16 hides these two controls, and every other mode shows them.
            if (c78866c75315e40703da4114f768d2e97 == 16)
            {
                c607d56c8096a2b002dcde60cd578295c.Visible = false;
                c6897bca69b3bbe0702bf3277bd27bb1b.Visible = false;
            }
            else
            {
                c607d56c8096a2b002dcde60cd578295c.Visible = true;
                c6897bca69b3bbe0702bf3277bd27bb1b.Visible = true;
            }

            cbf51c2f34e515e0961f8b73889f9fe76.Enabled = true;
            c6897bca69b3bbe0702bf3277bd27bb1b.Enabled = true;
            cadeeb8fd4971721c6054c2301fad76a4.Enabled = true;
            c58bd937a02d7b17c1bc0f3d1cd176475.Enabled = true;

            // This block runs after the mode check above, so in conversion mode it hides those two
            // controls again whatever that check set. Keep it after that check.
            if (cf7be18715879eec567e2a2c7a69e5f60.Checked && cf7be18715879eec567e2a2c7a69e5f60.Visible)
            {
                cbf51c2f34e515e0961f8b73889f9fe76.Visible = false;
                c6897bca69b3bbe0702bf3277bd27bb1b.Visible = false;
                cf21cd41be1be56ceadc847030d78c449.Visible = false;
                c607d56c8096a2b002dcde60cd578295c.Visible = false;

                // Controls 125 and 126 were just enabled, but in this mode they are hidden as
                // well.
                if (c78866c75315e40703da4114f768d2e97 == 23)
                {
                    cadeeb8fd4971721c6054c2301fad76a4.Visible = false;
                    c58bd937a02d7b17c1bc0f3d1cd176475.Visible = false;
                    cbde49619bc009edb367823cac2dfa1df.Visible = false;
                    c3e73af8f12f99a4f45329c1a1d0aa8de.Visible = false;
                }
            }

            //Common events for UI controls
            cdecf6eec2d453a0fcfb84ed0fea37572.Text = "Get OU list";
            cdecf6eec2d453a0fcfb84ed0fea37572.Enabled = true;

        }

        private void OtherAccount(object sender, EventArgs e)
        {


            // Clearing the box first means any later call does nothing until it is checked again.
            if (ce0270b4a7f4b4bca698871f9c4c4961a.Checked)
            {
                ce0270b4a7f4b4bca698871f9c4c4961a.Checked = false;
                SearchUsersExchange objSeacrchUsersExchange = new SearchUsersExchange(cc87db7e7d7aae81659d2a56aa09bff0a, c78866c75315e40703da4114f768d2e97);
                try
                {
                    objSeacrchUsersExchange.strMessageBoxCaption = strMessageBoxCaption;
                    objSeacrchUsersExchange.iListViewSelectedIndex = c78866c75315e40703da4114f768d2e97;
                }
                catch (Exception ex)
                {
                }

                DialogResult Answer = objSeacrchUsersExchange.ShowDialog();

                // Any other result leaves the grid and the lists untouched.
                if (objSeacrchUsersExchange.iButtonPressed == 2)
                {
                    c7ccb7e93ab3839f1951b48383da2febc.Rows.Clear();
                    
                    ca8497dd74418439a2e712ed7268896b6.Clear();
                    c54377416724a3dbd8e27418dc7c041c1.Items.Clear();

                    var userNames = objSeacrchUsersExchange.strUserName;
                    var accountsSelected = objSeacrchUsersExchange.strAccountsSelected;
                    for (int i = 0, loopTo = userNames.Count - 1; i <= loopTo; i++)
                    {
                        try
                        {
                           
                            string change = userNames[i];
                            // Names and accounts are paired by index. An index that is missing in
                            // accountsSelected throws, and that entry is left out.
                            string usermapdata = change + " <" + accountsSelected[i] + ">";

                            ca8497dd74418439a2e712ed7268896b6.Add(usermapdata);

                        }
                        catch (Exception ex)
                        {
                        }
                    }

                }
                else
                    return;
                
                // This fallback runs only when the dialog yielded no entries. Each entry is then
                // built from the address list in the same "name <address>" form.
                if (ca8497dd74418439a2e712ed7268896b6.Count == 0)
                {
                    for (int i = 0, loopTo1 = cc87db7e7d7aae81659d2a56aa09bff0a.Length - 1; i <= loopTo1; i++)
                    {
                        try
                        {

                            // Only the first address is used, unless it starts with "EX:" in any
                            // case and a second address exists. In that case the second is used.
                            var SmtpId = ((MailAddress)cc87db7e7d7aae81659d2a56aa09bff0a[i].EmailAddresses[0]).Address;
                            
                            if (SmtpId.IndexOf("EX:", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    if (cc87db7e7d7aae81659d2a56aa09bff0a[i].EmailAddresses.Count > 1)
                                        SmtpId = ((MailAddress)cc87db7e7d7aae81659d2a56aa09bff0a[i].EmailAddresses[1]).Address;
                                }
                                var array1 = SmtpId;
                                // Only the text before the first comma is kept: "a,b" becomes "a".
                                string[] array = array1.Split(new char[] { ',' });
                                string bb = (cc87db7e7d7aae81659d2a56aa09bff0a[i].DisplayName) + " <" + array[0] + ">";

                                ca8497dd74418439a2e712ed7268896b6.Add(bb);
                            
                        }
                        catch (Exception ex)
                        {
                        }

                    }
                }


                c25a3401c7501d9d59befc6d8a5fd1103.Visible = false;

                c25a3401c7501d9d59befc6d8a5fd1103.Text = "";
                c98180765d60288745afead6cad2996ed.Visible = false;

                c05a55b89cb361a0ce422646d9cfb3132.SelectedIndex = 2;

                cf1e456fa0be77362b89ad561d199b984.Enabled = true;

                // The grid was cleared at 171, so row index equals the index into MdaemonUsers.
                // The later matching loop relies on that when it writes Rows[i].
                for (int index = 0; index < MdaemonUsers.Count; index++)
                {
                    try
                    {
                        c7ccb7e93ab3839f1951b48383da2febc.Rows.Add();
                        c7ccb7e93ab3839f1951b48383da2febc.Rows[index].Cells[0].Value = MdaemonUsers[index];
                        // This must match the placeholder text that MapUsers checks.
                        c7ccb7e93ab3839f1951b48383da2febc.Rows[index].Cells[1].Value = "<No Account Selected>";
                        c7ccb7e93ab3839f1951b48383da2febc.Rows[index].Cells[2].Value = "Preserve";
                    }
                    catch (Exception ex)
                    {
                    }
                }


                ToolStripMenuItem Itemx = null;
                
                    for (int i = 0, loopTo2 = ca8497dd74418439a2e712ed7268896b6.Count-1; i <= loopTo2; i++)
                    {
                        try
                        {
                            // Every entry gets the same click handler.
                            Itemx = (ToolStripMenuItem)c54377416724a3dbd8e27418dc7c041c1.Items.Add(ca8497dd74418439a2e712ed7268896b6[i]);
                            Itemx.Click += Entry_Click;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    
                    // Each grid row takes the last list entry that matches. A later match
                    // overwrites an earlier one, so the order of the list decides ties.
                    for (int i = 0, loopTo3 = MdaemonUsers.Count - 1; i <= loopTo3; i++)
                    {
                        try
                        {
                            var MappedUser = MdaemonUsers[i];
                            for (int j = 0, loopTo4 = ca8497dd74418439a2e712ed7268896b6.Count-1; j <= loopTo4; j++)
                            {
                                try
                                {
                                    var SrcUser = ca8497dd74418439a2e712ed7268896b6[j];
                                    
                                    if (SrcUser.Contains(MappedUser)) c7ccb7e93ab3839f1951b48383da2febc.Rows[i].Cells[1].Value = SrcUser;
                                    else if (SrcUser.IndexOf(MappedUser, 0, StringComparison.OrdinalIgnoreCase) != -1) c7ccb7e93ab3839f1951b48383da2febc.Rows[i].Cells[1].Value= SrcUser;
                                    else
                                    {
                                      
                                        {
                                            // If the whole name is not found, retry with the part
                                            // before '@', or before the first '.' when there is no
                                            // '@'. "ab@cd" and "ab.cd" both become "ab". With
                                            // neither character, the row keeps its placeholder.
                                            string check = MappedUser;
                                            int index = check.IndexOf('@');

                                            if (index == -1) 
                                              index = check.IndexOf('.');


                                            if (index != -1)
                                            {

                                                check = check.Substring(0, index);

                                                if (SrcUser.Contains(check))  c7ccb7e93ab3839f1951b48383da2febc.Rows[i].Cells[1].Value= SrcUser;
                                                else if (SrcUser.IndexOf(check, 0, StringComparison.OrdinalIgnoreCase) != -1)  c7ccb7e93ab3839f1951b48383da2febc.Rows[i].Cells[1].Value = SrcUser; 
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
                    c05a55b89cb361a0ce422646d9cfb3132.SelectedIndex = 1;

            }
        }


        /// <summary>
        /// All sixteen filter controls follow this single check box together.
        /// </summary>
        private void cboFilterEnableCheckedChanged(object sender, EventArgs e)
        {
            if (c14c78f86c20d6bc67ae6cde74f620228.Checked)
            {
                c3a61a201652f42f006ae4c5be4df8d55.Visible = true;
                c9bf5e863fcf16b14158f2a5731b56660.Visible = true;
                c65bc7144a330bdc6d307c28b021e3b4c.Visible = true;
                c23540ef3409be539b4c3aad9b270ab12.Visible = true;
                c93773a4ce70354a334ade8f662ae19ef.Visible = true;
                cfcd1e06be217093c8961aed076eb36c9.Visible = true;
                cc21eb1f931b9ec896a41549a0b0aaf33.Visible = true;
                cd5c70822ae5bb377811d6282b8c66cc1.Visible = true;
                cfb497729e1806af05162a93ede0c8a60.Visible = true;
                ca6168f2e8caa9970abe023124075b2c4.Visible = true;
                c479fd2eb0dfcf15105fbd105f44e9388.Visible = true;
                c2deed2fbae8096ae47064b4233a4c7ea.Visible = true;
                c1865b30891092480ca8abdb8ddbdc829.Visible = true;
                c0bba8d5960cde00f3733643216b265e7.Visible = true;
                c30308af0a3fc7a11c4d642631dc095d3.Visible = true;
                c57da83b153bea4908fbe66a4bb5ec5f0.Visible = true;
            }
            else {
                c3a61a201652f42f006ae4c5be4df8d55.Visible = false;
                c9bf5e863fcf16b14158f2a5731b56660.Visible = false;
                c65bc7144a330bdc6d307c28b021e3b4c.Visible = false;
                c23540ef3409be539b4c3aad9b270ab12.Visible = false;
                c93773a4ce70354a334ade8f662ae19ef.Visible = false;
                cfcd1e06be217093c8961aed076eb36c9.Visible = false;
                cc21eb1f931b9ec896a41549a0b0aaf33.Visible = false;
                cd5c70822ae5bb377811d6282b8c66cc1.Visible = false;
                cfb497729e1806af05162a93ede0c8a60.Visible = false;
                ca6168f2e8caa9970abe023124075b2c4.Visible = false;
                c479fd2eb0dfcf15105fbd105f44e9388.Visible = false;
                c2deed2fbae8096ae47064b4233a4c7ea.Visible = false;
                c1865b30891092480ca8abdb8ddbdc829.Visible = false;
                c0bba8d5960cde00f3733643216b265e7.Visible = false;
                c30308af0a3fc7a11c4d642631dc095d3.Visible = false;
                c57da83b153bea4908fbe66a4bb5ec5f0.Visible = false;

            }
        }

        private void SaveButtonClicked(object sender, EventArgs e)
        {
            try
            {
                string defaultFileName = DateTime.Now.ToString("") + "";
                ce4b0d4b4b3444122a7aa6f3f066851af.FileName = defaultFileName;

                if (ce4b0d4b4b3444122a7aa6f3f066851af.ShowDialog() != DialogResult.OK)
                    return;

                string filePath = ce4b0d4b4b3444122a7aa6f3f066851af.FileName;
                var settings = new StringBuilder();
                settings.Append("").Append("");

                try
                {
                    // The two values are written only when this box is checked. Otherwise only its
                    // off state is written.
                    if (c9bf5e863fcf16b14158f2a5731b56660.Checked)
                    {
                        settings.Append("").Append("");
                        settings.Append(cfb497729e1806af05162a93ede0c8a60.Value.ToString()).Append("");
                        settings.Append(ca6168f2e8caa9970abe023124075b2c4.Value.ToString()).Append("");
                    }
                    else
                    {
                        settings.Append("").Append("");
                    }
                }
                catch (Exception ex)
                {
                }

                // The order of these calls fixes the layout of the saved file. Whatever reads it
                // back must read the fields in the same order, so do not reorder, insert or drop
                // calls without changing the reader too.
                AppendFilterSetting(settings, c65bc7144a330bdc6d307c28b021e3b4c.Checked, c2deed2fbae8096ae47064b4233a4c7ea.Text);
                AppendFilterSetting(settings, c93773a4ce70354a334ade8f662ae19ef.Checked, c1865b30891092480ca8abdb8ddbdc829.Text);
                AppendFilterSetting(settings, c23540ef3409be539b4c3aad9b270ab12.Checked, c0bba8d5960cde00f3733643216b265e7.Text);
                AppendFilterSetting(settings, c46f8b2e2c48b4518771daa8cb459b750.Checked, cf9c07df822a0b2f1ada3192f176add4b.Text);
                AppendFilterSetting(settings, cfcd1e06be217093c8961aed076eb36c9.Checked, c30308af0a3fc7a11c4d642631dc095d3.Text);
                AppendFilterSetting(settings, cc21eb1f931b9ec896a41549a0b0aaf33.Checked, c57da83b153bea4908fbe66a4bb5ec5f0.Text);
                // These three filters carry no value, so only their on or off state is written.
                AppendFilterSetting(settings, c1d291d48a66e8bed2f6c619b38b4aa41.Checked, null);
                AppendFilterSetting(settings, c64a48f47dc2f5210caa5067468e3908d.Checked, null);
                AppendFilterSetting(settings, cc2a9b56c5278610673aded76218662ef.Checked, null);

                try
                {
                    // The file holds Base64 of the UTF-8 settings text, stored as UTF-8 bytes of
                    // that Base64 string. Reading it back means decoding Base64, then UTF-8.
                    string encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(settings.ToString()));
                    File.WriteAllBytes(filePath, Encoding.UTF8.GetBytes(encoded));
                }
                catch (Exception ex)
                {
                }

                MessageBox.Show("", strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            if (enabled)
            {
                settings.Append("").Append("");
                // Null means the filter has no value field. Any non-null text is written, even
                // blank text.
                if (value != null)
                    settings.Append(value).Append("");
            }
            else
            {
                settings.Append("").Append("");
            }
        }
    }
}
