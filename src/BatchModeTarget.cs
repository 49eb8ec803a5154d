/*
 * Collects batch target accounts from a multi-line box, one address and password per line, plus a
 * host and port when the constructor's code is 23. Pressing OK runs Confirm, which parses the
 * lines into the two public lists, copies the trimmed host and port, sets iButtonPressed to 2 and
 * closes the form. The caller reads those public fields once the form has closed. When no line
 * parses, a message appears and the form stays open with the fields unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuadeRio
{
    /// <summary>Takes several target accounts, one "address password" pair a line, and for a server
    /// you name (index 23) its host and port.</summary>
    public class BatchModeTarget : Form
    {
        private readonly TextBox txtAccounts = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox txtHost = new TextBox { Width = 200 };
        private readonly TextBox txtPort = new TextBox { Width = 60 };

        public string strMessageBoxCaption;
        /// <summary>2 when the accounts were confirmed.</summary>
        public int iButtonPressed;
        public string strHost = string.Empty, strPortNo = string.Empty;
        public List<string> strSourceEmailID = new List<string>();
        public List<string> strSourcePwd = new List<string>();

        public BatchModeTarget(int iSourceCode)
        {
            Text = "Target accounts";
            ClientSize = new System.Drawing.Size(420, 300);
            // The host and port row shows only for code 23; for other codes both boxes stay empty,
            // so strHost and strPortNo come back as empty strings.
            FlowLayoutPanel server = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, Visible = iSourceCode == 23 };
            server.Controls.Add(new Label { Text = "Host:", AutoSize = true });
            server.Controls.Add(txtHost);
            server.Controls.Add(new Label { Text = "Port:", AutoSize = true });
            server.Controls.Add(txtPort);
            Button btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOk.Click += (sender, e) => Confirm();
            Controls.Add(txtAccounts);
            Controls.Add(server);
            Controls.Add(btnOk);
        }

        private void Confirm()
        {
            foreach (string strLine in txtAccounts.Lines)
            {
                string[] parts = strLine.Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                {
                    strSourceEmailID.Add(parts[0]);
                    strSourcePwd.Add(parts[1]);
                }
            }
            if (strSourceEmailID.Count == 0)
            {
                MessageBox.Show("Enter at least one account as \"address password\".", strMessageBoxCaption);
                return;
            }
            strHost = txtHost.Text.Trim();
            strPortNo = txtPort.Text.Trim();
            // If the form is closed any other way, iButtonPressed keeps its earlier value, 0 for a
            // new form.
            iButtonPressed = 2;
            Close();
        }
    }
}
