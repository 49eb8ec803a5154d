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
            this.c50db7257ffc46da374f5783385d96206 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTabs = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTool = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemProductPage = new System.Windows.Forms.ToolStripMenuItem();
            this.c5f10f23420f6f962b33580dd30680076 = new System.Windows.Forms.TreeView();
            this.splitterTree = new System.Windows.Forms.Splitter();
            this.panelRight = new System.Windows.Forms.Panel();
            this.lvItems = new System.Windows.Forms.ListView();
            this.contextMenuItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCheckZeroOrOne = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCheckOneOrThree = new System.Windows.Forms.ToolStripMenuItem();
            this.panelFind = new System.Windows.Forms.Panel();
            this.cc4119ac621a6009cf3408f060df6bd18 = new System.Windows.Forms.TextBox();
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
            this.c0457042f9814b52c6afa494d45bd091b = new System.Windows.Forms.ListView();
            this.linkLabelOpenFolder = new System.Windows.Forms.LinkLabel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.caff3513852f0c31cbf9ed38592da61bd = new System.Windows.Forms.Label();
            this.ca0459cce326036f85418456ef6736bca = new System.Windows.Forms.ProgressBar();
            this.c3ff02553aa8b10a8466e973c9128f1e2 = new System.Windows.Forms.Label();
            this.ce97059497c20f0d713fb4876648552ca = new System.Windows.Forms.Label();
            this.lblTotalItems = new System.Windows.Forms.Label();
            this.c27dc69342724180457b15194d41512dc = new System.Windows.Forms.Label();
            this.cd64943792dcfb488e51b32e8cc25f3a3 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.c7bff8b91cfa7a873598ae65289d94d31 = new System.Windows.Forms.Button();
            this.linkLabelOptions = new System.Windows.Forms.LinkLabel();
            this.linkLabelProduct = new System.Windows.Forms.LinkLabel();
            this.cad84911d2c6a8271223d31afe63dae58 = new System.Windows.Forms.SaveFileDialog();
            this.SaveAttachmentFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.ced837fa946862bdc179fa729dd047c66 = new System.ComponentModel.BackgroundWorker();
            this.cde7bf6847fbc3cd7889a9635b0f9f07c = new System.ComponentModel.BackgroundWorker();
            //
            // toolStripMain
            //
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripButtonRegister, this.toolStripButtonBuy, this.c50db7257ffc46da374f5783385d96206,
                this.toolStripButtonFind, this.toolStripButtonTabs, this.toolStripButtonSelect,
                this.toolStripButtonTool, this.toolStripDropDownHelp});
            this.toolStripButtonRegister.Text = "Register";
            this.toolStripButtonRegister.Click += new System.EventHandler(this.OnRegister);
            this.toolStripButtonBuy.Text = "Buy";
            this.toolStripButtonBuy.Click += new System.EventHandler(this.OnOpenLinkFromButton);
            this.c50db7257ffc46da374f5783385d96206.Text = "Search mails";
            this.c50db7257ffc46da374f5783385d96206.Click += new System.EventHandler(this.OnSearchMails);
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
            // c5f10f23420f6f962b33580dd30680076: the source tree
            //
            this.c5f10f23420f6f962b33580dd30680076.CheckBoxes = true;
            this.c5f10f23420f6f962b33580dd30680076.Dock = System.Windows.Forms.DockStyle.Left;
            this.c5f10f23420f6f962b33580dd30680076.HideSelection = false;
            this.c5f10f23420f6f962b33580dd30680076.Width = 260;
            this.c5f10f23420f6f962b33580dd30680076.AfterSelect += (sender, e) => this.LoadSelectedFolder();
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
            this.panelFind.Controls.Add(this.cc4119ac621a6009cf3408f060df6bd18);
            this.panelFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFind.Height = 30;
            this.panelFind.Visible = false;
            this.cc4119ac621a6009cf3408f060df6bd18.Dock = System.Windows.Forms.DockStyle.Fill;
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
            this.tabPageAttachments.Controls.Add(this.c0457042f9814b52c6afa494d45bd091b);
            this.tabPageAttachments.Controls.Add(this.linkLabelOpenFolder);
            this.c0457042f9814b52c6afa494d45bd091b.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0457042f9814b52c6afa494d45bd091b.View = System.Windows.Forms.View.List;
            this.c0457042f9814b52c6afa494d45bd091b.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SaveAttachmentOnMouseDoubleClick);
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
                this.buttonBrowse, this.caff3513852f0c31cbf9ed38592da61bd, this.ca0459cce326036f85418456ef6736bca,
                this.c3ff02553aa8b10a8466e973c9128f1e2, this.ce97059497c20f0d713fb4876648552ca, this.lblTotalItems,
                this.c27dc69342724180457b15194d41512dc, this.cd64943792dcfb488e51b32e8cc25f3a3, this.progressBar,
                this.buttonCancel, this.c7bff8b91cfa7a873598ae65289d94d31, this.linkLabelOptions, this.linkLabelProduct});
            this.buttonBrowse.Location = new System.Drawing.Point(8, 6);
            this.buttonBrowse.Size = new System.Drawing.Size(100, 24);
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.OnSelectSourceFolder);
            this.caff3513852f0c31cbf9ed38592da61bd.Location = new System.Drawing.Point(116, 10);
            this.caff3513852f0c31cbf9ed38592da61bd.Size = new System.Drawing.Size(120, 18);
            this.caff3513852f0c31cbf9ed38592da61bd.Text = "Scanning the source";
            this.caff3513852f0c31cbf9ed38592da61bd.Visible = false;
            this.ca0459cce326036f85418456ef6736bca.Location = new System.Drawing.Point(240, 8);
            this.ca0459cce326036f85418456ef6736bca.Size = new System.Drawing.Size(120, 18);
            this.ca0459cce326036f85418456ef6736bca.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.ca0459cce326036f85418456ef6736bca.Visible = false;
            this.c3ff02553aa8b10a8466e973c9128f1e2.Location = new System.Drawing.Point(116, 10);
            this.c3ff02553aa8b10a8466e973c9128f1e2.Size = new System.Drawing.Size(244, 18);
            this.c3ff02553aa8b10a8466e973c9128f1e2.Text = "No mail folders found in the source";
            this.c3ff02553aa8b10a8466e973c9128f1e2.Visible = false;
            this.ce97059497c20f0d713fb4876648552ca.Location = new System.Drawing.Point(370, 10);
            this.ce97059497c20f0d713fb4876648552ca.Size = new System.Drawing.Size(150, 18);
            this.lblTotalItems.Location = new System.Drawing.Point(8, 38);
            this.lblTotalItems.Size = new System.Drawing.Size(150, 18);
            this.c27dc69342724180457b15194d41512dc.Location = new System.Drawing.Point(160, 38);
            this.c27dc69342724180457b15194d41512dc.Size = new System.Drawing.Size(300, 18);
            this.cd64943792dcfb488e51b32e8cc25f3a3.Location = new System.Drawing.Point(470, 38);
            this.cd64943792dcfb488e51b32e8cc25f3a3.Size = new System.Drawing.Size(60, 18);
            this.progressBar.Location = new System.Drawing.Point(540, 36);
            this.progressBar.Size = new System.Drawing.Size(140, 18);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            this.buttonCancel.Location = new System.Drawing.Point(690, 34);
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new System.EventHandler(this.OnCancelLoading);
            this.c7bff8b91cfa7a873598ae65289d94d31.Enabled = false;
            this.c7bff8b91cfa7a873598ae65289d94d31.Location = new System.Drawing.Point(690, 6);
            this.c7bff8b91cfa7a873598ae65289d94d31.Size = new System.Drawing.Size(80, 24);
            this.c7bff8b91cfa7a873598ae65289d94d31.Text = "Next >";
            this.c7bff8b91cfa7a873598ae65289d94d31.Click += new System.EventHandler(this.OnConvertChecked);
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
            this.cde7bf6847fbc3cd7889a9635b0f9f07c.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ScanSourceFolder);
            this.cde7bf6847fbc3cd7889a9635b0f9f07c.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ShowScannedFolders);
            this.ced837fa946862bdc179fa729dd047c66.DoWork += (sender, e) => this.LoadSortedItems();
            //
            // Wizard
            //
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.splitterTree);
            this.Controls.Add(this.c5f10f23420f6f962b33580dd30680076);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.toolStripMain);
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += (sender, e) => this.CheckRegistration();
        }

        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton toolStripButtonRegister;
        private System.Windows.Forms.ToolStripButton toolStripButtonBuy;
        private System.Windows.Forms.ToolStripButton c50db7257ffc46da374f5783385d96206;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripButton toolStripButtonTabs;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelect;
        private System.Windows.Forms.ToolStripButton toolStripButtonTool;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownHelp;
        private System.Windows.Forms.ToolStripMenuItem menuItemProductPage;
        private System.Windows.Forms.TreeView c5f10f23420f6f962b33580dd30680076;
        private System.Windows.Forms.Splitter splitterTree;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.ListView lvItems;
        private System.Windows.Forms.ContextMenuStrip contextMenuItems;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckAll;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckZeroOrOne;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckOneOrThree;
        private System.Windows.Forms.Panel panelFind;
        private System.Windows.Forms.TextBox cc4119ac621a6009cf3408f060df6bd18;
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
        private System.Windows.Forms.ListView c0457042f9814b52c6afa494d45bd091b;
        private System.Windows.Forms.LinkLabel linkLabelOpenFolder;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label caff3513852f0c31cbf9ed38592da61bd;
        private System.Windows.Forms.ProgressBar ca0459cce326036f85418456ef6736bca;
        private System.Windows.Forms.Label c3ff02553aa8b10a8466e973c9128f1e2;
        private System.Windows.Forms.Label ce97059497c20f0d713fb4876648552ca;
        private System.Windows.Forms.Label lblTotalItems;
        private System.Windows.Forms.Label c27dc69342724180457b15194d41512dc;
        private System.Windows.Forms.Label cd64943792dcfb488e51b32e8cc25f3a3;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button c7bff8b91cfa7a873598ae65289d94d31;
        private System.Windows.Forms.LinkLabel linkLabelOptions;
        private System.Windows.Forms.LinkLabel linkLabelProduct;
        private System.Windows.Forms.SaveFileDialog cad84911d2c6a8271223d31afe63dae58;
        private System.Windows.Forms.FolderBrowserDialog SaveAttachmentFolder;
        private System.ComponentModel.BackgroundWorker ced837fa946862bdc179fa729dd047c66;
        private System.ComponentModel.BackgroundWorker cde7bf6847fbc3cd7889a9635b0f9f07c;

        private void SaveAttachmentOnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Aspose.Email.Mapi.MapiAttachment a = cc2623919afc8b490f90f7c0e5807df4e[c0457042f9814b52c6afa494d45bd091b.Items.IndexOf(c0457042f9814b52c6afa494d45bd091b.SelectedItems[0])];

            cad84911d2c6a8271223d31afe63dae58.Filter = System.IO.Path.GetExtension(a.FileName) + A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62002) + System.IO.Path.GetExtension(a.FileName);
            cad84911d2c6a8271223d31afe63dae58.FileName = System.IO.Path.GetFileName(a.FileName);

            if (cad84911d2c6a8271223d31afe63dae58.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
                a.Save(cad84911d2c6a8271223d31afe63dae58.FileName);
        }

        private void CheckSelectionOnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (lvItems.SelectedItems.Count <= 0)
                System.Windows.Forms.MessageBox.Show(A.ca89b72bc7e3e4aca914897ab3cbfc6d8.c0a1ca7510c93f2eb33853e02767de18f(62007));
        }
    }
}
