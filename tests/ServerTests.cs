/*
 * Drives the main conversion form end to end against target mailboxes kept on disk as folders, and
 * against a local IMAP server, then checks what arrived. Each test builds a form over two mbox
 * sources, with two messages for the first user and one for the second. It sets the format index,
 * account and password, clicks Start or Map Users, and waits until both the background worker and
 * the worker thread are idle. It then counts .eml files under an account's folder or reads the
 * messages back over IMAP. The constructor points QUADERIO_EWS_ROOT at a fresh folder and Dispose
 * clears it and QUADERIO_IMAP_SERVER, so the tests rely on process-wide environment state. Dialogs
 * collects the messages shown in Messages and hands each popup window to its OnForm callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailKit;
using Xunit;

namespace QuadeRio.Tests
{
    /// <summary>
    /// Migrating into Exchange and Office 365 (the EWS stand-in keeps mailboxes as folders under
    /// QUADERIO_EWS_ROOT) and into IMAP (Debian's dovecot on 127.0.0.1:10143, tests/dovecot/start).
    /// </summary>
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own empty source and
        /// mailbox folders. The source folder holds one subfolder of mbox files per user, and the
        /// mailbox folder holds one subfolder per target account.
        /// </summary>
        private readonly string source = Ui.NewFolder();
        private readonly string mailboxes = Ui.NewFolder();

        public ServerTests()
        {
            // Set before any form is opened, so runs in this test write under this test's mailbox
            // folder; the variable is process-wide, not per form.
            Environment.SetEnvironmentVariable("QUADERIO_EWS_ROOT", mailboxes);
            // Only these two account folders exist, so any other address has no mailbox; the
            // Office 365 test relies on that for its failed first run.
            Directory.CreateDirectory(Path.Combine(mailboxes, "alice@corp.test"));
            Directory.CreateDirectory(Path.Combine(mailboxes, "bob@corp.test"));
            Directory.CreateDirectory(Path.Combine(source, "alice"));
            Directory.CreateDirectory(Path.Combine(source, "bob"));
            // Three messages across both sources, which is why a run into a single account expects
            // three .eml files.
            Mail.Mbox(Path.Combine(source, "alice", "inbox.mbox"), Mail.Message("For Alice 1"), Mail.Message("For Alice 2"));
            Mail.Mbox(Path.Combine(source, "bob", "inbox.mbox"), Mail.Message("For Bob"));
        }

        public void Dispose()
        {
            // Both variables are cleared so later tests do not inherit them; the IMAP one is only
            // set inside the IMAP test.
            Environment.SetEnvironmentVariable("QUADERIO_EWS_ROOT", null);
            Environment.SetEnvironmentVariable("QUADERIO_IMAP_SERVER", null);
        }

        /// <summary>
        /// The two relative paths line up with the two user names added to MdaemonUsers in the same
        /// order; the grid rows asserted later follow that order. format is the index selected in
        /// cmbSaveAs.
        /// </summary>
        private frmMainControl Open(int format, string account, string password)
        {
            frmMainControl form = ConversionTests.Open(source, "alice\\inbox.mbox", "bob\\inbox.mbox");
            form.MdaemonUsers.AddRange(new[] { "alice", "bob" });
            Ui.Get<ComboBox>(form, "cmbSaveAs").SelectedIndex = format;
            Ui.Get<TextBox>(form, "emailID").Text = account;
            Ui.Get<TextBox>(form, "password").Text = password;
            return form;
        }

        private static void WaitForTheRun(frmMainControl form)
        {
            // A run may go through the BackgroundWorker or through the dedicated thread, so both
            // must be idle; a null thread counts as finished. The wait is 60 seconds instead of
            // Until's default 30.
            Assert.True(Ui.Until(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker1").IsBusy
                && (Ui.Get<Thread>(form, "workerThread") == null || !Ui.Get<Thread>(form, "workerThread").IsAlive), 60));
        }

        private string[] Mails(string address)
        {
            // Searches recursively, so messages count whatever subfolder of the account the run
            // puts them in.
            return Directory.GetFiles(Path.Combine(mailboxes, address), "*.eml", SearchOption.AllDirectories);
        }

        [Fact]
        public void ExchangeMigratesTheFilesIntoTheSignedInMailbox()
        {
            // Dialogs is declared first, so it is disposed after the form and stays in place for
            // anything the form shows while closing.
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(17, "alice@corp.test", "secret"))
            {
                Ui.Get<TextBox>(form, "txtServer").Text = "mail.corp.test";
                Ui.Get<Button>(form, "btnStart").PerformClick();
                WaitForTheRun(form);
                // Two messages plus one: both users' files go into the single signed-in account
                // when no mapping is used.
                Assert.Equal(3, Mails("alice@corp.test").Length);
                // The result file's path is read from the form's private field after the run, so
                // it only exists once WaitForTheRun has returned.
                Assert.Contains(Constants.strLogMigrationCompleteText, File.ReadAllText(Ui.Get<string>(form, "strResultFilePath")));
            }
        }

        [Fact]
        public void ExchangeListsItsMailboxesAndMigratesEachUserIntoTheAccountPicked()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(17, "alice@corp.test", "secret"))
            {
                // A third user whose name begins with another's.
                Directory.CreateDirectory(Path.Combine(source, "bobby"));
                // The extra file must be added both to srcMboxFiles and to MdaemonUsers, in the
                // same position, for a third grid row to appear.
                Mail.Mbox(Path.Combine(source, "bobby", "inbox.mbox"), Mail.Message("For Bobby"));
                form.srcMboxFiles.Add(source + "\\bobby\\inbox.mbox");
                form.MdaemonUsers.Add("bobby");
                Ui.Get<TextBox>(form, "txtServer").Text = "mail.corp.test";
                // With this box ticked, Start fills the grid with one row per user (checked
                // below), and the migration waits for Map Users.
                Ui.Get<CheckBox>(form, "chkGGoogle").Checked = true;
                Ui.Get<Button>(form, "btnStart").PerformClick();
                DataGridView grid = Ui.Get<DataGridView>(form, "dataGridView1");
                Assert.True(Ui.Until(() => grid.Rows.Count == 3));
                Assert.Equal(new[] { "alice", "bob", "bobby" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));

                // The option cell of a row opens the target menu; a target picked there maps the row.
                ContextMenuStrip targets = Ui.Get<ContextMenuStrip>(form, "contextMenuStrip1");
                // Column 2 of row 1 is the second user's option cell; the menu's Tag records the
                // row index 1, so the item picked next maps that row.
                Ui.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, 1));
                Assert.Equal(1, targets.Tag);
                // Single fails unless exactly one menu item starts with the first user's name, so
                // a second match would break the test.
                targets.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("alice")).PerformClick();
                targets.Close();
                // Column 1 of a row holds the target it is mapped to.
                Assert.StartsWith("alice", (string)grid.Rows[1].Cells[1].Value);

                // Other accounts: the directory dialog picks both, and each user is matched to its own.
                dialogs.OnForm = dialog =>
                {
                    // The directory dialog is expected to hold exactly one ListView and one
                    // Button; ticking every item picks both accounts.
                    foreach (ListViewItem item in dialog.Controls.OfType<ListView>().Single().Items)
                        item.Checked = true;
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                };
                // Setting Checked runs the callback above before returning, and it remaps the
                // second user's row from the first account back to its own. The next line checks
                // that row.
                Ui.Get<CheckBox>(form, "chkOtherAccounts").Checked = true;
                // The mapped cell shows the account as "name <address>".
                Assert.Equal("bob <bob@corp.test>", grid.Rows[1].Cells[1].Value);
                // bobby is sent to alice's account.
                Ui.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, 2));
                targets.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("alice")).PerformClick();
                targets.Close();

                // Expected counts follow from the mapping: the first account gets its own two
                // messages plus bobby's one, and the second account gets only its own one.
                Ui.Get<Button>(form, "btnMapUsers").PerformClick();
                WaitForTheRun(form);
                Assert.Equal(3, Mails("alice@corp.test").Length);
                Assert.Single(Mails("bob@corp.test"));
                // The next run is not mapped.
                Assert.False(Ui.Get<CheckBox>(form, "chkPST").Checked);
            }
        }

        [Theory]
        [InlineData(17)]
        [InlineData(16)]
        public void AMappedRunWhoseFolderCannotBeHadStopsWithItsMessage(int format)
        {
            // Runs once for each format index given in the InlineData lines.
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(format, "alice@corp.test", "secret"))
            {
                // The sign-in window (16) takes the account; the directory dialog picks every mailbox.
                dialogs.OnForm = dialog =>
                {
                    // One callback serves both windows that can open: a window with no list view
                    // is the sign-in window, otherwise it is the directory dialog.
                    ListView list = dialog.Controls.OfType<ListView>().SingleOrDefault();
                    if (list == null)
                        dialog.Controls.OfType<TextBox>().Single().Text = "alice@corp.test";
                    else
                        foreach (ListViewItem item in list.Items)
                            item.Checked = true;
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                };
                Ui.Get<TextBox>(form, "txtServer").Text = "mail.corp.test";
                // Into the target folder itself: the folder a lookup names, which no mailbox here has.
                Ui.Get<CheckBox>(form, "chkOverwrite").Checked = true;
                // As in the mapped Exchange test, Start only fills the grid, which the wait below
                // checks for two rows.
                Ui.Get<CheckBox>(form, "chkGGoogle").Checked = true;
                Ui.Get<Button>(form, "btnStart").PerformClick();
                Assert.True(Ui.Until(() => Ui.Get<DataGridView>(form, "dataGridView1").Rows.Count == 2));
                Ui.Get<CheckBox>(form, "chkOtherAccounts").Checked = true;
                Ui.Get<Button>(form, "btnMapUsers").PerformClick();
                WaitForTheRun(form);
                // The stop is shown as a message naming the inbox constant, and no message may
                // start with the completion text, so the run ended without finishing.
                Assert.Contains(dialogs.Messages, m => m.Contains(Constants.mailBoxInbox));
                Assert.DoesNotContain(dialogs.Messages, m => m.StartsWith(Constants.FolderMigrationCompleteMessage));
            }
        }

        [Fact]
        public void AHundredMailboxesArePickedInTheSearchDialog()
        {
            // Ninety-eight extra accounts plus the two from the constructor make one hundred
            // mailboxes for the dialog to search.
            for (int i = 0; i < 98; i++)
                Directory.CreateDirectory(Path.Combine(mailboxes, "user" + i + "@corp.test"));
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(17, "alice@corp.test", "secret"))
            {
                dialogs.OnForm = dialog =>
                {
                    // The typed text narrows the dialog's list, and Items[0] is the first result
                    // left after that filtering.
                    dialog.Controls.OfType<TextBox>().Single().Text = "bob";
                    dialog.Controls.OfType<ListView>().Single().Items[0].Checked = true;
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                };
                Ui.Get<TextBox>(form, "txtServer").Text = "mail.corp.test";
                Ui.Get<CheckBox>(form, "chkGGoogle").Checked = true;
                Ui.Get<Button>(form, "btnStart").PerformClick();
                ContextMenuStrip targets = Ui.Get<ContextMenuStrip>(form, "contextMenuStrip1");
                Assert.True(Ui.Until(() => Ui.Get<DataGridView>(form, "dataGridView1").Rows.Count == 2));
                // The target menu then holds exactly one item, the mailbox picked, and its text is
                // compared as shown.
                Assert.Equal(new[] { "bob22185bob@corp.test41999" }, targets.Items.Cast<ToolStripItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void BatchTargetsBecomeTheMappedAccounts()
        {
            // Account and password start empty because the batch dialog supplies them.
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(23, "", ""))
            {
                dialogs.OnForm = dialog =>
                {
                    // Each line gives an account, a space and its password; First is used because
                    // the dialog may hold more than one text box.
                    dialog.Controls.OfType<TextBox>().First().Lines = new[] { "a@corp.test pa", "b@corp.test pb" };
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                };
                // The tab is selected before the box is ticked, and ticking the box opens the
                // batch dialog handled above.
                Ui.Get<TabControl>(form, "tabControlMain").SelectedIndex = 2;
                Ui.Get<CheckBox>(form, "chkFreeEmail").Checked = true;
                // The target list keeps only the accounts, in line order, without the passwords.
                Assert.Equal(new[] { "a@corp.test", "b@corp.test" }, Ui.Get<System.Collections.Generic.List<string>>(form, "strTargetEmailID"));
                // The first batch account becomes the form's own account, and user mapping is
                // switched on.
                Assert.Equal("a@corp.test", Ui.Get<TextBox>(form, "emailID").Text);
                Assert.True(Ui.Get<CheckBox>(form, "chkMapUsers").Checked);
            }
        }

        [Fact]
        public void Office365SignsInAndMigratesIntoTheMailbox()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(16, "carol@corp.test", ""))
            {
                // The sign-in window asks for the account.
                dialogs.OnForm = window =>
                {
                    // Sign-in names an account that has a mailbox folder, while the form's own
                    // account field names one that does not.
                    window.Controls.OfType<TextBox>().Single().Text = "bob@corp.test";
                    window.Controls.OfType<Button>().Single().PerformClick();
                };
                // The address typed has no mailbox: the run does not start in the signed-in one.
                Ui.Get<Button>(form, "btnStart").PerformClick();
                // The run fails on the form's typed account even though sign-in named an existing
                // mailbox, so nothing goes into the signed-in one.
                Assert.True(Ui.Until(() => dialogs.Messages.Any(m => m.StartsWith("Unable to connect"))));
                WaitForTheRun(form);
                Assert.Empty(Mails("bob@corp.test"));

                // With the account field now matching the signed-in mailbox, the second run writes
                // all three messages there.
                Ui.Get<TextBox>(form, "emailID").Text = "bob@corp.test";
                Ui.Get<Button>(form, "btnStart").PerformClick();
                WaitForTheRun(form);
                Assert.Equal(3, Mails("bob@corp.test").Length);
            }
        }

        [Fact]
        public void Office365WithAPasswordMigratesIntoTheMailbox()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(20, "alice@corp.test", "secret"))
            {
                // No server text is set for this format; the account and password from Open are
                // all that it uses.
                Ui.Get<Button>(form, "btnStart").PerformClick();
                WaitForTheRun(form);
                Assert.Equal(3, Mails("alice@corp.test").Length);
            }
        }

        [Fact]
        public void ImapMigratesEachFileIntoItsOwnFolderOfTheProvidersAccount()
        {
            // The provider's fixed host is pointed at this machine; its login gets the provider's
            // suffix, a lookup's key, which the test account's name already holds.
            Environment.SetEnvironmentVariable("QUADERIO_IMAP_SERVER", "127.0.0.1:10143");
            using (MailKit.Net.Imap.ImapClient imap = new MailKit.Net.Imap.ImapClient())
            {
                // The run's folder is named by a lookup's key, the same each run: start it empty.
                imap.Connect("127.0.0.1", 10143, MailKit.Security.SecureSocketOptions.None);
                // The login name and the folder prefix used below come from the program's lookups
                // and are used as shown.
                imap.Authenticate("gmail50587", "gmailpass");
                // Longest names first, so child folders are deleted before their parents.
                foreach (IMailFolder old in imap.GetFolders(imap.PersonalNamespaces[0]).Where(f => f.FullName.StartsWith("5410")).OrderByDescending(f => f.FullName.Length))
                    old.Delete();
            }
            // The IMAP server now holds none of the run's folders, so the messages read back
            // afterwards can only come from this run.
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(18, "gmail50587", "gmailpass"))
            {
                Ui.Get<Button>(form, "btnStart").PerformClick();
                WaitForTheRun(form);
            }
            // A new connection reads the result back once the form is closed.
            using (MailKit.Net.Imap.ImapClient imap = new MailKit.Net.Imap.ImapClient())
            {
                imap.Connect("127.0.0.1", 10143, MailKit.Security.SecureSocketOptions.None);
                imap.Authenticate("gmail50587", "gmailpass");
                // Both source files are named inbox.mbox, so both users' messages end in the same
                // inbox folder under the run's folder.
                IMailFolder folder = imap.GetFolder("5410/inbox");
                folder.Open(FolderAccess.ReadOnly);
                // Fetch from 0 to -1 reads every message, and sorting by subject makes the check
                // independent of the order they were appended in.
                Assert.Equal(new[] { "For Alice 1", "For Alice 2", "For Bob" }, folder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject).OrderBy(x => x));
            }
        }

        [Fact]
        public void ImapRefusesAWrongPasswordWithItsMessage()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(23, "imapuser", "wrong"))
            {
                // The server and port are typed in directly instead of coming from the environment
                // variable.
                Ui.Get<TextBox>(form, "txtServer").Text = "127.0.0.1";
                Ui.Get<TextBox>(form, "txtTargetPort").Text = "10143";
                Ui.Get<Button>(form, "btnStart").PerformClick();
                // The refusal message is matched as shown, by exact text.
                Assert.True(Ui.Until(() => dialogs.Messages.Contains("51847")));
            }
        }
    }
}
