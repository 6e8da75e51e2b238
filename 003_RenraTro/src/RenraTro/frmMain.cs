using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Media;
using System.Text;
using System.Windows.Forms;
using InTheHand.Net.Bluetooth.AttributeIds;
using InTheHand.Net.Sockets;
using InTheHand.Net;
using Brick;
using System.Net.NetworkInformation;
using RenraTro.Properties;


namespace RenraTro
{
    public partial class frmMain : Form
    {
        public string BT_PIN
        {
            get
            {
                return devicePIN;
            }
            set
            {
                devicePIN = value;
            }
        }

        public string BT_MAC
        {
            get
            {
                return deviceMAC;
            }
            set
            {
                deviceMAC = value;
            }
        }

        private void Write_DefineBarcode()
        {
            //用0x00來清除barcode內容
            memset(ref def_Barcode, 0x00, 0, def_Barcode.Length);
            def_Barcode[2] = 0xA3;
            def_Barcode[3] = 0xF3;
            def_Barcode[4] = 0x80;
            def_Barcode[5] = 0x01;
            def_Barcode[6] = 0x03;
            def_Barcode[7] = 0x3E;
            def_Barcode[8] = 0x63;
            def_Barcode[9] = 0x06;
            def_Barcode[10] = 0x20;
            def_Barcode[11] = 0x01;
            def_Barcode[12] = 0x04;
            def_Barcode[13] = 0x20;
            def_Barcode[14] = 0x00;
            def_Barcode[15] = 0x00;
            def_Barcode[16] = 0x4E;
            def_Barcode[17] = 0x03;
            def_Barcode[18] = 0x3E;
            def_Barcode[19] = 0x05;
            def_Barcode[20] = 0x03;
            def_Barcode[21] = 0x3E;
            def_Barcode[22] = 0x00;
            def_Barcode[23] = 0x0A;
            def_Barcode[24] = 0x10;
            def_Barcode[25] = 0x82;
            def_Barcode[26] = 0x04;
            def_Barcode[27] = 0x20;
            def_Barcode[28] = 0x18;
            def_Barcode[29] = 0x00;
            def_Barcode[30] = 0x06;
            def_Barcode[31] = 0x20;
            def_Barcode[32] = 0x00;
            def_Barcode[33] = 0x06;
            def_Barcode[34] = 0x20;
            def_Barcode[35] = 0x98;
            def_Barcode[36] = 0xB3;
            def_Barcode[37] = 0x06;
            def_Barcode[38] = 0x30;
            def_Barcode[39] = 0x03;
            def_Barcode[40] = 0x00;
            def_Barcode[41] = 0x01;
            def_Barcode[42] = 0x04;
            def_Barcode[43] = 0x06;
            def_Barcode[44] = 0x20;
            def_Barcode[45] = 0x00;
            def_Barcode[46] = 0x06;
            def_Barcode[47] = 0x20;
            def_Barcode[48] = 0x00;
            def_Barcode[49] = 0x04;
            def_Barcode[50] = 0x20;
            def_Barcode[51] = 0x04;

            def_Barcode[110] = 0x00;
            def_Barcode[111] = 0x01;
            def_Barcode[112] = (byte)char.Parse("M");
            def_Barcode[114] = 0x01;
            def_Barcode[115] = (byte)char.Parse("I");
            def_Barcode[117] = 0x01;
            def_Barcode[118] = (byte)char.Parse("H");
            def_Barcode[120] = 0x01;
            def_Barcode[121] = (byte)char.Parse("E");
            def_Barcode[123] = 0x01;
            def_Barcode[124] = (byte)char.Parse("A");
            def_Barcode[126] = 0x01;
            def_Barcode[127] = (byte)char.Parse("F");
            def_Barcode[129] = 0x02;
            def_Barcode[130] = (byte)char.Parse("F");
            def_Barcode[131] = (byte)char.Parse("F");
            def_Barcode[132] = 0x01;
            def_Barcode[133] = (byte)char.Parse("N");
            def_Barcode[135] = 0x01;
            def_Barcode[136] = (byte)char.Parse("K");
            def_Barcode[138] = 0x01;
            def_Barcode[139] = (byte)char.Parse("L");
            def_Barcode[141] = 0x01;
            def_Barcode[142] = (byte)char.Parse("P");
            def_Barcode[144] = 0x01;
            def_Barcode[145] = (byte)char.Parse("S");
            def_Barcode[147] = 0x01;
            def_Barcode[148] = (byte)char.Parse("D");
            def_Barcode[150] = 0x01;
            def_Barcode[151] = (byte)char.Parse("O");
            def_Barcode[156] = 0x02;
            def_Barcode[157] = (byte)char.Parse("R");
            def_Barcode[158] = (byte)char.Parse("S");
            def_Barcode[159] = 0x02;
            def_Barcode[160] = (byte)char.Parse("R");
            def_Barcode[161] = (byte)char.Parse("L");
            def_Barcode[162] = 0x02;
            def_Barcode[163] = (byte)char.Parse("R");
            def_Barcode[164] = (byte)char.Parse("X");
            def_Barcode[165] = 0x01;
            def_Barcode[166] = (byte)char.Parse("T");

            if (System.IO.File.Exists(Application.StartupPath + "\\\\ss.dat"))
            {
                FileStream barcodeFile = new FileStream(Application.StartupPath + "\\\\ss.dat", FileMode.Append);
                byte[] NoARS = new byte[1] { 0x02 };
                byte[] barcode_cursor_str = new byte[21];
                barcodeFile.Write(def_Barcode, 0, def_Barcode.Length);

                barcode_cursor_str = new byte[21];
                memset(ref barcode_cursor_str, 0x00, 0, barcode_cursor_str.Length);
                StrToByteArray("1.Cousor Mode", ref barcode_cursor_str);
                barcodeFile.Write(barcode_cursor_str, 0, barcode_cursor_str.Length);

                barcode_cursor_str = new byte[16];
                memset(ref barcode_cursor_str, 0x00, 0, barcode_cursor_str.Length);
                StrToByteArray("1.Disable Cursor", ref barcode_cursor_str);
                barcodeFile.Write(barcode_cursor_str, 0, barcode_cursor_str.Length);
                memset(ref barcode_cursor_str, 0x00, 0, barcode_cursor_str.Length);
                StrToByteArray("2.Fixed   Cursor", ref barcode_cursor_str);
                barcodeFile.Write(barcode_cursor_str, 0, barcode_cursor_str.Length);
                memset(ref barcode_cursor_str, 0x00, 0, barcode_cursor_str.Length);
                StrToByteArray("3.Blink   Cursor", ref barcode_cursor_str);
                barcodeFile.Write(barcode_cursor_str, 0, barcode_cursor_str.Length);

                barcodeFile.Write(NoARS, 0, NoARS.Length);
                barcodeFile.Close();
                barcodeFile = null;
            }
        }
    }
}

