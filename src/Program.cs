using System;
using System.Threading;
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
            Application.ThreadException += OnThreadException;
            Application.Run(new Wizard());
        }

        /// <summary>
        /// As WinForms does on Windows when no handler is set, which Mono does not: an exception that
        /// escapes an event handler shows its dialog; Abort ends the program, the others go on.
        /// </summary>
        static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
                if (dialog.ShowDialog() == DialogResult.Abort)
                {
                    Application.Exit();
                    Environment.Exit(0);
                }
        }
    }
}
