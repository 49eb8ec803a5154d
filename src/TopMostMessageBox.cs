using System;
using System.Linq;
using System.Windows.Forms;

namespace QuadeRio
{
    /// <summary>A message box that stays above every other window. Asked for on a worker thread, it
    /// is shown on the thread of the program's windows, and the worker waits for the answer.</summary>
    public class TopMostMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            Form main = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (main != null && main.InvokeRequired)
                return (DialogResult)main.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons)));
            using (Form owner = new Form { TopMost = true, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.None, Size = new System.Drawing.Size(1, 1) })
            {
                owner.Show();
                return MessageBox.Show(owner, text, caption, buttons);
            }
        }
    }
}