#region common variables
namespace RenraTro
{
    public partial class frmMain : Form
    {
      private string m_DevFile = Application.StartupPath + "\\settings.dat";
      private string version = "v1.1.0.0";
      public SerialPort hComm = new SerialPort();
      private byte[] g_cReceBuf = new byte[0];

      private byte[] send_BT_param = new byte[15]
      {
        (byte) 2,
       (byte) 115,
       (byte) 101,
       (byte) 110,
       (byte) 100,
       (byte) 32,
       (byte) 66,
       (byte) 84,
       (byte) 32,
       (byte) 112,
       (byte) 97,
       (byte) 114,
       (byte) 97,
       (byte) 109,
       (byte) 3
      };
      private byte[] ACK = new byte[5]
      {
        (byte) 2,
       (byte) 65,
       (byte) 67,
       (byte) 75,
       (byte) 3
      };
      private byte[] ack = new byte[3]
      {
        (byte) 65,
       (byte) 67,
       (byte) 75
      };
      private byte[] NAK = new byte[5]
      {
        (byte) 2,
       (byte) 78,
       (byte) 65,
       (byte) 75,
       (byte) 3
      };
      private byte[] Read_MBT_Pin = new byte[6]
      {
        (byte) 2,
       (byte) 77,
       (byte) 80,
       (byte) 73,
       (byte) 78,
       (byte) 58
      };
      private byte[] send_BT_Mac = new byte[12]
      {
        (byte) 2,
       (byte) 77,
       (byte) 65,
       (byte) 67,
       (byte) 58,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 3
      };
      private byte[] Read_SBT_Mac = new byte[6]
      {
        (byte) 2,
       (byte) 83,
       (byte) 77,
       (byte) 65,
       (byte) 67,
       (byte) 58
      };
      private byte[] send_BT_Pin = new byte[14]
      {
        (byte) 2,
       (byte) 80,
       (byte) 73,
       (byte) 78,
       (byte) 58,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 0,
       (byte) 3
      };
      private AutoUpdate.Udpate autoUpdate = new AutoUpdate.Udpate();
      private frmAutoUpdate update = new frmAutoUpdate();
      private byte[] def_Barcode = new byte[250];
      private bool Setting = true;
      private ZAC zac = new ZAC();
      private string coding_language = "ANSI";
      private string project_version = " v1.1.0.0";
      private Predicate<Language._LangInfo> predicate = new Predicate<Language._LangInfo>(findList);
      private string m_lang = Application.StartupPath + "\\language";
      private int[] FontSize_Small = new int[41]
      {
        16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16,
       16
      };
      private int[] FontSize_Large = new int[31]
      {
        16,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       12,
       16,
       12,
       12,
       16,
       12,
       12
      };
      private int idxPrompt = -1;
      private int idxWord = -1;
      private ComboBox[] cbxFunc = new ComboBox[7];
      private CheckBox[] chkFn = new CheckBox[10];
      private TextBox[] txtFn = new TextBox[10];
      private int idxLaser = -1;
      private int[] idx2d = new int[2] { -1, -1 };
      private int idxMenu = -1;
      private int idxMenuItem = -1;
      private RadioButton[] rdoKeyField = new RadioButton[8];
      private int idxLookup = -1;
      private int idxLookupItem = -1;
      private Button[] btnMore = new Button[8];
      private int idxForm = -1;
      private int idxFormItem = -1;
      private char[] exMac_str = new char[12]
      {
        'a',
       'b',
       'c',
       'd',
       'e',
       'f',
       'A',
       'B',
       'C',
       'D',
       'E',
       'F'
      };

