using System;
using System.Windows.Forms;

namespace QuadeRio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As WinForms does on Windows when no handler is set, which Mono does not: an exception
            // that escapes an event handler shows its dialog; Abort ends the program, the others go on.
            Application.ThreadException += (sender, e) =>
            {
                using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
                    if (dialog.ShowDialog() == DialogResult.Abort)
                    {
                        Application.Exit();
                        Environment.Exit(0);
                    }
            };
            Application.Run(new Wizard());
        }
    }
}
