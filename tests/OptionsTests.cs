/*
 * Exercises frmMainControl outside a full conversion. Each test opens the form on a one-mail MBOX
 * through ConversionTests.Open, changes controls such as the cmbSaveAs index, tabs, checkboxes and
 * buttons, and asserts the layout, default paths and messages that follow. Where a click raises a
 * message box or a file or folder dialog, a Dialogs instance answers it from Answer or Paths and
 * records its text; tests without one have nothing to answer a modal window. Two tests change
 * process state, the XDG_CONFIG_HOME variable and a script in the working folder, and undo it in
 * finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace QuadeRio.Tests
{
    /// <summary>The conversion window's options, filters, settings files and small jobs.</summary>
    public class OptionsTests
    {
        private readonly string source = Ui.NewFolder();

        public OptionsTests()
        {
            Mail.Mbox(Path.Combine(source, "inbox.mbx"), Mail.Message("First"));
        }

        private frmMainControl Open()
        {
            return ConversionTests.Open(source, "inbox.mbx");
        }

        [Fact]
        public void EachFormatShowsItsOptionsAndDefaultDestination()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open())
            {
                ComboBox format = Ui.Get<ComboBox>(form, "cmbSaveAs");
                TextBox destination = Ui.Get<TextBox>(form, "txtDestinationPath");
                format.SelectedIndex = 14;
                // The pattern allows only digits, '-' and '_' between Database_ and .csv. For
                // example "...\Database_12-34_56.csv" matches, while any letter there fails.
                Assert.Matches(@"\\Database_[-_0-9]+\.csv$", destination.Text);
                // The same value comes back after Reset in
                // ResetAndNewMigrationReturnTheTargetOptions.
                Assert.Equal("5397", Ui.Get<string>(form, "strFoundPath"));
                format.SelectedIndex = 2;
                // For format 2 the default destination is the same stem without an extension.
                Assert.Matches(@"\\Database_[-_0-9]+$", destination.Text);
                Assert.True(Ui.Get<ComboBox>(form, "cmbSubOption").Visible);
                Assert.Equal("45506", Ui.Get<string>(form, "strFoundPath"));
                format.SelectedIndex = 18;
                // Format 18 reuses lblUserName as the label for an index file path. It hides the
                // destination box and shows emailID in its place.
                Assert.Equal("Index File Path (new file):", Ui.Get<Label>(form, "lblUserName").Text);
                Assert.False(destination.Visible);
                Assert.True(Ui.Get<TextBox>(form, "emailID").Visible);
            }
        }

        [Fact]
        public void TheNotesCalendarFormatFindsTheMailFolderOfTheSyncProfile()
        {
            string config = Ui.NewFolder();
            // The notesmail folder is created before the form opens, under the folder the variable
            // points at.
            Directory.CreateDirectory(Path.Combine(config, "Microsoft", "notesmail"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                using (Dialogs dialogs = new Dialogs())
                using (frmMainControl form = Open())
                {
                    Ui.Get<ComboBox>(form, "cmbSaveAs").SelectedIndex = 15;
                    // The expected path is joined to calendar.nsf with a backslash, not the
                    // platform separator.
                    Assert.Equal(Path.Combine(config, "Microsoft", "notesmail") + "\\calendar.nsf", Ui.Get<TextBox>(form, "txtDestinationPath").Text);
                    // No message box may appear while the format is picked.
                    Assert.Empty(dialogs.Messages);
                }
            }
            finally
            {
                // Environment variables are process-wide, so clearing the variable in finally
                // keeps it out of later tests even when an assert fails.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            }
        }

        [Fact]
        public void TheExportAndImportPickersSetTheirLayout()
        {
            // No Dialogs here, so these clicks must raise no modal box.
            using (frmMainControl form = Open())
            {
                Ui.Get<TabControl>(form, "tabControlMain").SelectedIndex = 2;
                Ui.Get<RadioButton>(form, "optExportPst").PerformClick();
                // Export to PST keeps a text tail on the destination and sets the save dialog's
                // filter to PST files only.
                Assert.EndsWith(" (See created folder)", Ui.Get<TextBox>(form, "txtDestinationPath").Text);
                Assert.Equal("PST Files (*.pst)|*.pst", Ui.Get<SaveFileDialog>(form, "saveFileDialogOutput").Filter);
                Ui.Get<CheckBox>(form, "ckbMboxImport").Checked = true;
                Assert.True(Ui.Get<ComboBox>(form, "cmbMboxImport").Enabled);
                Ui.Get<RadioButton>(form, "optImportMailbox").PerformClick();
                // The pattern allows digits, '-', '.', A, P and M after zMigrator_, for example
                // "\zMigrator_12-34.56PM"; a space anywhere fails it.
                Assert.Matches(@"\\zMigrator_[-.0-9APM]+$", Ui.Get<TextBox>(form, "txtDestinationPath").Text);
                Assert.Equal(5, Ui.Get<ComboBox>(form, "cmbImportType").Items.Count);
            }
        }

        [Fact]
        public void BrowsingADestinationFolderMakesADatedFolderInIt()
        {
            string picked = Ui.NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open())
            {
                Ui.Get<ComboBox>(form, "cmbSaveAs").SelectedIndex = 1;
                // The folder dialog that btnDestPath opens takes this path, because Dialogs sets
                // it as the selected path.
                dialogs.Paths.Enqueue(picked);
                Ui.Get<Button>(form, "btnDestPath").PerformClick();
                string chosen = Ui.Get<TextBox>(form, "txtDestinationPath").Text;
                Assert.StartsWith(picked + "\\zMigrator_", chosen);
                // The dated folder is created by the browse itself, before any run.
                Assert.True(Directory.Exists(chosen));
            }
        }

        [Fact]
        public void StartRefusesAnEnabledFilterWithoutAValue()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open())
            {
                Ui.Get<ComboBox>(form, "cmbSaveAs").SelectedIndex = 1;
                Ui.Get<TabControl>(form, "tabControlMain").SelectedIndex = 1;
                // Ticking ckbFilter shows the period box, and the next checkbox enables a filter
                // without filling in its value.
                Ui.Get<CheckBox>(form, "ckbFilter").Checked = true;
                Assert.True(Ui.Get<TextBox>(form, "txtCopyAllItemsInAPeriod").Visible);
                Ui.Get<CheckBox>(form, "chkExpireModifiedAfter").Checked = true;
                Ui.Get<TabControl>(form, "tabControlMain").SelectedIndex = 0;
                Ui.Get<Button>(form, "btnStart").PerformClick();
                // The exact array means Start raised only this one box.
                Assert.Equal(new[] { "47705" }, dialogs.Messages);
            }
        }

        [Fact]
        public void SavedFiltersLoadBackAndAFileWithoutTheMarkerIsRefused()
        {
            string file = Path.Combine(Ui.NewFolder(), "filters.dat");
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open())
            {
                // Seconds are set so the equality check below covers the full time of day,
                // 03:04:05, and not just the date.
                DateTime from = new DateTime(2026, 1, 2, 3, 4, 5);
                Ui.Get<TabControl>(form, "tabControlMain").SelectedIndex = 1;
                Ui.Get<CheckBox>(form, "chkExchangeDate").Checked = true;
                Ui.Get<DateTimePicker>(form, "dtpExchangeFrom").Value = from;
                Ui.Get<CheckBox>(form, "chkExchangeMailbox").Checked = true;
                Ui.Get<TextBox>(form, "txtExchangeMailbox").Text = "alice";
                Ui.Get<CheckBox>(form, "chkMoveItemsModifiedBefore").Checked = true;
                // Each dialog dequeues one path, so every save or load click needs its own entry.
                dialogs.Paths.Enqueue(file);
                // button1 saves the filter settings, and button2 below loads them.
                Ui.Get<Button>(form, "button1").PerformClick();
                Assert.True(File.Exists(file));

                // The fields are changed before the load so the asserts that follow can only pass
                // if the load restored them.
                Ui.Get<CheckBox>(form, "chkExchangeDate").Checked = false;
                Ui.Get<TextBox>(form, "txtExchangeMailbox").Text = "";
                Ui.Get<CheckBox>(form, "chkMoveItemsModifiedBefore").Checked = false;
                dialogs.Paths.Enqueue(file);
                Ui.Get<Button>(form, "button2").PerformClick();
                Assert.True(Ui.Get<CheckBox>(form, "chkExchangeDate").Checked);
                Assert.Equal(from, Ui.Get<DateTimePicker>(form, "dtpExchangeFrom").Value);
                Assert.Equal("alice", Ui.Get<TextBox>(form, "txtExchangeMailbox").Text);
                Assert.True(Ui.Get<CheckBox>(form, "chkMoveItemsModifiedBefore").Checked);

                // The content decodes from Base64 to the readable fields "True/alice/" and holds
                // no marker, the thing the refusal message asserted next names as missing.
                File.WriteAllText(file, Convert.ToBase64String(Encoding.UTF8.GetBytes("True/alice/")));
                dialogs.Paths.Enqueue(file);
                Ui.Get<Button>(form, "button2").PerformClick();
                Assert.Equal("Sorry, File doesn't contain zMigrator authentication credtials, try another file!", dialogs.Messages.Last());

                // A file that another program holds open is not reported as saved.
                using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // While the file is held with FileShare.None, the save cannot open it.
                    dialogs.Paths.Enqueue(file);
                    Ui.Get<Button>(form, "button1").PerformClick();
                }
                // If the save raises no box at all, Last is still the refusal from the load above,
                // so this rules out only the success text.
                Assert.NotEqual("The filter settings are saved.", dialogs.Messages.Last());
            }
        }

        [Fact]
        public void TheLanguageOptionsExcludeEachOtherAndFolderNamesReadInTheLabelSet()
        {
            // No Dialogs here, so the checks rely on these changes raising no modal box.
            using (frmMainControl form = Open())
            {
                Ui.Get<TabControl>(form, "tabControlMain").SelectedIndex = 2;
                RadioButton chinese = Ui.Get<RadioButton>(form, "rdbTW");
                CheckBox unicode = Ui.Get<CheckBox>(form, "chkT60");
                // The radio button and checkbox clear each other both ways, and choosing rdbTW
                // also hides chkUCS4.
                chinese.Checked = true;
                Assert.False(unicode.Checked);
                Assert.False(Ui.Get<CheckBox>(form, "chkUCS4").Visible);
                unicode.Checked = true;
                Assert.False(chinese.Checked);

                // The argument is passed in an array, and the asserts read both the result and the
                // new value left in name[0].
                object[] name = { "Mail 8240" };
                Assert.Equal("8240", Ui.Call(form, "SubExtensionCheck", name));
                Assert.Equal("9249", name[0]);
            }
        }

        [Fact]
        public void AboutOpensAndClosingAsksFirst()
        {
            using (Dialogs dialogs = new Dialogs())
            using (frmMainControl form = Open())
            {
                string opened = null;
                // OnForm receives modal forms that are neither message boxes nor file or folder
                // dialogs. It records the About window's type name and closes it so the click can
                // return.
                dialogs.OnForm = dialog => { opened = dialog.GetType().Name; dialog.Close(); };
                Ui.Get<Button>(form, "btnAbout").PerformClick();
                Assert.Equal("About", opened);

                // Dialogs reads Answer when it meets the box, so it is set before the click; No
                // keeps the form open.
                dialogs.Answer = DialogResult.No;
                Ui.Get<Button>(form, "button5").PerformClick();
                Assert.Equal("MsgExit", dialogs.Messages.Last());
                Assert.True(form.Visible);
                // form.Close asks the same question, and Yes lets the form close.
                dialogs.Answer = DialogResult.Yes;
                form.Close();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void ResetAndNewMigrationReturnTheTargetOptions()
        {
            // No Dialogs here; Reset and New Migration must raise no box.
            using (frmMainControl form = Open())
            {
                ComboBox format = Ui.Get<ComboBox>(form, "cmbSaveAs");
                Button start = Ui.Get<Button>(form, "btnStart");
                format.SelectedIndex = 3;
                // button4 resets the target: the format returns to index 0, and strFoundPath takes
                // the value format 14 gives in EachFormatShowsItsOptionsAndDefaultDestination.
                Ui.Get<Button>(form, "button4").PerformClick();
                Assert.Equal(0, format.SelectedIndex);
                Assert.Equal("5397", Ui.Get<string>(form, "strFoundPath"));

                format.SelectedIndex = 17;
                Ui.Get<CheckBox>(form, "chkGGoogle").Checked = true;
                Assert.Equal("45489", start.Text);
                // button3 starts a new migration, which changes Start's caption to "Get OU list"
                // and resets strFoundPath to "0".
                Ui.Get<Button>(form, "button3").PerformClick();
                Assert.Equal("Get OU list", start.Text);
                Assert.Equal("0", Ui.Get<string>(form, "strFoundPath"));
            }
        }

        [Fact]
        public void TheHelperToolRunsOnTheResultFile()
        {
            // The tool is the file the lookup names, here a script in the working folder.
            string tool = Path.Combine(Environment.CurrentDirectory, "52210");
            string seen = Path.Combine(Ui.NewFolder(), "seen");
            // The script writes its first argument to seen, so the file holds the path the tool
            // was run with.
            File.WriteAllText(tool, "#!/bin/sh\necho \"$1\" > " + seen + "\n");
            // File.WriteAllText makes a file without execute permission, and WaitForExit makes
            // sure chmod has finished before the click.
            System.Diagnostics.Process.Start("chmod", "+x " + tool).WaitForExit();
            try
            {
                using (frmMainControl form = Open())
                {
                    Ui.Get<Button>(form, "button6").PerformClick();
                    // echo adds a newline after the path, which Trim removes before the compare.
                    Assert.Equal(Ui.Get<string>(form, "strResultFilePath"), File.ReadAllText(seen).Trim());
                }
            }
            finally
            {
                // The tool is deleted from the working folder even when an assert fails.
                File.Delete(tool);
            }
        }
    }
}
