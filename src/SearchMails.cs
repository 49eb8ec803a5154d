/*
 * Searches every file below a chosen folder for mails that mention the typed text. The constructor
 * lays out a search box, a Search button (also triggered by Enter) and a results list, and stores
 * the folder. Each press runs Search, which clears the results, loads each file as a mail, and
 * lists the subject, sender and path of those whose subject, sender, To, CC or body contain the
 * text. Files that fail to load or read are skipped.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuadeRio
{
    /// <summary>Searches the mails under a folder for a text in their subject, sender, recipients or body.</summary>
    public class SearchMails : Form
    {
        private readonly string folder;
        private readonly TextBox txtSearch = new TextBox { Dock = DockStyle.Fill };
        private readonly Button btnSearch = new Button { Text = "Search", Dock = DockStyle.Right };
        private readonly ListView lvResults = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public SearchMails(string folder)
        {
            this.folder = folder;
            Text = "Search mails";
            ClientSize = new System.Drawing.Size(700, 400);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 26 };
            top.Controls.Add(txtSearch);
            top.Controls.Add(btnSearch);
            lvResults.Columns.Add("Subject", 250);
            lvResults.Columns.Add("From", 180);
            lvResults.Columns.Add("File", 250);
            Controls.Add(lvResults);
            Controls.Add(top);
            AcceptButton = btnSearch;
            btnSearch.Click += (sender, e) => Search();
        }

        private void Search()
        {
            lvResults.Items.Clear();
            string text = txtSearch.Text.Trim();
            // An empty or whitespace-only search text, or a folder that does not exist, leaves the
            // list empty.
            if (text.Length == 0 || !Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                try
                {
                    Aspose.Email.MailMessage mail = Aspose.Email.MailMessage.Load(file);
                    string from = mail.From == null ? string.Empty : mail.From.ToString();
                    // Matching is ordinal and ignores case, so "inv" finds "Invoice"; null fields
                    // are passed over.
                    if (new[] { mail.Subject, from, mail.To.ToString(), mail.CC.ToString(), mail.Body }
                        .Any(field => field != null && field.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                        lvResults.Items.Add(new ListViewItem(new[] { mail.Subject, from, file }));
                }
                catch
                {
                }
            }
        }
    }
}
