/*
 * Wizard form logic: it reads and writes values under a registry key in HKEY_CLASSES_ROOT, sets
 * the edition flags and window title from those values and an external program's exit code, and
 * exports a listed message's attachments to a timestamped folder. It also builds file names from
 * mail subjects and pulls a limit and a name out of a config file. The registry key name comes
 * from XOR-ing a string-table entry with 10 through GetBytes and is kept in s_reg_key. The fields
 * s_out_path, s_install_path, b_demo, b_pro, b_ext and s_wiz_name carry results between the
 * methods.
 */
namespace QuadeRio
{
    using Aspose.Email.Mapi;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;


    public partial class Wizard : Form
    {
        /// <summary>
        /// Writes the given folder to the registry value named by entry 60432, then reads it back
        /// into s_out_path. If the read gives nothing, it falls back to the temp folder. Every
        /// failure is swallowed and the method returns true in all cases.
        /// </summary>
        private bool SaveOutputPath(string path)
        {
            try
            {
                // The key name is rebuilt here from the string table on each call rather than
                // taken from the field, so this works even before CheckRegistration has run.
                string s_key = StringTable.Get(40849);
                byte[] bkey = System.Text.Encoding.UTF8.GetBytes(s_key);
                byte[] bdecoded = GetBytes(bkey, 10);
                s_reg_key = System.Text.Encoding.UTF8.GetString(bdecoded);
                // The second argument opens the key writable, which SetValue needs. If the key
                // does not exist, regkey is null, and the later steps throw into their own empty
                // catches.
                RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(s_reg_key, true);

                try
                {
                    regkey.SetValue(StringTable.Get(60432), path);
                }
                catch (Exception)
                {
                }

                try
                {
                    // Reading the value back means s_out_path only changes when the stored value
                    // is non-empty. A failed write therefore leaves the previously stored folder
                    // in effect.
                    object value = regkey.GetValue(StringTable.Get(60432));
                    if (value != null)
                    {
                        if (value.ToString() != "")
                            s_out_path = value.ToString();
                    }
                }
                catch
                {
                }

                try
                {
                    // Unlike the fallback in CheckRegistration, this one adds no date suffix: it
                    // is just the temp path plus entry 21778.
                    if (s_out_path.Length == 0)
                    {
                        string s_temp = Path.GetTempPath();
                        s_out_path = s_temp + StringTable.Get(21778);
                    }
                }
                catch
                {
                }

                // The key is closed only at the end. If an earlier unguarded line throws, the
                // outer catch skips this Close.
                if (regkey != null)
                    regkey.Close();
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Loads the install folder, output folder, user and serial from the registry, then decides
        /// the b_demo, b_pro and b_ext flags. It can confirm them with an external program, then
        /// sets the window title and toolbar buttons to match. It always returns true.
        /// </summary>
        private bool CheckRegistration()
        {
            // The method starts from demo with every feature flag on. Any path that exits early or
            // throws keeps this state unless b_unlocked overrides it below.
            b_demo = true;
            b_pro = true;
            b_ext = true;

            string s_user = string.Empty;
            string s_serial = string.Empty;

            string s_key = StringTable.Get(40849);
            byte[] bkey = System.Text.Encoding.UTF8.GetBytes(s_key);
            byte[] bdecoded = GetBytes(bkey, 10);
            s_reg_key = System.Text.Encoding.UTF8.GetString(bdecoded);

            try
            {
                // Opened read-only here. A missing key leaves all three flags true, so the form
                // stays in demo.
                RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(s_reg_key);
                if (regkey != null)
                {
                    try
                    {
                        object value = regkey.GetValue(StringTable.Get(55194));
                        if (value != null && value.ToString() != "")
                            s_install_path = value.ToString();
                    }
                    catch
                    {
                    }

                    try
                    {
                        object value = regkey.GetValue(StringTable.Get(60432));
                        if (value != null && value.ToString() != "")
                            s_out_path = value.ToString();
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The fallback appends "_" and the current time, formatted by entry 5410,
                        // so each run without a stored folder gets its own temp subfolder name.
                        if (s_out_path.Length == 0)
                        {
                            s_out_path = Path.GetTempPath();
                            string s_date = DateTime.Now.ToString(StringTable.Get(5410));
                            s_out_path = s_out_path + StringTable.Get(21778) + "_" + s_date;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        object value = regkey.GetValue(StringTable.Get(60449));
                        if (value != null && value.ToString() != "")
                            s_user = value.ToString();
                    }
                    catch
                    {
                    }

                    try
                    {
                        object value = regkey.GetValue(StringTable.Get(60466));
                        if (value != null && value.ToString() != "")
                            s_serial = value.ToString();
                    }
                    catch
                    {
                    }

                    // This read sits outside its own try. If it throws, control jumps to the outer
                    // catch with the flags still in their demo state.
                    object oserial = regkey.GetValue(StringTable.Get(60466));
                    if (oserial != null && oserial.ToString() != "")
                    {
                        // A non-empty serial clears all three flags first. An edition value that
                        // matches none of the three entries below leaves the form non-demo with
                        // both b_pro and b_ext false.
                        b_demo = false;
                        b_pro = false;
                        b_ext = false;

                        object oedition = regkey.GetValue(StringTable.Get(60493));
                        if (oedition != null && oedition.ToString() != "")
                        {
                            string s_edition = oedition.ToString();

                            // Entry 60502 keeps both flags false, entry 60505 sets only b_pro, and
                            // entry 60508 sets b_pro and b_ext.
                            if (s_edition == StringTable.Get(60502))
                            {
                                b_pro = false;
                            }
                            else if (s_edition == StringTable.Get(60505))
                            {
                                b_pro = true;
                            }
                            else if (s_edition == StringTable.Get(60508))
                            {
                                b_pro = true;
                                b_ext = true;
                            }

                            // Verification runs only when a serial and a non-empty edition were
                            // found. It uses s_install_path, so a missing install value yields a
                            // path starting with a backslash.
                            if (b_verify_license)
                            {
                                try
                                {
                                    string s_exe = s_install_path + "\\" + StringTable.Get(60511);
                                    Process proc = new Process();
                                    proc.StartInfo.FileName = s_exe;

                                    string s_sep = StringTable.Get(1774);
                                    // Both argument strings join the mode word, user, serial and
                                    // entry 20893 with the separator from entry 1774; only the
                                    // first part differs between modes.
                                    if (b_register_mode)
                                    {
                                        proc.StartInfo.Arguments = StringTable.Get(32385) + s_sep + s_user + s_sep + s_serial + s_sep + StringTable.Get(20893);
                                    }
                                    else
                                    {
                                        proc.StartInfo.Arguments = StringTable.Get(60544) + s_sep + s_user + s_sep + s_serial + s_sep + StringTable.Get(20893);
                                    }

                                    bool b_started = proc.Start();
                                    // WaitForExit blocks the UI thread until the external program
                                    // ends, because ExitCode is only readable after exit.
                                    proc.WaitForExit();
                                    int exitcode = proc.ExitCode;

                                    if (b_register_mode)
                                    {
                                        // In register mode, exit codes 0 and 6 both count as
                                        // success and keep the edition flags set above.
                                        if (exitcode == 0 || exitcode == 6)
                                        {
                                            MessageBox.Show(this, StringTable.Get(60957), s_wiz_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else
                                        {
                                            b_demo = true;
                                            b_pro = true;
                                            b_ext = true;

                                            // Any other code returns to demo. Codes 1 to 4 each
                                            // show their own message; codes such as 5 or a
                                            // negative value fall back silently.
                                            if (exitcode == 1)
                                                MessageBox.Show(this, StringTable.Get(60547), s_wiz_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            else if (exitcode == 2)
                                                MessageBox.Show(this, StringTable.Get(60632), s_wiz_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            else if (exitcode == 3)
                                                MessageBox.Show(this, StringTable.Get(60733), s_wiz_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            else if (exitcode == 4)
                                                MessageBox.Show(this, StringTable.Get(60834), s_wiz_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                    }
                                    else if (exitcode != 0)
                                    {
                                        // Outside register mode no message is shown: any nonzero
                                        // exit code simply drops the form back to demo.
                                        b_demo = true;
                                        b_pro = true;
                                        b_ext = true;
                                    }
                                }
                                catch
                                {
                                    // A failure to start or wait on the program, such as a missing
                                    // exe, also means demo, and the user is told.
                                    b_demo = true;
                                    b_pro = true;
                                    b_ext = true;
                                    MessageBox.Show(this, StringTable.Get(61020), s_wiz_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // b_unlocked overrides every registry and exit-code result, forcing full features out
            // of demo.
            if (b_unlocked)
            {
                b_demo = false;
                b_pro = true;
                b_ext = true;
            }

            // Both branches use entry 61103 as the name, so only the title tells the editions
            // apart. The three non-demo titles go from pro-plus-ext to pro to neither.
            if (b_demo)
            {
                s_wiz_name = StringTable.Get(61103);
                s_wiz_title = StringTable.Get(61168);
            }
            else
            {
                s_wiz_name = StringTable.Get(61103);
                if (b_pro && b_ext)
                    s_wiz_title = StringTable.Get(61261);
                else if (b_pro)
                    s_wiz_title = StringTable.Get(61380);
                else
                    s_wiz_title = StringTable.Get(61497);

                // The register and buy buttons are disabled only on the non-demo path; this method
                // never re-enables them.
                toolStripButtonRegister.Enabled = false;
                toolStripButtonBuy.Enabled = false;
            }

            this.Text = s_wiz_title;
            return true;
        }

        /// <summary>
        /// XORs every byte with iValue. For example, 0x41 with 10 (0x0A) gives 0x4B, and applying
        /// the same value twice returns the input. Convert.ToByte throws OverflowException if the
        /// XOR exceeds 255, which can only happen when iValue is above 255.
        /// </summary>
        public byte[] GetBytes(byte[] szData, int iValue)
        {
            byte[] result = new byte[szData.Length];
            for (int i = 0; i < szData.Length; i++)
            {
                result[i] = Convert.ToByte(szData[i] ^ iValue);
            }
            return result;
        }

        /// <summary>
        /// Flips between the first two tabs: from tab 1 it goes to tab 0, and from any other tab it
        /// goes to tab 1.
        /// </summary>
        private void ToggleFindControl(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == tabControlMain.TabPages[1])
            {
                tabControlMain.SelectedTab = tabControlMain.TabPages[0];
            }
            else
            {
                tabControlMain.SelectedTab = tabControlMain.TabPages[1];
            }
        }

        private void ShowHideFinds(object sender, EventArgs e)
        {
            // The first tab is selected before toggling, so the find panel is always shown or
            // hidden on the tab that holds it.
            tabControlMain.SelectTab(0);
            if (panelFind.Visible)
            {
                panelFind.Visible = false;
            }
            else
            {
                panelFind.Visible = true;
            }
        }


        /// <summary>
        /// Saves every attachment of the message behind the selected row into a new timestamped
        /// subfolder of a user-chosen folder, reports the result and opens the folder. Any failure
        /// before the per-attachment loop, such as no selection or a non-numeric cell, ends
        /// silently in the outer catch.
        /// </summary>
        private void linkLabelOpenFolder_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // SelectedItems[0] throws when nothing is selected. IndexOf followed by Items[]
                // returns the same selected item.
                Int32 selectedindex = lvItems.Items.IndexOf(lvItems.SelectedItems[0]);

                ListViewItem lvi = lvItems.Items[selectedindex];

                string itext = lvi.SubItems[1].Text;

                // Column 1 holds a 1-based number; 0 or less is ignored, and a value of 3 loads
                // arrSortedItems[2].
                Int32 data = Convert.ToInt32(itext);

                if (data - 1 >= 0)
                {
                    data--;

                    Aspose.Email.MailMessage emsg = Aspose.Email.MailMessage.Load(arrSortedItems[data]);
                    MapiMessage msg = MapiMessage.FromMailMessage(emsg);

                    // The folder dialog is shown even for a message without attachments; in that
                    // case nothing is saved and no message appears.
                    if (SaveAttachmentFolder.ShowDialog() == DialogResult.OK && msg.Attachments.Count > 0)
                    {
                        // The yyyyMMdd_HHmmss stamp is 15 characters, and it names a fresh
                        // subfolder so repeated exports in different seconds do not mix.
                        string s_date = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        string s_out_dir = SaveAttachmentFolder.SelectedPath;
                        // Only the chosen folder, without the timestamp subfolder, is stored as
                        // the remembered output path.
                        SaveOutputPath(s_out_dir);
                        s_out_dir = s_out_dir + "\\" + s_date + "\\";

                        if (!(Directory.Exists(s_out_dir)))
                        {
                            Directory.CreateDirectory(s_out_dir);
                        }

                        string s_errors = string.Empty;
                        foreach (MapiAttachment att in msg.Attachments)
                        {
                            // Each attachment fails on its own, so a rejected or unwritable name
                            // does not stop the rest; its error is shown in place of the success.
                            try
                            {
                                att.Save(GetAttachmentPath(s_out_dir, att.LongFileName));
                            }
                            catch (Exception ex)
                            {
                                s_errors += ex.Message + "\n";
                            }
                        }
                        string sinformation = "Attachments saved successfully in path :";
                        sinformation += "\n" + s_out_dir;
                        // Any failure replaces the success text entirely, yet Explorer still opens
                        // the folder below, along with any files that did save.
                        Wizard.TopMostMessageBox.Show(s_errors.Length > 0 ? s_errors : sinformation, s_wiz_name);
                        if (Directory.Exists(s_out_dir))
                        {
                            Process.Start("explorer.exe", s_out_dir);
                        }
                    }
                }
            }
            catch (Exception ec)
            {
            }
        }


        /// <summary>
        /// Same steps as the double-click handler, run on a mouse click over the same link label.
        /// </summary>
        private void linkLabelOpenFolder_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                Int32 selectedindex = lvItems.Items.IndexOf(lvItems.SelectedItems[0]);

                ListViewItem lvi = lvItems.Items[selectedindex];

                string itext = lvi.SubItems[1].Text;

                Int32 data = Convert.ToInt32(itext);

                if (data - 1 >= 0)
                {
                    data--;

                    Aspose.Email.MailMessage emsg = Aspose.Email.MailMessage.Load(arrSortedItems[data]);
                    MapiMessage msg = MapiMessage.FromMailMessage(emsg);

                    if (SaveAttachmentFolder.ShowDialog() == DialogResult.OK && msg.Attachments.Count > 0)
                    {
                        string s_date = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        string s_out_dir = SaveAttachmentFolder.SelectedPath;
                        SaveOutputPath(s_out_dir);
                        s_out_dir = s_out_dir + "\\" + s_date + "\\";

                        if (!(Directory.Exists(s_out_dir)))
                        {
                            Directory.CreateDirectory(s_out_dir);
                        }

                        string s_errors = string.Empty;
                        foreach (MapiAttachment att in msg.Attachments)
                        {
                            try
                            {
                                att.Save(GetAttachmentPath(s_out_dir, att.LongFileName));
                            }
                            catch (Exception ex)
                            {
                                s_errors += ex.Message + "\n";
                            }
                        }
                        string sinformation = "Attachments saved successfully in path :";
                        sinformation += "\n" + s_out_dir;
                        Wizard.TopMostMessageBox.Show(s_errors.Length > 0 ? s_errors : sinformation, s_wiz_name);
                        if (Directory.Exists(s_out_dir))
                        {
                            Process.Start("explorer.exe", s_out_dir);
                        }
                    }
                }
            }
            catch (Exception ec)
            {
            }
        }

        /// <summary>
        /// Turns an attachment name into a full path inside s_dir, throwing ArgumentException when
        /// that is not possible. The callers catch this per attachment.
        /// </summary>
        private static string GetAttachmentPath(string s_dir, string s_name)
        {
            // GetFileName drops any folder part, so a name like "sub\a.pdf" becomes "a.pdf". A
            // null name yields null and is rejected below.
            string s_file = Path.GetFileName(s_name);
            string s_root = Path.GetFullPath(s_dir);
            string s_full = Path.GetFullPath(Path.Combine(s_root, s_file));
            // The prefix check compares full paths without case. Because callers pass a directory
            // ending in a backslash, a sibling folder sharing the same prefix cannot pass.
            if (string.IsNullOrEmpty(s_file) || !s_full.StartsWith(s_root, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Attachment name is not a plain file name.");
            return s_full;
        }

        /// <summary>
        /// Builds a name of the form subject_day-month-year, without zero padding. For example,
        /// subject "Re: a/b" on day 5 of month 3 gives "Re_ a_b_5-3-" followed by the year digits.
        /// </summary>
        private string BuildMailFileName(Aspose.Email.MailMessage MailMessage)
        {
            string css_item = string.Empty;
            string css_subj = string.Empty;
            string css_day = string.Empty;
            string css_month = string.Empty;
            string css_year = string.Empty;
            string css_hour = string.Empty;
            string css_minute = string.Empty;
            string css_second = string.Empty;

            try
            {
                // A null subject throws here and is caught, so the result then starts with "_".
                if (MailMessage.Subject.ToString().Length > 0)
                {
                    css_subj = MailMessage.Subject.ToString();
                    css_subj = css_subj.Trim();
                    css_subj = css_subj.Replace(':', '_');
                    css_subj = css_subj.Replace('*', '_');
                    css_subj = css_subj.Replace('?', '_');
                    css_subj = css_subj.Replace('>', '_');
                    css_subj = css_subj.Replace('<', '_');
                    css_subj = css_subj.Replace('|', '_');
                    // The characters replaced here are the quote, backslash, slash, tab and line
                    // feed; the earlier lines cover the other characters Windows rejects in file
                    // names.
                    css_subj = css_subj.Replace('\u0022', '_');
                    css_subj = css_subj.Replace('\\', '_');
                    css_subj = css_subj.Replace('/', '_');
                    css_subj = css_subj.Replace('\u0009', '_');
                    css_subj = css_subj.Replace('\u000A', '_');
                }
            }
            catch
            {
            }

            try
            {
                css_day = MailMessage.Date.Day.ToString();
                css_month = MailMessage.Date.Month.ToString();
                css_year = MailMessage.Date.Year.ToString();
                css_hour = MailMessage.Date.Hour.ToString();
                css_minute = MailMessage.Date.Minute.ToString();
                css_second = MailMessage.Date.Second.ToString();
            }
            catch
            {
            }

            // The hour, minute and second strings filled above are not part of the returned name.
            css_item = css_subj + "_" + css_day + "-" + css_month + "-" + css_year;

            return css_item;
        }


        /// <summary>
        /// The stored options URL is passed to the shell, which opens it with the default handler.
        /// </summary>
        private void linkLabelOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(s_url_options);
        }


        /// <summary>
        /// Ends the running state from any thread: hides the cancel button and progress bar and
        /// clears b_running.
        /// </summary>
        private void SetFormControls()
        {
            try
            {
                // Called from a worker thread, the method re-enters itself through Invoke. Invoke
                // blocks until the UI thread has run the else branch.
                if (lvItems.InvokeRequired)
                {

                    setControlTextCallback d = new setControlTextCallback(SetFormControls);
                    this.Invoke(d, new object[] { });

                }
                else
                {
                    b_running = false;
                    buttonCancel.Visible = false;
                    progressBar.Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads a file as UTF-8 and returns the number found after OFFICE_LIMIT, or 0 if the file
        /// is missing or no number parses. It may also set books from the value after "OFFICE_NAME.
        /// The two parses sit in separate try blocks, so one failing does not stop the other.
        /// </summary>
        private int ReadConfigLimit(string path, ref string books)
        {
            int limit = 0;
            try
            {
                if (System.IO.File.Exists(path))
                {
                    byte[] bdatafile = System.IO.File.ReadAllBytes(path);
                    string datafile = System.Text.Encoding.UTF8.GetString(bdatafile);
                    try
                    {
                    	// Takes the text after the first OFFICE_LIMIT, then the part between the
                    	// next "<" and the following ">". For example, OFFICE_LIMIT<250> yields
                    	// "250".
                    	string[] ssplit = System.Text.RegularExpressions.Regex.Split(datafile, @"OFFICE_LIMIT");
                        if (ssplit.Length > 1)
                        {
                            string copy_ssplit = ssplit[1];
                        	ssplit = System.Text.RegularExpressions.Regex.Split(copy_ssplit, @"<");
                            if (ssplit.Length > 1)
                            {
                                string copyssplit = ssplit[1];
                                ssplit = System.Text.RegularExpressions.Regex.Split(copyssplit, @">");
                                if (ssplit.Length > 0)
                                {
                                    // A non-numeric or empty part throws here and is caught,
                                    // leaving the limit at 0.
                                    limit = Convert.ToInt32(ssplit[0]);
                                }
                            }

                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The search includes a leading double quote, so a bare OFFICE_NAME
                        // without it is not matched.
                        string ft = "\"" + @"OFFICE_NAME";
                        string[] ssplit = System.Text.RegularExpressions.Regex.Split(datafile, ft);
                        if (ssplit.Length > 1)
                        {
                            string copy_ssplit = ssplit[1];
                        	ssplit = System.Text.RegularExpressions.Regex.Split(copy_ssplit, @"<");
                            if (ssplit.Length > 1)
                            {
                                string copyssplit = ssplit[1];
                                ssplit = System.Text.RegularExpressions.Regex.Split(copyssplit, @">");
                                if (ssplit.Length > 0)
                                {
                                    string end_check = string.Empty;
                                    string data = ssplit[0];
                                    // count is the number of ">" found after the "<". Each ">"
                                    // inside the value adds one piece.
                                    int count = ssplit.Length - 1;

                                    if (count > 1)
                                        end_check = ssplit[count];
                                    else
                                        end_check = ssplit[0];

                                    // Surrounding quotes are stripped only when the value both
                                    // starts and ends with one. For example, <"My Books"> gives
                                    // count 1 and data "My Books". An empty data throws here and
                                    // leaves books unchanged.
                                    if (data[0] == '"')
                                        if (end_check[end_check.Length - 1] == '"')
                                            if (count == 1)
                                            {
                                                data = data.Remove(0, 1);
                                                data = data.Remove(data.Length - 1, 1);
                                            }
                                            else
                                            {
                                                string ndata = string.Empty;
                                                // When the value holds ">", the pieces before the
                                                // last one are joined again with ">". The leading
                                                // quote is dropped after the first piece, and the
                                                // final character is cut after the loop.
                                                for (int y = 0; y < count; y++)
                                                {
                                                    ndata += (y > 0 ? ">" : "") + ssplit[y];
                                                    if (y == 0)
                                                    {
                                                        ndata = data.Remove(0, 1);
                                                    }
                                                }
                                                ndata = ndata.Remove(ndata.Length - 1, 1);
                                                data = ndata;
                                            }
                                    // One leading and one trailing slash are trimmed, so "/lib/"
                                    // becomes "lib". books changes only on this path; otherwise
                                    // the caller's value is kept.
                                    if (data.Length > 0)
                                    {
                                        if (data[0] == '/')
                                            data = data.Remove(0, 1);
                                        if (data[data.Length - 1] == '/')
                                            data = data.Remove(data.Length - 1, 1);
                                        books = data;
                                    }
                                }
                            }

                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {

            }
            // The limit is returned whether or not the name parse succeeded.
            return limit;
        }
    }
}
