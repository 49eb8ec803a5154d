/*
 * Connects the form to a mail source picked by the numeric mode field
 * c78866c75315e40703da4114f768d2e97, then either loads a user list or starts a worker thread for
 * the transfer. ConnectWorker_DoWork sends each mode to ExchangeServerOption (EWS), GmailOption
 * (IMAP) or Office365Option. The two connect paths shown read the form's text boxes, sign in, and
 * keep the client, credentials and server details in form fields for the worker thread to use. On
 * success they call StartExchangeThread or StartImapThread, which lock the input controls and
 * start workerThread. The remaining handlers reset the save-as options, build a default output
 * path, start processes from fixed strings and set the start button's text.
 */
namespace QuadeRio
{
    using Aspose.Email.Clients.Exchange.WebService;
    using Aspose.Email.Clients.Imap;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;

    public partial class frmMainControl : Form
    {
        /// <summary>
        /// Validates the three fields, signs in over EWS, then either loads the mailbox list or
        /// starts the Exchange transfer thread. Each failure shows a message and calls
        /// ClearAllFields.
        /// </summary>
        public void ExchangeServerOption()
        {
            // This outer catch is separate from the connection catch below: it shows a different
            // message and handles failures raised outside the sign-in block.
            try
            {
                // The field password is checked trimmed but passed to
                // GetEWSClient untrimmed, as the password.
                if ((this.emailID.Text.Trim() == string.Empty) || (this.password.Text.Trim() == string.Empty) || (this.txtServer.Text.Trim() == string.Empty))
                {
                    // A blank or whitespace-only email, password or server stops the method before
                    // any network call is made.
                    MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49716), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.ClearAllFields();
                }
                else
                {
                    try
                    {
                        // chkGGoogle chooses between the two outcomes of this method. It is
                        // checked twice: here, to prepare the user list or the status display
                        // before connecting, and again after sign-in, to choose the mailbox list
                        // or the transfer thread.
                        if (this.chkGGoogle.Checked)
                        {
                            this.Action_UpdateExchangeUserList(0);
                        }
                        else
                        {
                            this.Action_MigrationStatus(-1);
                        }
                        // This is a process-wide setting. When its current value is nonzero it is
                        // replaced by Tls12 alone, and the saved copy is used only for that test.
                        // Any exception from the setter is ignored, so the connection attempt goes
                        // ahead either way.
                        SecurityProtocolType securityProtocol = ServicePointManager.SecurityProtocol;
                        try
                        {
                            if (securityProtocol != 0)
                            {
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                            }
                        }
                        catch
                        {
                        }
                        // Despite its name, this variable holds the first argument passed to
                        // GetEWSClient. It is built by wrapping the server text between two fixed
                        // strings.
                        string email = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49854) + this.txtServer.Text + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49871);
                        // The typed ID is split at the first of two separators. The second
                        // separator is tried only when the first does not appear.
                        int index = this.emailID.Text.IndexOf(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446));
                        if (index == -1)
                        {
                            index = this.emailID.Text.IndexOf(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6647));
                        }
                        string username = string.Empty;
                        string domain = string.Empty;
                        // Text before the separator becomes the domain and text after it becomes
                        // the user name. For example, "corp", a separator and "jdoe" give domain
                        // "corp" and user "jdoe". With no separator, the whole text is the user
                        // name and the domain stays empty.
                        if (index != -1)
                        {
                            domain = this.emailID.Text.Substring(0, index);
                            username = this.emailID.Text.Substring(index + 1);
                        }
                        else
                        {
                            username = this.emailID.Text;
                        }
                        try
                        {
                            domain = domain.Trim();
                            username = username.Trim();
                        }
                        catch
                        {
                        }
                        // The password goes through exactly as typed, while the user name and
                        // domain have been trimmed.
                        this.Client = EWSClient.GetEWSClient(email, username, this.password.Text, domain);
                        this.Client.UseSlashAsFolderSeparator = true;
                        // GetMailboxInfo makes the first request to the server, so bad credentials
                        // or a bad server usually surface here as an exception and go to the catch
                        // below.
                        this.mailbox = this.Client.GetMailboxInfo();
                        if (this.Client == null)
                        {
                            MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49908), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.ClearAllFields();
                            return;
                        }
                        // exchangeCurrentMailboxInfo keeps the signed-in mailbox's info for later
                        // use by other members of the form.
                        this.exchangeCurrentMailboxInfo = this.mailbox;
                        // When this box is checked, the mailbox list is loaded and
                        // Action_UpdateExchangeUserList(1) runs instead of the transfer
                        // thread. If GetMailboxes throws, the catch below stops the method.
                        if (this.chkGGoogle.Checked)
                        {
                            try
                            {
                                // aspContacts receives the full mailbox list, and bollGetmailbox
                                // records that the list was loaded.
                                // Action_UpdateExchangeUserList(1) then takes over, so no transfer
                                // thread is started on this path.
                                this.aspContacts = this.Client.GetMailboxes();
                                this.bollGetmailbox = true;
                                this.Action_UpdateExchangeUserList(1);
                                return;
                            }
                            catch
                            {
                                throw;
                            }
                        }
                        else
                        {
                            // The flag is reset so that a list loaded by an earlier run is not
                            // treated as current for the transfer.
                            this.bollGetmailbox = false;
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure stops the method here, so StartExchangeThread runs only on
                        // a working connection.
                        {
                            MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49908), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.ClearAllFields();
                            return;
                        }
                    }
                    // This is reached only when sign-in succeeded and chkGGoogle is unchecked.
                    this.StartExchangeThread();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50025), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.ClearAllFields();
            }
        }

        /// <summary>
        /// Must create and start the thread on the UI thread. When called from the connect worker,
        /// it re-enters itself through Invoke and returns only after that call finishes.
        /// </summary>
        private void StartExchangeThread()
        {
            try
            {
                if (!this.pnlMain.InvokeRequired)
                {
                    // The EWS path locks the address, password and both browse and about buttons.
                    // Unlike the IMAP version, it leaves txtServer and txtTargetPort enabled.
                    // btnStart stays enabled with new text while the transfer runs.
                    this.btnStart.Enabled = true;
                    this.workerThread = new Thread(new ThreadStart(this.RunExchangeTransfer));
                    if (this.workerThread != null)
                    {
                        this.btnStart.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596);
                        this.btnAbout.Enabled = false;
                        this.btnDestPath.Enabled = false;
                        this.emailID.Enabled = false;
                        this.password.Enabled = false;
                    }
                    // Starts RunExchangeTransfer, which reads the Client and mailbox fields set by
                    // ExchangeServerOption.
                    this.workerThread.Start();
                }
                else
                {
                    DisableButtonsDelegate method = new DisableButtonsDelegate(this.StartExchangeThread);
                    this.Invoke(method, new object[0]);
                }
            }
            catch
            {
                this.ClearAllFields();
            }
        }

        /// <summary>
        /// Signs in over IMAP for modes 0x12, 0x13, 0x15, 0x16 and 0x17, makes sure the destination
        /// folder exists, and then starts the transfer or the user mapping. If the first sign-in
        /// fails, one retry is made with the user ID exactly as typed, before giving up.
        /// </summary>
        public void GmailOption()
        {
            ImapClient client = null;
            try
            {
                // Only the email and password are required here. For mode 0x17, server and port
                // are checked later, inside the per-mode setup.
                if ((this.emailID.Text.Trim() == string.Empty) || (this.password.Text.Trim() == string.Empty))
                {
                    string strMessageBoxText = string.Empty;
                    // The warning text depends on the mode. Modes 0x12 to 0x17 each have their own
                    // message, except 0x14, which this method does not handle.
                    if (this.c78866c75315e40703da4114f768d2e97 == 0x12)
                    {
                        strMessageBoxText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50098);
                    }
                    else if (this.c78866c75315e40703da4114f768d2e97 == 0x13)
                    {
                        strMessageBoxText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50193);
                    }
                    else if (this.c78866c75315e40703da4114f768d2e97 == 0x15)
                    {
                        strMessageBoxText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50292);
                    }
                    else if (this.c78866c75315e40703da4114f768d2e97 == 0x16)
                    {
                        strMessageBoxText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50387);
                    }
                    else if (this.c78866c75315e40703da4114f768d2e97 == 0x17)
                    {
                        strMessageBoxText = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50492);
                    }
                    MessageBox.Show(strMessageBoxText, this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Every IMAP failure path clears this checkbox, on the UI thread as this
                    // method runs on the connect worker, before calling
                    // ClearAllFields.
                    this.Invoke(new MethodInvoker(() => this.chkMapUsers.Checked = false));
                    this.ClearAllFields();
                }
                else
                {
                    // fileName is the destination text box value. It is passed to ExistFolder and
                    // CreateFolder as an IMAP folder name, not as a local path.
                    string fileName = this.txtDestinationPath.Text;
                    if (this.c78866c75315e40703da4114f768d2e97 == 0x16)
                    {
                        fileName = this.txtDestinationPath.Text;
                        fileName = fileName.Replace(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461), A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443));
                        fileName = fileName.Replace(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443));
                    }
                    try
                    {
                        this.Action_MigrationStatus(-1);
                        string emailSuffix = string.Empty;
                        // Fixed modes set an address suffix, a server name and port 0x3e1 (993).
                        // Mode 0x17 instead takes the server and port from the form.
                        if ((this.c78866c75315e40703da4114f768d2e97 == 0x12) || (this.c78866c75315e40703da4114f768d2e97 == 0x13))
                        {
                            emailSuffix = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50587);
                            this.strMdaemonServerName = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50608);
                            this._iPort = 0x3e1;
                        }
                        else if (this.c78866c75315e40703da4114f768d2e97 == 0x15)
                        {
                            emailSuffix = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50637);
                            this.strMdaemonServerName = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50658);
                            this._iPort = 0x3e1;
                        }
                        else if (this.c78866c75315e40703da4114f768d2e97 == 0x16)
                        {
                            emailSuffix = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50697);
                            this.strMdaemonServerName = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50734);
                            this._iPort = 0x3e1;
                        }
                        else if (this.c78866c75315e40703da4114f768d2e97 == 0x17)
                        {
                            // When both fields are blank, the missing-server message wins, because
                            // the server is tested first.
                            if ((this.txtServer.Text.Trim() == string.Empty) || (this.txtTargetPort.Text.Trim() == string.Empty))
                            {
                                string message = string.Empty;
                                if (this.txtServer.Text.Trim() == string.Empty)
                                {
                                    message = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50779);
                                }
                                else
                                {
                                    message = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50836);
                                }
                                MessageBox.Show(message, this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                this.Invoke(new MethodInvoker(() => this.chkMapUsers.Checked = false));
                                this.ClearAllFields();
                                return;
                            }
                            // With an empty suffix, the Contains test below is always true, so
                            // mode 0x17 signs in with the ID exactly as typed.
                            emailSuffix = "";
                            this.strMdaemonServerName = this.txtServer.Text;
                            // If the port text is not a valid integer, TryParse leaves _iPort at 0
                            // and the connection is attempted on that port.
                            int.TryParse(this.txtTargetPort.Text, out this._iPort);
                        }
                        // These two fields carry the credentials to the worker thread.
                        // strEmailUserId is overwritten further on only when the first attempt
                        // succeeds.
                        this.strEmailUserId = this.emailID.Text;
                        this.strEmailPassword = this.password.Text;
                        string email = this.strEmailUserId;
                        // The suffix is appended only when the lowercased, trimmed ID does not
                        // already contain it anywhere. For example, "jdoe" with suffix S connects
                        // as "jdoe" + S, and an ID already holding S is used unchanged.
                        if (this.strEmailUserId.ToLower().Trim().Contains(emailSuffix))
                        {
                            client = new ImapClient(this.strMdaemonServerName, this._iPort, email, this.strEmailPassword);
                        }
                        else
                        {
                            client = new ImapClient(this.strMdaemonServerName, this._iPort, email + emailSuffix, this.strEmailPassword);
                            email = email + emailSuffix;
                        }
                        // 0x3a98 is 15000.
                        client.Timeout = 0x3a98;
                        // Fetching one fixed folder is the first request that needs a signed-in
                        // session. Any failure up to the Dispose call goes to the retry in the
                        // catch.
                        ImapFolderInfo info = client.GetFolderInfo(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9249));
                        // Mode 0x16 skips both the folder check and the creation step. All other
                        // modes create the destination folder on the server when it is missing.
                        if ((this.c78866c75315e40703da4114f768d2e97 != 0x16) && !client.ExistFolder(fileName))
                        {
                            client.CreateFolder(fileName);
                        }
                        client.Dispose();
                        // On success the stored ID becomes the one actually used, suffix included,
                        // so the worker thread signs in the same way.
                        this.strEmailUserId = email;
                    }
                    catch
                    {
                        try
                        {
                            client.Dispose();
                            // The retry uses strEmailUserId, which still holds the ID as typed
                            // (without any suffix), together with the server and port chosen
                            // above.
                            client = new ImapClient(this.strMdaemonServerName, this._iPort, this.strEmailUserId, this.strEmailPassword);
                            client.Timeout = 0x3a98;
                            ImapFolderInfo info2 = client.GetFolderInfo(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9249));
                            if ((this.c78866c75315e40703da4114f768d2e97 != 0x16) && !client.ExistFolder(fileName))
                            {
                                client.CreateFolder(fileName);
                            }
                            client.Dispose();
                        }
                        catch
                        {
                            if (client != null) client.Dispose();
                            // The failure message is grouped by mode: 0x12 and 0x13 share one
                            // message, 0x15 has its own, and 0x16 and 0x17 share a third.
                            if ((this.c78866c75315e40703da4114f768d2e97 == 0x12) || (this.c78866c75315e40703da4114f768d2e97 == 0x13))
                            {
                                MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50901), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            else if (this.c78866c75315e40703da4114f768d2e97 == 0x15)
                            {
                                MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(51341), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            else if ((this.c78866c75315e40703da4114f768d2e97 == 0x16) || (this.c78866c75315e40703da4114f768d2e97 == 0x17))
                            {
                                MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(51847), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            this.Invoke(new MethodInvoker(() => this.chkMapUsers.Checked = false));
                            this.ClearAllFields();
                            return;
                        }
                    }
                    // Mapping runs only when chkMapUsers is both checked and visible. In that case
                    // the two list updates run in order and no transfer thread is started.
                    if (this.chkMapUsers.Checked && this.chkMapUsers.Visible)
                    {
                        this.Action_UpdateExchangeUserList(0);
                        this.Action_UpdateExchangeUserList(1);
                    }
                    else
                    {
                        this.StartImapThread();
                    }
                }
            }
            catch
            {
                MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50025), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.ClearAllFields();
            }
        }

        /// <summary>
        /// Mirrors StartExchangeThread, but it tests lblStatus for InvokeRequired, starts
        /// startMigrationMbox, and also locks the server and port boxes.
        /// </summary>
        private void StartImapThread()
        {
            try
            {
                if (!this.lblStatus.InvokeRequired)
                {
                    this.btnStart.Enabled = true;
                    this.workerThread = new Thread(new ThreadStart(this.startMigrationMbox));
                    if (this.workerThread != null)
                    {
                        this.btnStart.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596);
                        this.btnAbout.Enabled = false;
                        this.btnDestPath.Enabled = false;
                        this.emailID.Enabled = false;
                        this.password.Enabled = false;
                        this.txtServer.Enabled = false;
                        this.txtTargetPort.Enabled = false;
                    }
                    this.workerThread.Start();
                }
                else
                {
                    DisableButtonsDelegate method = new DisableButtonsDelegate(this.StartImapThread);
                    this.Invoke(method, new object[0]);
                }
            }
            catch
            {
                this.ClearAllFields();
            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker's thread and routes each mode to its connect method. Modes
        /// 0x10 and 20 go to Office365Option, 0x11 to ExchangeServerOption, and the IMAP modes to
        /// GmailOption. Any other value does nothing.
        /// </summary>
        private void ConnectWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The empty catch below swallows any exception that escapes the connect methods,
                // so the worker always completes normally.
                if (((this.c78866c75315e40703da4114f768d2e97 == 0x12) || (this.c78866c75315e40703da4114f768d2e97 == 0x13)) || ((this.c78866c75315e40703da4114f768d2e97 == 0x15) || (this.c78866c75315e40703da4114f768d2e97 == 0x16)) || (this.c78866c75315e40703da4114f768d2e97 == 0x17))
                {
                    this.GmailOption();
                }
                else if ((this.c78866c75315e40703da4114f768d2e97 == 0x10) || (this.c78866c75315e40703da4114f768d2e97 == 20))
                {
                    this.Office365Option();
                }
                else if (this.c78866c75315e40703da4114f768d2e97 == 0x11)
                {
                    this.ExchangeServerOption();
                }
            }
            catch
            {
            }
        }

        private void OpenSupportPage_Click(object sender, EventArgs e)
        {
            // Starts a process from a fixed string and returns at once without waiting.
            Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52133));
        }

        /// <summary>
        /// Restores the save-as controls to their first entry and rebuilds the default output path
        /// on the Desktop.
        /// </summary>
        private void ResetTargetOptions_Click(object sender, EventArgs e)
        {
            this.cmbSaveAs.SelectedIndex = 0;
            this.cmbSaveAs.Visible = true;
            this.cmbSaveAs.Enabled = true;
            this.cmbSubOption.Visible = true;
            this.lblSubOption.Visible = true;
            this.cd31893a287407eb5d5ebd876c39a165b.Visible = false;
            this.chkUseFolder.Visible = true;
            this.txtFolderPath.Visible = true;
            this.chkSeparateFiles.Visible = true;
            // Because SelectedIndex was just set to 0, the mode field becomes 0 and the branch
            // below runs whenever the combo box has items.
            this.c78866c75315e40703da4114f768d2e97 = this.cmbSaveAs.SelectedIndex;
            if (this.c78866c75315e40703da4114f768d2e97 == 0)
            {
                this.cmbSubOption.Visible = false;
                this.lblSubOption.Visible = false;
                this.txtDestinationPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                this.saveFileDialogOutput.InitialDirectory = this.txtDestinationPath.Text;
                this.strFoundPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5397);
                string timeStamp = DateTime.Now.ToString(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5410));
                // The output name depends on the sources. One source file gives the timestamp, a
                // fixed string and the file name. Several files written to one output give a fixed
                // prefix plus the timestamp. Separate files give the timestamp alone.
                if (this.srcMboxFiles.Count == 1)
                {
                    string mboxName = string.Empty;
                    // The name is taken after the last backslash, so "C:\mail\inbox.mbx" gives
                    // "inbox.mbx". A path without a backslash leaves the destination as the bare
                    // Desktop folder.
                    int index = this.srcMboxFiles[0].ToString().LastIndexOf('\\');
                    if (index != -1)
                    {
                        mboxName = this.srcMboxFiles[0].ToString().Substring(index + 1);
                        // When blAddFolders is true, the extension is kept in the output name.
                        if (!this.blAddFolders)
                        {
                            // This drops the extension, so "inbox.mbx" gives "inbox".
                            mboxName = System.IO.Path.GetFileNameWithoutExtension(mboxName);
                        }
                        string outputName = timeStamp + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443) + mboxName;
                        this.saveFileDialogOutput.FileName = outputName;
                        // At this point the text box still holds the Desktop path, the same value
                        // as InitialDirectory, so all three branches build the path from the same
                        // folder.
                        this.txtDestinationPath.Text = this.txtDestinationPath.Text + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + outputName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
                    }
                }
                else if (!this.chkSeparateFiles.Checked)
                {
                    string outputName = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45567) + timeStamp;
                    this.saveFileDialogOutput.FileName = outputName;
                    this.txtDestinationPath.Text = this.saveFileDialogOutput.InitialDirectory + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + outputName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
                }
                else
                {
                    string[] parts = new string[] { timeStamp };
                    string outputName = string.Concat(parts);
                    this.saveFileDialogOutput.FileName = outputName;
                    this.txtDestinationPath.Text = this.saveFileDialogOutput.InitialDirectory + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + outputName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
                }
                this.chkSeparateFiles.Visible = true;
            }
        }

        /// <summary>
        /// This handler and the four after it have empty bodies, so events routed to them have no
        /// effect.
        /// </summary>
        private void NoAction1_Click(object sender, EventArgs e)
        {
        }

        private void NoAction2_Click(object sender, EventArgs e)
        {
        }

        private void NoAction3_Click(object sender, EventArgs e)
        {
        }

        private void NoAction4_Click(object sender, EventArgs e)
        {
        }

        private void NoAction5_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs only if the fixed path exists, passing strResultFilePath as the argument.
        /// </summary>
        private void RunHelperTool_Click(object sender, EventArgs e)
        {
            if (File.Exists(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210)))
            {
                Process process = Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210), this.strResultFilePath);
                // WaitForExit blocks the UI thread, so the form does not respond until the started
                // process exits.
                process.WaitForExit();
                bool succeeded = this.ResultFileExists();
                process.Dispose();
            }
        }

        /// <summary>
        /// This handler and the next three all start the same fixed string, so changing that string
        /// changes all four.
        /// </summary>
        private void OpenProductPage_Click(object sender, EventArgs e)
        {
            Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OpenProductPageButton_Click(object sender, EventArgs e)
        {
            Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OpenProductPageLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OpenProductPageLink2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4864));
        }

        private void OpenContactLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the fixed string through a ProcessStartInfo, with its default settings.
            Process.Start(new ProcessStartInfo(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52235)));
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Close raises the form's closing events and, for the main form, ends the message
            // loop.
            this.Close();
        }

        /// <summary>
        /// The button text follows chkGGoogle, the same box ExchangeServerOption uses to choose
        /// between loading the mailbox list and starting the transfer.
        /// </summary>
        private void AllMailboxesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkGGoogle.Checked)
            {
                this.btnStart.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45489);
            }
            else
            {
                this.btnStart.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4965);
            }
        }
    }
}
