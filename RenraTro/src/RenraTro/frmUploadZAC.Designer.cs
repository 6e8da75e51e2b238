namespace RenraTro
{
    partial class frmUploadZAC
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUploadZAC));
            this.btnFile_Directory = new System.Windows.Forms.Button();
            this.imlMain = new System.Windows.Forms.ImageList(this.components);
            this.txtFile_Directory = new System.Windows.Forms.TextBox();
            this.panCancel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.lblFile_Directory = new System.Windows.Forms.Label();
            this.gbxCommunication = new System.Windows.Forms.GroupBox();
            this.txtPCPin = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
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
            this.sspMain = new System.Windows.Forms.StatusStrip();
            this.tssClock = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsbMain = new System.Windows.Forms.ToolStripProgressBar();
            this.bgwRemote = new System.ComponentModel.BackgroundWorker();
            this.lblFile_FileName = new System.Windows.Forms.Label();
            this.txtFile_FileName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkPassword = new System.Windows.Forms.CheckBox();
            this.lblFile_SubFileName = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panCancel.SuspendLayout();
            this.gbxCommunication.SuspendLayout();
            this.sspMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFile_Directory
            // 
            this.btnFile_Directory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFile_Directory.ImageIndex = 9;
            this.btnFile_Directory.ImageList = this.imlMain;
            this.btnFile_Directory.Location = new System.Drawing.Point(369, 276);
            this.btnFile_Directory.Name = "btnFile_Directory";
            this.btnFile_Directory.Size = new System.Drawing.Size(116, 27);
            this.btnFile_Directory.TabIndex = 180;
            this.btnFile_Directory.Tag = "Browse";
            this.btnFile_Directory.Text = "Browse";
            this.btnFile_Directory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFile_Directory.UseVisualStyleBackColor = true;
            this.btnFile_Directory.Click += new System.EventHandler(this.btnFile_Directory_Click);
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
            // txtFile_Directory
            // 
            this.txtFile_Directory.BackColor = System.Drawing.Color.White;
            this.txtFile_Directory.Location = new System.Drawing.Point(9, 211);
            this.txtFile_Directory.Multiline = true;
            this.txtFile_Directory.Name = "txtFile_Directory";
            this.txtFile_Directory.ReadOnly = true;
            this.txtFile_Directory.Size = new System.Drawing.Size(476, 59);
            this.txtFile_Directory.TabIndex = 179;
            // 
            // panCancel
            // 
            this.panCancel.Controls.Add(this.label2);
            this.panCancel.Controls.Add(this.label1);
            this.panCancel.Controls.Add(this.textBox1);
            this.panCancel.Controls.Add(this.lblMsg);
            this.panCancel.Controls.Add(this.btnCancel);
            this.panCancel.Controls.Add(this.checkBox1);
            this.panCancel.Controls.Add(this.btnSend);
            this.panCancel.Location = new System.Drawing.Point(5, 307);
            this.panCancel.Name = "panCancel";
            this.panCancel.Size = new System.Drawing.Size(484, 82);
            this.panCancel.TabIndex = 181;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(353, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 16);
            this.label2.TabIndex = 172;
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 16);
            this.label1.TabIndex = 171;
            this.label1.Text = "秒數";
            this.label1.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(75, 50);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(55, 23);
            this.textBox1.TabIndex = 170;
            this.textBox1.Text = "5000";
            this.textBox1.Visible = false;
            // 
            // lblMsg
            // 
            this.lblMsg.ForeColor = System.Drawing.Color.Blue;
            this.lblMsg.Location = new System.Drawing.Point(8, 6);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(470, 40);
            this.lblMsg.TabIndex = 169;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.ImageIndex = 11;
            this.btnCancel.ImageList = this.imlMain;
            this.btnCancel.Location = new System.Drawing.Point(209, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(189, 28);
            this.btnCancel.TabIndex = 168;
            this.btnCancel.Tag = "Cancel Upload";
            this.btnCancel.Text = "Cancel Upload";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(412, 53);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(66, 20);
            this.checkBox1.TabIndex = 66;
            this.checkBox1.Text = "Count";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // btnSend
            // 
            this.btnSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSend.ImageIndex = 22;
            this.btnSend.ImageList = this.imlMain;
            this.btnSend.Location = new System.Drawing.Point(148, 50);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(189, 28);
            this.btnSend.TabIndex = 167;
            this.btnSend.Tag = "Start Upload";
            this.btnSend.Text = "Start Upload";
            this.btnSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lblFile_Directory
            // 
            this.lblFile_Directory.AutoSize = true;
            this.lblFile_Directory.Location = new System.Drawing.Point(11, 185);
            this.lblFile_Directory.Name = "lblFile_Directory";
            this.lblFile_Directory.Size = new System.Drawing.Size(84, 16);
            this.lblFile_Directory.TabIndex = 178;
            this.lblFile_Directory.Tag = "Directory : ";
            this.lblFile_Directory.Text = "Directory : ";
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
            this.gbxCommunication.Size = new System.Drawing.Size(475, 165);
            this.gbxCommunication.TabIndex = 177;
            this.gbxCommunication.TabStop = false;
            this.gbxCommunication.Tag = "Communication parameters";
            this.gbxCommunication.Text = "Communication parameters";
            this.gbxCommunication.Enter += new System.EventHandler(this.gbxCommunication_Enter);
            // 
            // txtPCPin
            // 
            this.txtPCPin.BackColor = System.Drawing.SystemColors.Window;
            this.errorProvider1.SetError(this.txtPCPin, "Please enter 4 character Length !!");
            this.txtPCPin.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtPCPin, 5);
            this.txtPCPin.Location = new System.Drawing.Point(329, 131);
            this.txtPCPin.MaxLength = 8;
            this.txtPCPin.Name = "txtPCPin";
            this.txtPCPin.Size = new System.Drawing.Size(93, 23);
            this.txtPCPin.TabIndex = 193;
            this.txtPCPin.Text = "87654321";
            this.txtPCPin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPCPin.Visible = false;
            // 
            // chkOtherConnect
            // 
            this.chkOtherConnect.AutoSize = true;
            this.chkOtherConnect.Location = new System.Drawing.Point(269, 29);
            this.chkOtherConnect.Name = "chkOtherConnect";
            this.chkOtherConnect.Size = new System.Drawing.Size(124, 20);
            this.chkOtherConnect.TabIndex = 192;
            this.chkOtherConnect.Text = "Other Connect";
            this.chkOtherConnect.UseVisualStyleBackColor = true;
            this.chkOtherConnect.CheckedChanged += new System.EventHandler(this.chkOtherConnect_CheckedChanged);
            // 
            // lblPCMac
            // 
            this.lblPCMac.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPCMac.Location = new System.Drawing.Point(329, 98);
            this.lblPCMac.Name = "lblPCMac";
            this.lblPCMac.Size = new System.Drawing.Size(219, 23);
            this.lblPCMac.TabIndex = 191;
            this.lblPCMac.Text = "AA : BB : CC : DD : EE : FF";
            this.lblPCMac.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPCMac.Visible = false;
            // 
            // txtDevicesPIN
            // 
            this.txtDevicesPIN.BackColor = System.Drawing.SystemColors.Window;
            this.errorProvider1.SetError(this.txtDevicesPIN, "Please enter 8 character Length !!");
            this.txtDevicesPIN.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtDevicesPIN, 5);
            this.txtDevicesPIN.Location = new System.Drawing.Point(104, 131);
            this.txtDevicesPIN.MaxLength = 8;
            this.txtDevicesPIN.Name = "txtDevicesPIN";
            this.txtDevicesPIN.Size = new System.Drawing.Size(93, 23);
            this.txtDevicesPIN.TabIndex = 185;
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
            this.lblDevicePIN.Location = new System.Drawing.Point(3, 134);
            this.lblDevicePIN.Name = "lblDevicePIN";
            this.lblDevicePIN.Size = new System.Drawing.Size(100, 16);
            this.lblDevicePIN.TabIndex = 184;
            this.lblDevicePIN.Tag = "PIN Code :";
            this.lblDevicePIN.Text = "PIN Code :";
            this.lblDevicePIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDevicePIN.Visible = false;
            // 
            // lblDeviceMac
            // 
            this.lblDeviceMac.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceMac.ForeColor = System.Drawing.Color.Black;
            this.lblDeviceMac.Location = new System.Drawing.Point(3, 101);
            this.lblDeviceMac.Name = "lblDeviceMac";
            this.lblDeviceMac.Size = new System.Drawing.Size(100, 16);
            this.lblDeviceMac.TabIndex = 182;
            this.lblDeviceMac.Tag = "Device Mac :";
            this.lblDeviceMac.Text = "Device Mac :";
            this.lblDeviceMac.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxDevicesMac
            // 
            this.cbxDevicesMac.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDevicesMac.FormattingEnabled = true;
            this.cbxDevicesMac.Items.AddRange(new object[] {
            "AA : BB : CC : DD : EE : FF",
            "CC : CC : CC : CC : CC : CC",
            "DD : DD : DD : DD : DD : DD",
            "EE : EE : EE : EE : EE : EE",
            "FF : FF : FF : FF : FF : FF"});
            this.cbxDevicesMac.Location = new System.Drawing.Point(104, 98);
            this.cbxDevicesMac.Name = "cbxDevicesMac";
            this.cbxDevicesMac.Size = new System.Drawing.Size(219, 23);
            this.cbxDevicesMac.TabIndex = 181;
            this.cbxDevicesMac.Text = "AA : BB : CC : DD : EE : FF";
            this.cbxDevicesMac.SelectedIndexChanged += new System.EventHandler(this.cbxDevicesMac_SelectedIndexChanged);
            this.cbxDevicesMac.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbxDevicesMac_KeyPress);
            // 
            // cbxDownload
            // 
            this.cbxDownload.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDownload.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDownload.FormattingEnabled = true;
            this.cbxDownload.Items.AddRange(new object[] {
            "RS232/USB VCOM"});
            this.cbxDownload.Location = new System.Drawing.Point(104, 27);
            this.cbxDownload.Name = "cbxDownload";
            this.cbxDownload.Size = new System.Drawing.Size(150, 24);
            this.cbxDownload.TabIndex = 65;
            this.cbxDownload.SelectedIndexChanged += new System.EventHandler(this.cbxDownload_SelectedIndexChanged);
            // 
            // lblDownload
            // 
            this.lblDownload.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownload.ForeColor = System.Drawing.Color.Black;
            this.lblDownload.Location = new System.Drawing.Point(3, 31);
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
            this.cbxComport.Location = new System.Drawing.Point(104, 62);
            this.cbxComport.Name = "cbxComport";
            this.cbxComport.Size = new System.Drawing.Size(70, 24);
            this.cbxComport.TabIndex = 61;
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
            this.cbxBaudrate.Location = new System.Drawing.Point(324, 61);
            this.cbxBaudrate.Name = "cbxBaudrate";
            this.cbxBaudrate.Size = new System.Drawing.Size(92, 24);
            this.cbxBaudrate.TabIndex = 63;
            // 
            // lblBaudrate
            // 
            this.lblBaudrate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBaudrate.ForeColor = System.Drawing.Color.Black;
            this.lblBaudrate.Location = new System.Drawing.Point(180, 65);
            this.lblBaudrate.Name = "lblBaudrate";
            this.lblBaudrate.Size = new System.Drawing.Size(142, 16);
            this.lblBaudrate.TabIndex = 62;
            this.lblBaudrate.Tag = "Baudrate :";
            this.lblBaudrate.Text = "Baudrate :";
            this.lblBaudrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblComport
            // 
            this.lblComport.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComport.ForeColor = System.Drawing.Color.Black;
            this.lblComport.Location = new System.Drawing.Point(3, 65);
            this.lblComport.Name = "lblComport";
            this.lblComport.Size = new System.Drawing.Size(81, 16);
            this.lblComport.TabIndex = 60;
            this.lblComport.Tag = "COM :";
            this.lblComport.Text = "COM :";
            this.lblComport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sspMain
            // 
            this.sspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssClock,
            this.tsbMain});
            this.sspMain.Location = new System.Drawing.Point(0, 398);
            this.sspMain.Name = "sspMain";
            this.sspMain.Size = new System.Drawing.Size(494, 24);
            this.sspMain.TabIndex = 182;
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
            this.tsbMain.Size = new System.Drawing.Size(455, 18);
            // 
            // bgwRemote
            // 
            this.bgwRemote.WorkerReportsProgress = true;
            this.bgwRemote.WorkerSupportsCancellation = true;
            this.bgwRemote.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRemote_DoWork);
            this.bgwRemote.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRemote_ProgressChanged);
            this.bgwRemote.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRemote_RunWorkerCompleted);
            // 
            // lblFile_FileName
            // 
            this.lblFile_FileName.Location = new System.Drawing.Point(13, 281);
            this.lblFile_FileName.Name = "lblFile_FileName";
            this.lblFile_FileName.Size = new System.Drawing.Size(122, 16);
            this.lblFile_FileName.TabIndex = 183;
            this.lblFile_FileName.Tag = "File Name : ";
            this.lblFile_FileName.Text = "File Name : ";
            // 
            // txtFile_FileName
            // 
            this.txtFile_FileName.Location = new System.Drawing.Point(137, 278);
            this.txtFile_FileName.MaxLength = 64;
            this.txtFile_FileName.Name = "txtFile_FileName";
            this.txtFile_FileName.Size = new System.Drawing.Size(164, 23);
            this.txtFile_FileName.TabIndex = 184;
            this.txtFile_FileName.TextChanged += new System.EventHandler(this.txtFile_FileName_TextChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(334, 180);
            this.txtPassword.MaxLength = 5;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(149, 23);
            this.txtPassword.TabIndex = 186;
            // 
            // chkPassword
            // 
            this.chkPassword.Checked = true;
            this.chkPassword.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPassword.Location = new System.Drawing.Point(162, 182);
            this.chkPassword.Name = "chkPassword";
            this.chkPassword.Size = new System.Drawing.Size(166, 21);
            this.chkPassword.TabIndex = 187;
            this.chkPassword.Tag = "Password (5 digits) : ";
            this.chkPassword.Text = "Password (5 digits) : ";
            this.chkPassword.UseVisualStyleBackColor = true;
            this.chkPassword.CheckedChanged += new System.EventHandler(this.chkPassword_CheckedChanged);
            // 
            // lblFile_SubFileName
            // 
            this.lblFile_SubFileName.Location = new System.Drawing.Point(306, 282);
            this.lblFile_SubFileName.Name = "lblFile_SubFileName";
            this.lblFile_SubFileName.Size = new System.Drawing.Size(50, 16);
            this.lblFile_SubFileName.TabIndex = 188;
            this.lblFile_SubFileName.Tag = ".ZAC";
            this.lblFile_SubFileName.Text = ".ZAC";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmUploadZAC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 422);
            this.Controls.Add(this.lblFile_SubFileName);
            this.Controls.Add(this.chkPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtFile_FileName);
            this.Controls.Add(this.lblFile_FileName);
            this.Controls.Add(this.sspMain);
            this.Controls.Add(this.btnFile_Directory);
            this.Controls.Add(this.txtFile_Directory);
            this.Controls.Add(this.panCancel);
            this.Controls.Add(this.lblFile_Directory);
            this.Controls.Add(this.gbxCommunication);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUploadZAC";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Receive Application";
            this.Text = "Receive Application";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUploadZAC_FormClosing);
            this.Load += new System.EventHandler(this.frmUploadAGX_Load);
            this.panCancel.ResumeLayout(false);
            this.panCancel.PerformLayout();
            this.gbxCommunication.ResumeLayout(false);
            this.gbxCommunication.PerformLayout();
            this.sspMain.ResumeLayout(false);
            this.sspMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnFile_Directory;
        private System.Windows.Forms.TextBox txtFile_Directory;
        private System.Windows.Forms.Panel panCancel;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lblFile_Directory;
        private System.Windows.Forms.GroupBox gbxCommunication;
        private System.Windows.Forms.ComboBox cbxDownload;
        private System.Windows.Forms.Label lblDownload;
        private System.Windows.Forms.ComboBox cbxComport;
        private System.Windows.Forms.ComboBox cbxBaudrate;
        private System.Windows.Forms.Label lblBaudrate;
        private System.Windows.Forms.Label lblComport;
        internal System.Windows.Forms.StatusStrip sspMain;
        internal System.Windows.Forms.ToolStripStatusLabel tssClock;
        internal System.Windows.Forms.ToolStripProgressBar tsbMain;
        private System.Windows.Forms.ImageList imlMain;
        private System.ComponentModel.BackgroundWorker bgwRemote;
        private System.Windows.Forms.Label lblFile_FileName;
        private System.Windows.Forms.TextBox txtFile_FileName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkPassword;
        private System.Windows.Forms.Label lblFile_SubFileName;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblDeviceMac;
        private System.Windows.Forms.ComboBox cbxDevicesMac;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox txtDevicesPIN;
        private System.Windows.Forms.Label lblDevicePIN;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblPCMac;
        private System.Windows.Forms.CheckBox chkOtherConnect;
        private System.Windows.Forms.TextBox txtPCPin;
    }
}
