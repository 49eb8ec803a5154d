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
    }
}
