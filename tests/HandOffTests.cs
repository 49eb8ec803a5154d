/*
 * Checks the hand-off from Wizard to frmMainControl. The test picks a source folder through
 * Browse, with Dialogs answering the folder dialog from Paths, and ticks each mailbox under the
 * tree's single root. It then presses Next and inspects the conversion window that opens.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuadeRio.Tests
{
    public class HandOffTests
    {
        [Fact]
        public void NextOpensTheConversionWindowWithTheCheckedMailboxes()
        {
            string source = Ui.NewFolder();
            Mail.Mbox(Path.Combine(source, "inbox.mbox"), Mail.Message("one"));
            Mail.Mbox(Path.Combine(source, "sent.mbox"), Mail.Message("two"));
            using (Dialogs dialogs = new Dialogs())
            using (Wizard wizard = new Wizard())
            {
                wizard.Show();
                // This is queued before the click, since Dialogs gives the folder dialog the next
                // queued path. With an empty queue the dialog would be cancelled.
                dialogs.Paths.Enqueue(source);
                Ui.Get<Button>(wizard, "buttonBrowse").PerformClick();
                TreeView tree = Ui.Get<TreeView>(wizard, "tvFolders");
                Assert.True(Ui.Until(() => tree.Nodes.Count == 1));
                foreach (TreeNode node in tree.Nodes[0].Nodes)
                    node.Checked = true;

                Ui.Get<Button>(wizard, "buttonNext").PerformClick();
                // Single fails if Next opened no conversion window, or more than one.
                frmMainControl main = Application.OpenForms.OfType<frmMainControl>().Single();
                Ui.Pump();

                Assert.Equal(2, Ui.Get<System.Collections.ArrayList>(main, "srcMboxFiles").Count);
                Assert.Equal(24, Ui.Get<ComboBox>(main, "cmbSaveAs").Items.Count);
                string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                Assert.Equal(desktop + "544654105449", Ui.Get<TextBox>(main, "txtDestinationPath").Text);
                CheckBox separate = Ui.Get<CheckBox>(main, "chkSeparateFiles");
                Assert.True(separate.Enabled && separate.Checked);
                // Closing the window asks first (see AboutOpensAndClosingAsksFirst), and Yes lets
                // it close.
                dialogs.Answer = DialogResult.Yes;
                main.Close();
            }
        }
    }
}
