/*
 * Tests drive the Wizard form through the Ui helpers, which read private fields, click toolbar
 * buttons and raise protected events. The first test checks the demo state before and after a
 * register click. The second runs the program's private Main, with a timer acting as the user. An
 * exception from a link handler then reaches the thread-exception handling, and the Dialogs hook
 * records and dismisses the dialog that appears.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QuadeRio.Tests
{
    public class WizardTests
    {
        [Fact]
        public void StartsInDemoModeWithoutRegistration()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Show();
                Ui.Pump();

                // b_demo is a private field read through reflection, and 61168 is the title
                // expected while unregistered.
                Assert.True(Ui.Get<bool>(wizard, "b_demo"));
                Assert.Equal("61168", wizard.Text);
                Assert.True(Ui.Get<ToolStripButton>(wizard, "toolStripButtonRegister").Enabled);
                Assert.True(Ui.Get<ToolStripButton>(wizard, "toolStripButtonBuy").Enabled);

                // Registering again reads the same registry: no registration, still demo.
                Ui.Get<ToolStripButton>(wizard, "toolStripButtonRegister").PerformClick();
                Assert.True(Ui.Get<bool>(wizard, "b_demo"));
                Assert.Equal("61168", wizard.Text);
            }
        }

        [Fact]
        public void AnExceptionInAHandlerShowsItsDialogAndTheProgramGoesOn()
        {
            // The Options link opens an address that is set nowhere, so its handler throws.
            Form shown = null;
            bool clicked = false;
            using (Dialogs dialogs = new Dialogs())
            using (Timer user = new Timer { Interval = 100 })
            {
                dialogs.OnForm = dialog =>
                {
                    shown = dialog;
                    // BeginInvoke waits for the modal dialog's own message loop to run before
                    // setting Ignore, so the dialog closes only after it has appeared.
                    dialog.BeginInvoke(new System.Action(() => dialog.DialogResult = DialogResult.Ignore));
                };
                user.Tick += (sender, e) =>
                {
                    // Ticks arrive through the message loop that Main runs, and they do nothing
                    // until the Wizard is visible.
                    Wizard wizard = Application.OpenForms.OfType<Wizard>().SingleOrDefault();
                    if (wizard == null || !wizard.Visible)
                        return;
                    // The first visible tick raises the click once, and later ticks wait for the
                    // recorded dialog to be hidden again.
                    if (!clicked)
                    {
                        clicked = true;
                        // The message loop hands an exception that escapes a click's handler on so.
                        try
                        {
                            Ui.Raise(Ui.Get<LinkLabel>(wizard, "linkLabelOptions"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
                        }
                        catch (System.Exception error)
                        {
                            // Application.OnThreadException raises ThreadException, so the
                            // program's handler receives the error as it would from the loop.
                            Application.OnThreadException(error);
                        }
                    }
                    else if (shown != null && !shown.Visible)
                    {
                        // The program went on: its window still answers.
                        user.Stop();
                        wizard.Close();
                    }
                };
                user.Start();
                System.Type program = typeof(Wizard).Assembly.GetType("QuadeRio.Program");
                // The finally builds a delegate from the same static method, and the removal
                // matches the handler that Main attached.
                try
                {
                    program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                }
                finally
                {
                    // The other tests run without the program's handler.
                    Application.ThreadException -= (System.Threading.ThreadExceptionEventHandler)System.Delegate.CreateDelegate(
                        typeof(System.Threading.ThreadExceptionEventHandler), program.GetMethod("OnThreadException", BindingFlags.Static | BindingFlags.NonPublic));
                }
            }
            // Only the OnForm hook sets shown, so this names the kind of dialog that appeared.
            Assert.IsType<ThreadExceptionDialog>(shown);
        }
    }
}
