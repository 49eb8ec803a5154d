/*
 * Lets the user filter a directory of mailbox contacts and tick target accounts. The constructor
 * keeps the contacts (an empty array for null), fills the list through ShowAccounts, and refills
 * it each time the search text changes. OK copies each ticked row's name and address into the two
 * public lists, sets iButtonPressed to 2 and closes the form; the caller reads those fields
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.PersonalInfo;

namespace QuadeRio
{
    /// <summary>Picks target accounts from a mailbox directory: a list to filter and tick.</summary>
    public class SearchUsersExchange : Form
    {
        private readonly Contact[] mailboxes;
        private readonly TextBox txtSearch = new TextBox { Dock = DockStyle.Top };
        private readonly ListView lvAccounts = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };

        public string strMessageBoxCaption;
        public int iListViewSelectedIndex;
        /// <summary>2 when the picked accounts were confirmed.</summary>
        public int iButtonPressed;
        /// <summary>
        /// strUserName and strAccountsSelected are filled together, so index i of each describes
        /// the same ticked row.
        /// </summary>
        public List<string> strUserName = new List<string>();
        public List<string> strAccountsSelected = new List<string>();

        public SearchUsersExchange(Contact[] mailboxes, int iFormatIndex)
        {
            this.mailboxes = mailboxes ?? new Contact[0];
            Text = "Select target accounts";
            ClientSize = new System.Drawing.Size(500, 400);
            lvAccounts.Columns.Add("Name", 200);
            lvAccounts.Columns.Add("Address", 260);
            Button btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOk.Click += (sender, e) =>
            {
                foreach (ListViewItem item in lvAccounts.CheckedItems)
                {
                    strUserName.Add(item.Text);
                    // SubItems[1] is the Address column that ShowAccounts fills.
                    strAccountsSelected.Add(item.SubItems[1].Text);
                }
                iButtonPressed = 2;
                Close();
            };
            txtSearch.TextChanged += (sender, e) => ShowAccounts();
            Controls.Add(lvAccounts);
            Controls.Add(txtSearch);
            Controls.Add(btnOk);
            ShowAccounts();
        }

        /// <summary>Lists the accounts whose name or address holds the search text.</summary>
        private void ShowAccounts()
        {
            // Clearing and rebuilding the rows drops any ticks, so changing the search text after
            // ticking loses them.
            lvAccounts.Items.Clear();
            foreach (Contact contact in mailboxes)
            {
                // Only a contact's first address is shown; a contact with no address shows an
                // empty one.
                string strAddress = contact.EmailAddresses.Select(a => a.Address).FirstOrDefault() ?? string.Empty;
                // Empty search text matches every contact, because IndexOf of an empty string
                // returns 0. Matching ignores case, so "smi" matches "John Smith".
                if ((contact.DisplayName + " " + strAddress).IndexOf(txtSearch.Text, System.StringComparison.OrdinalIgnoreCase) >= 0)
                    lvAccounts.Items.Add(new ListViewItem(new[] { contact.DisplayName, strAddress }));
            }
        }
    }
}
