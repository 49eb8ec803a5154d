using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuadeRio.Tests
{
    /// <summary>The Wizard's jobs on a source folder made as a user makes one. The mail-file pattern
    /// and the numbered-folder mark come from lookups, so the mails are files named "47" (A_47) and the
    /// second numbered folder is "Inbox461" (A_46 and 1).</summary>
    public class WizardJobsTests
    {
        private static string MakeSource()
        {
            string source = Ui.NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "Inbox"));
            Directory.CreateDirectory(Path.Combine(source, "Inbox461"));
            Directory.CreateDirectory(Path.Combine(source, "Calendar"));
            Directory.CreateDirectory(Path.Combine(source, "Contacts"));
            File.WriteAllText(Path.Combine(source, "Inbox", "47"), Mail.Message("Lunch", attachment: "menu.txt"));
            File.WriteAllText(Path.Combine(source, "Inbox461", "47"), Mail.Message("Report {draft}", to: "carol@example.com"));
            File.WriteAllText(Path.Combine(source, "Calendar", "events.ics"), "BEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nDTSTART:20261208T100000\r\nSUMMARY:Review\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            File.WriteAllText(Path.Combine(source, "Contacts", "people.vcf"), "BEGIN:VCARD\r\nFN:Dan\r\nEMAIL:dan@example.com\r\nEND:VCARD\r\n");
            Mail.Mbox(Path.Combine(source, "archive.mbox"), Mail.Message("old"));
            return source;
        }

        private static Wizard Open(Dialogs dialogs, string source)
        {
            Wizard wizard = new Wizard();
            wizard.Show();
            dialogs.Paths.Enqueue(source);
            Ui.Get<Button>(wizard, "buttonBrowse").PerformClick();
            Assert.True(Ui.Until(() => Tree(wizard).Nodes.Count > 0));
            return wizard;
        }

        private static TreeView Tree(Wizard wizard)
        {
            return Ui.Get<TreeView>(wizard, "c5f10f23420f6f962b33580dd30680076");
        }

        private static ListView OpenInbox(Wizard wizard)
        {
            Tree(wizard).SelectedNode = Tree(wizard).Nodes[0].Nodes["Inbox"];
            ListView items = Ui.Get<ListView>(wizard, "lvItems");
            Assert.True(Ui.Until(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(wizard, "ced837fa946862bdc179fa729dd047c66").IsBusy));
            return items;
        }

        private static void Select(ListView items, int index)
        {
            items.SelectedIndices.Clear();
            items.Items[index].Selected = true;
            Ui.Pump();
        }

        [Fact]
        public void ScanShowsTheSourceFoldersByKindWithCheckboxes()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, MakeSource()))
            {
                TreeNode root = Tree(wizard).Nodes[0];
                Assert.True(Tree(wizard).CheckBoxes);
                Assert.Equal(1, root.Nodes["Inbox"].ImageIndex);
                Assert.Equal(2, root.Nodes["Calendar"].ImageIndex);
                Assert.Equal(3, root.Nodes["Contacts"].ImageIndex);
                Assert.NotNull(root.Nodes["archive.mbox"]);
            }
        }

        [Fact]
        public void AnArchiveInTheSourceIsOpenedAsAnArchiveWithItsFolders()
        {
            string source = Ui.NewFolder();
            string zip = Path.Combine(source, "export.zip");
            using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
            using (StreamWriter entry = new StreamWriter(archive.CreateEntry("Inbox/1.eml").Open()))
                entry.Write(Mail.Message("zipped"));
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, source))
            {
                Assert.False(Ui.Get<bool>(wizard, "openedFromFolder"));
                Assert.Equal(zip, Tree(wizard).Nodes[0].Name);
                Assert.NotNull(Tree(wizard).Nodes[0].Nodes["Inbox"]);
            }
        }

        [Fact]
        public void OpeningAMailFolderListsItsMailsAndTheirCount()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, MakeSource()))
            {
                ListView items = OpenInbox(wizard);
                Assert.Equal(2, items.Items.Count);
                Assert.Equal(new[] { "Lunch", "Report {draft}" }, items.Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text).ToArray());
                Assert.Equal("502", Ui.Get<Label>(wizard, "lblTotalItems").Text);
            }
        }

        [Fact]
        public void SelectingAMailPreviewsItsFieldsBodyAndAttachments()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, MakeSource()))
            {
                Select(OpenInbox(wizard), 0);
                Assert.Equal("Subject: Lunch", Ui.Get<Label>(wizard, "lblSubject").Text);
                Assert.Equal("From: alice@example.com", Ui.Get<Label>(wizard, "lblFrom").Text);
                Assert.Equal("To: bob@example.com", Ui.Get<Label>(wizard, "lblTo").Text);
                Assert.Contains("Body of Lunch", Ui.Get<WebBrowserStandIn.HtmlView>(wizard, "browserControl").Text);
                Assert.Equal(new[] { "menu.txt" }, Ui.Get<ListView>(wizard, "c0457042f9814b52c6afa494d45bd091b").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void SaveAllAttachmentsWritesThemIntoADatedFolder()
        {
            string output = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, MakeSource()))
            {
                Select(OpenInbox(wizard), 0);
                dialogs.Paths.Enqueue(output);
                Ui.Raise(Ui.Get<LinkLabel>(wizard, "linkLabelOpenFolder"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                string saved = Directory.GetFiles(output, "menu.txt", SearchOption.AllDirectories).Single();
                Assert.Equal("attached text", File.ReadAllText(saved).Trim());
                Assert.Matches(@"^\d{8}_\d{6}$", Path.GetFileName(Path.GetDirectoryName(saved)));
                Assert.Contains(dialogs.Messages, m => m.StartsWith("Attachments saved successfully"));
            }
        }

        [Fact]
        public void SavingWithNothingSelectedWarns()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, MakeSource()))
            {
                OpenInbox(wizard);
                Ui.Raise(Ui.Get<LinkLabel>(wizard, "linkLabelOpenFolder"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(Ui.Until(() => dialogs.Messages.Contains("62007")));
            }
        }

        [Fact]
        public void CheckAllTicksEveryItem()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, MakeSource()))
            {
                ListView items = OpenInbox(wizard);
                Ui.Get<ToolStripMenuItem>(wizard, "menuItemCheckAll").PerformClick();
                Assert.All(items.Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));
            }
        }

        [Fact]
        public void SearchFindsMailsUnderTheSourceAndNeedsATree()
        {
            string source = MakeSource();
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = new Wizard())
            {
                wizard.Show();
                ToolStripButton search = Ui.Get<ToolStripButton>(wizard, "c50db7257ffc46da374f5783385d96206");
                search.PerformClick();
                Assert.Contains("62695", dialogs.Messages);

                dialogs.Paths.Enqueue(source);
                Ui.Get<Button>(wizard, "buttonBrowse").PerformClick();
                Assert.True(Ui.Until(() => Tree(wizard).Nodes.Count > 0));
                string[] found = null;
                dialogs.OnForm = form =>
                {
                    form.Controls.OfType<Panel>().Single().Controls.OfType<TextBox>().Single().Text = "carol";
                    form.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single().PerformClick();
                    found = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    form.Close();
                };
                search.PerformClick();
                Assert.Equal(new[] { "Report {draft}" }, found);
            }
        }

        [Fact]
        public void OpeningAContactsFolderExportsItsItemsReadingBodyfileAndSplitkeys()
        {
            string source = MakeSource();
            File.WriteAllText(Path.Combine(source, "Contacts", "item1"), "header\r\n###!Bodyfile5###!notesX###!Body3###!abcX\r\n");
            File.WriteAllText(Path.Combine(source, "Contacts", "item2"), "header\r\n###!Uid3###!uidX###!Splitkeys9###!a|||b|||cX\r\n");
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, source))
            {
                Tree(wizard).SelectedNode = Tree(wizard).Nodes[0].Nodes["Contacts"];
                Assert.True(Ui.Until(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(wizard, "ced837fa946862bdc179fa729dd047c66").IsBusy));
                string[] vcf = File.ReadAllLines(Path.Combine(Path.GetTempPath(), "contacts.vcf"));
                Assert.Contains("X-BODYFILE:notes", vcf);
                Assert.Contains("X-EMAIL;HOME=YES:abc", vcf);
            }
        }

        [Fact]
        public void ATaskHeaderMissingADateKeepsTheFieldsFound()
        {
            string file = Path.Combine(Ui.NewFolder(), "task");
            File.WriteAllText(file, "18011x180201802618023\n18029" + "18020\"Plan\"18023\n");
            using (Wizard wizard = new Wizard())
            {
                object[] args = { file, "", "", "", 0 };
                Assert.Equal(8, Ui.Call(wizard, "ParseTaskFile", args));
                Assert.Equal("Plan", args[1]);
            }
        }

        [Fact]
        public void TheToolbarSwitchesTabsAndTogglesTheFindPanel()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Show();
                TabControl tabs = Ui.Get<TabControl>(wizard, "tabControlMain");
                Panel find = Ui.Get<Panel>(wizard, "panelFind");
                Ui.Get<ToolStripButton>(wizard, "toolStripButtonTabs").PerformClick();
                Assert.Equal(1, tabs.SelectedIndex);
                Ui.Get<ToolStripButton>(wizard, "toolStripButtonFind").PerformClick();
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.True(find.Visible);
                Ui.Get<ToolStripButton>(wizard, "toolStripButtonFind").PerformClick();
                Assert.False(find.Visible);
            }
        }
    }
}
