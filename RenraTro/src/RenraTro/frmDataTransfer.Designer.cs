namespace RenraTro
{
    partial class frmDataTransfer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataTransfer));
            this.cbxDownload = new System.Windows.Forms.ComboBox();
            this.lblDownload = new System.Windows.Forms.Label();
            this.btnSend = new System.Windows.Forms.Button();
            this.imlMain = new System.Windows.Forms.ImageList(this.components);
            this.cbxComport = new System.Windows.Forms.ComboBox();
            this.cbxBaudrate = new System.Windows.Forms.ComboBox();
            this.lblBaudrate = new System.Windows.Forms.Label();
            this.lblComport = new System.Windows.Forms.Label();
            this.gbxCommunication = new System.Windows.Forms.GroupBox();
            this.txtPCPin = new System.Windows.Forms.TextBox();
            this.chkOtherConnect = new System.Windows.Forms.CheckBox();
            this.lblPCMac = new System.Windows.Forms.Label();
            this.txtDevicesPIN = new System.Windows.Forms.TextBox();
            this.lblDevicePIN = new System.Windows.Forms.Label();
            this.lblDeviceMac = new System.Windows.Forms.Label();
            this.cbxDevicesMac = new System.Windows.Forms.ComboBox();
            this.txtStartReadtime = new System.Windows.Forms.TextBox();
            this.txtReadtime = new System.Windows.Forms.TextBox();
            this.chkFile_ViewData = new System.Windows.Forms.CheckBox();
            this.chkFile_LineFeed = new System.Windows.Forms.CheckBox();
            this.chkFile_Return = new System.Windows.Forms.CheckBox();
            this.cbxFile_SaveMode = new System.Windows.Forms.ComboBox();
            this.lblFile_SaveMode = new System.Windows.Forms.Label();
            this.btnFile_Directory = new System.Windows.Forms.Button();
            this.gbxFile = new System.Windows.Forms.GroupBox();
            this.btnVisible = new System.Windows.Forms.Button();
            this.lblReadtime = new System.Windows.Forms.Label();
            this.lblStartime = new System.Windows.Forms.Label();
            this.cbxFile_Encoding = new System.Windows.Forms.ComboBox();
            this.lblFile_Encoding = new System.Windows.Forms.Label();
            this.btnConvert = new System.Windows.Forms.Button();
            this.txtFile_Directory = new System.Windows.Forms.TextBox();
            this.lblFile_Directory = new System.Windows.Forms.Label();
            this.sspMain = new System.Windows.Forms.StatusStrip();
            this.tssClock = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsbMain = new System.Windows.Forms.ToolStripProgressBar();
            this.bgwRemote = new System.ComponentModel.BackgroundWorker();
            this.panCancel = new System.Windows.Forms.Panel();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.hComm = new System.IO.Ports.SerialPort(this.components);
            this.gbxCommunication.SuspendLayout();
            this.gbxFile.SuspendLayout();
            this.sspMain.SuspendLayout();
            this.panCancel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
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
            this.cbxDownload.Location = new System.Drawing.Point(99, 27);
            this.cbxDownload.Name = "cbxDownload";
            this.cbxDownload.Size = new System.Drawing.Size(150, 24);
            this.cbxDownload.TabIndex = 65;
            this.cbxDownload.SelectedIndexChanged += new System.EventHandler(this.cbxDownload_SelectedIndexChanged);
            // 
            // lblDownload
            // 
            this.lblDownload.AutoSize = true;
            this.lblDownload.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownload.ForeColor = System.Drawing.Color.Black;
            this.lblDownload.Location = new System.Drawing.Point(6, 31);
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.Size = new System.Drawing.Size(80, 16);
            this.lblDownload.TabIndex = 64;
            this.lblDownload.Tag = "Interface :";
            this.lblDownload.Text = "Interface :";
            this.lblDownload.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSend
            // 
            this.btnSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSend.ImageIndex = 22;
            this.btnSend.ImageList = this.imlMain;
            this.btnSend.Location = new System.Drawing.Point(155, 39);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(182, 28);
            this.btnSend.TabIndex = 167;
            this.btnSend.Tag = "Start Upload";
            this.btnSend.Text = "Start Upload";
            this.btnSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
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
            this.imlMain.Images.SetKeyName(23, "stock_convert.ico");
            this.imlMain.Images.SetKeyName(24, "text_document.ico");
            // 
            // cbxComport
            // 
            this.cbxComport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxComport.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxComport.FormattingEnabled = true;
            this.cbxComport.Location = new System.Drawing.Point(97, 58);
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
            this.cbxBaudrate.Location = new System.Drawing.Point(313, 58);
            this.cbxBaudrate.Name = "cbxBaudrate";
            this.cbxBaudrate.Size = new System.Drawing.Size(97, 24);
            this.cbxBaudrate.TabIndex = 63;
            this.cbxBaudrate.SelectedIndexChanged += new System.EventHandler(this.cbxSettings_SelectedIndexChanged);
            // 
            // lblBaudrate
            // 
            this.lblBaudrate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBaudrate.ForeColor = System.Drawing.Color.Black;
            this.lblBaudrate.Location = new System.Drawing.Point(173, 62);
            this.lblBaudrate.Name = "lblBaudrate";
            this.lblBaudrate.Size = new System.Drawing.Size(138, 16);
            this.lblBaudrate.TabIndex = 62;
            this.lblBaudrate.Tag = "Baudrate :";
            this.lblBaudrate.Text = "Baudrate :";
            this.lblBaudrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblComport
            // 
            this.lblComport.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComport.ForeColor = System.Drawing.Color.Black;
            this.lblComport.Location = new System.Drawing.Point(2, 61);
            this.lblComport.Name = "lblComport";
            this.lblComport.Size = new System.Drawing.Size(81, 16);
            this.lblComport.TabIndex = 60;
            this.lblComport.Tag = "COM :";
            this.lblComport.Text = "COM :";
            this.lblComport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxCommunication
            // 
            this.gbxCommunication.Controls.Add(this.txtPCPin);
            this.gbxCommunication.Controls.Add(this.chkOtherConnect);
            this.gbxCommunication.Controls.Add(this.lblPCMac);
            this.gbxCommunication.Controls.Add(this.lblComport);
            this.gbxCommunication.Controls.Add(this.lblBaudrate);
            this.gbxCommunication.Controls.Add(this.txtDevicesPIN);
            this.gbxCommunication.Controls.Add(this.cbxBaudrate);
            this.gbxCommunication.Controls.Add(this.lblDevicePIN);
            this.gbxCommunication.Controls.Add(this.cbxComport);
            this.gbxCommunication.Controls.Add(this.lblDeviceMac);
            this.gbxCommunication.Controls.Add(this.cbxDevicesMac);
            this.gbxCommunication.Controls.Add(this.cbxDownload);
            this.gbxCommunication.Controls.Add(this.lblDownload);
            this.gbxCommunication.Location = new System.Drawing.Point(12, 274);
            this.gbxCommunication.Name = "gbxCommunication";
            this.gbxCommunication.Size = new System.Drawing.Size(475, 152);
            this.gbxCommunication.TabIndex = 165;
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
            this.txtPCPin.Location = new System.Drawing.Point(334, 120);
            this.txtPCPin.MaxLength = 8;
            this.txtPCPin.Name = "txtPCPin";
            this.txtPCPin.Size = new System.Drawing.Size(93, 23);
            this.txtPCPin.TabIndex = 197;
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
            this.chkOtherConnect.Location = new System.Drawing.Point(285, 29);
            this.chkOtherConnect.Name = "chkOtherConnect";
            this.chkOtherConnect.Size = new System.Drawing.Size(124, 20);
            this.chkOtherConnect.TabIndex = 196;
            this.chkOtherConnect.Text = "Other Connect";
            this.chkOtherConnect.UseVisualStyleBackColor = true;
            this.chkOtherConnect.CheckedChanged += new System.EventHandler(this.chkOtherConnect_CheckedChanged);
            // 
            // lblPCMac
            // 
            this.lblPCMac.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPCMac.Location = new System.Drawing.Point(334, 90);
            this.lblPCMac.Name = "lblPCMac";
            this.lblPCMac.Size = new System.Drawing.Size(219, 23);
            this.lblPCMac.TabIndex = 195;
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
            this.txtDevicesPIN.Location = new System.Drawing.Point(99, 120);
            this.txtDevicesPIN.MaxLength = 8;
            this.txtDevicesPIN.Name = "txtDevicesPIN";
            this.txtDevicesPIN.Size = new System.Drawing.Size(93, 23);
            this.txtDevicesPIN.TabIndex = 193;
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
            this.lblDevicePIN.Location = new System.Drawing.Point(2, 125);
            this.lblDevicePIN.Name = "lblDevicePIN";
            this.lblDevicePIN.Size = new System.Drawing.Size(100, 16);
            this.lblDevicePIN.TabIndex = 192;
            this.lblDevicePIN.Tag = "PIN Code :";
            this.lblDevicePIN.Text = "PIN Code :";
            this.lblDevicePIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDevicePIN.Visible = false;
            // 
            // lblDeviceMac
            // 
            this.lblDeviceMac.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceMac.ForeColor = System.Drawing.Color.Black;
            this.lblDeviceMac.Location = new System.Drawing.Point(2, 93);
            this.lblDeviceMac.Name = "lblDeviceMac";
            this.lblDeviceMac.Size = new System.Drawing.Size(100, 16);
            this.lblDeviceMac.TabIndex = 191;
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
            this.cbxDevicesMac.Location = new System.Drawing.Point(99, 90);
            this.cbxDevicesMac.Name = "cbxDevicesMac";
            this.cbxDevicesMac.Size = new System.Drawing.Size(221, 23);
            this.cbxDevicesMac.TabIndex = 190;
            this.cbxDevicesMac.Text = "AA : BB : CC : DD : EE : FF";
            this.cbxDevicesMac.Visible = false;
            this.cbxDevicesMac.SelectedIndexChanged += new System.EventHandler(this.cbxDevicesMac_SelectedIndexChanged);
            this.cbxDevicesMac.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbxDevicesMac_KeyPress);
            // 
            // txtStartReadtime
            // 
            this.txtStartReadtime.Location = new System.Drawing.Point(262, 19);
            this.txtStartReadtime.MaxLength = 5;
            this.txtStartReadtime.Name = "txtStartReadtime";
            this.txtStartReadtime.Size = new System.Drawing.Size(49, 23);
            this.txtStartReadtime.TabIndex = 197;
            this.txtStartReadtime.Text = "500";
            this.txtStartReadtime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStartReadtime.Visible = false;
            this.txtStartReadtime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartReadtime_KeyPress);
            // 
            // txtReadtime
            // 
            this.txtReadtime.Location = new System.Drawing.Point(406, 19);
            this.txtReadtime.Name = "txtReadtime";
            this.txtReadtime.Size = new System.Drawing.Size(49, 23);
            this.txtReadtime.TabIndex = 196;
            this.txtReadtime.Text = "500";
            this.txtReadtime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReadtime.Visible = false;
            this.txtReadtime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDataReadtime_KeyPress);
            // 
            // chkFile_ViewData
            // 
            this.chkFile_ViewData.AutoSize = true;
            this.chkFile_ViewData.Checked = true;
            this.chkFile_ViewData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFile_ViewData.Location = new System.Drawing.Point(22, 226);
            this.chkFile_ViewData.Name = "chkFile_ViewData";
            this.chkFile_ViewData.Size = new System.Drawing.Size(186, 20);
            this.chkFile_ViewData.TabIndex = 9;
            this.chkFile_ViewData.Tag = "View the received data.";
            this.chkFile_ViewData.Text = "View the received data.";
            this.chkFile_ViewData.UseVisualStyleBackColor = true;
            this.chkFile_ViewData.CheckedChanged += new System.EventHandler(this.chkSettings_CheckedChanged);
            // 
            // chkFile_LineFeed
            // 
            this.chkFile_LineFeed.AutoSize = true;
            this.chkFile_LineFeed.Checked = true;
            this.chkFile_LineFeed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFile_LineFeed.Location = new System.Drawing.Point(22, 200);
            this.chkFile_LineFeed.Name = "chkFile_LineFeed";
            this.chkFile_LineFeed.Size = new System.Drawing.Size(299, 20);
            this.chkFile_LineFeed.TabIndex = 8;
            this.chkFile_LineFeed.Tag = "Add Line-Feed character to each record.";
            this.chkFile_LineFeed.Text = "Add Line-Feed character to each record.";
            this.chkFile_LineFeed.UseVisualStyleBackColor = true;
            this.chkFile_LineFeed.CheckedChanged += new System.EventHandler(this.chkSettings_CheckedChanged);
            // 
            // chkFile_Return
            // 
            this.chkFile_Return.AutoSize = true;
            this.chkFile_Return.Checked = true;
            this.chkFile_Return.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFile_Return.Location = new System.Drawing.Point(22, 174);
            this.chkFile_Return.Name = "chkFile_Return";
            this.chkFile_Return.Size = new System.Drawing.Size(277, 20);
            this.chkFile_Return.TabIndex = 7;
            this.chkFile_Return.Tag = "Add Return character to each record.";
            this.chkFile_Return.Text = "Add Return character to each record.";
            this.chkFile_Return.UseVisualStyleBackColor = true;
            this.chkFile_Return.CheckedChanged += new System.EventHandler(this.chkSettings_CheckedChanged);
            // 
            // cbxFile_SaveMode
            // 
            this.cbxFile_SaveMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFile_SaveMode.FormattingEnabled = true;
            this.cbxFile_SaveMode.Items.AddRange(new object[] {
            "Overwrite",
            "Append"});
            this.cbxFile_SaveMode.Location = new System.Drawing.Point(169, 116);
            this.cbxFile_SaveMode.Name = "cbxFile_SaveMode";
            this.cbxFile_SaveMode.Size = new System.Drawing.Size(165, 24);
            this.cbxFile_SaveMode.TabIndex = 6;
            this.cbxFile_SaveMode.SelectedIndexChanged += new System.EventHandler(this.cbxSettings_SelectedIndexChanged);
            // 
            // lblFile_SaveMode
            // 
            this.lblFile_SaveMode.AutoSize = true;
            this.lblFile_SaveMode.Location = new System.Drawing.Point(19, 119);
            this.lblFile_SaveMode.Name = "lblFile_SaveMode";
            this.lblFile_SaveMode.Size = new System.Drawing.Size(97, 16);
            this.lblFile_SaveMode.TabIndex = 5;
            this.lblFile_SaveMode.Tag = "Save Mode : ";
            this.lblFile_SaveMode.Text = "Save Mode : ";
            // 
            // btnFile_Directory
            // 
            this.btnFile_Directory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFile_Directory.ImageIndex = 24;
            this.btnFile_Directory.ImageList = this.imlMain;
            this.btnFile_Directory.Location = new System.Drawing.Point(344, 114);
            this.btnFile_Directory.Name = "btnFile_Directory";
            this.btnFile_Directory.Size = new System.Drawing.Size(115, 27);
            this.btnFile_Directory.TabIndex = 2;
            this.btnFile_Directory.Tag = "Browse";
            this.btnFile_Directory.Text = "Browse";
            this.btnFile_Directory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFile_Directory.UseVisualStyleBackColor = true;
            this.btnFile_Directory.Click += new System.EventHandler(this.btnFile_Directory_Click);
            // 
            // gbxFile
            // 
            this.gbxFile.Controls.Add(this.btnVisible);
            this.gbxFile.Controls.Add(this.lblReadtime);
            this.gbxFile.Controls.Add(this.lblStartime);
            this.gbxFile.Controls.Add(this.txtStartReadtime);
            this.gbxFile.Controls.Add(this.txtReadtime);
            this.gbxFile.Controls.Add(this.cbxFile_Encoding);
            this.gbxFile.Controls.Add(this.lblFile_Encoding);
            this.gbxFile.Controls.Add(this.btnConvert);
            this.gbxFile.Controls.Add(this.chkFile_ViewData);
            this.gbxFile.Controls.Add(this.chkFile_LineFeed);
            this.gbxFile.Controls.Add(this.chkFile_Return);
            this.gbxFile.Controls.Add(this.cbxFile_SaveMode);
            this.gbxFile.Controls.Add(this.lblFile_SaveMode);
            this.gbxFile.Controls.Add(this.btnFile_Directory);
            this.gbxFile.Controls.Add(this.txtFile_Directory);
            this.gbxFile.Controls.Add(this.lblFile_Directory);
            this.gbxFile.Location = new System.Drawing.Point(12, 12);
            this.gbxFile.Name = "gbxFile";
            this.gbxFile.Size = new System.Drawing.Size(475, 258);
            this.gbxFile.TabIndex = 164;
            this.gbxFile.TabStop = false;
            this.gbxFile.Tag = "File Properties";
            this.gbxFile.Text = "File Properties";
            // 
            // btnVisible
            // 
            this.btnVisible.Location = new System.Drawing.Point(118, 17);
            this.btnVisible.Name = "btnVisible";
            this.btnVisible.Size = new System.Drawing.Size(60, 27);
            this.btnVisible.TabIndex = 200;
            this.btnVisible.Text = "Visible";
            this.btnVisible.UseVisualStyleBackColor = true;
            this.btnVisible.Visible = false;
            this.btnVisible.Click += new System.EventHandler(this.btnVisible_Click);
            // 
            // lblReadtime
            // 
            this.lblReadtime.AutoSize = true;
            this.lblReadtime.Location = new System.Drawing.Point(331, 22);
            this.lblReadtime.Name = "lblReadtime";
            this.lblReadtime.Size = new System.Drawing.Size(73, 16);
            this.lblReadtime.TabIndex = 199;
            this.lblReadtime.Text = "Read time";
            this.lblReadtime.Visible = false;
            // 
            // lblStartime
            // 
            this.lblStartime.AutoSize = true;
            this.lblStartime.Location = new System.Drawing.Point(184, 22);
            this.lblStartime.Name = "lblStartime";
            this.lblStartime.Size = new System.Drawing.Size(75, 16);
            this.lblStartime.TabIndex = 198;
            this.lblStartime.Text = "Start time";
            this.lblStartime.Visible = false;
            // 
            // cbxFile_Encoding
            // 
            this.cbxFile_Encoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFile_Encoding.FormattingEnabled = true;
            this.cbxFile_Encoding.Items.AddRange(new object[] {
            "ANSI",
            "Unicode Big Endian",
            "Unicode",
            "UTF7",
            "UTF8",
            "UTF32"});
            this.cbxFile_Encoding.Location = new System.Drawing.Point(169, 144);
            this.cbxFile_Encoding.Name = "cbxFile_Encoding";
            this.cbxFile_Encoding.Size = new System.Drawing.Size(165, 24);
            this.cbxFile_Encoding.TabIndex = 12;
            this.cbxFile_Encoding.SelectedIndexChanged += new System.EventHandler(this.cbxFile_Encoding_SelectedIndexChanged);
            // 
            // lblFile_Encoding
            // 
            this.lblFile_Encoding.AutoSize = true;
            this.lblFile_Encoding.Location = new System.Drawing.Point(19, 147);
            this.lblFile_Encoding.Name = "lblFile_Encoding";
            this.lblFile_Encoding.Size = new System.Drawing.Size(83, 16);
            this.lblFile_Encoding.TabIndex = 11;
            this.lblFile_Encoding.Tag = "Encoding : ";
            this.lblFile_Encoding.Text = "Encoding : ";
            // 
            // btnConvert
            // 
            this.btnConvert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConvert.ImageIndex = 23;
            this.btnConvert.ImageList = this.imlMain;
            this.btnConvert.Location = new System.Drawing.Point(301, 222);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(158, 27);
            this.btnConvert.TabIndex = 10;
            this.btnConvert.Tag = "Data Convert";
            this.btnConvert.Text = "Data Convert";
            this.btnConvert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // txtFile_Directory
            // 
            this.txtFile_Directory.BackColor = System.Drawing.Color.White;
            this.txtFile_Directory.Location = new System.Drawing.Point(22, 51);
            this.txtFile_Directory.Multiline = true;
            this.txtFile_Directory.Name = "txtFile_Directory";
            this.txtFile_Directory.ReadOnly = true;
            this.txtFile_Directory.Size = new System.Drawing.Size(436, 59);
            this.txtFile_Directory.TabIndex = 1;
            // 
            // lblFile_Directory
            // 
            this.lblFile_Directory.AutoSize = true;
            this.lblFile_Directory.Location = new System.Drawing.Point(25, 28);
            this.lblFile_Directory.Name = "lblFile_Directory";
            this.lblFile_Directory.Size = new System.Drawing.Size(87, 16);
            this.lblFile_Directory.TabIndex = 0;
            this.lblFile_Directory.Tag = "File Name : ";
            this.lblFile_Directory.Text = "File Name : ";
            // 
            // sspMain
            // 
            this.sspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssClock,
            this.tsbMain});
            this.sspMain.Location = new System.Drawing.Point(0, 508);
            this.sspMain.Name = "sspMain";
            this.sspMain.Size = new System.Drawing.Size(502, 24);
            this.sspMain.TabIndex = 170;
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
            this.tsbMain.Size = new System.Drawing.Size(460, 18);
            // 
            // bgwRemote
            // 
            this.bgwRemote.WorkerReportsProgress = true;
            this.bgwRemote.WorkerSupportsCancellation = true;
            this.bgwRemote.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRemote_DoWork);
            this.bgwRemote.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRemote_ProgressChanged);
            this.bgwRemote.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRemote_RunWorkerCompleted);
            // 
            // panCancel
            // 
            this.panCancel.Controls.Add(this.lblMsg);
            this.panCancel.Controls.Add(this.btnCancel);
            this.panCancel.Controls.Add(this.btnSend);
            this.panCancel.Location = new System.Drawing.Point(4, 433);
            this.panCancel.Name = "panCancel";
            this.panCancel.Size = new System.Drawing.Size(492, 70);
            this.panCancel.TabIndex = 171;
            // 
            // lblMsg
            // 
            this.lblMsg.ForeColor = System.Drawing.Color.Blue;
            this.lblMsg.Location = new System.Drawing.Point(8, 6);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(477, 28);
            this.lblMsg.TabIndex = 169;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.ImageIndex = 11;
            this.btnCancel.ImageList = this.imlMain;
            this.btnCancel.Location = new System.Drawing.Point(3, 39);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(182, 28);
            this.btnCancel.TabIndex = 168;
            this.btnCancel.Tag = "Cancel Upload";
            this.btnCancel.Text = "Cancel Upload";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // hComm
            // 
            this.hComm.BaudRate = 115200;
            this.hComm.ReadTimeout = 3000;
            this.hComm.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.hComm_ErrorReceived);
            // 
            // frmDataTransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 532);
            this.Controls.Add(this.sspMain);
            this.Controls.Add(this.gbxCommunication);
            this.Controls.Add(this.gbxFile);
            this.Controls.Add(this.panCancel);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataTransfer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Data Reader";
            this.Text = "Data Reader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDataTransfer_FormClosing);
            this.Load += new System.EventHandler(this.frmDataTransfer_Load);
            this.gbxCommunication.ResumeLayout(false);
            this.gbxCommunication.PerformLayout();
            this.gbxFile.ResumeLayout(false);
            this.gbxFile.PerformLayout();
            this.sspMain.ResumeLayout(false);
            this.sspMain.PerformLayout();
            this.panCancel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbxDownload;
        private System.Windows.Forms.Label lblDownload;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.ComboBox cbxComport;
        private System.Windows.Forms.ComboBox cbxBaudrate;
        private System.Windows.Forms.Label lblBaudrate;
        private System.Windows.Forms.Label lblComport;
        private System.Windows.Forms.GroupBox gbxCommunication;
        private System.Windows.Forms.CheckBox chkFile_ViewData;
        private System.Windows.Forms.CheckBox chkFile_LineFeed;
        private System.Windows.Forms.CheckBox chkFile_Return;
        private System.Windows.Forms.ComboBox cbxFile_SaveMode;
        private System.Windows.Forms.Label lblFile_SaveMode;
        private System.Windows.Forms.Button btnFile_Directory;
        private System.Windows.Forms.GroupBox gbxFile;
        private System.Windows.Forms.TextBox txtFile_Directory;
        private System.Windows.Forms.Label lblFile_Directory;
        internal System.Windows.Forms.StatusStrip sspMain;
        private System.Windows.Forms.ImageList imlMain;
        internal System.Windows.Forms.ToolStripStatusLabel tssClock;
        internal System.Windows.Forms.ToolStripProgressBar tsbMain;
        private System.ComponentModel.BackgroundWorker bgwRemote;
        private System.Windows.Forms.Panel panCancel;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.ComboBox cbxFile_Encoding;
        private System.Windows.Forms.Label lblFile_Encoding;
        private System.Windows.Forms.TextBox txtDevicesPIN;
        private System.Windows.Forms.Label lblDevicePIN;
        private System.Windows.Forms.Label lblDeviceMac;
        private System.Windows.Forms.ComboBox cbxDevicesMac;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblPCMac;
        private System.Windows.Forms.TextBox txtReadtime;
        private System.Windows.Forms.TextBox txtStartReadtime;
        private System.Windows.Forms.CheckBox chkOtherConnect;
        private System.Windows.Forms.Label lblReadtime;
        private System.Windows.Forms.Label lblStartime;
        private System.Windows.Forms.Button btnVisible;
        private System.IO.Ports.SerialPort hComm;
        private System.Windows.Forms.TextBox txtPCPin;
    }
}
