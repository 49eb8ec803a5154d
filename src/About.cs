/*
 * Builds a fixed-size About dialog that shows the product name and version, with an OK button that
 * closes it.
 */
using System.Windows.Forms;

namespace QuadeRio
{
    /// <summary>The program's name and version.</summary>
    public class About : Form
    {
        public About()
        {
            Text = "About";
            ClientSize = new System.Drawing.Size(320, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Label lblProduct = new Label { Text = Application.ProductName + " " + Application.ProductVersion, AutoSize = true, Location = new System.Drawing.Point(16, 20) };
            // Clicking OK sets the form's DialogResult to OK, which closes the form when it was
            // shown modally; AcceptButton below lets Enter do the same.
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(230, 70) };
            Controls.Add(lblProduct);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }
    }
}
