/*
 * Wraps FolderBrowserDialog: ShowDialog shows it owned by the WinForms control behind the given
 * handle and, on OK, stores the selected path in FileName.
 */
using System;
using System.Windows.Forms;

namespace FolderSelect
{
    /// <summary>Picks a folder; FileName is the chosen folder's full path.</summary>
    public class FolderSelectDialog
    {
        public string FileName { get; private set; } = string.Empty;

        public bool ShowDialog(IntPtr owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // On cancel it returns false, and FileName keeps its previous value, which is
                // empty before any success.
                if (dialog.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK)
                    return false;
                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
