/*
 * Runs whole conversions in frmMainControl on MBOX sources built by Mail, one test per target
 * format or run behaviour. Open sets the public fields and source list that the Wizard's Next
 * would fill, then shows the form. Run picks a format index and a destination, presses Start, and
 * asserts on the condition that the form's workerThread is a Thread that is no longer alive. Each
 * test creates a Dialogs instance before the form; it answers the message boxes and file dialogs
 * the run raises and keeps their texts for the assertions. Open and Run are internal static, and
 * OptionsTests reuses Open.
 */
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QuadeRio.Tests
{
    /// <summary>Start in the conversion window for each file target, on two MBOX files of a few mails.</summary>
    public class ConversionTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so this initializer and the
        /// constructor run once per test. Tests that add a mailbox (archive.mbox, replies.mbx,
        /// big.mbx) write it into their own instance's source.
        /// </summary>
        private readonly string source = Ui.NewFolder();

        public ConversionTests()
        {
            // Five mails in two files: inbox.mbx has three, the first with the attachment a.txt,
            // and sent.mbx has two. These are the 3, 2 and 5 that the output counts below expect,
            // and the NSF test checks that the braces in "Fifth {x}" survive.
            Mail.Mbox(Path.Combine(source, "inbox.mbx"), Mail.Message("First", attachment: "a.txt"), Mail.Message("Second"), Mail.Message("Third"));
            Mail.Mbox(Path.Combine(source, "sent.mbx"), Mail.Message("Fourth"), Mail.Message("Fifth {x}"));
        }

        /// <summary>The window as the Wizard's Next button opens it, with both files checked.</summary>
        internal static frmMainControl Open(string source, params string[] files)
        {
            // The initializer runs before Show, so these fields are already set when the form's
            // Load event, raised on first showing, runs.
            frmMainControl form = new frmMainControl
            {
                strSourceDirectory = source,
                strInstallationPath = Ui.NewFolder() + "/",
                strMessageBoxCaption = "QuadeRio",
                blProfessionalEd = true,
                blEnterpriseEd = true,
            };
            // Each name is joined to source with a literal backslash rather than Path.Combine. For
            // source S and "inbox.mbx" the entry is S + "\inbox.mbx", whatever separator the
            // platform uses.
            form.srcMboxFiles.AddRange(files.Select(f => source + "\\" + f).ToArray());
            // Show opens the form modeless, so Open returns with it on screen; every caller
            // disposes it in a using block.
            form.Show();
            Ui.Pump();
            return form;
        }

        /// <summary>Picks the format, sets the destination, presses Start and waits for the run's end.</summary>
        internal static void Run(frmMainControl form, int format, string destination)
        {
            // The format is an index into cmbSaveAs. The tests use 0 for PST, 1 for EML, 2 to 5
            // for DOC, PDF, XPS and MSG files, 7 and 9 for Notes databases and 14 for CSV.
            Ui.Get<ComboBox>(form, "cmbSaveAs").SelectedIndex = format;
            Ui.Get<TextBox>(form, "txtDestinationPath").Text = destination;
            Ui.Get<Button>(form, "btnStart").PerformClick();
            // The condition is false while workerThread is null, so Run also asserts that a run
            // began. A Start that refuses to begin, as in StartWithoutDestinationWarns, fails
            // here.
            Assert.True(Ui.Until(() => Ui.Get<Thread>(form, "workerThread") is Thread t && !t.IsAlive, 60));
        }

        private string[] Files(string folder, string pattern)
        {
            // Searching all subdirectories lets a test count files the run put in per-source
            // folders. The sort gives a fixed order, though no count depends on it.
            return Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).OrderBy(f => f).ToArray();
        }

        [Fact]
        public void EmlWritesOneFilePerMailInAFolderPerSource()
        {
            string output = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx", "sent.mbx"))
            {
                Run(form, 1, output);
                // Output goes in a folder named after each source file with its extension,
                // output/inbox.mbx and output/sent.mbx, with one .eml per mail.
                Assert.Equal(3, Files(Path.Combine(output, "inbox.mbx"), "*.eml").Length);
                Assert.Equal(2, Files(Path.Combine(output, "sent.mbx"), "*.eml").Length);
                // The completion text names PST even for the EML target (index 1), and only its
                // start is matched.
                Assert.Contains(dialogs.Messages, m => m.StartsWith("Conversion of EML Files to PST is complete"));
                // The result file named by strResultFilePath must hold Conversion Complete!! as
                // one whole line.
                Assert.Contains("Conversion Complete!!", File.ReadAllLines(Ui.Get<string>(form, "strResultFilePath")));
                // The mail count of the last source, after its lookup text.
                Assert.Equal("417112", Ui.Get<Label>(form, "lblMailCount").Text);
            }
        }

        [Fact]
        public void PstCombinedKeepsAFolderPerSourceInOneStore()
        {
            string store = Path.Combine(Ui.NewFolder(), "all.pst");
            // The third source has the .mbox extension, yet its folder in the store below is
            // archive/, so both extensions are dropped from folder names.
            Mail.Mbox(Path.Combine(source, "archive.mbox"), Mail.Message("Old"));
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx", "sent.mbx", "archive.mbox"))
            {
                // When this is unticked, the three sources go into the one store given as
                // destination rather than one store each, as in the next test.
                Ui.Get<CheckBox>(form, "chkSeparateFiles").Checked = false;
                // The name the save dialog suggests is one in the folder it opens on.
                dialogs.Paths.Enqueue(store);
                // Dialogs types the queued path into the save dialog this opens and presses Save.
                Ui.Get<Button>(form, "btnDestPath").PerformClick();
                Assert.StartsWith("Archives_", Ui.Get<SaveFileDialog>(form, "saveFileDialogOutput").FileName);
                Run(form, 0, store);
                // The store is read as a ZIP archive, with one top-level folder of .eml entries
                // per source: inbox/ 3, sent/ 2, archive/ 1.
                using (ZipArchive pst = ZipFile.OpenRead(store))
                {
                    Assert.Equal(3, pst.Entries.Count(e => e.FullName.StartsWith("inbox/") && e.Name.EndsWith(".eml")));
                    Assert.Equal(2, pst.Entries.Count(e => e.FullName.StartsWith("sent/") && e.Name.EndsWith(".eml")));
                    Assert.Equal(1, pst.Entries.Count(e => e.FullName.StartsWith("archive/") && e.Name.EndsWith(".eml")));
                }
            }
        }

        [Fact]
        public void PstSeparateWritesOneStorePerSource()
        {
            string folder = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx", "sent.mbx"))
            {
                // chkSeparateFiles is left as Open leaves it. The names expected below show one
                // store per source written in the folder in place of all.pst.
                Run(form, 0, Path.Combine(folder, "all.pst"));
                string[] stores = Directory.GetFiles(folder).OrderBy(f => f).ToArray();
                // The exact array also asserts that nothing else, not even all.pst itself, is in
                // the folder. Sorted, the inbox store comes first because i sorts before s, so
                // stores[0] holds the three inbox mails.
                Assert.Equal(new[] { "all5461inbox5449", "all5461sent5449" }, stores.Select(Path.GetFileName));
                using (ZipArchive pst = ZipFile.OpenRead(stores[0]))
                    Assert.Equal(3, pst.Entries.Count(e => e.Name.EndsWith(".eml")));
            }
        }

        [Theory]
        [InlineData(5, "*.msg")]
        [InlineData(2, "*.doc")]
        [InlineData(3, "*.pdf")]
        [InlineData(4, "*.xps")]
        public void DocumentTargetsWriteOneFilePerMail(int format, string pattern)
        {
            string output = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx", "sent.mbx"))
            {
                Run(form, format, output);
                // Five is all the mails of both sources, 3 + 2. Files searches subfolders, so the
                // count holds whether the run writes the files flat or in per-source folders.
                Assert.Equal(5, Files(output, pattern).Length);
                Assert.True(File.Exists(Ui.Get<string>(form, "strResultFilePath")));
            }
        }

        [Fact]
        public void NsfWritesANotesDatabasePerSource()
        {
            string output = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx", "sent.mbx"))
            {
                Run(form, 7, output);
                // With format 7 each source becomes a folder named after the file plus .nsf. It
                // holds a .txt per mail and an acl.txt, which the count leaves out: 3 for
                // inbox.mbx.
                Assert.Equal(3, Directory.GetFiles(Path.Combine(output, "inbox.mbx.nsf"), "*.txt").Count(f => !f.EndsWith("acl.txt")));
                // The second mail of sent.mbx is in 2.txt, so mails are numbered from 1 in source
                // order, and the subject keeps its braces.
                Assert.Contains("Subject: Fifth {x}", File.ReadAllText(Path.Combine(output, "sent.mbx.nsf", "2.txt")));
            }
        }

        [Fact]
        public void CsvWritesARowPerMail()
        {
            string csv = Path.Combine(Ui.NewFolder(), "meta.csv");
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx", "sent.mbx"))
            {
                // A PDF run before it leaves its option box unticked.
                Run(form, 12, Ui.NewFolder());
                // Both runs use the same form, so whatever the PDF run left set still applies to
                // the CSV run.
                Run(form, 14, csv);
                string[] rows = File.ReadAllLines(csv);
                // Six lines are one line ahead of the mails plus one row per mail for the five
                // mails of both sources. rows[1] is the first mail, with its quoted subject and
                // then Mail's default sender.
                Assert.Equal(6, rows.Length);
                Assert.StartsWith("\"First\",\"alice@example.com\"", rows[1]);
            }
        }

        [Fact]
        public void TheSubjectFilterKeepsTheMailsWhoseSubjectHoldsTheText()
        {
            Mail.Mbox(Path.Combine(source, "replies.mbx"), Mail.Message("Re: First"), Mail.Message("Second"));
            string output = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "replies.mbx"))
            {
                Ui.Get<CheckBox>(form, "cchkLocation").Checked = true;
                // The filter text is lower case while the subject is "Re: First", so the match
                // ignores case. "Second" does not contain "re:" and is left out, which leaves one
                // .eml.
                Ui.Get<TextBox>(form, "ctxtExtension").Text = "re:";
                Run(form, 1, output);
                Assert.Single(Files(output, "*.eml"));
            }
        }

        [Fact]
        public void StopDuringARunEndsItBetweenMails()
        {
            // The fewer-than-400 check at the end needs the run still going when the second click
            // arrives, which is why the file holds this many mails.
            Mail.Mbox(Path.Combine(source, "big.mbx"), Enumerable.Range(0, 400).Select(i => Mail.Message("Mail " + i)).ToArray());
            string output = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "big.mbx"))
            {
                Ui.Get<ComboBox>(form, "cmbSaveAs").SelectedIndex = 1;
                Ui.Get<TextBox>(form, "txtDestinationPath").Text = output;
                Button start = Ui.Get<Button>(form, "btnStart");
                start.PerformClick();
                Assert.Equal("47596", start.Text);
                dialogs.Answer = DialogResult.Yes;
                // A second click on the same Start button during the run is the stop. Dialogs
                // answers any box with more than an OK button using Answer, here Yes.
                start.PerformClick();
                Assert.True(Ui.Until(() => !Ui.Get<Thread>(form, "workerThread").IsAlive, 60));
                Assert.Contains("47605", dialogs.Messages);
                // A stopped run reports terminated where a finished one reports complete, as
                // EmlWritesOneFilePerMailInAFolderPerSource asserts.
                Assert.Contains(dialogs.Messages, m => m.StartsWith("Conversion of EML Files to PST is terminated"));
                Assert.True(Files(output, "*.eml").Length < 400);
            }
        }

        [Fact]
        public void NotesDatabasesAreCreatedFromTheMailTemplate()
        {
            string output = Ui.NewFolder();
            Mail.Mbox(Path.Combine(source, "archive.mbox"), Mail.Message("Old"));
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx", "sent.mbx", "archive.mbox"))
            {
                Run(form, 9, output);
                // Format 9 names each database after the source without its extension, inbox.nsf
                // rather than the inbox.mbx.nsf of format 7. For the one-mail archive.mbox only
                // the folder's existence is checked.
                Assert.Equal(3, Directory.GetFiles(Path.Combine(output, "inbox.nsf"), "*.txt").Count(f => !f.EndsWith("acl.txt")));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(output, "sent.nsf"), "*.txt").Count(f => !f.EndsWith("acl.txt")));
                Assert.True(Directory.Exists(Path.Combine(output, "archive.nsf")));
            }
        }

        [Fact]
        public void StartWithoutDestinationWarns()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open(source, "inbox.mbx"))
            {
                Ui.Get<ComboBox>(form, "cmbSaveAs").SelectedIndex = 1;
                Ui.Get<TextBox>(form, "txtDestinationPath").Text = "";
                Ui.Get<Button>(form, "btnStart").PerformClick();
                // The exact array means Start raised just this one box, and a null workerThread
                // shows no run began. Run cannot be used here, because its condition needs a
                // Thread.
                Assert.Equal(new[] { "49431" }, dialogs.Messages);
                Assert.Null(Ui.Get<Thread>(form, "workerThread"));
            }
        }
    }
}
