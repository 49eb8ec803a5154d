/*
 * Sets up the main conversion form: its fields hold state for each source and target (MBOX, PST,
 * Exchange, IMAP, Domino, Thunderbird) and for the background work. The constructor builds the
 * designer controls and adds the three columns to dgvFolders. On load, InitializeControls picks
 * default selections and a destination, builds a default output name from the current date and
 * srcMboxFiles, trims cmbSaveAs by edition, and sets chkSeparateFiles; then PrepareForm runs and a
 * certificate validation callback is registered. Callers must set srcMboxFiles, blAddFolders and
 * the edition flags before the form loads, because InitializeControls reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;

using Domino;
using App = Aspose.Email;

namespace QuadeRio
{
    public partial class frmMainControl : Form
    {
        #region Variables

        bool blVistaOS;
        bool blMboxEndFound = false;
        /// <summary>
        /// When true, InitializeControls treats the first entry of srcMboxFiles as a folder: its
        /// last path segment becomes part of the default output name unchanged, and
        /// chkSeparateFiles is disabled and cleared.
        /// </summary>
        public bool blAddFolders = false;
        private string strUpdatedText = string.Empty;
        string strEmailId = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(53136);
        string strCalendarFolderPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(39392);

        string strTenantID = string.Empty;

        NetworkCredential networkCredentials = null;

        Aspose.Email.PersonalInfo.Contact[] aspContacts = null;

        //For Zimbra Connector
        bool blAttachment = false;
        bool blZimbraMailDisplay = false;

        int iPstVersion;
        string strOpenPstPath;
        bool blConvert2PST;

        //For Exchange

        Microsoft.Identity.Client.IPublicClientApplication pca = null;

        string strUri;
        string strEmailDomain;
        ExchangeMailboxInfo exchangeOwnerMailboxInfo;
        ExchangeMailboxInfo exchangeCurrentMailboxInfo;

        ExchangeFolderInfo destinationFolderInfo;

        string strExFolders = string.Empty;
        string strList = string.Empty;

        //IMAP

        public List<string> MdaemonUsers = new List<string>();
        List<string> _lstMdaemonUsers = new List<string>();
        string strPort = string.Empty;
        string strMdaemonServerName = string.Empty;
        /// <summary>
        /// Defaults to 993, the standard port for IMAP over SSL/TLS.
        /// </summary>
        int _iPort = 993;
        string strEmailUserId = string.Empty;

        //Domino
        Domino.NotesSession oNotesSession;
        Domino.NotesDatabase oCalendarNotesDatabase;
        Domino.NotesDatabase oContactNotesDatabase;
        Domino.NotesDatabase oCommonNotesDatabase;
        public bool blNsfURL = false;

        List<string> lstOutlookNotesFolders = new List<string>();
        List<string> lstExchangeFolders = new List<string>();

        //Office 365
        string strClientId = string.Empty;
        string strDestinationFolderDisplayName = string.Empty;
        string strSourceFolderMapiName = string.Empty;
        private bool blMsgExist;
        private bool blProjectExist;
        private bool blDocsExist;
        private bool blDiaryExist;
        private bool blRemindersExist;

        //File Access
        private bool blFileAccess;
        private bool blProcess = false;

        //PST
        public string strTempPathUsed = string.Empty, strInstallationPath = string.Empty;
        List<MapiTask> mapiTaskCollection = new List<MapiTask>();

        string setupPath = string.Empty;
        string strSourceStore = string.Empty;

        Aspose.Email.Storage.Pst.PersonalStorage pst = null;
        List<int> folderEntryIndex = new List<int>();
        List<int> subFolderIndexCollection = new List<int>();
        int iCurrentFolderIndex;
        int iSubFolderIndex;

        //Thunderbird
        string strFolderName = string.Empty;
        string strMessageFilePath = string.Empty;
        string strFoundPath = string.Empty;

        //General
        public bool blEnterpriseEd;
        public bool blProfessionalEd;
        public int iTotalNodes;
        int iProcessedNodes;
        public Wizard WizardForm;
        SautinSoft.UseOffice useOffice;
        public List<string> ListSelectedPath;
        public string strApplicationTitle;
        public string strMessageBoxCaption;
        string strStatusText;
        public bool blDemo;
        Thread workerThread;
        string strDestinationPath;
        int iSourceIndex;
        int iSaveAsIndex;
        public string strSourceDirectory;
        int iItemCount;
        /// <summary>
        /// Exposed through the Client property, so another class can assign or read the same EWS
        /// client this form uses.
        /// </summary>
        Aspose.Email.Clients.Exchange.WebService.IEWSClient client;
        #endregion

        #region "MBOX Code"
        /// Global Variables for MBOX.
        // holds folder list if Add folders is clicked
        ArrayList _lstFolders = new ArrayList();
        /// <summary>
        /// Filled by the caller before load; InitializeControls uses entry 0 for the default output
        /// name and the count to set chkSeparateFiles, so in folder mode or single-file mode it
        /// needs at least one entry.
        /// </summary>
        public ArrayList srcMboxFiles = new ArrayList();
        public string GlobalFolderName = string.Empty;
        int cntr = 1;
        ArrayList destFolderList = new ArrayList();

        string mboxFilePath = string.Empty;
        string destPstFile = string.Empty;
        string destPstFilePath = string.Empty;
        string inputPath = string.Empty;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialogOutput;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// Removed from tabControlMain at the end of InitializeControls, so it is never shown at
        /// run time.
        /// </summary>
        private System.Windows.Forms.TabPage tabPageExtra;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestination;
        private System.Windows.Forms.DataGridViewButtonColumn colBrowse;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.ComboBox cmbSource;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.CheckBox chkSeparateFiles;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblSubOption;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbSaveAs;
        private System.Windows.Forms.ComboBox cmbSubOption;
        private System.Windows.Forms.TextBox txtDestinationPath;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DataGridView dgvFolders;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.TextBox textBox10;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.CheckBox checkBox15;
        private System.Windows.Forms.CheckBox checkBox16;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.CheckBox checkBox17;
        private System.Windows.Forms.CheckBox checkBox18;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.CheckBox checkBox19;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        #endregion

        #region Constructor
        public frmMainControl()
        {
            InitializeComponent();
            // Registers the closing handler in code rather than through the designer.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMainControl_FormClosing);
            // Comes after InitializeComponent, which in WinForms creates the controls; the grid
            // gets its source, destination and browse columns in that order.
            this.dgvFolders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colSource,
                this.colDestination,
                this.colBrowse});
        }
        #endregion

        #region Properties
        public Aspose.Email.Clients.Exchange.WebService.IEWSClient Client
        {
            get { return client; }
            set { client = value; }
        }
        #endregion

        private void CenterFormTitle()
        {
            Graphics gp = this.CreateGraphics();
            // Width is an int, so the halving is integer division before conversion to float: a
            // width of 801 gives a centre of 400.
            float centerOfControl = this.Width / 2;
            SizeF stringSize = gp.MeasureString(this.Text.Trim(), this.Font);
            // The x position where the title would start if it were centred, e.g. centre 400 and a
            // 200-pixel title give 300.
            double startingPoint = centerOfControl - stringSize.Width / 2;

            // Measures one copy of the padding string in the same font, so the loop below can step
            // in units of its pixel width.
            stringSize = gp.MeasureString(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774), this.Font);
            double blankSpaceLength = stringSize.Width;
            // The Graphics object is released as soon as measuring is done; only the two widths
            // are needed after this.
            gp.Dispose();

            string addBlankSpace = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774);
            // Appends padding copies while one more copy still fits before startingPoint; with a
            // 4-pixel copy and a start of 300, the string starts with one copy and the loop adds
            // 74 more, giving 75 copies and 300 pixels.
            for (double iSize = 0; ((iSize + blankSpaceLength) < startingPoint); iSize += blankSpaceLength)
                addBlankSpace += A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(1774);

            // The title is trimmed before the padding is prepended, so padding from an earlier
            // call is not counted again if the method runs twice.
            this.Text = addBlankSpace + this.Text.Trim();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer, and only if it was created.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        public static void BypassCertificateError()
        {
            // ServicePointManager is a static, process-wide setting, so the callback affects every
            // HttpWebRequest-based connection in the process, and each call adds one more delegate
            // to it.
            ServicePointManager.ServerCertificateValidationCallback += new
            RemoteCertificateValidationCallback(
                delegate(object sender1, X509Certificate certificate, X509Chain chain,
                         SslPolicyErrors sslPolicyErrors)
                {
                    // A certificate is accepted only when the SSL policy reports no name mismatch,
                    // chain error or missing certificate; any other result fails the handshake.
                    return sslPolicyErrors == SslPolicyErrors.None;
                });
        }

        #region Form Load Event
        private void frmMainControl_Load(object sender, EventArgs e)
        {
            // Control defaults are set first, then PrepareForm runs, and the certificate callback
            // is registered last.
            bool blResult = InitializeControls();
            PrepareForm();
            BypassCertificateError();
        }

        private bool InitializeControls()
        {
            //Initialize
            cmbSource.SelectedIndex = 0;
            // Kept in step with cmbSource, which has just been set to its first entry.
            iSourceIndex = 0;

            cmbSubOption.SelectedIndex = 0;
            cmbSaveAs.SelectedIndex = 0;
            c78866c75315e40703da4114f768d2e97 = 0;

            cmbSubOption.Visible = false;
            lblSubOption.Visible = false;
            // Destination starts as the user's desktop; SetDefaultOutputFileName later appends the
            // file name to this text.
            txtDestinationPath.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The save dialog's folder is taken before the file name is appended, so it stays the
            // plain desktop folder.
            saveFileDialogOutput.InitialDirectory = txtDestinationPath.Text;

            strFoundPath = A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5397);

            // strDate is the current local time formatted with a fixed pattern; it starts every
            // default output name built below.
            String strDate = DateTime.Now.ToString(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5410));
            if (blAddFolders)
            {
                string strFolder = string.Empty;

                // Takes the text after the last backslash of the first source, e.g. C:\Mail\Inbox
                // gives Inbox; with no backslash in the path no default name is set and the
                // destination stays the bare desktop path.
                int iPos = srcMboxFiles[0].ToString().LastIndexOf('\\');
                if (iPos != -1)
                {
                    strFolder = srcMboxFiles[0].ToString().Substring(iPos + 1);
                    string strFileName = strDate + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443) + strFolder;
                    SetDefaultOutputFileName(strFileName);
                }
            }
            else
                if (srcMboxFiles.Count == 1)
                {
                    string strMboxFile = string.Empty;

                    int iPos = srcMboxFiles[0].ToString().LastIndexOf('\\');
                    if (iPos != -1)
                    {
                        strMboxFile = srcMboxFiles[0].ToString().Substring(iPos + 1);
                        // The extension is cut off, so "Archive.mbx" becomes "Archive".
                        strMboxFile = Path.GetFileNameWithoutExtension(strMboxFile);
                        string strFileName = strDate + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5443) + strMboxFile;
                        SetDefaultOutputFileName(strFileName);
                    }
                }
                else
                {
                    // With no source files, or with several, the default name is the date alone,
                    // because no single source name can stand for them.
                    string strTemp = strDate;
                    SetDefaultOutputFileName(strTemp);
                }

            // Professional without Enterprise removes eight entries; each RemoveAt(16) shifts the
            // next item down, so positions 16 to 23 go and the list must hold at least 24 items.
            if (blProfessionalEd && !blEnterpriseEd)
            {
                for (int i = 0; i < 8; i++)
                    cmbSaveAs.Items.RemoveAt(16);
            }
            else if (!blProfessionalEd)
            {
                for (int i = 0; i < 11; i++)
                    cmbSaveAs.Items.RemoveAt(13);
            }

            // Folder mode forces one combined output, several files default to separate outputs
            // that the user may turn off, and a single file is fixed to checked.
            if (blAddFolders)
            {
                chkSeparateFiles.Enabled = false;
                chkSeparateFiles.Checked = false;
            }
            else
                if (srcMboxFiles.Count > 1)
                {
                    chkSeparateFiles.Enabled = true;
                    chkSeparateFiles.Checked = true;
                }
                else
                {
                    chkSeparateFiles.Enabled = false;
                    chkSeparateFiles.Checked = true;
                }

            tabControlMain.TabPages.Remove(this.tabPageExtra);
            return true;
        }

        /// <summary>
        /// Sets the dialog's file name and extends the destination text; the text is appended to,
        /// not replaced, so each call adds another name, and InitializeControls calls it once,
        /// right after resetting the text to the desktop.
        /// </summary>
        private void SetDefaultOutputFileName(string strFileName)
        {
            saveFileDialogOutput.FileName = strFileName;
            // Result is the current destination text, the string for 5446, the file name and the
            // string for 5449, joined in that order.
            txtDestinationPath.Text = txtDestinationPath.Text + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5446) + strFileName + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(5449);
        }
        #endregion
    }
}
