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
        /// c00022b35c430518065be217f13d1f074.
        /// </summary>
        public void ExchangeServerOption()
        {
            try
            {
                // The field c6897bca69b3bbe0702bf3277bd27bb1b is checked trimmed but passed to
                // GetEWSClient untrimmed, as the password.
                if ((this.cbf51c2f34e515e0961f8b73889f9fe76.Text.Trim() == string.Empty) || (this.c6897bca69b3bbe0702bf3277bd27bb1b.Text.Trim() == string.Empty) || (this.cadeeb8fd4971721c6054c2301fad76a4.Text.Trim() == string.Empty))
                {
                    MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49716), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.c00022b35c430518065be217f13d1f074();
                }
                else
                {
                    try
                    {
                        if (this.c32336cb117bdda18ef8278d4d03d4d99.Checked)
                        {
                            this.c29dbe4d7a040ba7bef58f06f7b7356df(0);
                        }
                        else
                        {
                            this.cd40e7f414c9d606615054191f1d866a1(-1);
                        }
                        SecurityProtocolType securityProtocol = ServicePointManager.SecurityProtocol;
                        try
                        {
                            // This replaces the process-wide protocol setting with TLS 1.2 alone,
                            // unless the current value is 0. The change stays in force for every
                            // later connection in the process.
                            if (securityProtocol != 0)
                            {
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                            }
                        }
                        catch
                        {
                        }
                        // The server field is placed between two fixed pieces to form the service
                        // address, which is the first argument of GetEWSClient.
                        string email = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49854) + this.cadeeb8fd4971721c6054c2301fad76a4.Text + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49871);
                        // The account text is split at the first of one separator, falling back to
                        // a second one. For "X<sep>Y", the domain is X and the username is Y. With
                        // no separator, the whole text is the username and the domain is empty.
                        int index = this.cbf51c2f34e515e0961f8b73889f9fe76.Text.IndexOf(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446));
                        if (index == -1)
                        {
                            index = this.cbf51c2f34e515e0961f8b73889f9fe76.Text.IndexOf(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(6647));
                        }
                        string username = string.Empty;
                        string domain = string.Empty;
                        if (index != -1)
                        {
                            domain = this.cbf51c2f34e515e0961f8b73889f9fe76.Text.Substring(0, index);
                            username = this.cbf51c2f34e515e0961f8b73889f9fe76.Text.Substring(index + 1);
                        }
                        else
                        {
                            username = this.cbf51c2f34e515e0961f8b73889f9fe76.Text;
                        }
                        try
                        {
                            domain = domain.Trim();
                            username = username.Trim();
                        }
                        catch
                        {
                        }
                        this.Client = EWSClient.GetEWSClient(email, username, this.c6897bca69b3bbe0702bf3277bd27bb1b.Text, domain);
                        // With this setting, folder paths on this client use '/' between levels.
                        this.Client.UseSlashAsFolderSeparator = true;
                        this.ccfa37c2ca6681fdd9cab522a8b7440b3 = this.Client.GetMailboxInfo();
                        if (this.Client == null)
                        {
                            MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49908), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.c00022b35c430518065be217f13d1f074();
                            return;
                        }
                        this.ce1bb2a99d4e50a9ab040adc86932c51a = this.ccfa37c2ca6681fdd9cab522a8b7440b3;
                        // When this box is checked, the mailbox list is loaded and
                        // c29dbe4d7a040ba7bef58f06f7b7356df(1) runs instead of the transfer
                        // thread. If GetMailboxes throws, the error is swallowed and the transfer
                        // thread starts.
                        if (this.c32336cb117bdda18ef8278d4d03d4d99.Checked)
                        {
                            try
                            {
                                this.cc87db7e7d7aae81659d2a56aa09bff0a = this.Client.GetMailboxes();
                                this.c3f7324251a5c2bf935459b55853baed9 = true;
                                this.c29dbe4d7a040ba7bef58f06f7b7356df(1);
                                return;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            this.c3f7324251a5c2bf935459b55853baed9 = false;
                        }
                    }
                    catch (Exception)
                    {
                        // Only a null Client stops the method here. If the client was created but
                        // a later call threw, execution still reaches StartExchangeThread.
                        if (this.Client == null)
                        {
                            MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(49908), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.c00022b35c430518065be217f13d1f074();
                            return;
                        }
                    }
                    this.StartExchangeThread();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50025), this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.c00022b35c430518065be217f13d1f074();
            }
        }

        /// <summary>
        /// When called from a worker thread, this re-enters itself on the UI thread through Invoke,
        /// which blocks until it finishes. Input controls are disabled before Start, so the sign-in
        /// fields cannot change during the transfer.
        /// </summary>
        private void StartExchangeThread()
        {
            try
            {
                if (!this.c22a2ec3cc7ab4536599e1bf06a21195d.InvokeRequired)
                {
                    this.cdecf6eec2d453a0fcfb84ed0fea37572.Enabled = true;
                    this.cb2c38c885de8e171eca672d8dd039517 = new Thread(new ThreadStart(this.cac7a8d05638f606457a74a423d4e03c8));
                    if (this.cb2c38c885de8e171eca672d8dd039517 != null)
                    {
                        this.cdecf6eec2d453a0fcfb84ed0fea37572.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596);
                        this.cc4749ad42cb44e925ddcdc4081ba35d1.Enabled = false;
                        this.cde4b787dec54f5950a66e80e5f52cd13.Enabled = false;
                        this.cbf51c2f34e515e0961f8b73889f9fe76.Enabled = false;
                        this.c6897bca69b3bbe0702bf3277bd27bb1b.Enabled = false;
                    }
                    this.cb2c38c885de8e171eca672d8dd039517.Start();
                }
                else
                {
                    c83db856ae2706a199fd4cb12e987f87c method = new c83db856ae2706a199fd4cb12e987f87c(this.StartExchangeThread);
                    this.Invoke(method, new object[0]);
                }
            }
            catch
            {
                this.c00022b35c430518065be217f13d1f074();
            }
        }

        /// <summary>
        /// Handles modes 0x12, 0x13, 0x15, 0x16 and 0x17. It picks the host, port and address
        /// suffix, tests the sign-in, and prepares the folder. It tries the sign-in a second time
        /// with the untouched name, then starts the transfer or takes the list path.
        /// </summary>
        public void GmailOption()
        {
            ImapClient client = null;
            try
            {
                if ((this.cbf51c2f34e515e0961f8b73889f9fe76.Text.Trim() == string.Empty) || (this.c6897bca69b3bbe0702bf3277bd27bb1b.Text.Trim() == string.Empty))
                {
                    string strMessageBoxText = string.Empty;
                    // A mode with no matching branch shows an empty message.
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
                    // Every IMAP failure path clears this checkbox before calling
                    // c00022b35c430518065be217f13d1f074.
                    this.cf7be18715879eec567e2a2c7a69e5f60.Checked = false;
                    this.c00022b35c430518065be217f13d1f074();
                }
                else
                {
                    string fileName = this.cd27d005e28587409f4754da28ee1bf64.Text;
                    // The two replacements on the folder name apply only to mode 0x16.
                    if (this.c78866c75315e40703da4114f768d2e97 == 0x16)
                    {
                        fileName = this.cd27d005e28587409f4754da28ee1bf64.Text;
                        fileName = fileName.Replace(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5461), A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443));
                        fileName = fileName.Replace(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443));
                    }
                    try
                    {
                        this.cd40e7f414c9d606615054191f1d866a1(-1);
                        string emailSuffix = string.Empty;
                        if ((this.c78866c75315e40703da4114f768d2e97 == 0x12) || (this.c78866c75315e40703da4114f768d2e97 == 0x13))
                        {
                            emailSuffix = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50587);
                            this.c989fc1e43d177200987a59b26b4b089e = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50608);
                            // 0x3e1 is 993, the standard port for IMAP over TLS. Only mode 0x17
                            // takes the host and port from the user instead.
                            this.cb1c10e401d6b144d9200d5ca422baf50 = 0x3e1;
                        }
                        else if (this.c78866c75315e40703da4114f768d2e97 == 0x15)
                        {
                            emailSuffix = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50637);
                            this.c989fc1e43d177200987a59b26b4b089e = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50658);
                            this.cb1c10e401d6b144d9200d5ca422baf50 = 0x3e1;
                        }
                        else if (this.c78866c75315e40703da4114f768d2e97 == 0x16)
                        {
                            emailSuffix = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50697);
                            this.c989fc1e43d177200987a59b26b4b089e = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50734);
                            this.cb1c10e401d6b144d9200d5ca422baf50 = 0x3e1;
                        }
                        else if (this.c78866c75315e40703da4114f768d2e97 == 0x17)
                        {
                            // Mode 0x17 also needs the host and port fields. An empty host is
                            // reported before an empty port.
                            if ((this.cadeeb8fd4971721c6054c2301fad76a4.Text.Trim() == string.Empty) || (this.c58bd937a02d7b17c1bc0f3d1cd176475.Text.Trim() == string.Empty))
                            {
                                string message = string.Empty;
                                if (this.cadeeb8fd4971721c6054c2301fad76a4.Text.Trim() == string.Empty)
                                {
                                    message = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50779);
                                }
                                else
                                {
                                    message = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(50836);
                                }
                                MessageBox.Show(message, this.strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                this.cf7be18715879eec567e2a2c7a69e5f60.Checked = false;
                                this.c00022b35c430518065be217f13d1f074();
                                return;
                            }
                            emailSuffix = "";
                            this.c989fc1e43d177200987a59b26b4b089e = this.cadeeb8fd4971721c6054c2301fad76a4.Text;
                            // A port that is not a number fails TryParse, which sets the field to
                            // 0.
                            int.TryParse(this.c58bd937a02d7b17c1bc0f3d1cd176475.Text, out this.cb1c10e401d6b144d9200d5ca422baf50);
                        }
                        this.c69fde7c8395be05b1e9da2f35f455ede = this.cbf51c2f34e515e0961f8b73889f9fe76.Text;
                        this.c2f4a01f1a3c3af26bcdf97a321c87a3c = this.c6897bca69b3bbe0702bf3277bd27bb1b.Text;
                        string email = this.c69fde7c8395be05b1e9da2f35f455ede;
                        // The suffix is appended only when the lowercased, trimmed name does not
                        // already contain it. In mode 0x17 the suffix is "", and Contains("") is
                        // always true, so the typed name is used exactly as entered.
                        if (this.c69fde7c8395be05b1e9da2f35f455ede.ToLower().Trim().Contains(emailSuffix))
                        {
                            client = new ImapClient(this.c989fc1e43d177200987a59b26b4b089e, this.cb1c10e401d6b144d9200d5ca422baf50, email, this.c2f4a01f1a3c3af26bcdf97a321c87a3c);
                        }
                        else
                        {
                            client = new ImapClient(this.c989fc1e43d177200987a59b26b4b089e, this.cb1c10e401d6b144d9200d5ca422baf50, email + emailSuffix, this.c2f4a01f1a3c3af26bcdf97a321c87a3c);
                            email = email + emailSuffix;
                        }
                        // 0x3a98 is 15000 ms, so each IMAP call waits at most 15 seconds.
                        client.Timeout = 0x3a98;
                        // This call acts as the sign-in and connectivity check. Any exception from
                        // here on goes to the single retry.
                        ImapFolderInfo info = client.GetFolderInfo(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(9249));
                        // Mode 0x16 never checks or creates the target folder. Other modes create
                        // it only when it is missing, so a second run reuses it.
                        if ((this.c78866c75315e40703da4114f768d2e97 != 0x16) && !client.ExistFolder(fileName))
                        {
                            client.CreateFolder(fileName);
                        }
                        client.Dispose();
                        // The field takes the suffixed address only after the first attempt
                        // succeeds. The retry below therefore signs in with the name as typed,
                        // without the suffix.
                        this.c69fde7c8395be05b1e9da2f35f455ede = email;
                    }
                    catch
                    {
                        try
                        {
                            // If the first attempt failed before a client was created, this call
                            // throws and control goes straight to the error branch below.
                            client.Dispose();
                            client = new ImapClient(this.c989fc1e43d177200987a59b26b4b089e, this.cb1c10e401d6b144d9200d5ca422baf50, this.c69fde7c8395be05b1e9da2f35f455ede, this.c2f4a01f1a3c3af26bcdf97a321c87a3c);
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
                            this.cf7be18715879eec567e2a2c7a69e5f60.Checked = false;
                            this.c00022b35c430518065be217f13d1f074();
                            return;
                        }
                    }
                    // The two calls run in this order and take the place of starting the IMAP
                    // thread. They happen only when the box is both checked and visible.
                    if (this.cf7be18715879eec567e2a2c7a69e5f60.Checked && this.cf7be18715879eec567e2a2c7a69e5f60.Visible)
                    {
                        this.c29dbe4d7a040ba7bef58f06f7b7356df(0);
                        this.c29dbe4d7a040ba7bef58f06f7b7356df(1);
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
                this.c00022b35c430518065be217f13d1f074();
            }
        }

        /// <summary>
        /// This works like StartExchangeThread, but it also locks the host and port fields that
        /// mode 0x17 reads.
        /// </summary>
        private void StartImapThread()
        {
            try
            {
                if (!this.cd6d160ef7881621c4ebdff059d378d8f.InvokeRequired)
                {
                    this.cdecf6eec2d453a0fcfb84ed0fea37572.Enabled = true;
                    this.cb2c38c885de8e171eca672d8dd039517 = new Thread(new ThreadStart(this.cb6db04b91ba81db0bad15220f5a29685));
                    if (this.cb2c38c885de8e171eca672d8dd039517 != null)
                    {
                        this.cdecf6eec2d453a0fcfb84ed0fea37572.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(47596);
                        this.cc4749ad42cb44e925ddcdc4081ba35d1.Enabled = false;
                        this.cde4b787dec54f5950a66e80e5f52cd13.Enabled = false;
                        this.cbf51c2f34e515e0961f8b73889f9fe76.Enabled = false;
                        this.c6897bca69b3bbe0702bf3277bd27bb1b.Enabled = false;
                        this.cadeeb8fd4971721c6054c2301fad76a4.Enabled = false;
                        this.c58bd937a02d7b17c1bc0f3d1cd176475.Enabled = false;
                    }
                    this.cb2c38c885de8e171eca672d8dd039517.Start();
                }
                else
                {
                    c16661ec76f0c587c541dcc9fb8880a64 method = new c16661ec76f0c587c541dcc9fb8880a64(this.StartImapThread);
                    this.Invoke(method, new object[0]);
                }
            }
            catch
            {
                this.c00022b35c430518065be217f13d1f074();
            }
        }

        /// <summary>
        /// This runs on the BackgroundWorker thread, so the option methods below start off the UI
        /// thread. The Start*Thread methods then marshal back with Invoke. Exceptions are
        /// swallowed, and a mode outside the listed values does nothing.
        /// </summary>
        private void ConnectWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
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
            Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52133));
        }

        private void ResetTargetOptions_Click(object sender, EventArgs e)
        {
            // SelectedIndex is set to 0 and then read back, so the mode always becomes 0 here. On
            // an empty list this assignment throws.
            this.cd2b7f783045b7a7ca03cbd03e758b41f.SelectedIndex = 0;
            this.cd2b7f783045b7a7ca03cbd03e758b41f.Visible = true;
            this.cd2b7f783045b7a7ca03cbd03e758b41f.Enabled = true;
            this.cb4a49708e0aa58412177eaa5aca937f6.Visible = true;
            this.c6ed75d524e16620080d1eb32cf8ce81c.Visible = true;
            this.cd31893a287407eb5d5ebd876c39a165b.Visible = false;
            this.cf8544926e20e607c5370a8e7e41c05fc.Visible = true;
            this.c9925186f58e7af0ad273659cb49dbcc0.Visible = true;
            this.cfdf09471258c55ed1dc027655c376c36.Visible = true;
            this.c78866c75315e40703da4114f768d2e97 = this.cd2b7f783045b7a7ca03cbd03e758b41f.SelectedIndex;
            if (this.c78866c75315e40703da4114f768d2e97 == 0)
            {
                this.cb4a49708e0aa58412177eaa5aca937f6.Visible = false;
                this.c6ed75d524e16620080d1eb32cf8ce81c.Visible = false;
                this.cd27d005e28587409f4754da28ee1bf64.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                this.c8c548111a3d8910df4b39e3edda24a56.InitialDirectory = this.cd27d005e28587409f4754da28ee1bf64.Text;
                this.c7d5207fdc6e5d3e4d0b010561ac66f72 = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5397);
                string timeStamp = DateTime.Now.ToString(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5410));
                // For a single source file, the output name is the timestamp, a fixed separator
                // and the file name after the last backslash. A path without a backslash leaves
                // the Desktop folder as the target text.
                if (this.srcMboxFiles.Count == 1)
                {
                    string mboxName = string.Empty;
                    int index = this.srcMboxFiles[0].ToString().LastIndexOf('\\');
                    if (index != -1)
                    {
                        mboxName = this.srcMboxFiles[0].ToString().Substring(index + 1);
                        if (!this.blAddFolders)
                        {
                            // This drops the last 4 characters, so a 9-character name keeps its
                            // first 5. A name shorter than 4 characters makes Substring throw.
                            mboxName = mboxName.Substring(0, mboxName.Length - 4);
                        }
                        string outputName = timeStamp + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443) + mboxName;
                        this.c8c548111a3d8910df4b39e3edda24a56.FileName = outputName;
                        this.cd27d005e28587409f4754da28ee1bf64.Text = this.cd27d005e28587409f4754da28ee1bf64.Text + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + outputName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
                    }
                }
                else if (!this.cfdf09471258c55ed1dc027655c376c36.Checked)
                {
                    string outputName = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45567) + timeStamp;
                    this.c8c548111a3d8910df4b39e3edda24a56.FileName = outputName;
                    // InitialDirectory was set to the Desktop path above, so this matches the base
                    // used in the single-file branch.
                    this.cd27d005e28587409f4754da28ee1bf64.Text = this.c8c548111a3d8910df4b39e3edda24a56.InitialDirectory + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + outputName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
                }
                else
                {
                    string[] parts = new string[] { timeStamp };
                    // Concat of a one-element array returns that element, so this is the timestamp
                    // itself.
                    string outputName = string.Concat(parts);
                    this.c8c548111a3d8910df4b39e3edda24a56.FileName = outputName;
                    this.cd27d005e28587409f4754da28ee1bf64.Text = this.c8c548111a3d8910df4b39e3edda24a56.InitialDirectory + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + outputName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
                }
                this.cfdf09471258c55ed1dc027655c376c36.Visible = true;
            }
        }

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

        private void RunHelperTool_Click(object sender, EventArgs e)
        {
            if (File.Exists(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210)))
            {
                Process process = Process.Start(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52210), this.cd04a7661e939c92ab8cb3dc4ece86be6);
                // This blocks the UI thread until the helper exits. The check after it therefore
                // sees the helper's finished result.
                process.WaitForExit();
                bool succeeded = this.c11597b6b740597e22039830515f150a2();
            }
        }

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
            Process.Start(new ProcessStartInfo(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(52235)));
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AllMailboxesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The button caption follows the checkbox, matching the two paths in
            // ExchangeServerOption.
            if (this.c32336cb117bdda18ef8278d4d03d4d99.Checked)
            {
                this.cdecf6eec2d453a0fcfb84ed0fea37572.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(45489);
            }
            else
            {
                this.cdecf6eec2d453a0fcfb84ed0fea37572.Text = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(4965);
            }
        }
    }
}
