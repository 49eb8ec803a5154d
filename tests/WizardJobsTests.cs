/*
 * Opens the Wizard form over source folders or zip archives built on the fly, and checks its
 * folder tree, item list, preview, attachment saving, search, and the contacts, calendar and task
 * exports. Most tests go through Open, which queues the source path for the folder picker, clicks
 * Browse and polls until the tree has a root node. Selecting a folder then loads it on
 * backgroundWorkerLoad, so each check first waits for that worker to go idle. The archive tests
 * skip the tree: they set the wizard's private fields and call ShowInboxData and then
 * LoadSortedItems, as LoadArchiveFolder does. Exports are read back from fixed file names in the
 * temp folder, so tests that export share those files.
 */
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
        /// <summary>
        /// Builds a mail folder and its numbered continuation, a calendar folder, a contacts folder
        /// and a top-level mbox file in a new temp folder.
        /// </summary>
        private static string MakeSource()
        {
            string source = Ui.NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "Inbox"));
            Directory.CreateDirectory(Path.Combine(source, "Inbox461"));
            Directory.CreateDirectory(Path.Combine(source, "Calendar"));
            Directory.CreateDirectory(Path.Combine(source, "Contacts"));
            // The first mail carries the only attachment, which the preview and saving tests use.
            // The second has braces in its subject and a different recipient, which makes it the
            // search test's only match.
            File.WriteAllText(Path.Combine(source, "Inbox", "47"), Mail.Message("Lunch", attachment: "menu.txt"));
            File.WriteAllText(Path.Combine(source, "Inbox461", "47"), Mail.Message("Report {draft}", to: "carol@example.com"));
            // The .ics and .vcf files give the calendar and contacts folders some content of their
            // own.
            File.WriteAllText(Path.Combine(source, "Calendar", "events.ics"), "BEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nDTSTART:20261208T100000\r\nSUMMARY:Review\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            File.WriteAllText(Path.Combine(source, "Contacts", "people.vcf"), "BEGIN:VCARD\r\nFN:Dan\r\nEMAIL:dan@example.com\r\nEND:VCARD\r\n");
            Mail.Mbox(Path.Combine(source, "archive.mbox"), Mail.Message("old"));
            return source;
        }

        /// <summary>
        /// The queued path answers the folder picker that the Browse click opens.
        /// </summary>
        private static Wizard Open(Dialogs dialogs, string source)
        {
            Wizard wizard = new Wizard();
            wizard.Show();
            dialogs.Paths.Enqueue(source);
            Ui.Get<Button>(wizard, "buttonBrowse").PerformClick();
            // The tree is filled after the click returns, so the test polls until a root node
            // exists.
            Assert.True(Ui.Until(() => Tree(wizard).Nodes.Count > 0));
            return wizard;
        }

        private static TreeView Tree(Wizard wizard)
        {
            return Ui.Get<TreeView>(wizard, "tvFolders");
        }

        private static ListView OpenInbox(Wizard wizard)
        {
            // The root is Nodes[0], and its child nodes are looked up by key; selecting one starts
            // the load on backgroundWorkerLoad.
            Tree(wizard).SelectedNode = Tree(wizard).Nodes[0].Nodes["Inbox"];
            ListView items = Ui.Get<ListView>(wizard, "lvItems");
            Assert.True(Ui.Until(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(wizard, "backgroundWorkerLoad").IsBusy));
            return items;
        }

        private static void Select(ListView items, int index)
        {
            // Clearing first leaves exactly one selected item, and pumping lets the selection
            // events fill the preview.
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
                // Image indices 1, 2 and 3 mark mail, calendar and contacts folders.
                Assert.Equal(1, root.Nodes["Inbox"].ImageIndex);
                Assert.Equal(2, root.Nodes["Calendar"].ImageIndex);
                Assert.Equal(3, root.Nodes["Contacts"].ImageIndex);
                // A loose mbox file appears as a node keyed by its file name.
                Assert.NotNull(root.Nodes["archive.mbox"]);
            }
        }

        [Fact]
        public void AnArchiveInTheSourceIsOpenedAsAnArchiveWithItsFolders()
        {
            // This source holds only a zip file, so the Wizard opens the archive, and the root
            // node is keyed by the zip's path instead of the folder.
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
                // Two items although Inbox itself holds one file: the numbered folder Inbox461 is
                // read as part of Inbox. The subject is in SubItems[5].
                Assert.Equal(2, items.Items.Count);
                Assert.Equal(new[] { "Lunch", "Report {draft}" }, items.Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text).ToArray());
                // The count label's text is compared as shown.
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
                Assert.Equal(new[] { "menu.txt" }, Ui.Get<ListView>(wizard, "lvAttachments").Items.Cast<ListViewItem>().Select(i => i.Text));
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
                // The link reacts to a mouse click, so OnMouseClick is raised directly with a
                // left-button click.
                Ui.Raise(Ui.Get<LinkLabel>(wizard, "linkLabelOpenFolder"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Single requires exactly one saved copy of the attachment anywhere under the
                // chosen folder.
                string saved = Directory.GetFiles(output, "menu.txt", SearchOption.AllDirectories).Single();
                Assert.Equal("attached text", File.ReadAllText(saved).Trim());
                // The subfolder's name is eight digits, an underscore and six digits.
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
                // With no item selected, the warning is matched by its exact text.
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
                // The menu item ticks every listed item, including the one from the numbered
                // folder.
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
                // No source has been opened yet, so the first search click only shows the warning
                // checked next.
                wizard.Show();
                ToolStripButton search = Ui.Get<ToolStripButton>(wizard, "toolStripButtonSearch");
                search.PerformClick();
                Assert.Contains("62695", dialogs.Messages);

                dialogs.Paths.Enqueue(source);
                Ui.Get<Button>(wizard, "buttonBrowse").PerformClick();
                Assert.True(Ui.Until(() => Tree(wizard).Nodes.Count > 0));
                string[] found = null;
                // The search window holds a panel with the query box and button, plus the results
                // list; the results are read before the window is closed, so the click below
                // returns.
                dialogs.OnForm = form =>
                {
                    form.Controls.OfType<Panel>().Single().Controls.OfType<TextBox>().Single().Text = "carol";
                    form.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single().PerformClick();
                    found = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    form.Close();
                };
                search.PerformClick();
                // Only the second mail matches "carol", through its recipient.
                Assert.Equal(new[] { "Report {draft}" }, found);
            }
        }

        [Fact]
        public void OpeningAContactsFolderExportsItsItemsReadingBodyfileAndSplitkeys()
        {
            string source = MakeSource();
            // Each field is "###!", a key, its length, "###!", then the value. In item1, Bodyfile5
            // takes the five characters "notes" and Body3 takes "abc"; the trailing X lies beyond
            // both lengths.
            File.WriteAllText(Path.Combine(source, "Contacts", "item1"), "header\r\n###!Bodyfile5###!notesX###!Body3###!abcX\r\n");
            File.WriteAllText(Path.Combine(source, "Contacts", "item2"), "header\r\n###!Uid3###!uidX###!Splitkeys9###!a|||b|||cX\r\n");
            // RFC822Body7 takes seven characters, "a###!bc", so a value may contain the separator,
            // and the expected line keeps it. The subject declares 120 characters but 121 follow.
            File.WriteAllText(Path.Combine(source, "Contacts", "item3"), "header\r\n###!Subject120###!" + new string('s', 121) + "###!RFC822Body7###!a###!bcX\r\n");
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, source))
            {
                Tree(wizard).SelectedNode = Tree(wizard).Nodes[0].Nodes["Contacts"];
                Assert.True(Ui.Until(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(wizard, "backgroundWorkerLoad").IsBusy));
                // The export is always written to contacts.vcf in the temp folder, not under the
                // source.
                string[] vcf = File.ReadAllLines(Path.Combine(Path.GetTempPath(), "contacts.vcf"));
                Assert.Contains("X-BODYFILE:notes", vcf);
                Assert.Contains("X-EMAIL;HOME=YES:abc", vcf);
                Assert.Contains("X-RFC822BODY:a###!bc", vcf);
            }
        }

        [Fact]
        public void OpeningACalendarFolderExportsItsEntries()
        {
            // Neither entry names an attachment file; the second has its note at the end of a long text.
            string source = MakeSource();
            // Both entries start with the same description line and identifier line before their
            // own text.
            string head = "metaDESCRIPTION:\r\nUniversalID:" + new string('0', 32) + "\r\n";
            // The count after "0*" is the note's length: "a=3Db {1}" is nine characters.
            File.WriteAllText(Path.Combine(source, "Calendar", "entry1"), head + "0*0009\r\na=3Db {1}\r\n");
            // Here the note comes after 120 characters of other text, and "ab\r\ncd" is six
            // characters, counting the line break inside it.
            File.WriteAllText(Path.Combine(source, "Calendar", "entry2"), head + new string('x', 120) + "\r\n0*0006\r\nab\r\ncd\r\n");
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = Open(dialogs, source))
            {
                Tree(wizard).SelectedNode = Tree(wizard).Nodes[0].Nodes["Calendar"];
                Assert.True(Ui.Until(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(wizard, "backgroundWorkerLoad").IsBusy));
                string ics = File.ReadAllText(Path.Combine(Path.GetTempPath(), "export.ics"));
                // The first note appears after URL;TYPE= in the form shown, and the second keeps
                // its inner line break.
                Assert.Contains("URL;TYPE=a\"b {1}\r\n", ics);
                Assert.Contains("URL;TYPE=ab\r\ncd\r\n", ics);
            }
        }

        /// <summary>Loads the archive's folder as the Wizard's worker does once a folder of it is picked.</summary>
        private static ListView LoadArchiveFolder(Wizard wizard, string folder, int type, params string[] namesAndTexts)
        {
            // namesAndTexts alternates entry name and entry text, and every entry is placed under
            // folder/ in a new zip.
            string zip = Path.Combine(Ui.NewFolder(), "export.zip");
            using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                    using (StreamWriter entry = new StreamWriter(archive.CreateEntry(folder + "/" + namesAndTexts[i]).Open()))
                        entry.Write(namesAndTexts[i + 1]);
            wizard.Show();
            // These fields stand for what picking an archive folder sets: not opened from a
            // folder, the zip's path, the folder inside it, its type, and a new output folder
            // whose path ends in a separator.
            Ui.Set(wizard, "openedFromFolder", false);
            Ui.Set(wizard, "sourceFilePath", zip);
            Ui.Set(wizard, "selectedFolder", folder);
            Ui.Set(wizard, "folderType", type);
            Ui.Set(wizard, "txFolPath", Ui.NewFolder() + Path.DirectorySeparatorChar);
            // ShowInboxData is called before LoadSortedItems, the same order as the Wizard's
            // worker.
            Ui.Call(wizard, "ShowInboxData");
            Ui.Call(wizard, "LoadSortedItems");
            return Ui.Get<ListView>(wizard, "lvItems");
        }

        [Fact]
        public void AnArchivedCalendarItemGetsOneMessageWithTheAttachmentsAfterIt()
        {
            // The archive's entry names end in the lookups' keys: "94" marks a calendar item, and an
            // attachment's file takes the key "100" before its name.
            using (Wizard wizard = new Wizard())
            {
                // Folder type 18. The first calendar entry is followed by two attachment files and
                // the second by one, so the attachments belong to the entry just before them.
                ListView items = LoadArchiveFolder(wizard, "Cal", 18,
                    "a94", "18011x180201802618023\n18029" + "18020\"Plan\"18023\n", "one.txt", "1", "two.txt", "2",
                    "b94", "18011x180201802618023\n18029" + "18020\"Talk\"18023\n", "three.txt", "3");
                // Two items, one per calendar entry; the attachment files are not listed as items
                // of their own.
                Assert.Equal(2, items.Items.Count);
                Select(items, 0);
                // The first item shows only the two files between it and the next entry, each
                // named with the key prefix.
                Assert.Equal(new[] { "100one.txt", "100two.txt" }, Ui.Get<ListView>(wizard, "lvAttachments").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void AnArchivedCalendarWritesEachMailsCalendarOnceAndParsesTheEntriesAfterIt()
        {
            // The invite is a text/calendar mail, which the outer mail carries as a message/rfc822
            // attachment.
            string invite = "From: alice@example.com\nSubject: Invite\nContent-Type: text/calendar\n\nBEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nDTSTART:20261208T100000\r\nSUMMARY:Review\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            string mail = "From: alice@example.com\nSubject: Invite\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"b\"\n\n--b\nContent-Type: text/plain\n\nsee\n--b\nContent-Type: message/rfc822\nContent-Disposition: attachment; filename=\"invite.eml\"\n\n" + invite + "\n--b--\n";
            using (Wizard wizard = new Wizard())
            {
                // Folder type 2. The plain mail has no calendar, and the last entry is a calendar
                // entry whose four-character note is "late".
                LoadArchiveFolder(wizard, "Calendar", 2, "a.eml", mail, "b.eml", Mail.Message("plain"),
                    "entry", "metaDESCRIPTION:\r\nUniversalID:" + new string('0', 32) + "\r\n0*0004\r\nlate\r\n");
                string ics = File.ReadAllText(Path.Combine(Path.GetTempPath(), "export.ics"));
                // The test expects exactly two lines that consist only of BEGIN.
                Assert.Equal(2, ics.Split(new[] { "\r\n" }, System.StringSplitOptions.None).Count(l => l == "BEGIN"));
                Assert.Contains("SUMMARY:Review\r\n", ics);
                Assert.Contains("URL;TYPE=late\r\n", ics);
            }
        }

        [Fact]
        public void ATaskHeaderMissingADateOrValueKeepsTheFieldsFound()
        {
            string file = Path.Combine(Ui.NewFolder(), "task");
            File.WriteAllText(file, "18011x180201802618023\n18029" + "18020\"Plan\"18023\n");
            using (Wizard wizard = new Wizard())
            {
                // The array is passed by reference to ParseTaskFile, so the values it sets come
                // back in args: args[1] holds the subject and args[2] the start.
                object[] args = { file, "", "", "", 0 };
                // The return value is compared as shown.
                Assert.Equal(8, Ui.Call(wizard, "ParseTaskFile", args));
                Assert.Equal("Plan", args[1]);

                // An empty subject leaves the subject as it was and still reads the start.
                File.WriteAllText(file, "18011x180201802618023\n18029" + "18020" + "18023" + "18044" + "18020\"Mon\"18023\n");
                args = new object[] { file, "", "", "", 0 };
                Assert.Equal(8, Ui.Call(wizard, "ParseTaskFile", args));
                Assert.Equal("Mon", args[2]);
            }
        }

        [Fact]
        public void ATaskFileWithoutABodySectionIsAddedWithItsDates()
        {
            string file = Path.Combine(Ui.NewFolder(), "task");
            // The header has no body section, only the start and due lines.
            File.WriteAllText(file, "18011x18020" + "1806618023\n18029" + "18020\"Plan\"18023\n18094-----------20261208\n18127-----------20261209\n");
            using (Wizard wizard = new Wizard())
            {
                object[] args = { file, "", "", "", 0 };
                // The parsed task is added to arrTempMsgs, and the first entry is checked for its
                // start and due dates.
                Assert.Equal(15, Ui.Call(wizard, "ParseTaskFile", args));
                Aspose.Email.Mapi.MapiTask task = Ui.Get<System.Collections.Generic.List<Aspose.Email.Mapi.MapiTask>>(wizard, "arrTempMsgs")[0];
                Assert.Equal(new System.DateTime(2026, 12, 8), task.StartDate);
                Assert.Equal(new System.DateTime(2026, 12, 9), task.DueDate);
            }
        }

        [Fact]
        public void TheToolbarSwitchesTabsAndTogglesTheFindPanel()
        {
            using (Wizard wizard = new Wizard())
            {
                // Shown so that the toolbar clicks take effect.
                wizard.Show();
                TabControl tabs = Ui.Get<TabControl>(wizard, "tabControlMain");
                Panel find = Ui.Get<Panel>(wizard, "panelFind");
                // The tabs button selects tab 1, and the find button returns to tab 0 and shows
                // the find panel; a second click on find hides the panel again.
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
