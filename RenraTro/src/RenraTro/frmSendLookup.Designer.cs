namespace RenraTro
{
    partial class frmSendLookup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSendLookup));
            this.sspMain = new System.Windows.Forms.StatusStrip();
            this.tssClock = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsbMain = new System.Windows.Forms.ToolStripProgressBar();
            this.gbxCommunication = new System.Windows.Forms.GroupBox();
            this.txtPCPin = new System.Windows.Forms.TextBox();
            this.chkOtherConnect = new System.Windows.Forms.CheckBox();
            this.lblPCMac = new System.Windows.Forms.Label();
            this.txtDevicesPIN = new System.Windows.Forms.TextBox();
            this.lblDevicePIN = new System.Windows.Forms.Label();
            this.lblDeviceMac = new System.Windows.Forms.Label();
            this.cbxDevicesMac = new System.Windows.Forms.ComboBox();
            this.cbxDownload = new System.Windows.Forms.ComboBox();
            this.lblDownload = new System.Windows.Forms.Label();
            this.cbxComport = new System.Windows.Forms.ComboBox();
            this.cbxBaudrate = new System.Windows.Forms.ComboBox();
            this.lblBaudrate = new System.Windows.Forms.Label();
            this.lblComport = new System.Windows.Forms.Label();
            this.txtFile_Directory = new System.Windows.Forms.TextBox();
            this.lblFile_Directory = new System.Windows.Forms.Label();
            this.imlMain = new System.Windows.Forms.ImageList(this.components);
            this.btnFile_Directory = new System.Windows.Forms.Button();
            this.panCancel = new System.Windows.Forms.Panel();
            this.btnVisible = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblReadtime = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.txtReadtime = new System.Windows.Forms.TextBox();
            this.bgwRemote = new System.ComponentModel.BackgroundWorker();
            this.lblLang = new System.Windows.Forms.Label();
            this.cbxLang = new System.Windows.Forms.ComboBox();
            this.chkParagraph = new System.Windows.Forms.CheckBox();
            this.panParagraph = new System.Windows.Forms.Panel();
            this.nudLength = new System.Windows.Forms.NumericUpDown();
            this.lblLength = new System.Windows.Forms.Label();
            this.nudOffset = new System.Windows.Forms.NumericUpDown();
            this.lblOffset = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.sspMain.SuspendLayout();
            this.gbxCommunication.SuspendLayout();
            this.panCancel.SuspendLayout();
            this.panParagraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // sspMain
            // 
            this.sspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssClock,
            this.tsbMain});
            this.sspMain.Location = new System.Drawing.Point(0, 398);
            this.sspMain.Name = "sspMain";
            this.sspMain.Size = new System.Drawing.Size(604, 24);
            this.sspMain.TabIndex = 171;
            // 
            // tssClock
            // 
            this.tssClock.AutoSize = false;
            this.tssClock.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tssClock.ForeColor = System.Drawing.Color.Black;
            this.tssClock.Image = ((System.Drawing.Image)(resources.GetObject("tssClock.Image")));
            this.tssClock.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tssClock.Name = "tssClock";
            this.tssClock.Size = new System.Drawing.Size(19, 19);
            this.tssClock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tsbMain
            // 
            this.tsbMain.MarqueeAnimationSpeed = 0;
            this.tsbMain.Name = "tsbMain";
            this.tsbMain.Size = new System.Drawing.Size(550, 18);
            // 
            // gbxCommunication
            // 
            this.gbxCommunication.Controls.Add(this.txtPCPin);
            this.gbxCommunication.Controls.Add(this.chkOtherConnect);
            this.gbxCommunication.Controls.Add(this.lblPCMac);
            this.gbxCommunication.Controls.Add(this.txtDevicesPIN);
            this.gbxCommunication.Controls.Add(this.lblDevicePIN);
            this.gbxCommunication.Controls.Add(this.lblDeviceMac);
            this.gbxCommunication.Controls.Add(this.cbxDevicesMac);
            this.gbxCommunication.Controls.Add(this.cbxDownload);
            this.gbxCommunication.Controls.Add(this.lblDownload);
            this.gbxCommunication.Controls.Add(this.cbxComport);
            this.gbxCommunication.Controls.Add(this.cbxBaudrate);
            this.gbxCommunication.Controls.Add(this.lblBaudrate);
            this.gbxCommunication.Controls.Add(this.lblComport);
            this.gbxCommunication.Location = new System.Drawing.Point(10, 9);
            this.gbxCommunication.Name = "gbxCommunication";
            this.gbxCommunication.Size = new System.Drawing.Size(585, 155);
            this.gbxCommunication.TabIndex = 172;
            this.gbxCommunication.TabStop = false;
            this.gbxCommunication.Tag = "Communication parameters";
            this.gbxCommunication.Text = "Communication parameters";
            // 
            // txtPCPin
            // 
            this.txtPCPin.BackColor = System.Drawing.SystemColors.Window;
            this.errorProvider1.SetError(this.txtPCPin, "Please enter 4 character Length !!");
            this.txtPCPin.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtPCPin, 5);
            this.txtPCPin.Location = new System.Drawing.Point(333, 125);
            this.txtPCPin.MaxLength = 8;
            this.txtPCPin.Name = "txtPCPin";
            this.txtPCPin.Size = new System.Drawing.Size(93, 23);
            this.txtPCPin.TabIndex = 194;
            this.txtPCPin.Text = "87654321";
            this.txtPCPin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPCPin.Visible = false;
            this.txtPCPin.TextChanged += new System.EventHandler(this.txtPCPin_TextChanged);
            this.txtPCPin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPCPin_KeyDown);
            this.txtPCPin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPCPin_KeyPress);
            // 
            // chkOtherConnect
            // 
            this.chkOtherConnect.AutoSize = true;
            this.chkOtherConnect.Location = new System.Drawing.Point(288, 29);
            this.chkOtherConnect.Name = "chkOtherConnect";
            this.chkOtherConnect.Size = new System.Drawing.Size(124, 20);
            this.chkOtherConnect.TabIndex = 193;
            this.chkOtherConnect.Text = "Other Connect";
            this.chkOtherConnect.UseVisualStyleBackColor = true;
            this.chkOtherConnect.CheckedChanged += new System.EventHandler(this.chkOtherConnect_CheckedChanged);
            // 
            // lblPCMac
            // 
            this.lblPCMac.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPCMac.Location = new System.Drawing.Point(333, 93);
            this.lblPCMac.Name = "lblPCMac";
            this.lblPCMac.Size = new System.Drawing.Size(219, 23);
            this.lblPCMac.TabIndex = 190;
            this.lblPCMac.Text = "AA : BB : CC : DD : EE : FF";
            this.lblPCMac.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPCMac.Visible = false;
            // 
            // txtDevicesPIN
            // 
            this.txtDevicesPIN.BackColor = System.Drawing.SystemColors.Window;
            this.errorProvider1.SetError(this.txtDevicesPIN, "Please enter 4 character Length !!");
            this.txtDevicesPIN.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtDevicesPIN, 5);
            this.txtDevicesPIN.Location = new System.Drawing.Point(106, 125);
            this.txtDevicesPIN.MaxLength = 8;
            this.txtDevicesPIN.Name = "txtDevicesPIN";
            this.txtDevicesPIN.Size = new System.Drawing.Size(93, 23);
            this.txtDevicesPIN.TabIndex = 188;
            this.txtDevicesPIN.Text = "12345678";
            this.txtDevicesPIN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDevicesPIN.Visible = false;
            this.txtDevicesPIN.TextChanged += new System.EventHandler(this.txtDevicesPIN_TextChanged);
            this.txtDevicesPIN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDevicesPIN_KeyDown);
            this.txtDevicesPIN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDevicesPIN_KeyPress);
            // 
            // lblDevicePIN
            // 
            this.lblDevicePIN.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDevicePIN.ForeColor = System.Drawing.Color.Black;
            this.lblDevicePIN.Location = new System.Drawing.Point(2, 128);
            this.lblDevicePIN.Name = "lblDevicePIN";
            this.lblDevicePIN.Size = new System.Drawing.Size(100, 16);
            this.lblDevicePIN.TabIndex = 187;
            this.lblDevicePIN.Tag = "PIN Code :";
            this.lblDevicePIN.Text = "PIN Code :";
            this.lblDevicePIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDevicePIN.Visible = false;
            // 
            // lblDeviceMac
            // 
            this.lblDeviceMac.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceMac.ForeColor = System.Drawing.Color.Black;
            this.lblDeviceMac.Location = new System.Drawing.Point(2, 96);
            this.lblDeviceMac.Name = "lblDeviceMac";
            this.lblDeviceMac.Size = new System.Drawing.Size(100, 16);
            this.lblDeviceMac.TabIndex = 185;
            this.lblDeviceMac.Tag = "Device Mac :";
            this.lblDeviceMac.Text = "Device Mac :";
            this.lblDeviceMac.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDeviceMac.Visible = false;
            // 
            // cbxDevicesMac
            // 
            this.cbxDevicesMac.BackColor = System.Drawing.SystemColors.Window;
            this.cbxDevicesMac.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDevicesMac.FormattingEnabled = true;
            this.cbxDevicesMac.Items.AddRange(new object[] {
            "AA : BB : CC : DD : EE : FF",
            "CC : CC : CC : CC : CC : CC",
            "DD : DD : DD : DD : DD : DD",
            "EE : EE : EE : EE : EE : EE",
            "FF : FF : FF : FF : FF : FF"});
            this.cbxDevicesMac.Location = new System.Drawing.Point(106, 93);
            this.cbxDevicesMac.Name = "cbxDevicesMac";
            this.cbxDevicesMac.Size = new System.Drawing.Size(221, 23);
            this.cbxDevicesMac.TabIndex = 184;
            this.cbxDevicesMac.Text = "AA : BB : CC : DD : EE : FF";
            this.cbxDevicesMac.Visible = false;
            this.cbxDevicesMac.SelectedIndexChanged += new System.EventHandler(this.cbxDevicesMac_SelectedIndexChanged);
            this.cbxDevicesMac.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbxDevicesMac_KeyPress);
            // 
            // cbxDownload
            // 
            this.cbxDownload.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDownload.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDownload.FormattingEnabled = true;
            this.cbxDownload.Items.AddRange(new object[] {
            "RS232/USB VCOM",
            "RF SPP Master",
            "RF SPP Slave"});
            this.cbxDownload.Location = new System.Drawing.Point(106, 27);
            this.cbxDownload.Name = "cbxDownload";
            this.cbxDownload.Size = new System.Drawing.Size(157, 24);
            this.cbxDownload.TabIndex = 65;
            this.cbxDownload.SelectedIndexChanged += new System.EventHandler(this.cbxDownload_SelectedIndexChanged);
            // 
            // lblDownload
            // 
            this.lblDownload.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownload.ForeColor = System.Drawing.Color.Black;
            this.lblDownload.Location = new System.Drawing.Point(2, 31);
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.Size = new System.Drawing.Size(84, 16);
            this.lblDownload.TabIndex = 64;
            this.lblDownload.Tag = "Interface :";
            this.lblDownload.Text = "Interface :";
            this.lblDownload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxComport
            // 
            this.cbxComport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxComport.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxComport.FormattingEnabled = true;
            this.cbxComport.Location = new System.Drawing.Point(106, 60);
            this.cbxComport.Name = "cbxComport";
            this.cbxComport.Size = new System.Drawing.Size(70, 24);
            this.cbxComport.TabIndex = 61;
            this.cbxComport.SelectedIndexChanged += new System.EventHandler(this.cbxComport_SelectedIndexChanged);
            this.cbxComport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbxComport_MouseDown);
            // 
            // cbxBaudrate
            // 
            this.cbxBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxBaudrate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxBaudrate.FormattingEnabled = true;
            this.cbxBaudrate.Items.AddRange(new object[] {
            "115200",
            "57600",
            "38400",
            "19200",
            "9600"});
            this.cbxBaudrate.Location = new System.Drawing.Point(365, 60);
            this.cbxBaudrate.Name = "cbxBaudrate";
            this.cbxBaudrate.Size = new System.Drawing.Size(116, 24);
            this.cbxBaudrate.TabIndex = 63;
            // 
            // lblBaudrate
            // 
            this.lblBaudrate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBaudrate.ForeColor = System.Drawing.Color.Black;
            this.lblBaudrate.Location = new System.Drawing.Point(189, 64);
            this.lblBaudrate.Name = "lblBaudrate";
            this.lblBaudrate.Size = new System.Drawing.Size(174, 16);
            this.lblBaudrate.TabIndex = 62;
            this.lblBaudrate.Tag = "Baudrate :";
            this.lblBaudrate.Text = "Baudrate :";
            this.lblBaudrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblComport
            // 
            this.lblComport.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComport.ForeColor = System.Drawing.Color.Black;
            this.lblComport.Location = new System.Drawing.Point(2, 64);
            this.lblComport.Name = "lblComport";
            this.lblComport.Size = new System.Drawing.Size(81, 16);
            this.lblComport.TabIndex = 60;
            this.lblComport.Tag = "COM :";
            this.lblComport.Text = "COM :";
            this.lblComport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFile_Directory
            // 
            this.txtFile_Directory.BackColor = System.Drawing.Color.White;
            this.txtFile_Directory.Location = new System.Drawing.Point(9, 198);
            this.txtFile_Directory.Multiline = true;
            this.txtFile_Directory.Name = "txtFile_Directory";
            this.txtFile_Directory.ReadOnly = true;
            this.txtFile_Directory.Size = new System.Drawing.Size(586, 59);
            this.txtFile_Directory.TabIndex = 174;
            // 
            // lblFile_Directory
            // 
            this.lblFile_Directory.AutoSize = true;
            this.lblFile_Directory.Location = new System.Drawing.Point(11, 176);
            this.lblFile_Directory.Name = "lblFile_Directory";
            this.lblFile_Directory.Size = new System.Drawing.Size(87, 16);
            this.lblFile_Directory.TabIndex = 173;
            this.lblFile_Directory.Tag = "File Name : ";
            this.lblFile_Directory.Text = "File Name : ";
            // 
            // imlMain
            // 
            this.imlMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMain.ImageStream")));
            this.imlMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imlMain.Images.SetKeyName(0, "Icon%2014.ico");
            this.imlMain.Images.SetKeyName(1, "barcode1.ico");
            this.imlMain.Images.SetKeyName(2, "images.ico");
            this.imlMain.Images.SetKeyName(3, "Time.ico");
            this.imlMain.Images.SetKeyName(4, "Screensaver Alt.ico");
            this.imlMain.Images.SetKeyName(5, "bin38.ico");
            this.imlMain.Images.SetKeyName(6, "bin62.ico");
            this.imlMain.Images.SetKeyName(7, "bin46.ico");
            this.imlMain.Images.SetKeyName(8, "Restricted.png");
            this.imlMain.Images.SetKeyName(9, "Icon%2001.ico");
            this.imlMain.Images.SetKeyName(10, "large_plus.ico");
            this.imlMain.Images.SetKeyName(11, "large_delete.ico");
            this.imlMain.Images.SetKeyName(12, "large_refresh.ico");
            this.imlMain.Images.SetKeyName(13, "write.ico");
            this.imlMain.Images.SetKeyName(14, "Task Manager.ico");
            this.imlMain.Images.SetKeyName(15, "MaxUp.bmp");
            this.imlMain.Images.SetKeyName(16, "MaxDown.bmp");
            this.imlMain.Images.SetKeyName(17, "Bug.ico");
            this.imlMain.Images.SetKeyName(18, "bin34.ico");
            this.imlMain.Images.SetKeyName(19, "bt.jpg");
            this.imlMain.Images.SetKeyName(20, "document_save_as.ico");
            this.imlMain.Images.SetKeyName(21, "setting_3.ico");
            this.imlMain.Images.SetKeyName(22, "download_database.ico");
            // 
            // btnFile_Directory
            // 
            this.btnFile_Directory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFile_Directory.ImageIndex = 9;
            this.btnFile_Directory.ImageList = this.imlMain;
            this.btnFile_Directory.Location = new System.Drawing.Point(477, 261);
            this.btnFile_Directory.Name = "btnFile_Directory";
            this.btnFile_Directory.Size = new System.Drawing.Size(118, 27);
            this.btnFile_Directory.TabIndex = 175;
            this.btnFile_Directory.Tag = "Browse";
            this.btnFile_Directory.Text = "Browse";
            this.btnFile_Directory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFile_Directory.UseVisualStyleBackColor = true;
            this.btnFile_Directory.Click += new System.EventHandler(this.btnFile_Directory_Click);
            // 
            // panCancel
            // 
            this.panCancel.Controls.Add(this.btnVisible);
            this.panCancel.Controls.Add(this.lblMsg);
            this.panCancel.Controls.Add(this.lblReadtime);
            this.panCancel.Controls.Add(this.btnCancel);
            this.panCancel.Controls.Add(this.btnSend);
            this.panCancel.Controls.Add(this.txtReadtime);
            this.panCancel.Location = new System.Drawing.Point(5, 323);
            this.panCancel.Name = "panCancel";
            this.panCancel.Size = new System.Drawing.Size(590, 70);
            this.panCancel.TabIndex = 176;
            // 
            // btnVisible
            // 
            this.btnVisible.Location = new System.Drawing.Point(3, 38);
            this.btnVisible.Name = "btnVisible";
            this.btnVisible.Size = new System.Drawing.Size(60, 27);
            this.btnVisible.TabIndex = 203;
            this.btnVisible.Text = "Visible";
            this.btnVisible.UseVisualStyleBackColor = true;
            this.btnVisible.Visible = false;
            this.btnVisible.Click += new System.EventHandler(this.btnVisible_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.ForeColor = System.Drawing.Color.Blue;
            this.lblMsg.Location = new System.Drawing.Point(8, 6);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(573, 28);
            this.lblMsg.TabIndex = 169;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblReadtime
            // 
            this.lblReadtime.AutoSize = true;
            this.lblReadtime.Location = new System.Drawing.Point(65, 45);
            this.lblReadtime.Name = "lblReadtime";
            this.lblReadtime.Size = new System.Drawing.Size(73, 16);
            this.lblReadtime.TabIndex = 202;
            this.lblReadtime.Text = "Read time";
            this.lblReadtime.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.ImageIndex = 11;
            this.btnCancel.ImageList = this.imlMain;
            this.btnCancel.Location = new System.Drawing.Point(395, 39);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(196, 28);
            this.btnCancel.TabIndex = 168;
            this.btnCancel.Tag = "Cancel Download";
            this.btnCancel.Text = "Cancel Download";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSend
            // 
            this.btnSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSend.ImageIndex = 22;
            this.btnSend.ImageList = this.imlMain;
            this.btnSend.Location = new System.Drawing.Point(197, 39);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(196, 28);
            this.btnSend.TabIndex = 167;
            this.btnSend.Tag = "Start Download";
            this.btnSend.Text = "Start Download";
            this.btnSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txtReadtime
            // 
            this.txtReadtime.Location = new System.Drawing.Point(141, 42);
            this.txtReadtime.Name = "txtReadtime";
            this.txtReadtime.Size = new System.Drawing.Size(49, 23);
            this.txtReadtime.TabIndex = 201;
            this.txtReadtime.Text = "15000";
            this.txtReadtime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReadtime.Visible = false;
            this.txtReadtime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtReadtime_KeyPress);
            // 
            // bgwRemote
            // 
            this.bgwRemote.WorkerReportsProgress = true;
            this.bgwRemote.WorkerSupportsCancellation = true;
            this.bgwRemote.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRemote_DoWork);
            this.bgwRemote.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRemote_ProgressChanged);
            this.bgwRemote.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRemote_RunWorkerCompleted);
            // 
            // lblLang
            // 
            this.lblLang.Location = new System.Drawing.Point(105, 173);
            this.lblLang.Name = "lblLang";
            this.lblLang.Size = new System.Drawing.Size(157, 17);
            this.lblLang.TabIndex = 177;
            this.lblLang.Tag = "Language";
            this.lblLang.Text = "Language";
            this.lblLang.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLang.Visible = false;
            // 
            // cbxLang
            // 
            this.cbxLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLang.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxLang.FormattingEnabled = true;
            this.cbxLang.Items.AddRange(new object[] {
            "English (Local coding)",
            "繁體中文 (BIG5)",
            "日本語 (JIS)",
            "Português (ISO-8859-1)",
            "Español (ISO-8859-1)",
            "język polski (ISO-8859-2)",
            "русский (ISO-8859-5)",
            "русский (CP-1251)",
            "עִבְרִית (ISO-8859-8)",
            "Türk (ISO-8859-9)"});
            this.cbxLang.Location = new System.Drawing.Point(266, 170);
            this.cbxLang.Name = "cbxLang";
            this.cbxLang.Size = new System.Drawing.Size(330, 24);
            this.cbxLang.TabIndex = 178;
            this.cbxLang.Visible = false;
            // 
            // chkParagraph
            // 
            this.chkParagraph.Location = new System.Drawing.Point(9, 264);
            this.chkParagraph.Name = "chkParagraph";
            this.chkParagraph.Size = new System.Drawing.Size(424, 22);
            this.chkParagraph.TabIndex = 180;
            this.chkParagraph.Tag = "Specify paragraph :";
            this.chkParagraph.Text = "Specify paragraph :";
            this.chkParagraph.UseVisualStyleBackColor = true;
            this.chkParagraph.CheckedChanged += new System.EventHandler(this.chkParagraph_CheckedChanged);
            // 
            // panParagraph
            // 
            this.panParagraph.Controls.Add(this.nudLength);
            this.panParagraph.Controls.Add(this.lblLength);
            this.panParagraph.Controls.Add(this.nudOffset);
            this.panParagraph.Controls.Add(this.lblOffset);
            this.panParagraph.Enabled = false;
            this.panParagraph.Location = new System.Drawing.Point(11, 290);
            this.panParagraph.Name = "panParagraph";
            this.panParagraph.Size = new System.Drawing.Size(422, 29);
            this.panParagraph.TabIndex = 181;
            // 
            // nudLength
            // 
            this.nudLength.Location = new System.Drawing.Point(299, 3);
            this.nudLength.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLength.Name = "nudLength";
            this.nudLength.Size = new System.Drawing.Size(87, 23);
            this.nudLength.TabIndex = 3;
            this.nudLength.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudLength.ValueChanged += new System.EventHandler(this.nudValue_ValueChanged);
            // 
            // lblLength
            // 
            this.lblLength.Location = new System.Drawing.Point(186, 6);
            this.lblLength.Name = "lblLength";
            this.lblLength.Size = new System.Drawing.Size(110, 17);
            this.lblLength.TabIndex = 2;
            this.lblLength.Tag = "Length";
            this.lblLength.Text = "Length";
            this.lblLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nudOffset
            // 
            this.nudOffset.Location = new System.Drawing.Point(96, 4);
            this.nudOffset.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.nudOffset.Name = "nudOffset";
            this.nudOffset.Size = new System.Drawing.Size(87, 23);
            this.nudOffset.TabIndex = 1;
            this.nudOffset.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOffset.ValueChanged += new System.EventHandler(this.nudValue_ValueChanged);
            // 
            // lblOffset
            // 
            this.lblOffset.Location = new System.Drawing.Point(12, 6);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new System.Drawing.Size(82, 17);
            this.lblOffset.TabIndex = 0;
            this.lblOffset.Tag = "Offset";
            this.lblOffset.Text = "Offset";
            this.lblOffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmSendLookup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 422);
            this.Controls.Add(this.panParagraph);
            this.Controls.Add(this.chkParagraph);
            this.Controls.Add(this.cbxLang);
            this.Controls.Add(this.lblLang);
            this.Controls.Add(this.btnFile_Directory);
            this.Controls.Add(this.txtFile_Directory);
            this.Controls.Add(this.panCancel);
            this.Controls.Add(this.lblFile_Directory);
            this.Controls.Add(this.sspMain);
            this.Controls.Add(this.gbxCommunication);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSendLookup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Download Lookup";
            this.Text = "Download Lookup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSendLookup_FormClosing);
            this.Load += new System.EventHandler(this.frmSendLookup_Load);
            this.sspMain.ResumeLayout(false);
            this.sspMain.PerformLayout();
            this.gbxCommunication.ResumeLayout(false);
            this.gbxCommunication.PerformLayout();
            this.panCancel.ResumeLayout(false);
            this.panCancel.PerformLayout();
            this.panParagraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.StatusStrip sspMain;
        internal System.Windows.Forms.ToolStripStatusLabel tssClock;
        internal System.Windows.Forms.ToolStripProgressBar tsbMain;
        private System.Windows.Forms.GroupBox gbxCommunication;
        private System.Windows.Forms.ComboBox cbxDownload;
        private System.Windows.Forms.Label lblDownload;
        private System.Windows.Forms.ComboBox cbxComport;
        private System.Windows.Forms.ComboBox cbxBaudrate;
        private System.Windows.Forms.Label lblBaudrate;
        private System.Windows.Forms.Label lblComport;
        private System.Windows.Forms.TextBox txtFile_Directory;
        private System.Windows.Forms.Label lblFile_Directory;
        private System.Windows.Forms.ImageList imlMain;
        private System.Windows.Forms.Button btnFile_Directory;
        private System.Windows.Forms.Panel panCancel;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSend;
        private System.ComponentModel.BackgroundWorker bgwRemote;
        private System.Windows.Forms.Label lblLang;
        private System.Windows.Forms.ComboBox cbxLang;
        private System.Windows.Forms.CheckBox chkParagraph;
        private System.Windows.Forms.Panel panParagraph;
        private System.Windows.Forms.NumericUpDown nudLength;
        private System.Windows.Forms.Label lblLength;
        private System.Windows.Forms.NumericUpDown nudOffset;
        private System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.TextBox txtDevicesPIN;
        private System.Windows.Forms.Label lblDevicePIN;
        private System.Windows.Forms.Label lblDeviceMac;
        private System.Windows.Forms.ComboBox cbxDevicesMac;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblPCMac;
        private System.Windows.Forms.CheckBox chkOtherConnect;
        private System.Windows.Forms.TextBox txtPCPin;
        private System.Windows.Forms.Button btnVisible;
        private System.Windows.Forms.Label lblReadtime;
        private System.Windows.Forms.TextBox txtReadtime;
    }
}