      public frmMain()
      {
        InitializeComponent();

        if (this.txtInit_BT_MAC.GetType() == typeof(TextBox))
        {
          TextBox txt = txtInit_BT_MAC;
          txt.LostFocus += new EventHandler(MacText_LostFocus);
          txt.GotFocus += new EventHandler(MacText_GotFocus);
        }

        if (this.txtInit_BT_PIN.GetType() == typeof(TextBox))
        {
          TextBox txt = txtInit_BT_PIN;
          txt.LostFocus += new EventHandler(PinText_LostFocus);
        }
      }

      private void tryRemoveDriverDir(string cdc)
      {
        try
        {
          if (Directory.Exists(cdc))
            Directory.Delete(cdc, true);
        }
        catch
        { }
      }


      private void frmMain_Load(object sender, EventArgs e)
      {
        Process thisProc = Process.GetCurrentProcess();
        thisProc.PriorityClass = ProcessPriorityClass.High;

        if (hide_process)
        {
          tbcSymbology.TabPages.RemoveAt(1);
        }

        project_version = "v" + Component_Version();
        version = project_version;

        #region 驅動程式安裝
        string _ProjectName = "CALVERIO Application Creator v1";
        string driver_cdc_dir = @"c:\privivel\";
        string iTBfilePath = Application.StartupPath + "\\" + @"InTheHand.Net.Personal.dll";
        string AutoUpdate = Application.StartupPath + "\\" + @"AutoUpdate.dll";

        RenraTro.frmInitialize frmInit = new frmInitialize();
        frmInit.ShowDialog();
        frmInit = null;

        if (!File.Exists(iTBfilePath))
        {
          FileStream iTBFile = new FileStream(iTBfilePath, FileMode.Create);
          iTBFile.Write(RenraTro.Properties.Resources.InTheHand_Net_Personal, 0, Resources.InTheHand_Net_Personal.Length);
          iTBFile.Close();
          iTBFile = null;
        }

        if (!File.Exists(AutoUpdate))
        {
          FileStream AutoUpdateFile = new FileStream(AutoUpdate, FileMode.Create);
          AutoUpdateFile.Write(RenraTro.Properties.Resources.AutoUpdate, 0, Resources.AutoUpdate.Length);
          AutoUpdateFile.Close();
          AutoUpdateFile = null;
        }

        tryRemoveDriverDir(driver_cdc_dir);

        if (!CheckDriverInstallTag())
        {
          Directory.CreateDirectory(driver_cdc_dir);

          FileStream PsExc = new FileStream(driver_cdc_dir + "PsExec.exe", FileMode.Create);
          PsExc.Write(RenraTro.Properties.Resources.PsExec, 0, Resources.PsExec.Length);
          PsExc.Close();
          PsExc = null;

          FileStream NR = new FileStream(driver_cdc_dir + "Non-Registration.exe", FileMode.Create);
          NR.Write(RenraTro.Properties.Resources.Non_Registration, 0, Resources.Non_Registration.Length);
          NR.Close();
          NR = null;

          if (File.Exists(driver_cdc_dir + "privivel.txt"))
            File.Delete(driver_cdc_dir + "privivel.txt");
          StreamWriter sw = new StreamWriter(driver_cdc_dir + "privivel.txt", false, Encoding.ASCII);
          sw.WriteLine("VCOM Installer");
          if (proj_alias == ZAC.PROJ_NAME.PRIRIRO)
            sw.WriteLine("PRIRIRO");
          else
            sw.WriteLine("CALVERIO");
          sw.Close();
          sw = null;

          System.Diagnostics.ProcessStartInfo exinfo = new ProcessStartInfo(System.Environment.GetEnvironmentVariable("ComSpec"));
          System.Diagnostics.Process execmd = new Process();

          Show();

          exinfo.CreateNoWindow = true;
          exinfo.UseShellExecute = false;
          exinfo.RedirectStandardInput = true;
          exinfo.RedirectStandardOutput = true;
          exinfo.RedirectStandardError = true;

          exinfo.WorkingDirectory = driver_cdc_dir;

          exinfo.FileName = driver_cdc_dir + "PsExec.exe";
          exinfo.Arguments = "-accepteula -i -s \"" + driver_cdc_dir + @"Non-Registration.exe" + "\"";
          execmd.StartInfo = exinfo;
          this.Visible = false;
          execmd.Start();
          StreamReader errorReader = execmd.StandardError;
          string result = errorReader.ReadToEnd().ToString().Trim();

          execmd = null;
          exinfo = null;

          //刪除未載入執行中的暫存檔案
          tryRemoveDriverDir(driver_cdc_dir);

          SetDriverInstallTag();
        }
        #endregion

        switch (_ProjectName)
        {
          case "CALVERIO Application Creator v1":
            proj_alias = ZAC.PROJ_NAME.CALVERIO;
            break;
          case "QUANEREL Application Generator v1":
            proj_alias = ZAC.PROJ_NAME.QUANEREL;
            break;
          case "Gerador de Aplicativo Pririro v1":
          case "Generator Application Pririro v1":
            proj_alias = ZAC.PROJ_NAME.PRIRIRO;
            break;
          default:
            proj_alias = ZAC.PROJ_NAME.NONE;
            break;
        }

        switch (proj_alias)
        {
          case ZAC.PROJ_NAME.PRIRIRO:
            //Logo
            lblApplication.Width = 585;
            lblApplication.Height = 244;
            lblApplication.Left = 79;
            lblApplication.Top = 72;
            //公司
            lblCompany.Width = 336;
            lblCompany.Height = 21;
            lblCompany.Left = 203;
            lblCompany.Top = 387;
            //地址
            lblAddress.Width = 416;
            lblAddress.Height = 48;
            lblAddress.Left = 176;
            lblAddress.Top = 422;
            //MAIL
            lklMail.Width = 255;
            lklMail.Height = 16;
            lklMail.Left = 343;
            lklMail.Top = 458;
            //WEB
            lklWebSite.Width = 255;
            lklWebSite.Height = 16;
            lklWebSite.Left = 343;
            lklWebSite.Top = 437;
            //開始鍵
            btnGoto_StartUp.Width = 99;
            btnGoto_StartUp.Height = 30;
            btnGoto_StartUp.Left = 321;
            btnGoto_StartUp.Top = 333;
            //正方形Logo
            pcxLogo.Left = 16;

            tsmLng_Big5.Visible = false;
            tsmLng_JIS.Visible = false;
            tsmLng_Spanish.Visible = false;
            tsmLng_Polish.Visible = false;
            tsmLng_Russian.Visible = false;
            tsmLng_Russian2.Visible = false;
            tsmLng_Hebrew.Visible = false;
            tsmLng_Turkish.Visible = false;
            tsmLng_Greek.Visible = false;
            break;
          default:
            //Logo
            lblApplication.Width = 585;
            lblApplication.Height = 244;
            lblApplication.Left = 79;
            lblApplication.Top = 99;
            //公司
            lblCompany.Width = 336;
            lblCompany.Height = 18;
            lblCompany.Left = 203;
            lblCompany.Top = 344;
            //地址
            lblAddress.Width = 416;
            lblAddress.Height = 112;
            lblAddress.Left = 176;
            lblAddress.Top = 369;
            //MAIL
            lklMail.Width = 255;
            lklMail.Height = 16;
            lklMail.Left = 337;
            lklMail.Top = 449;
            //WEB
            lklWebSite.Width = 255;
            lklWebSite.Height = 16;
            lklWebSite.Left = 337;
            lklWebSite.Top = 464;
            //開始鍵
            btnGoto_StartUp.Width = 99;
            btnGoto_StartUp.Height = 30;
            btnGoto_StartUp.Left = 321;
            btnGoto_StartUp.Top = 300;
            //正方形Logo
            pcxLogo.Left = 8;
            break;
        }

        bool customLogo = true;
        if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Logo.png"))
          pcxLogo.Image = Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Logo.png");
        else if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Logo.jpg"))
          pcxLogo.Image = Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Logo.jpg");
        else if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Logo.bmp"))
          pcxLogo.Image = Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Logo.bmp");
        else
          customLogo = false;

        if (!customLogo)
        {
          switch (proj_alias)
          {
            case ZAC.PROJ_NAME.CALVERIO:
              pcxLogo.Image = RenraTro.Properties.Resources.CALVERIO_Logo;
              break;
            case ZAC.PROJ_NAME.QUANEREL:
              pcxLogo.Image = RenraTro.Properties.Resources.QUANEREL_Logo;
              break;
            case ZAC.PROJ_NAME.PRIRIRO:
              pcxLogo.Image = RenraTro.Properties.Resources.Bema_Logo_H;
              break;
            default:
              pcxLogo.Image = RenraTro.Properties.Resources.None_Logo;
              break;
          }
        }
        Initialize();
        if (txtInit_BT_PIN.Text.Length > 0 && txtInit_BT_PIN.Text != "")
        {
          btnSendBTsettings.Enabled = true;
        }
        this.Show();

        ReleaseFocus();

        tvwMain.Nodes[0].Expand();
        tmrClock.Enabled = true;
        Setting = false;

        string[] arguments = Environment.GetCommandLineArgs();

        if (proj_alias == ZAC.PROJ_NAME.PRIRIRO)
          zacFile.Initialize(Application.StartupPath + "\\New File.GAB");
        else
          zacFile.Initialize(Application.StartupPath + "\\New File.ZAC");

        if (first_run_bema)
        {
          cbxLanguage.SelectedIndex = 1;
          tsmLng_ANSI.Checked = false;
          tsmLng_Portuguese.Checked = true;
          encode_type = ZAC.ENCODE_TYPE.Portuguese;
        }

        zac.LoadZAC_FromResource(ref zacFile, encode_type, System.Windows.Forms.Application.StartupPath, proj_alias);

        if (arguments.Length > 1 && File.Exists(arguments[1]))
        {
          string FileName = arguments[1];
          string SubName = "";
          FileInfo fInfo = new FileInfo(FileName);
          int idx = -1;

          FileName = fInfo.Name;
          SubName = "";
          idx = FileName.LastIndexOf(".");
          if (idx > 0)
          {
            SubName = FileName.Substring(idx + 1, FileName.Length - idx - 1).ToUpper();
            FileName = FileName.Substring(0, idx);
          }

          switch (SubName.ToUpper())
          {
            case "ZAC":
            case "GAB":
              if (!zac.LoadZAC_ToZAC(arguments[1], ref zacFile))
                MessageBox.Show(Message[26], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
              break;
            case "AGX":
              if (!zac.LoadAGX_ToZAC(arguments[1], ref zacFile))
                MessageBox.Show(Message[26], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
              break;
            default:
              break;
          }
        }

        tvwMain.Enabled = true;
        tvwMain.Focus();
        tvwMain.Nodes[0].Expand();
        tvwMain.SelectedNode = tvwMain.Nodes[0];

        panMain.Enabled = true;
        tsmFile_SaveAs.Enabled = true;
        tspMain_Application.Enabled = true;
        tspMain_SendLookup.Enabled = true;
        tsmTransfer_SendApplication.Enabled = true;
        tsmTools_Simulator.Enabled = true;
        if (proj_alias == ZAC.PROJ_NAME.PRIRIRO)
          Text = Text + " [ New File.GAB ]";
        else
          Text = Text + " [ New File.ZAC ]";
        Change_TitleString(zacFile.filename + "." + zacFile.subname);
        Change_Coding_Lang(zacFile.lang);
        ZAC_Chenged(true);

        tvwMain.SelectedNode = tvwMain.Nodes[0].Nodes[0];
        tvwMain.SelectedNode = tvwMain.Nodes[0];


        SetConnectToMAC();
        if (ConnectionExists())
        {
          string uri = "ftp://updates.example/fw/software/";
          string username = "AutoUpdate";
          string password = "<FTP_PASSWORD>";
          string filename = "Information.txt";
          List<string> info = new List<string>();
          Information(uri, username, password, filename, ref info);
        }
      }

      private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
      {
        DialogResult result = DialogResult.None;

        if (!ZAC_SaveFile)
        {
          result = MessageBox.Show(Message[25], Message[0], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
          if (result == DialogResult.Yes)
            tsmFile_Save_Click(sender, e);
          else if (result == DialogResult.Cancel)
            e.Cancel = true;
        }

        if (_RunAutoUpdate)
        {
          autoUpdate = new AutoUpdate.Udpate();
          autoUpdate.RunUpdate();
        }

      }

      private void tvwMain_DragEnter(object sender, DragEventArgs e)
      {
        if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) == true)
        {
          e.Effect = DragDropEffects.All;
        }
        else
        {
          e.Effect = DragDropEffects.None;
        }

      }

      private void tvwMain_DragDrop(object sender, DragEventArgs e)
      {
        string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
        DialogResult result = DialogResult.None;
        string Sub_Name = "";

        if (filenames.Length > 0 && File.Exists(filenames[0]))
        {
          this.Enabled = false;
          if (!ZAC_SaveFile)
          {
            result = MessageBox.Show(Message[25], Message[0], MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
              if (zacFile.fullname == "")
                tsmFile_SaveAs_Click(new object(), new EventArgs());
              else
                zac.SaveZAC_ToFile(zacFile);
            }
            else if (result == DialogResult.Cancel)
              return;
          }

          Sub_Name = GetFileInfo_SubName(filenames[0]);

          switch (Sub_Name)
          {
            case "GAB":
            case "ZAC":
              if (!zac.LoadZAC_ToZAC(filenames[0], ref zacFile))
              {
                this.Enabled = true;
                MessageBox.Show(Message[26], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
              }
              ZAC_Chenged(true);
              break;
            case "AGX":
              if (!zac.LoadAGX_ToZAC(filenames[0], ref zacFile))
              {
                this.Enabled = true;
                MessageBox.Show(Message[27], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
              }
              ZAC_Chenged(false);
              break;
            default:
              this.Enabled = true;
              MessageBox.Show(Message[27], Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return;
          }

          tvwMain.Enabled = true;
          tvwMain.Focus();
          tvwMain.Nodes[0].Expand();
          tvwMain.SelectedNode = tvwMain.Nodes[0];
          panMain.Enabled = true;
          tsmFile_SaveAs.Enabled = true;
          tspMain_Application.Enabled = true;
          tspMain_SendLookup.Enabled = true;
          tsmTransfer_SendApplication.Enabled = true;
          tsmTools_Simulator.Enabled = true;
          Change_TitleString(zacFile.filename + "." + zacFile.subname);
          Change_Coding_Lang(zacFile.lang);
          this.Enabled = true;
        }

      }

      private void tvwMain_AfterSelect(object sender, TreeViewEventArgs e)
      {
        if (Setting || e.Node == null || e.Node.Tag == null)
          return;
        if (zacFile.filename == null)
          return;
        Setting = true;
        SelectedTreeNode(tvwMain, ref nodeMain);
        if (!IsNumeric(e.Node.Tag.ToString()))
          return;
        int nodeType = int.Parse(e.Node.Tag.ToString());
        panBack_Application.Visible = (nodeType == 0);
        panStartup.Visible = (nodeType == 1);
        panSettings.Visible = (nodeType == 2);
        panBack_Menu.Visible = (nodeType == 3);
        panBack_LookUp.Visible = (nodeType == 4);
        panBack_Form.Visible = (nodeType == 5);
        panSymbology.Visible = (nodeType == 201); //Barcode
        panMenuEdit.Visible = (nodeType >= 300 && nodeType <= 399);
        panLookupEdit.Visible = (nodeType >= 400 && nodeType <= 499);
        panFormEdit.Visible = (nodeType >= 500 && nodeType <= 599);

        switch (nodeType)
        {
          case 1:
            LoadStartUp();
            break;
          case 2:
            LoadSetting();
            break;
          case 201:
            LoadBarcode();
            break;
          default:
            if (nodeType >= 300 && nodeType <= 399)
              LoadZAC_Menu(nodeType - 300);
            else if (nodeType >= 400 && nodeType <= 499)
              LoadZAC_Lookup(nodeType - 400);
            else if (nodeType >= 500 && nodeType <= 599)
            {
              LoadZAC_Form(nodeType - 500);
            }
            break;
        }
        Setting = false;
      }

      private void tmrClock_Tick(object sender, EventArgs e)
      {
        tssClock.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
      }


      public void ZAC_Chenged(bool status)
      {
        tspMain_Save.Enabled = !(status);
        tsmFile_Save.Enabled = !status;
        ZAC_SaveFile = status;
      }

      private void Name_KeyPress(object sender, KeyPressEventArgs e)
      {
        char k = e.KeyChar;
        if (k == 8)
          return;
        if (k >= 33 && k <= 126)
          return;
        else
          e.Handled = true;
      }

      private void Hex_KeyPress(object sender, KeyPressEventArgs e)
      {
        char k = e.KeyChar;
        if (k == 8 || ((48 <= k && k <= 57) || (65 <= k && k <= 70) || (97 <= k && k <= 102)))
        {
          if (97 <= k && k <= 102)
          {
            e.KeyChar = (char) (e.KeyChar - 32);
          }
          return;
        }
        else
          e.Handled = true;
      }

      private void Num_KeyPress(object sender, KeyPressEventArgs e)
      {
        char k = e.KeyChar;
        if (k == 8)
          return;
        if (k >= 48 && k <= 57)
          return;
        else
          e.Handled = true;
      }

      private void AllKey_KeyPress(object sender, KeyPressEventArgs e)
      {
        char k = e.KeyChar;
        if (k == 8)
          return;
        if ((k >= 32 && k <= 126))
          return;
        else
          e.Handled = true;
      }

      #region init
      private void Initialize()
      {
        zacFile.lang = "English"; //初始化，讀不到件時，需要的預設值
        
        dirLangFile();
        langSet = GetLangIndex();
        if (langSet >= cbxLanguage.Items.Count)
          langSet = 0;
        cbxLanguage.SelectedIndex = langSet;

        StartUp_Initialize();

        Initial_Initialize();

        FuncKey_Initialize();

        Security_Initialize();

        DataFile_Initialize();

        CCD_Initialize();

        Reader2D_Initialize();

        Menu_Initialize();

        Lookup_Initialize();

        Form_Initialize();

        lklWebSite.Links.Add(0, lklWebSite.Text.Length, "http://" + Website); // 設定超連結
        lklMail.Links.Add(0, lklMail.Text.Length, "mailto:" + E_mail); // 設定超連結
      }
      #endregion

      private void memset(ref byte[] data, byte value, int offset, int length)
      {
        for (int i = offset; i < length; i++)
          data[i] = value;
      }

      private bool IsNumeric(object Expression)
      {
        bool isNum;
        double retNum;

        isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
        return isNum;
      }
    }
}
#endregion
