// Stand-in for the HTML engine behind WinForms' WebBrowser, which Mono has none of here (a renderer):
// it keeps the page the program writes and shows the page's text without its markup.
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WebBrowserStandIn
{
    public class HtmlView : TextBox
    {
        private string page = string.Empty;

        public HtmlView()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Vertical;
            BackColor = System.Drawing.SystemColors.Window;
            Document = new HtmlViewDocument(this);
        }

        public bool ScriptErrorsSuppressed { get; set; }
        public HtmlViewDocument Document { get; }

        public string DocumentText
        {
            get { return page; }
            set { page = value ?? string.Empty; Text = WebUtility.HtmlDecode(Regex.Replace(page, "<[^>]*>", " ")).Trim(); }
        }

        public void Navigate(string url)
        {
            DocumentText = string.Empty;
        }

        public class HtmlViewDocument
        {
            private readonly HtmlView view;

            internal HtmlViewDocument(HtmlView view)
            {
                this.view = view;
            }

            public HtmlDocument OpenNew(bool replaceInHistory)
            {
                view.DocumentText = string.Empty;
                return null;
            }

            public void Write(string text)
            {
                view.DocumentText += text;
            }
        }
    }
}
