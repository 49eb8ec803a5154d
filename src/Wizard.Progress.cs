/*
 * Updates the wizard's progress labels from any thread: each method calls itself again on the
 * form's UI thread through Invoke when needed, then sets a label's text, and swallows any
 * exception.
 */
using System;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Windows.Forms.VisualStyles;
namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form
    {
        private void UpdateProgressBar(int progressValue)
        {
            try
            {
                if (this.lvItems.InvokeRequired)
                {
                    // Runs this method again on the UI thread with the same value, where it takes
                    // the else branch; Invoke waits until it finishes.
                    this.Invoke(new UpdateProgressBarDelegate(UpdateProgressBar), new Object[] { progressValue });
                }
                else
                {
                    // Shows the value as a percentage without a range check, so 42 becomes "42%".
                    this.lblPercent.Text = progressValue.ToString() + "%";
                }
            }
            catch
            { }
        }
        private void UpdateGroupMessage(string str)
        {
            try
            {
                if (this.lblGroupMessage.InvokeRequired)
                {
                    // Same re-entry pattern as the progress update, passing the message string
                    // through.
                    this.Invoke(new _TextGroupMessage(UpdateGroupMessage), new Object[] { str });
                }
                else
                {
                    this.lblGroupMessage.Text = str;
                }
            }
            catch
            { }
        }
    }

}
