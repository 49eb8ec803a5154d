/*
 * Handles several form events. One loads saved option settings from an encoded file into
 * checkboxes, date pickers and text boxes. Others keep two language options from both being off at
 * once, switch the target account fields into a batch mode filled from a BatchModeTarget dialog,
 * and open a help page. Office365Option builds credentials, then connects through the first
 * endpoint in a fixed list that accepts them and reads the mailbox info. After that it either
 * loads the mailbox list or starts the export thread. Its results are kept in form fields such as
 * Client, url, mailbox, xCred, app and bollGetmailbox.
 */
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace QuadeRio
{
	public partial class frmMainControl : Form
    {
        /// <summary>
        /// Delegate signatures that take either no argument or one int named Total.
        /// </summary>
        public delegate void CloseDelagate();
        private delegate void ResetFormDelegate();
        private delegate void SetProgressMaximumDelegate(int Total);
        private delegate void EnableButtonsDelegate();
        private delegate void DisableButtonsDelegate();
        private delegate void UpdateProgressDelegate(int Total);
        private delegate void HideProgressDelegate();
        private delegate void UpdateFolderProgressDelegate(int Total);
        private delegate void UpdateItemProgressDelegate(int Total);
        private delegate void UpdateTotalDelegate(int Total);

        #region --- Import From File Button Click Event (reads file containing Authentication information) ---
        /// <summary>
        /// Fills the options from a file and never fills any credential fields. The file is decoded
        /// in two layers: its bytes become UTF-8 text, that text is read as Base64, and the decoded
        /// bytes become UTF-8 text again. Any failure shows the same error as a file without the
        /// marker. That covers bad Base64, a bad date, or too few fields. Controls already set
        /// before the failure keep their new values.
        /// </summary>
        private void btnImport_Click(System.Object sender, System.EventArgs e)
        {
            DialogResult objDR;
            String strTemp;
            Byte[] bytes;
            DateTime datTemp1, datTemp2, datTemp3;

            // Any dialog result other than Cancel goes on to read the file.
            objDR = dlgImport.ShowDialog();
            if (objDR != DialogResult.Cancel)
            {
                try
                {
                    //-- Saved file is converted to string --
                    String strFile = dlgImport.FileName;

                    //-- Read file bytes --
                    bytes = System.IO.File.ReadAllBytes(strFile);
                    //-- Get String object --
                    String strRes = Encoding.UTF8.GetString(bytes);
                    //-- Convert back from Base64 toString --
                    Byte[] objPCIBytes = Convert.FromBase64String(strRes);

                    // The marker string may appear anywhere in the decoded text, because IndexOf
                    // searches from position 0 and only -1 counts as missing.
                    String strTemp1 = Encoding.UTF8.GetString(objPCIBytes);
                    //-- Check if it's zMigrator file --
                    String strInfoCallID = "zMigrator";
                    if (strTemp1.IndexOf(strInfoCallID, 0) == -1)
                    {
                        //-- Intended File wasn't founded - Error message will be prompted -- 
                        strTemp = "Sorry, File doesn't contain zMigrator authentication credtials, try another file!";
                        DialogResult objImport = MessageBox.Show(strTemp, strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Splits on '/' and drops empty entries, so "//" counts as one separator.
                        // Element 0 is never read, because reading starts at index 1. Each flag is
                        // compared to the exact, case-sensitive text "True", and any other text
                        // counts as false. A true flag may be followed by its own values, so the
                        // index of each later flag depends on the earlier ones.
                        String[] strPCIParts = strTemp1.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        Int32 iCounter = 1;
                        // Example: for parts [x, "True", d1, d2, "False", ...], d1 and d2 fill
                        // From and To, and the mailbox flag is read at index 4. If the first flag
                        // were "False", the mailbox flag would be read at index 2 instead.
                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkExchangeDate.Checked = true;
                            // Convert.ToDateTime uses the current culture's date format, and it
                            // throws on text it cannot parse, which sends control to the catch.
                            datTemp1 = Convert.ToDateTime(strPCIParts[iCounter]);
                            iCounter += 1;
                            datTemp2 = datTemp1;
                            datTemp1 = Convert.ToDateTime(strPCIParts[iCounter]);
                            iCounter += 1;
                            datTemp3 = datTemp1;
                            dtpExchangeFrom.Value = datTemp2;
                            dtpExchangeTo.Value = datTemp3;
                        }
                        else
                        {
                            iCounter += 1;
                            chkExchangeDate.Checked = false;
                        }

                        // The next five flags each take one following value, copied as text into
                        // the matching text box.
                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkExchangeMailbox.Checked = true;
                            strTemp = strPCIParts[iCounter];
                            iCounter += 1;
                            txtExchangeMailbox.Text = strTemp;
                        }
                        else
                        {
                            iCounter += 1;
                            chkExchangeMailbox.Checked = false;
                        }

                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkExpireOnDate.Checked = true;
                            strTemp = strPCIParts[iCounter];
                            iCounter += 1;
                            txtExpireOnDate.Text = strTemp;
                        }
                        else
                        {
                            iCounter += 1;
                            chkExpireOnDate.Checked = false;
                        }

                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkExpireModifiedAfter.Checked = true;
                            strTemp = strPCIParts[iCounter];
                            iCounter += 1;
                            txtExpireModifiedAfter.Text = strTemp;
                        }
                        else
                        {
                            iCounter += 1;
                            chkExpireModifiedAfter.Checked = false;
                        }

                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkCopyAllItemsInAPeriod.Checked = true;
                            strTemp = strPCIParts[iCounter];
                            iCounter += 1;
                            txtCopyAllItemsInAPeriod.Text = strTemp;
                        }
                        else
                        {
                            iCounter += 1;
                            chkCopyAllItemsInAPeriod.Checked = false;
                        }

                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkCopyAllItemsFromDate.Checked = true;
                            strTemp = strPCIParts[iCounter];
                            iCounter += 1;
                            txtCopyAllItemsFromDate.Text = strTemp;
                        }
                        else
                        {
                            iCounter += 1;
                            chkCopyAllItemsFromDate.Checked = false;
                        }

                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkCopyItemsModifiedBefore.Checked = true;
                            strTemp = strPCIParts[iCounter];
                            iCounter += 1;
                            txtCopyItemsModifiedBefore.Text = strTemp;
                        }
                        else
                        {
                            iCounter += 1;
                            chkCopyItemsModifiedBefore.Checked = false;
                        }

                        // The last three flags carry no value, so each one only advances the index
                        // by one.
                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkMoveAllItemsInAPeriod.Checked = true;
                        }
                        else
                        {
                            iCounter += 1;
                            chkMoveAllItemsInAPeriod.Checked = false;
                        }

                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkMoveAllItemsFromDate.Checked = true;
                        }
                        else
                        {
                            iCounter += 1;
                            chkMoveAllItemsFromDate.Checked = false;
                        }

                        if (strPCIParts[iCounter] == "True")
                        {
                            iCounter += 1;
                            chkMoveItemsModifiedBefore.Checked = true;
                        }
                        else
                        {
                            iCounter += 1;
                            chkMoveItemsModifiedBefore.Checked = false;
                        }

                        //-- Intended File was founder - info prompted -- 
                        strTemp = "For security reasons credentials won't be loaded and will be left empty for the user to fill in.";
                        // This notice is shown only after every flag has been read without error.
                        DialogResult objImportD = MessageBox.Show(strTemp, strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch
                {
                    //-- File doesn't contain authentication content --
                    strTemp = "Sorry, File doesn't contain zMigrator authentication credtials, try another file!";
                    DialogResult objImportE = MessageBox.Show(strTemp, strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region --- Amazon Client Secret Key Check Value ---
        private void txtEnckey_TextChanged(System.Object sender, System.EventArgs e)
        {

        }
        #endregion

        private void txtLoadCSV_TextChanged(System.Object sender, System.EventArgs e)
        {

        }

        private void grpSchedule_Paint(System.Object sender, PaintEventArgs e)
        {

        }

        #region --- UCS-4 Show\Hide Checked Changed Event -- 
        /// <summary>
        /// Checking chkT60 clears rdbTW. Unchecking it while rdbTW is also off re-checks it and
        /// shows chkUCS4, so one of the two stays selected. Setting Checked in code raises this
        /// handler or rdbTW_CheckedChanged again when the value changes, but each nested call finds
        /// nothing more to change.
        /// </summary>
        private void chkT60_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            //-- UCS-4 Option Selected, return Traditional Chinese option --
            if (chkT60.Checked == true)
            {
                rdbTW.Checked = false;
            }
            else
            {
                //-- Ensure at least one language is checked --
                if (rdbTW.Checked == false)
                {
                    chkT60.Checked = true;
                    chkUCS4.Visible = true;
                }
            }
        }
        #endregion

        #region --- Traditional Chinese Checked Changed Event ---
        /// <summary>
        /// The two handlers mirror each other. Selecting rdbTW clears chkT60 and also hides and
        /// clears chkUCS4, so the UCS-4 option can only be set while chkT60 is checked. Clearing
        /// rdbTW checks chkT60 and shows chkUCS4 again.
        /// </summary>
        private void rdbTW_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (rdbTW.Checked == true)
            {
                chkT60.Checked = false;
                chkUCS4.Visible = false;
                chkUCS4.Checked = false;
            }
            else
            {
                chkT60.Checked = true;
                chkUCS4.Visible = true;
            }
        }
        #endregion

        private void txtZimbraDomainName_TextChanged(System.Object sender, System.EventArgs e)
        {

        }

        #region --- Email Source / Target Email Check Events --
        /// <summary>
        /// The batch branch runs only when chkFreeEmail is both checked and visible. In every other
        /// case the else branch shows the single-account fields again.
        /// </summary>
        private void Destinationmail_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (chkFreeEmail.Checked == true & chkFreeEmail.Visible == true)
            {
                emailID.Visible = false;
                password.Visible = false;
                lblUserName.Visible = false;
                lblPassword.Visible = false;
                // The server, port, SSL and TLS controls are hidden and later filled only when
                // c78866c75315e40703da4114f768d2e97 equals 23.
                if (c78866c75315e40703da4114f768d2e97 == 23)
                {
                    txtServer.Visible = false;
                    txtTargetPort.Visible = false;
                    chkTargetSSL.Visible = false;
                    chkTargetTLS.Visible = false;
                }
                // The dialog gets the same c78866c75315e40703da4114f768d2e97 value. It is disposed
                // right after closing, and only its plain fields are read after that.
                BatchModeTarget obj = new BatchModeTarget(c78866c75315e40703da4114f768d2e97);
                try
                {
                    obj.strMessageBoxCaption = strMessageBoxCaption;
                }
                catch
                {
                }
                DialogResult objBatch = obj.ShowDialog();
                obj.Dispose();
                // Any button code other than 2 counts as cancelled. The checkbox is then cleared
                // and no target values are copied.
                if (obj.iButtonPressed != 2)
                {
                    chkFreeEmail.Checked = false;
                    return;
                }
                if (c78866c75315e40703da4114f768d2e97 == 23)
                {
                    txtServer.Text = obj.strHost;
                    txtTargetPort.Text = obj.strPortNo;
                }
                // Keeps the whole lists from the dialog, but the text boxes show only their first
                // entries, so the dialog is expected to return at least one entry.
                strTargetEmailID = obj.strSourceEmailID;
                strTargetPassword = obj.strSourcePwd;
                emailID.Text = strTargetEmailID[0];
                password.Text = strTargetPassword[0];
                // Re-runs the email-ID option handler with the same sender and arguments, so the
                // controls it manages match the new batch values.
                rdbEmailIDs_CheckedChanged(sender, e);
            }
            else
            {
                emailID.Visible = true;
                password.Visible = true;
                lblUserName.Visible = true;
                lblPassword.Visible = true;
                if (c78866c75315e40703da4114f768d2e97 == 23)
                {
                    txtServer.Visible = true;
                    txtTargetPort.Visible = true;
                    chkTargetSSL.Visible = true;
                    chkTargetTLS.Visible = true;
                }
            }
        }
        #endregion

        #region --- Open Source Specific Link ---
        /// <summary>
        /// The page opened depends on c78866c75315e40703da4114f768d2e97. The value 21 opens one
        /// page and returns, 18 or 19 open another, and any other value does nothing.
        /// </summary>
        private void lnkGuide_Click(System.Object sender, System.EventArgs e)
        {
            if (c78866c75315e40703da4114f768d2e97 == 21)
            {
                Process.Start(new ProcessStartInfo("https://guide.example/source-21"));
                return;
            }
            if (c78866c75315e40703da4114f768d2e97 == 18 || c78866c75315e40703da4114f768d2e97 == 19)
            {
                Process objProcess = Process.Start(new ProcessStartInfo("https://guide.example/source-18"));
            }
        }
        #endregion

        #region --- Validate Source Certificate ---
        /// <summary>
        /// Has the signature of a RemoteCertificateValidationCallback. It accepts a server
        /// certificate only when the SSL policy check reported no error at all.
        /// </summary>
        private static bool ValidateMyCertificate(System.Object caller, X509Certificate cert, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
        #endregion

        #region --- Office 365 connect step (Office365Option) ---
        /// <summary>
        /// Being async void, this returns to the caller at the first await. Any exception after
        /// that is handled only by the catch blocks here. Each stop first shows a message and then
        /// calls ClearAllFields.
        /// </summary>
        private async void Office365Option()
        {
            // When the value is 16, only the email address is required, because the password is
            // replaced by an interactive token. Every other value needs both fields. Text with
            // only whitespace counts as empty.
            if (c78866c75315e40703da4114f768d2e97 == 16)
            {
                if (emailID.Text.Trim() == string.Empty)
                {
                    String strTemp = "Please include Email Addresses to validat Access Credentials before starting Migration!";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show(strTemp, strMessageBoxCaption, buttons, MessageBoxIcon.Exclamation);
                    ClearAllFields();
                    return;
                }
            }

            if (c78866c75315e40703da4114f768d2e97 != 16)
            {
                if (emailID.Text.Trim() == string.Empty || password.Text.Trim() == string.Empty)
                {
                    String strTemp = "Please include Email Addresses and Password to validate Access Credentials before starting Migration!";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show(strTemp, strMessageBoxCaption, buttons, MessageBoxIcon.Exclamation);
                    ClearAllFields();
                    return;
                }
            }

            try
            {
                try
                {
                    // Action_UpdateExchangeUserList is called with 0 here and with 1 after the
                    // mailbox list is loaded, so those two calls bracket the list fetch.
                    if (chkGGoogle.Checked)
                        Action_UpdateExchangeUserList(0);
                    else
                        Action_MigrationStatus(-1);

                    NetworkCredential credential = null;
                    if (c78866c75315e40703da4114f768d2e97 == 16)
                    {
                        // SystemDefault has the value 0, so a process left on the system default
                        // is not changed. Any explicit protocol setting is replaced by TLS 1.2
                        // alone, and this affects every later ServicePointManager connection in
                        // the process.
                        SecurityProtocolType objProtocol = ServicePointManager.SecurityProtocol;
                        if (objProtocol != 0)
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        // Builds an MSAL public client for the configured client and tenant on the
                        // public Azure cloud. The true argument turns on authority validation. The
                        // loopback redirect lets the interactive sign-in return its result to this
                        // process.
                        IPublicClientApplication objToken = PublicClientApplicationBuilder
                         .Create(strClientId)
                         .WithRedirectUri("http://localhost")
                         .WithAuthority(AzureCloudInstance.AzurePublic, strTenantID, true)
                         .Build();

                        string[] strTokenScopes = new string[] {
                    StrScopeToAccessUSAADParties
                };

                        // Make the interactive token request

                        var authResult = await objToken.AcquireTokenInteractive(strTokenScopes).ExecuteAsync();
                        // Only the access token string is kept, wrapped in xCred. The client
                        // application is kept in app so that later calls can reach its token
                        // cache.
                        var accessToken = authResult.AccessToken;

                        xCred = new OAuthNetworkCredential(accessToken);
                        app = objToken;
                    }
                    else
                    {
                        String strEmail = emailID.Text;
                        // Plain user name and password with an empty domain, used for every value
                        // other than 16.
                        credential = new System.Net.NetworkCredential(strEmail, password.Text, "");
                    }

                    // The first two entries differ only in letter case.
                    List<string> strUrlList = new List<string>();
                    strUrlList.Add("https://outlook.office365.com/EWS/Exchange.asmx");
                    strUrlList.Add("https://outlook.office365.com/ews/exchange.asmx");
                    strUrlList.Add("https://outlook.akadns.net/EWS/Exchange.asmx");
                    strUrlList.Add("https://mail-a.example/EWS/Exchange.asmx");
                    strUrlList.Add("https://mail-b.example/EWS/Exchange.asmx");
                    strUrlList.Add("https://mail-c.example/EWS/Exchange.asmx");

                    // Endpoints are tried in list order. The first one whose GetEWSClient call
                    // does not throw is kept and recorded in strEWSUrl, and failures are ignored.
                    // If every one fails, Client stays null.
                    Client = null;
                    for (var intC = 0; intC <= strUrlList.Count - 1; intC++)
                    {
                        try
                        {
                            if (c78866c75315e40703da4114f768d2e97 == 16)
                                Client = EWSClient.GetEWSClient(strUrlList[intC], xCred);
                            else
                                Client = EWSClient.GetEWSClient(strUrlList[intC], credential);

                            url = strUrlList[intC];
                            break;
                        }
                        catch
                        {
                        }
                    }

                    Client.UseSlashAsFolderSeparator = true;
                    // Looks up the mailbox for the address typed in emailID. The result is also
                    // stored in exchangeCurrentMailboxInfo.
                    mailbox = Client.GetMailboxInfo(emailID.Text);
                    if (Client == null)
                    {
                        String strTemp = "Unable to connect to the mail server, please check the Email Address and Password!";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        MessageBox.Show(strTemp, strMessageBoxCaption, buttons, MessageBoxIcon.Exclamation);
                        ClearAllFields();
                        return;
                    }
                    exchangeCurrentMailboxInfo = mailbox;
                    if (chkGGoogle.Checked == true)
                    {
                        // On success with chkGGoogle checked, the handler returns before
                        // StartExport. If GetMailboxes throws, the catch below stops it with the
                        // connection message.
                        try
                        {
                            // Loads every mailbox visible to these credentials into aspContacts.
                            // bollGetmailbox records whether that list was loaded on this connect.
                            aspContacts = Client.GetMailboxes();
                            bollGetmailbox = true;
                            Action_UpdateExchangeUserList(1);
                            return;
                        }
                        catch
                        {
                            // Rethrows so the inner catch below shows the connection message and
                            // clears the fields.
                            throw;
                        }
                    }
                    else
                    {
                        bollGetmailbox = false;
                    }
                }
                catch
                {
                    // Any failure above stops here, so the export starts only on a working connection.
                    {
                        String strTemp = "Unable to connect to the mail server, please check the Email Address and Password!";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        DialogResult objConnect = MessageBox.Show(strTemp, strMessageBoxCaption, buttons, MessageBoxIcon.Exclamation);
                        ClearAllFields();
                        return;
                    }
                }
                // Reached only with chkGGoogle unchecked and a mailbox that was read without
                // error.
                StartExchangeThread();
            }
            catch (Exception)
            {
                // The inner catch handles every exception from the connect steps. This message is
                // therefore reached mainly when StartExchangeThread or the inner catch's own calls
                // throw.
                DialogResult result = MessageBox.Show("Email id/password is incorrect in picture!", strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ClearAllFields();
            }
        }
        #endregion
    }
}
