namespace QuadeRio
{
    partial class Wizard
    {
        private System.ComponentModel.IContainer components = null;

        public Wizard()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRegister = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBuy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTabs = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTool = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemProductPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.splitterTree = new System.Windows.Forms.Splitter();
            this.panelRight = new System.Windows.Forms.Panel();
            this.lvItems = new System.Windows.Forms.ListView();
            this.contextMenuItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCheckZeroOrOne = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCheckOneOrThree = new System.Windows.Forms.ToolStripMenuItem();
            this.panelFind = new System.Windows.Forms.Panel();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPagePreview = new System.Windows.Forms.TabPage();
            this.browserControl = new WebBrowserStandIn.HtmlView();
            this.lblSent = new System.Windows.Forms.Label();
            this.lblBCC = new System.Windows.Forms.Label();
            this.lblCC = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblSubject = new System.Windows.Forms.Label();
            this.tabPageAttachments = new System.Windows.Forms.TabPage();
            this.lvAttachments = new System.Windows.Forms.ListView();
            this.linkLabelOpenFolder = new System.Windows.Forms.LinkLabel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.lblScanning = new System.Windows.Forms.Label();
            this.progressBarScan = new System.Windows.Forms.ProgressBar();
            this.lblNoFoldersFound = new System.Windows.Forms.Label();
            this.ce97059497c20f0d713fb4876648552ca = new System.Windows.Forms.Label();
            this.lblTotalItems = new System.Windows.Forms.Label();
            this.lblGroupMessage = new System.Windows.Forms.Label();
            this.lblPercent = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.linkLabelOptions = new System.Windows.Forms.LinkLabel();
            this.linkLabelProduct = new System.Windows.Forms.LinkLabel();
            this.SaveAttachmentFile = new System.Windows.Forms.SaveFileDialog();
            this.SaveAttachmentFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.backgroundWorkerLoad = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerScan = new System.ComponentModel.BackgroundWorker();
            //
            // toolStripMain
            //
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripButtonRegister, this.toolStripButtonBuy, this.toolStripButtonSearch,
                this.toolStripButtonFind, this.toolStripButtonTabs, this.toolStripButtonSelect,
                this.toolStripButtonTool, this.toolStripDropDownHelp});
            this.toolStripButtonRegister.Text = "Register";
            this.toolStripButtonRegister.Click += new System.EventHandler(this.OnRegister);
            this.toolStripButtonBuy.Text = "Buy";
            this.toolStripButtonBuy.Click += new System.EventHandler(this.OnOpenLinkFromButton);
            this.toolStripButtonSearch.Text = "Search mails";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.OnSearchMails);
            this.toolStripButtonFind.Text = "Find";
            this.toolStripButtonFind.Click += new System.EventHandler(this.ShowHideFinds);
            this.toolStripButtonTabs.Text = "Preview / Attachments";
            this.toolStripButtonTabs.Click += new System.EventHandler(this.ToggleFindControl);
            this.toolStripButtonSelect.Text = "Select mails without attachments";
            this.toolStripButtonSelect.Click += new System.EventHandler(this.OnSelectImageOneOrThree);
            this.toolStripButtonTool.Text = "Helper tool";
            this.toolStripButtonTool.Click += new System.EventHandler(this.OnRunExternalTool);
            this.toolStripDropDownHelp.Text = "Help";
            this.toolStripDropDownHelp.DropDownItems.Add(this.menuItemProductPage);
            this.menuItemProductPage.Text = "Product page";
            this.menuItemProductPage.Click += new System.EventHandler(this.OnOpenLinkFromMenu);
            //
            // tvFolders: the source tree
            //
            this.tvFolders.CheckBoxes = true;
            this.tvFolders.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvFolders.HideSelection = false;
            this.tvFolders.Width = 260;
            this.tvFolders.AfterSelect += (sender, e) => this.LoadSelectedFolder();
            this.splitterTree.Dock = System.Windows.Forms.DockStyle.Left;
            //
            // lvItems: the items of the selected folder
            //
            this.lvItems.CheckBoxes = true;
            this.lvItems.ContextMenuStrip = this.contextMenuItems;
            this.lvItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvItems.FullRowSelect = true;
            this.lvItems.HideSelection = false;
            this.lvItems.MultiSelect = false;
            this.lvItems.View = System.Windows.Forms.View.Details;
            this.lvItems.SelectedIndexChanged += new System.EventHandler(this.OnMessageSelected);
            this.contextMenuItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuItemCheckAll, this.menuItemCheckZeroOrOne, this.menuItemCheckOneOrThree});
            this.menuItemCheckAll.Text = "Check all";
            this.menuItemCheckAll.Click += new System.EventHandler(this.OnCheckAll);
            this.menuItemCheckZeroOrOne.Text = "Check all mails";
            this.menuItemCheckZeroOrOne.Click += new System.EventHandler(this.OnCheckImageZeroOrOne);
            this.menuItemCheckOneOrThree.Text = "Check mails without attachments";
            this.menuItemCheckOneOrThree.Click += new System.EventHandler(this.OnCheckImageOneOrThree);
            //
            // panelFind
            //
            this.panelFind.Controls.Add(this.txtFind);
            this.panelFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFind.Height = 30;
            this.panelFind.Visible = false;
            this.txtFind.Dock = System.Windows.Forms.DockStyle.Fill;
            //
            // tabControlMain: preview and attachments of the selected item
            //
            this.tabControlMain.Controls.Add(this.tabPagePreview);
            this.tabControlMain.Controls.Add(this.tabPageAttachments);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControlMain.Height = 300;
            this.tabPagePreview.Text = "Preview";
            this.tabPagePreview.Controls.Add(this.browserControl);
            this.tabPagePreview.Controls.Add(this.lblSent);
            this.tabPagePreview.Controls.Add(this.lblBCC);
            this.tabPagePreview.Controls.Add(this.lblCC);
            this.tabPagePreview.Controls.Add(this.lblTo);
            this.tabPagePreview.Controls.Add(this.lblFrom);
            this.tabPagePreview.Controls.Add(this.lblSubject);
            foreach (System.Windows.Forms.Label label in new[] { this.lblSubject, this.lblFrom, this.lblTo, this.lblCC, this.lblBCC, this.lblSent })
            {
                label.Dock = System.Windows.Forms.DockStyle.Top;
                label.Height = 18;
            }
            this.browserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageAttachments.Text = "Attachments";
            this.tabPageAttachments.Controls.Add(this.lvAttachments);
            this.tabPageAttachments.Controls.Add(this.linkLabelOpenFolder);
            this.lvAttachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAttachments.View = System.Windows.Forms.View.List;
            this.lvAttachments.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SaveAttachmentOnMouseDoubleClick);
            this.linkLabelOpenFolder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabelOpenFolder.Text = "Save all attachments of the selected mail...";
            this.linkLabelOpenFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CheckSelectionOnMouseClick);
            this.linkLabelOpenFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.linkLabelOpenFolder_MouseClick);
            this.linkLabelOpenFolder.DoubleClick += new System.EventHandler(this.linkLabelOpenFolder_DoubleClick);
            //
            // panelRight
            //
            this.panelRight.Controls.Add(this.lvItems);
            this.panelRight.Controls.Add(this.panelFind);
            this.panelRight.Controls.Add(this.tabControlMain);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            //
            // panelBottom: source, progress and the step buttons
            //
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Height = 64;
            this.panelBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.buttonBrowse, this.lblScanning, this.progressBarScan,
                this.lblNoFoldersFound, this.ce97059497c20f0d713fb4876648552ca, this.lblTotalItems,
                this.lblGroupMessage, this.lblPercent, this.progressBar,
                this.buttonCancel, this.buttonNext, this.linkLabelOptions, this.linkLabelProduct});
            this.buttonBrowse.Location = new System.Drawing.Point(8, 6);
            this.buttonBrowse.Size = new System.Drawing.Size(100, 24);
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.OnSelectSourceFolder);
            this.lblScanning.Location = new System.Drawing.Point(116, 10);
            this.lblScanning.Size = new System.Drawing.Size(120, 18);
            this.lblScanning.Text = "Scanning the source";
            this.lblScanning.Visible = false;
            this.progressBarScan.Location = new System.Drawing.Point(240, 8);
            this.progressBarScan.Size = new System.Drawing.Size(120, 18);
            this.progressBarScan.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarScan.Visible = false;
            this.lblNoFoldersFound.Location = new System.Drawing.Point(116, 10);
            this.lblNoFoldersFound.Size = new System.Drawing.Size(244, 18);
            this.lblNoFoldersFound.Text = "No mail folders found in the source";
            this.lblNoFoldersFound.Visible = false;
            this.ce97059497c20f0d713fb4876648552ca.Location = new System.Drawing.Point(370, 10);
            this.ce97059497c20f0d713fb4876648552ca.Size = new System.Drawing.Size(150, 18);
            this.lblTotalItems.Location = new System.Drawing.Point(8, 38);
            this.lblTotalItems.Size = new System.Drawing.Size(150, 18);
            this.lblGroupMessage.Location = new System.Drawing.Point(160, 38);
            this.lblGroupMessage.Size = new System.Drawing.Size(300, 18);
            this.lblPercent.Location = new System.Drawing.Point(470, 38);
            this.lblPercent.Size = new System.Drawing.Size(60, 18);
            this.progressBar.Location = new System.Drawing.Point(540, 36);
            this.progressBar.Size = new System.Drawing.Size(140, 18);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            this.buttonCancel.Location = new System.Drawing.Point(690, 34);
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new System.EventHandler(this.OnCancelLoading);
            this.buttonNext.Enabled = false;
            this.buttonNext.Location = new System.Drawing.Point(690, 6);
            this.buttonNext.Size = new System.Drawing.Size(80, 24);
            this.buttonNext.Text = "Next >";
            this.buttonNext.Click += new System.EventHandler(this.OnConvertChecked);
            this.linkLabelOptions.Location = new System.Drawing.Point(530, 10);
            this.linkLabelOptions.Size = new System.Drawing.Size(70, 18);
            this.linkLabelOptions.Text = "Options";
            this.linkLabelOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOptions_LinkClicked);
            this.linkLabelProduct.Location = new System.Drawing.Point(600, 10);
            this.linkLabelProduct.Size = new System.Drawing.Size(80, 18);
            this.linkLabelProduct.Text = "Web site";
            this.linkLabelProduct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnOpenLink);
            //
            // background workers: the source scan and the folder load
            //
            this.backgroundWorkerScan.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ScanSourceFolder);
            this.backgroundWorkerScan.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ShowScannedFolders);
            this.backgroundWorkerLoad.DoWork += (sender, e) => this.LoadSortedItems();
            //
            // Wizard
            //
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.splitterTree);
            this.Controls.Add(this.tvFolders);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.toolStripMain);
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += (sender, e) => this.CheckRegistration();
        }

        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton toolStripButtonRegister;
        private System.Windows.Forms.ToolStripButton toolStripButtonBuy;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripButton toolStripButtonTabs;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelect;
        private System.Windows.Forms.ToolStripButton toolStripButtonTool;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownHelp;
        private System.Windows.Forms.ToolStripMenuItem menuItemProductPage;
        private System.Windows.Forms.TreeView tvFolders;
        private System.Windows.Forms.Splitter splitterTree;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.ListView lvItems;
        private System.Windows.Forms.ContextMenuStrip contextMenuItems;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckAll;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckZeroOrOne;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckOneOrThree;
        private System.Windows.Forms.Panel panelFind;
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPagePreview;
        private WebBrowserStandIn.HtmlView browserControl;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblCC;
        private System.Windows.Forms.Label lblBCC;
        private System.Windows.Forms.Label lblSent;
        private System.Windows.Forms.TabPage tabPageAttachments;
        private System.Windows.Forms.ListView lvAttachments;
        private System.Windows.Forms.LinkLabel linkLabelOpenFolder;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label lblScanning;
        private System.Windows.Forms.ProgressBar progressBarScan;
        private System.Windows.Forms.Label lblNoFoldersFound;
        private System.Windows.Forms.Label ce97059497c20f0d713fb4876648552ca;
        private System.Windows.Forms.Label lblTotalItems;
        private System.Windows.Forms.Label lblGroupMessage;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.LinkLabel linkLabelOptions;
        private System.Windows.Forms.LinkLabel linkLabelProduct;
        private System.Windows.Forms.SaveFileDialog SaveAttachmentFile;
        private System.Windows.Forms.FolderBrowserDialog SaveAttachmentFolder;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoad;
        private System.ComponentModel.BackgroundWorker backgroundWorkerScan;

        private void SaveAttachmentOnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Aspose.Email.Mapi.MapiAttachment a = listedAttachments[lvAttachments.Items.IndexOf(lvAttachments.SelectedItems[0])];

            SaveAttachmentFile.Filter = System.IO.Path.GetExtension(a.FileName) + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62002) + System.IO.Path.GetExtension(a.FileName);
            SaveAttachmentFile.FileName = System.IO.Path.GetFileName(a.FileName);

            if (SaveAttachmentFile.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
                a.Save(SaveAttachmentFile.FileName);
        }

        private void CheckSelectionOnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (lvItems.SelectedItems.Count <= 0)
                System.Windows.Forms.MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62007));
        }
    }
}
