using System.Windows.Forms;

namespace QuadeRio
{
    /// <summary>A message box that stays above every other window, also when shown from a worker thread.</summary>
    public class TopMostMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            using (Form owner = new Form { TopMost = true, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.None, Size = new System.Drawing.Size(1, 1) })
            {
                owner.Show();
                return MessageBox.Show(owner, text, caption, buttons);
            }
        }
    }
}
