namespace RenraTro
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Start-up");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Barcode");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Settings", new System.Windows.Forms.TreeNode[] {
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Menu 1");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Menu 2");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Menu 3");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Menu 4");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Menu 5");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Menu 6");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Menu 7");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Menu 8");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Menu 9");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Menu 10");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Menus", new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13});
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Lookup 1");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Lookup 2");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Lookup 3");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Lookups", new System.Windows.Forms.TreeNode[] {
            treeNode15,
            treeNode16,
            treeNode17});
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Form 1");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Form 2");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Form 3");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Form 4");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Form 5");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Form 6");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Form 7");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Form 8");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Form 9");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Form 10");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Forms", new System.Windows.Forms.TreeNode[] {
            treeNode19,
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26,
            treeNode27,
            treeNode28});
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Application", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode3,
            treeNode14,
            treeNode18,
            treeNode29});
            this.mnsMain = new System.Windows.Forms.MenuStrip();
            this.tsmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFile_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFile_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_ANSI = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Big5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_JIS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Spanish = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Portuguese = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Polish = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Russian = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Russian2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Greek = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Hebrew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLng_Turkish = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTransfer_SendApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTransfer_UploadApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTransfer_DataTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTools_Simulator = new System.Windows.Forms.ToolStripMenuItem();
            this.tspMain = new System.Windows.Forms.ToolStrip();
            this.tspMain_Save = new System.Windows.Forms.ToolStripButton();
            this.tspMain_Application = new System.Windows.Forms.ToolStripButton();
            this.tspMain_SendLookup = new System.Windows.Forms.ToolStripButton();
            this.sspMain = new System.Windows.Forms.StatusStrip();
            this.tssClock = new System.Windows.Forms.ToolStripStatusLabel();
            this.panMain = new System.Windows.Forms.Panel();
            this.tvwMain = new System.Windows.Forms.TreeView();
            this.panBack_Application = new System.Windows.Forms.Panel();
            this.panStartup = new System.Windows.Forms.Panel();
            this.panSettings = new System.Windows.Forms.Panel();
            this.panSymbology = new System.Windows.Forms.Panel();
            this.panBack_Menu = new System.Windows.Forms.Panel();
            this.panMenuEdit = new System.Windows.Forms.Panel();
            this.panBack_LookUp = new System.Windows.Forms.Panel();
            this.panLookupEdit = new System.Windows.Forms.Panel();
            this.panBack_Form = new System.Windows.Forms.Panel();
            this.panFormEdit = new System.Windows.Forms.Panel();
            this.pcxLogo = new System.Windows.Forms.PictureBox();
            this.lblApplication = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lklMail = new System.Windows.Forms.LinkLabel();
            this.lklWebSite = new System.Windows.Forms.LinkLabel();
            this.btnGoto_StartUp = new System.Windows.Forms.Button();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cbxLanguage = new System.Windows.Forms.ComboBox();
            this.tmrClock = new System.Windows.Forms.Timer(this.components);
            this.mnsMain.SuspendLayout();
            this.tspMain.SuspendLayout();
            this.sspMain.SuspendLayout();
            this.panMain.SuspendLayout();
            this.panBack_Application.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // mnsMain
            // 
            this.mnsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFile,
            this.tsmLng,
            this.tsmTransfer,
            this.tsmTools});
            this.mnsMain.Location = new System.Drawing.Point(0, 0);
            this.mnsMain.Name = "mnsMain";
            this.mnsMain.Size = new System.Drawing.Size(1000, 24);
            this.mnsMain.TabIndex = 0;
            // 
            // tsmFile
            // 
            this.tsmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFile_Save,
            this.tsmFile_SaveAs});
            this.tsmFile.Name = "tsmFile";
            this.tsmFile.Size = new System.Drawing.Size(80, 20);
            this.tsmFile.Tag = "&File";
            this.tsmFile.Text = "&File";
            // 
            // tsmFile_Save
            // 
            this.tsmFile_Save.Enabled = false;
            this.tsmFile_Save.Name = "tsmFile_Save";
            this.tsmFile_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tsmFile_Save.Size = new System.Drawing.Size(260, 22);
            this.tsmFile_Save.Tag = "&Save";
            this.tsmFile_Save.Text = "&Save";
            this.tsmFile_Save.Click += new System.EventHandler(this.tsmFile_Save_Click);
            // 
            // tsmFile_SaveAs
            // 
            this.tsmFile_SaveAs.Enabled = false;
            this.tsmFile_SaveAs.Name = "tsmFile_SaveAs";
            this.tsmFile_SaveAs.Size = new System.Drawing.Size(260, 22);
            this.tsmFile_SaveAs.Tag = "Save &As ...";
            this.tsmFile_SaveAs.Text = "Save &As ...";
            this.tsmFile_SaveAs.Click += new System.EventHandler(this.tsmFile_SaveAs_Click);
            // 
            // tsmLng
            // 
            this.tsmLng.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmLng_ANSI,
            this.tsmLng_Big5,
            this.tsmLng_JIS,
            this.tsmLng_Spanish,
            this.tsmLng_Portuguese,
            this.tsmLng_Polish,
            this.tsmLng_Russian,
            this.tsmLng_Russian2,
            this.tsmLng_Greek,
            this.tsmLng_Hebrew,
            this.tsmLng_Turkish});
            this.tsmLng.Name = "tsmLng";
            this.tsmLng.Size = new System.Drawing.Size(80, 20);
            this.tsmLng.Tag = "&Coding Language";
            this.tsmLng.Text = "&Coding Language";
            // 
            // tsmLng_ANSI
            // 
            this.tsmLng_ANSI.Checked = true;
            this.tsmLng_ANSI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmLng_ANSI.Name = "tsmLng_ANSI";
            this.tsmLng_ANSI.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_ANSI.Text = "ANSI";
            this.tsmLng_ANSI.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Big5
            // 
            this.tsmLng_Big5.Name = "tsmLng_Big5";
            this.tsmLng_Big5.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Big5.Text = "繁體中文 (BIG5)";
            this.tsmLng_Big5.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_JIS
            // 
            this.tsmLng_JIS.Name = "tsmLng_JIS";
            this.tsmLng_JIS.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_JIS.Text = "日本語 (JIS)";
            this.tsmLng_JIS.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Spanish
            // 
            this.tsmLng_Spanish.Name = "tsmLng_Spanish";
            this.tsmLng_Spanish.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Spanish.Text = "Español (ISO-8859-1)";
            this.tsmLng_Spanish.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Portuguese
            // 
            this.tsmLng_Portuguese.Name = "tsmLng_Portuguese";
            this.tsmLng_Portuguese.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Portuguese.Text = "Português (ISO-8859-1)";
            this.tsmLng_Portuguese.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Polish
            // 
            this.tsmLng_Polish.Name = "tsmLng_Polish";
            this.tsmLng_Polish.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Polish.Text = "język polski (ISO-8859-2)";
            this.tsmLng_Polish.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Russian
            // 
            this.tsmLng_Russian.Name = "tsmLng_Russian";
            this.tsmLng_Russian.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Russian.Text = "русский (ISO-8859-5)";
            this.tsmLng_Russian.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Russian2
            // 
            this.tsmLng_Russian2.Name = "tsmLng_Russian2";
            this.tsmLng_Russian2.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Russian2.Text = "русский (CP-1251)";
            this.tsmLng_Russian2.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Greek
            // 
            this.tsmLng_Greek.Name = "tsmLng_Greek";
            this.tsmLng_Greek.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Greek.Text = "Ελληνικά (ISO-8859-7)";
            this.tsmLng_Greek.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Hebrew
            // 
            this.tsmLng_Hebrew.Name = "tsmLng_Hebrew";
            this.tsmLng_Hebrew.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Hebrew.Text = "עִבְרִית (ISO-8859-8)";
            this.tsmLng_Hebrew.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmLng_Turkish
            // 
            this.tsmLng_Turkish.Name = "tsmLng_Turkish";
            this.tsmLng_Turkish.Size = new System.Drawing.Size(260, 22);
            this.tsmLng_Turkish.Text = "Türk (ISO-8859-9)";
            this.tsmLng_Turkish.Click += new System.EventHandler(this.tsmLng_Click);
            // 
            // tsmTransfer
            // 
            this.tsmTransfer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmTransfer_SendApplication,
            this.tsmTransfer_UploadApplication,
            this.tsmTransfer_DataTransfer});
            this.tsmTransfer.Name = "tsmTransfer";
            this.tsmTransfer.Size = new System.Drawing.Size(80, 20);
            this.tsmTransfer.Tag = "&Transfer";
            this.tsmTransfer.Text = "&Transfer";
            // 
            // tsmTransfer_SendApplication
            // 
            this.tsmTransfer_SendApplication.Enabled = false;
            this.tsmTransfer_SendApplication.Name = "tsmTransfer_SendApplication";
            this.tsmTransfer_SendApplication.Size = new System.Drawing.Size(260, 22);
            this.tsmTransfer_SendApplication.Tag = "Send Application";
            this.tsmTransfer_SendApplication.Text = "Send Application";
            this.tsmTransfer_SendApplication.Click += new System.EventHandler(this.tsmTransfer_SendApplication_Click);
            // 
            // tsmTransfer_UploadApplication
            // 
            this.tsmTransfer_UploadApplication.Name = "tsmTransfer_UploadApplication";
            this.tsmTransfer_UploadApplication.Size = new System.Drawing.Size(260, 22);
            this.tsmTransfer_UploadApplication.Tag = "Upload Application";
            this.tsmTransfer_UploadApplication.Text = "Upload Application";
            this.tsmTransfer_UploadApplication.Click += new System.EventHandler(this.tsmTransfer_UploadApplication_Click);
            // 
            // tsmTransfer_DataTransfer
            // 
            this.tsmTransfer_DataTransfer.Name = "tsmTransfer_DataTransfer";
            this.tsmTransfer_DataTransfer.Size = new System.Drawing.Size(260, 22);
            this.tsmTransfer_DataTransfer.Tag = "Data Transfer";
            this.tsmTransfer_DataTransfer.Text = "Data Transfer";
            this.tsmTransfer_DataTransfer.Click += new System.EventHandler(this.tsmTransfer_DataTransfer_Click);
            // 
            // tsmTools
            // 
            this.tsmTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmTools_Simulator});
            this.tsmTools.Name = "tsmTools";
            this.tsmTools.Size = new System.Drawing.Size(80, 20);
            this.tsmTools.Tag = "T&ools";
            this.tsmTools.Text = "T&ools";
            // 
            // tsmTools_Simulator
            // 
            this.tsmTools_Simulator.Enabled = false;
            this.tsmTools_Simulator.Name = "tsmTools_Simulator";
            this.tsmTools_Simulator.Size = new System.Drawing.Size(260, 22);
            this.tsmTools_Simulator.Tag = "Simulator";
            this.tsmTools_Simulator.Text = "Simulator";
            // 
            // tspMain
            // 
            this.tspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspMain_Save,
            this.tspMain_Application,
            this.tspMain_SendLookup});
            this.tspMain.Location = new System.Drawing.Point(0, 24);
            this.tspMain.Name = "tspMain";
            this.tspMain.Size = new System.Drawing.Size(1000, 25);
            this.tspMain.TabIndex = 1;
            // 
            // tspMain_Save
            // 
            this.tspMain_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspMain_Save.Enabled = false;
            this.tspMain_Save.Name = "tspMain_Save";
            this.tspMain_Save.Size = new System.Drawing.Size(110, 22);
            this.tspMain_Save.Tag = "Save";
            this.tspMain_Save.Text = "Save";
            this.tspMain_Save.Click += new System.EventHandler(this.tsmFile_Save_Click);
            // 
            // tspMain_Application
            // 
            this.tspMain_Application.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspMain_Application.Enabled = false;
            this.tspMain_Application.Name = "tspMain_Application";
            this.tspMain_Application.Size = new System.Drawing.Size(110, 22);
            this.tspMain_Application.Tag = "Send Application";
            this.tspMain_Application.Text = "Send Application";
            this.tspMain_Application.Click += new System.EventHandler(this.tsmTransfer_SendApplication_Click);
            // 
            // tspMain_SendLookup
            // 
            this.tspMain_SendLookup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspMain_SendLookup.Enabled = false;
            this.tspMain_SendLookup.Name = "tspMain_SendLookup";
            this.tspMain_SendLookup.Size = new System.Drawing.Size(110, 22);
            this.tspMain_SendLookup.Tag = "Send Lookup";
            this.tspMain_SendLookup.Text = "Send Lookup";
            this.tspMain_SendLookup.Click += new System.EventHandler(this.tspMain_SendLookup_Click);
            // 
            // sspMain
            // 
            this.sspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssClock});
            this.sspMain.Location = new System.Drawing.Point(0, 678);
            this.sspMain.Name = "sspMain";
            this.sspMain.Size = new System.Drawing.Size(1000, 22);
            this.sspMain.TabIndex = 3;
            // 
            // tssClock
            // 
            this.tssClock.Name = "tssClock";
            this.tssClock.Size = new System.Drawing.Size(0, 17);
            // 
            // tmrClock
            // 
            this.tmrClock.Interval = 1000;
            this.tmrClock.Tick += new System.EventHandler(this.tmrClock_Tick);
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.panBack_Application);
            this.panMain.Controls.Add(this.panStartup);
            this.panMain.Controls.Add(this.panSettings);
            this.panMain.Controls.Add(this.panSymbology);
            this.panMain.Controls.Add(this.panBack_Menu);
            this.panMain.Controls.Add(this.panMenuEdit);
            this.panMain.Controls.Add(this.panBack_LookUp);
            this.panMain.Controls.Add(this.panLookupEdit);
            this.panMain.Controls.Add(this.panBack_Form);
            this.panMain.Controls.Add(this.panFormEdit);
            this.panMain.Controls.Add(this.tvwMain);
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Enabled = false;
            this.panMain.Location = new System.Drawing.Point(0, 49);
            this.panMain.Name = "panMain";
            this.panMain.Size = new System.Drawing.Size(1000, 629);
            this.panMain.TabIndex = 2;
            // 
            // tvwMain
            // 
            this.tvwMain.AllowDrop = true;
            this.tvwMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvwMain.Enabled = false;
            this.tvwMain.HideSelection = false;
            this.tvwMain.Location = new System.Drawing.Point(0, 0);
            this.tvwMain.Name = "tvwMain";
            treeNode1.Name = "Node1";
            treeNode1.Tag = "1";
            treeNode1.Text = "Start-up";
            treeNode2.Name = "Node201";
            treeNode2.Tag = "201";
            treeNode2.Text = "Barcode";
            treeNode3.Name = "Node2";
            treeNode3.Tag = "2";
            treeNode3.Text = "Settings";
            treeNode4.Name = "Node300";
            treeNode4.Tag = "300";
            treeNode4.Text = "Menu 1";
            treeNode5.Name = "Node301";
            treeNode5.Tag = "301";
            treeNode5.Text = "Menu 2";
            treeNode6.Name = "Node302";
            treeNode6.Tag = "302";
            treeNode6.Text = "Menu 3";
            treeNode7.Name = "Node303";
            treeNode7.Tag = "303";
            treeNode7.Text = "Menu 4";
            treeNode8.Name = "Node304";
            treeNode8.Tag = "304";
            treeNode8.Text = "Menu 5";
            treeNode9.Name = "Node305";
            treeNode9.Tag = "305";
            treeNode9.Text = "Menu 6";
            treeNode10.Name = "Node306";
            treeNode10.Tag = "306";
            treeNode10.Text = "Menu 7";
            treeNode11.Name = "Node307";
            treeNode11.Tag = "307";
            treeNode11.Text = "Menu 8";
            treeNode12.Name = "Node308";
            treeNode12.Tag = "308";
            treeNode12.Text = "Menu 9";
            treeNode13.Name = "Node309";
            treeNode13.Tag = "309";
            treeNode13.Text = "Menu 10";
            treeNode14.Name = "Node3";
            treeNode14.Tag = "3";
            treeNode14.Text = "Menus";
            treeNode15.Name = "Node400";
            treeNode15.Tag = "400";
            treeNode15.Text = "Lookup 1";
            treeNode16.Name = "Node401";
            treeNode16.Tag = "401";
            treeNode16.Text = "Lookup 2";
            treeNode17.Name = "Node402";
            treeNode17.Tag = "402";
            treeNode17.Text = "Lookup 3";
            treeNode18.Name = "Node4";
            treeNode18.Tag = "4";
            treeNode18.Text = "Lookups";
            treeNode19.Name = "Node500";
            treeNode19.Tag = "500";
            treeNode19.Text = "Form 1";
            treeNode20.Name = "Node501";
            treeNode20.Tag = "501";
            treeNode20.Text = "Form 2";
            treeNode21.Name = "Node502";
            treeNode21.Tag = "502";
            treeNode21.Text = "Form 3";
            treeNode22.Name = "Node503";
            treeNode22.Tag = "503";
            treeNode22.Text = "Form 4";
            treeNode23.Name = "Node504";
            treeNode23.Tag = "504";
            treeNode23.Text = "Form 5";
            treeNode24.Name = "Node505";
            treeNode24.Tag = "505";
            treeNode24.Text = "Form 6";
            treeNode25.Name = "Node506";
            treeNode25.Tag = "506";
            treeNode25.Text = "Form 7";
            treeNode26.Name = "Node507";
            treeNode26.Tag = "507";
            treeNode26.Text = "Form 8";
            treeNode27.Name = "Node508";
            treeNode27.Tag = "508";
            treeNode27.Text = "Form 9";
            treeNode28.Name = "Node509";
            treeNode28.Tag = "509";
            treeNode28.Text = "Form 10";
            treeNode29.Name = "Node5";
            treeNode29.Tag = "5";
            treeNode29.Text = "Forms";
            treeNode30.Name = "Node0";
            treeNode30.Tag = "0";
            treeNode30.Text = "Application";
            this.tvwMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode30});
            this.tvwMain.Size = new System.Drawing.Size(220, 629);
            this.tvwMain.TabIndex = 0;
            this.tvwMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwMain_AfterSelect);
            this.tvwMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvwMain_DragDrop);
            this.tvwMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvwMain_DragEnter);
            // 
            // panBack_Application
            // 
            this.panBack_Application.AutoScroll = true;
            this.panBack_Application.Controls.Add(this.btnGoto_StartUp);
            this.panBack_Application.Controls.Add(this.lklMail);
            this.panBack_Application.Controls.Add(this.lklWebSite);
            this.panBack_Application.Controls.Add(this.lblLanguage);
            this.panBack_Application.Controls.Add(this.cbxLanguage);
            this.panBack_Application.Controls.Add(this.pcxLogo);
            this.panBack_Application.Controls.Add(this.lblCompany);
            this.panBack_Application.Controls.Add(this.lblAddress);
            this.panBack_Application.Controls.Add(this.lblApplication);
            this.panBack_Application.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack_Application.Location = new System.Drawing.Point(220, 0);
            this.panBack_Application.Name = "panBack_Application";
            this.panBack_Application.Size = new System.Drawing.Size(780, 629);
            this.panBack_Application.TabIndex = 1;
            // 
            // panStartup
            // 
            this.panStartup.AutoScroll = true;
            this.panStartup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panStartup.Location = new System.Drawing.Point(220, 0);
            this.panStartup.Name = "panStartup";
            this.panStartup.Size = new System.Drawing.Size(780, 629);
            this.panStartup.TabIndex = 2;
            this.panStartup.Visible = false;
            // 
            // panSettings
            // 
            this.panSettings.AutoScroll = true;
            this.panSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSettings.Location = new System.Drawing.Point(220, 0);
            this.panSettings.Name = "panSettings";
            this.panSettings.Size = new System.Drawing.Size(780, 629);
            this.panSettings.TabIndex = 3;
            this.panSettings.Visible = false;
            // 
            // panSymbology
            // 
            this.panSymbology.AutoScroll = true;
            this.panSymbology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSymbology.Location = new System.Drawing.Point(220, 0);
            this.panSymbology.Name = "panSymbology";
            this.panSymbology.Size = new System.Drawing.Size(780, 629);
            this.panSymbology.TabIndex = 4;
            this.panSymbology.Visible = false;
            // 
            // panBack_Menu
            // 
            this.panBack_Menu.AutoScroll = true;
            this.panBack_Menu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack_Menu.Location = new System.Drawing.Point(220, 0);
            this.panBack_Menu.Name = "panBack_Menu";
            this.panBack_Menu.Size = new System.Drawing.Size(780, 629);
            this.panBack_Menu.TabIndex = 5;
            this.panBack_Menu.Visible = false;
            // 
            // panMenuEdit
            // 
            this.panMenuEdit.AutoScroll = true;
            this.panMenuEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMenuEdit.Location = new System.Drawing.Point(220, 0);
            this.panMenuEdit.Name = "panMenuEdit";
            this.panMenuEdit.Size = new System.Drawing.Size(780, 629);
            this.panMenuEdit.TabIndex = 6;
            this.panMenuEdit.Visible = false;
            // 
            // panBack_LookUp
            // 
            this.panBack_LookUp.AutoScroll = true;
            this.panBack_LookUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack_LookUp.Location = new System.Drawing.Point(220, 0);
            this.panBack_LookUp.Name = "panBack_LookUp";
            this.panBack_LookUp.Size = new System.Drawing.Size(780, 629);
            this.panBack_LookUp.TabIndex = 7;
            this.panBack_LookUp.Visible = false;
            // 
            // panLookupEdit
            // 
            this.panLookupEdit.AutoScroll = true;
            this.panLookupEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLookupEdit.Location = new System.Drawing.Point(220, 0);
            this.panLookupEdit.Name = "panLookupEdit";
            this.panLookupEdit.Size = new System.Drawing.Size(780, 629);
            this.panLookupEdit.TabIndex = 8;
            this.panLookupEdit.Visible = false;
            // 
            // panBack_Form
            // 
            this.panBack_Form.AutoScroll = true;
            this.panBack_Form.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack_Form.Location = new System.Drawing.Point(220, 0);
            this.panBack_Form.Name = "panBack_Form";
            this.panBack_Form.Size = new System.Drawing.Size(780, 629);
            this.panBack_Form.TabIndex = 9;
            this.panBack_Form.Visible = false;
            // 
            // panFormEdit
            // 
            this.panFormEdit.AutoScroll = true;
            this.panFormEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panFormEdit.Location = new System.Drawing.Point(220, 0);
            this.panFormEdit.Name = "panFormEdit";
            this.panFormEdit.Size = new System.Drawing.Size(780, 629);
            this.panFormEdit.TabIndex = 10;
            this.panFormEdit.Visible = false;
            // 
            // btnGoto_StartUp
            // 
            this.btnGoto_StartUp.Location = new System.Drawing.Point(321, 300);
            this.btnGoto_StartUp.Name = "btnGoto_StartUp";
            this.btnGoto_StartUp.Size = new System.Drawing.Size(99, 30);
            this.btnGoto_StartUp.TabIndex = 0;
            this.btnGoto_StartUp.Tag = "Start";
            this.btnGoto_StartUp.Text = "Start";
            this.btnGoto_StartUp.UseVisualStyleBackColor = true;
            this.btnGoto_StartUp.Click += new System.EventHandler(this.btnGoto_StartUp_Click);
            // 
            // lklMail
            // 
            this.lklMail.AutoSize = true;
            this.lklMail.Location = new System.Drawing.Point(337, 449);
            this.lklMail.Name = "lklMail";
            this.lklMail.Size = new System.Drawing.Size(255, 16);
            this.lklMail.TabIndex = 1;
            this.lklMail.TabStop = true;
            this.lklMail.Text = "service@example.com";
            // 
            // lklWebSite
            // 
            this.lklWebSite.AutoSize = true;
            this.lklWebSite.Location = new System.Drawing.Point(337, 464);
            this.lklWebSite.Name = "lklWebSite";
            this.lklWebSite.Size = new System.Drawing.Size(255, 16);
            this.lklWebSite.TabIndex = 2;
            this.lklWebSite.TabStop = true;
            this.lklWebSite.Text = "www.example.com";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(500, 12);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(90, 16);
            this.lblLanguage.TabIndex = 3;
            this.lblLanguage.Tag = "Language :";
            this.lblLanguage.Text = "Language :";
            // 
            // cbxLanguage
            // 
            this.cbxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLanguage.FormattingEnabled = true;
            this.cbxLanguage.Location = new System.Drawing.Point(600, 8);
            this.cbxLanguage.Name = "cbxLanguage";
            this.cbxLanguage.Size = new System.Drawing.Size(160, 24);
            this.cbxLanguage.TabIndex = 4;
            this.cbxLanguage.SelectedIndexChanged += new System.EventHandler(this.cbxLanguage_SelectedIndexChanged);
            // 
            // pcxLogo
            // 
            this.pcxLogo.Location = new System.Drawing.Point(8, 8);
            this.pcxLogo.Name = "pcxLogo";
            this.pcxLogo.Size = new System.Drawing.Size(96, 96);
            this.pcxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pcxLogo.TabIndex = 5;
            this.pcxLogo.TabStop = false;
            // 
            // lblCompany
            // 
            this.lblCompany.Location = new System.Drawing.Point(203, 344);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(336, 18);
            this.lblCompany.TabIndex = 6;
            this.lblCompany.Text = "CALVERIO";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(176, 369);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(416, 112);
            this.lblAddress.TabIndex = 7;
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblApplication
            // 
            this.lblApplication.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApplication.Location = new System.Drawing.Point(79, 99);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new System.Drawing.Size(585, 244);
            this.lblApplication.TabIndex = 8;
            this.lblApplication.Text = "CALVERIO Application Creator";
            this.lblApplication.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.tspMain);
            this.Controls.Add(this.sspMain);
            this.Controls.Add(this.mnsMain);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainMenuStrip = this.mnsMain;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CALVERIO Application Creator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.InitializePages();
            this.mnsMain.ResumeLayout(false);
            this.mnsMain.PerformLayout();
            this.tspMain.ResumeLayout(false);
            this.tspMain.PerformLayout();
            this.sspMain.ResumeLayout(false);
            this.sspMain.PerformLayout();
            this.panMain.ResumeLayout(false);
            this.panBack_Application.ResumeLayout(false);
            this.panBack_Application.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mnsMain;
        private System.Windows.Forms.ToolStripMenuItem tsmFile;
        private System.Windows.Forms.ToolStripMenuItem tsmFile_Save;
        private System.Windows.Forms.ToolStripMenuItem tsmFile_SaveAs;
        private System.Windows.Forms.ToolStripMenuItem tsmLng;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_ANSI;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Big5;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_JIS;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Spanish;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Portuguese;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Polish;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Russian;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Russian2;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Greek;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Hebrew;
        private System.Windows.Forms.ToolStripMenuItem tsmLng_Turkish;
        private System.Windows.Forms.ToolStripMenuItem tsmTransfer;
        private System.Windows.Forms.ToolStripMenuItem tsmTransfer_SendApplication;
        private System.Windows.Forms.ToolStripMenuItem tsmTransfer_UploadApplication;
        private System.Windows.Forms.ToolStripMenuItem tsmTransfer_DataTransfer;
        private System.Windows.Forms.ToolStripMenuItem tsmTools;
        private System.Windows.Forms.ToolStripMenuItem tsmTools_Simulator;
        private System.Windows.Forms.ToolStrip tspMain;
        private System.Windows.Forms.ToolStripButton tspMain_Save;
        private System.Windows.Forms.ToolStripButton tspMain_Application;
        private System.Windows.Forms.ToolStripButton tspMain_SendLookup;
        private System.Windows.Forms.StatusStrip sspMain;
        private System.Windows.Forms.ToolStripStatusLabel tssClock;
        private System.Windows.Forms.Timer tmrClock;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.TreeView tvwMain;
        private System.Windows.Forms.Panel panBack_Application;
        private System.Windows.Forms.Panel panStartup;
        private System.Windows.Forms.Panel panSettings;
        private System.Windows.Forms.Panel panSymbology;
        private System.Windows.Forms.Panel panBack_Menu;
        private System.Windows.Forms.Panel panMenuEdit;
        private System.Windows.Forms.Panel panBack_LookUp;
        private System.Windows.Forms.Panel panLookupEdit;
        private System.Windows.Forms.Panel panBack_Form;
        private System.Windows.Forms.Panel panFormEdit;
        private System.Windows.Forms.PictureBox pcxLogo;
        private System.Windows.Forms.Label lblApplication;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.LinkLabel lklMail;
        private System.Windows.Forms.LinkLabel lklWebSite;
        private System.Windows.Forms.Button btnGoto_StartUp;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cbxLanguage;
    }
}
