/*
 * Runs the main window of an editor for terminal application files: it loads a .ZAC or .GAB file,
 * or imports an .AGX file, into zacFile, shows one settings panel per tree node, and saves the
 * file again. frmMain_Load fixes the startup order. It shows the initialize dialog, writes
 * embedded DLLs, and runs a one-time VCOM driver install marked by a tag file. It then lays out
 * the start page by proj_alias, builds the controls in Initialize, loads the template, opens a
 * file named on the command line and checks for updates. ZAC_SaveFile, set only through
 * ZAC_Chenged, tracks unsaved changes, and Setting mutes tree selection while panels load. Message
 * texts and control captions are translated from English keys, and the coding language re-encodes
 * the stored prompts into its code page.
 */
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
using System.Net.NetworkInformation;
using RenraTro.Properties;


namespace RenraTro
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The Bluetooth PIN as last committed by PinText_LostFocus; it holds whatever was typed,
        /// with no length check here.
        /// </summary>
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

        /// <summary>
        /// The Bluetooth MAC as 12 upper-case hex digits without separators. MacText_LostFocus
        /// stores it only once the box holds exactly 12 characters, so a shorter entry leaves the
        /// previous value in place.
        /// </summary>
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

        /// <summary>
        /// Rebuilds the 250-byte def_Barcode block and, only when ss.dat already exists beside the
        /// program, appends it and a set of fixed text records to that file. Each call appends 250
        /// + 21 + 3 × 16 + 1 = 320 bytes, because FileMode.Append never overwrites earlier blocks.
        /// </summary>
        private void Write_DefineBarcode()
        {
            //用0x00來清除barcode內容
            memset(ref def_Barcode, 0x00, 0, def_Barcode.Length);
            // Fixed byte values at fixed offsets; every offset not set here or below keeps the 0
            // written by the memset above.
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

            // When ss.dat is missing, nothing is written and def_Barcode is left filled in memory
            // only.
            if (System.IO.File.Exists(Application.StartupPath + "\\\\ss.dat"))
            {
                FileStream barcodeFile = new FileStream(Application.StartupPath + "\\\\ss.dat", FileMode.Append);
                // This single byte is written last, after the text records, and ends the appended
                // block.
                byte[] NoARS = new byte[1] { 0x02 };
                byte[] barcode_cursor_str = new byte[21];
                barcodeFile.Write(def_Barcode, 0, def_Barcode.Length);

                // The title record is 21 bytes; StrToByteArray zero-fills it, so the 13 characters
                // of its text are followed by 8 zero bytes.
                barcode_cursor_str = new byte[21];
                memset(ref barcode_cursor_str, 0x00, 0, barcode_cursor_str.Length);
                StrToByteArray("1.Cousor Mode", ref barcode_cursor_str);
                barcodeFile.Write(barcode_cursor_str, 0, barcode_cursor_str.Length);

                // Each option text is exactly 16 characters, so it fills its 16-byte record
                // completely and leaves no 0 after it. Longer text would make Array.Copy in
                // StrToByteArray throw.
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
      /// <summary>
      /// Replaced in frmMain_Load by "v" plus the component version that AutoUpdate reports, as is
      /// project_version.
      /// </summary>
      private string version = "v1.1.0.0";
      public SerialPort hComm = new SerialPort();
      private byte[] g_cReceBuf = new byte[0];

      /// <summary>
      /// The fixed command and reply byte strings below are sent or matched as raw bytes; their
      /// values must stay exactly as listed.
      /// </summary>
      private byte[] send_BT_param = new byte[15]
      {
        2,
       115,
       101,
       110,
       100,
       32,
       66,
       84,
       32,
       112,
       97,
       114,
       97,
       109,
       3
      };
      private byte[] ACK = new byte[5]
      {
        2,
       65,
       67,
       75,
       3
      };
      private byte[] ack = new byte[3]
      {
        65,
       67,
       75
      };
      private byte[] NAK = new byte[5]
      {
        2,
       78,
       65,
       75,
       3
      };
      private byte[] Read_MBT_Pin = new byte[6]
      {
        2,
       77,
       80,
       73,
       78,
       58
      };
      /// <summary>
      /// Slots 5 to 10 are zero here and sit between the fixed leading and trailing bytes; the
      /// array keeps its 12-byte length.
      /// </summary>
      private byte[] send_BT_Mac = new byte[12]
      {
        2,
       77,
       65,
       67,
       58,
       0,
       0,
       0,
       0,
       0,
       0,
       3
      };
      private byte[] Read_SBT_Mac = new byte[6]
      {
        2,
       83,
       77,
       65,
       67,
       58
      };
      /// <summary>
      /// Slots 5 to 12, eight bytes, are zero between the fixed leading and trailing bytes; the
      /// array keeps its 14-byte length.
      /// </summary>
      private byte[] send_BT_Pin = new byte[14]
      {
        2,
       80,
       73,
       78,
       58,
       0,
       0,
       0,
       0,
       0,
       0,
       0,
       0,
       3
      };
      /// <summary>
      /// Supplies Component_Version and the update information; frmMain_FormClosing creates a new
      /// instance before running the update.
      /// </summary>
      private AutoUpdate.Udpate autoUpdate = new AutoUpdate.Udpate();
      private frmAutoUpdate update = new frmAutoUpdate();
      /// <summary>
      /// Filled by Write_DefineBarcode; 250 bytes, which is also the size of the first record it
      /// appends to ss.dat.
      /// </summary>
      private byte[] def_Barcode = new byte[250];
      /// <summary>
      /// Starts true so tvwMain_AfterSelect ignores the selections made while the form is being
      /// built; frmMain_Load clears it after the first Show.
      /// </summary>
      private bool Setting = true;
      private ZAC zac = new ZAC();
      /// <summary>
      /// Holds the enum name of encode_type, written by Change_Coding_Lang.
      /// </summary>
      private string coding_language = "ANSI";
      private string project_version = " v1.1.0.0";
      /// <summary>
      /// Wraps the static findList, so every search through it matches against the static langName
      /// current at search time.
      /// </summary>
      private Predicate<Language._LangInfo> predicate = new Predicate<Language._LangInfo>(findList);
      private string m_lang = Application.StartupPath + "\\language";
      /// <summary>
      /// 41 entries, all 16.
      /// </summary>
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
      /// <summary>
      /// 31 entries: 16 at the first position and at two positions near the end, 12 everywhere
      /// else.
      /// </summary>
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
      /// <summary>
      /// These control arrays start with every slot null; their sizes (7, 10, 10, 8, 8) fix how
      /// many controls can be held.
      /// </summary>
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

      /// <summary>
      /// Hooks focus handlers on the Bluetooth boxes: the MAC box is shown formatted when it loses
      /// focus and raw while it has focus, and the PIN box commits its text when focus leaves.
      /// </summary>
      public frmMain()
      {
        InitializeComponent();

        // GetType() == typeof(TextBox) holds only for a plain TextBox, not for a derived control,
        // so the handlers are attached only in that case.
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

      /// <summary>
      /// Deletes the folder with everything in it; any error, such as a file still in use, is
      /// swallowed and the folder may remain.
      /// </summary>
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


      /// <summary>
      /// Startup sequence; the later steps rely on the earlier ones. Controls are built by
      /// Initialize before the template loads, and Setting stays true until the first Show, so tree
      /// events are ignored until then.
      /// </summary>
      private void frmMain_Load(object sender, EventArgs e)
      {
        Process thisProc = Process.GetCurrentProcess();
        // Raises the whole process to high priority for as long as it runs.
        thisProc.PriorityClass = ProcessPriorityClass.High;

        // With hide_process set, the second tab of tbcSymbology is removed once, for the rest of
        // the session.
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

        // Modal, so loading pauses until that dialog closes.
        RenraTro.frmInitialize frmInit = new frmInitialize();
        frmInit.ShowDialog();
        frmInit = null;

        // The embedded copies of these DLLs are written beside the program only when the file is
        // missing; an existing file is never replaced.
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

        // Clears leftovers from an earlier run before deciding whether to install.
        tryRemoveDriverDir(driver_cdc_dir);

        // The tag file from SetDriverInstallTag makes the install run once per program folder;
        // deleting VCOM.installed makes it run again at the next start.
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

          // The ComSpec path only seeds the start info; FileName is set to PsExec.exe below, so
          // only the flags set here carry over.
          System.Diagnostics.ProcessStartInfo exinfo = new ProcessStartInfo(System.Environment.GetEnvironmentVariable("ComSpec"));
          System.Diagnostics.Process execmd = new Process();

          // The form is shown and then hidden at once, before the installer starts; it reappears
          // at the this.Show() after Initialize.
          Show();

          exinfo.CreateNoWindow = true;
          exinfo.UseShellExecute = false;
          exinfo.RedirectStandardInput = true;
          exinfo.RedirectStandardOutput = true;
          exinfo.RedirectStandardError = true;

          exinfo.WorkingDirectory = driver_cdc_dir;

          exinfo.FileName = driver_cdc_dir + "PsExec.exe";
          // PsExec runs Non-Registration.exe from the driver folder, with the folder's full path
          // quoted so spaces cannot split it.
          exinfo.Arguments = "-accepteula -i -s \"" + driver_cdc_dir + @"Non-Registration.exe" + "\"";
          execmd.StartInfo = exinfo;
          this.Visible = false;
          execmd.Start();
          // If standard output were not drained, a full output pipe could stall the installer, and
          // the ReadToEnd below would never return.
          execmd.BeginOutputReadLine();   // drained while standard error is read to its end
          StreamReader errorReader = execmd.StandardError;
          // ReadToEnd blocks until the installer closes its error stream, so the steps below run
          // only after it has finished; the text read is not used further.
          string result = errorReader.ReadToEnd().ToString().Trim();

          execmd.Dispose();
          execmd = null;
          exinfo = null;

          //刪除未載入執行中的暫存檔案
          tryRemoveDriverDir(driver_cdc_dir);

          // The tag is written even when the installer reported errors, so it is not retried on
          // the next start.
          SetDriverInstallTag();
        }
        #endregion

        // _ProjectName is fixed above, so this switch sets proj_alias to CALVERIO; the other cases
        // apply only if that string changes.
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

        // Places the start-page controls in fixed pixels; the PRIRIRO layout moves the logo text,
        // company, address, links and start button to its own positions.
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

            // For PRIRIRO, nine coding-language menu items are hidden; the ones not listed stay
            // available.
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

        // A Logo.png, Logo.jpg or Logo.bmp beside the program, checked in that order, replaces the
        // built-in logo. Image.FromFile keeps that file open while the image is in use.
        bool customLogo = true;
        if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Logo.png"))
          pcxLogo.Image = Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Logo.png");
        else if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Logo.jpg"))
          pcxLogo.Image = Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Logo.jpg");
        else if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Logo.bmp"))
          pcxLogo.Image = Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Logo.bmp");
        else
          customLogo = false;

        // Without a custom logo, the resource image matching proj_alias is used, with None_Logo
        // for any other value.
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
        // Builds the panels and fills the language list; the Send Bluetooth settings button is
        // then enabled only if the PIN box already has text.
        Initialize();
        if (txtInit_BT_PIN.Text.Length > 0 && txtInit_BT_PIN.Text != "")
        {
          btnSendBTsettings.Enabled = true;
        }
        this.Show();

        // Puts focus on lvwForm so that no input box, such as the MAC box with its focus handlers,
        // holds focus at start.
        ReleaseFocus();

        tvwMain.Nodes[0].Expand();
        tmrClock.Enabled = true;
        // From here on, tree selections load their panels.
        Setting = false;

        // arguments[0] is the program itself, so a file to open is looked for in arguments[1].
        string[] arguments = Environment.GetCommandLineArgs();

        // The default name follows the alias: New File.GAB for PRIRIRO, New File.ZAC otherwise.
        if (proj_alias == ZAC.PROJ_NAME.PRIRIRO)
          zacFile.Initialize(Application.StartupPath + "\\New File.GAB");
        else
          zacFile.Initialize(Application.StartupPath + "\\New File.ZAC");

        // On the first PRIRIRO run with no saved UI language, cbxLanguage moves to its second
        // entry, the first language file in sorted order, and the coding language becomes
        // Portuguese.
        if (first_run_bema)
        {
          cbxLanguage.SelectedIndex = 1;
          tsmLng_ANSI.Checked = false;
          tsmLng_Portuguese.Checked = true;
          encode_type = ZAC.ENCODE_TYPE.Portuguese;
        }

        // The template is loaded in the coding language chosen so far, so it must come after the
        // first-run switch above.
        zac.LoadZAC_FromResource(ref zacFile, encode_type, System.Windows.Forms.Application.StartupPath, proj_alias);

        // A file named on the command line replaces the template; an unknown extension is ignored
        // and the template stays.
        if (arguments.Length > 1 && File.Exists(arguments[1]))
        {
          string FileName = arguments[1];
          string SubName = "";
          FileInfo fInfo = new FileInfo(FileName);
          int idx = -1;

          FileName = fInfo.Name;
          SubName = "";
          idx = FileName.LastIndexOf(".");
          // idx > 0 skips a name whose only dot is the first character, so ".zac" has no
          // extension. "Shop.agx" gives SubName "AGX" and FileName "Shop".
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

        // Enables the editing parts that depend on a loaded file.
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
        // The bracketed part added here is at once replaced by Change_TitleString with the real
        // file name.
        if (proj_alias == ZAC.PROJ_NAME.PRIRIRO)
          Text = Text + " [ New File.GAB ]";
        else
          Text = Text + " [ New File.ZAC ]";
        Change_TitleString(zacFile.filename + "." + zacFile.subname);
        Change_Coding_Lang(zacFile.lang);
        // A freshly loaded file counts as saved, so the Save button and menu item start disabled.
        ZAC_Chenged(true);

        // Selecting the root again would not raise AfterSelect because the root is already
        // selected; moving to the first child and back makes the root's panel load.
        tvwMain.SelectedNode = tvwMain.Nodes[0].Nodes[0];
        tvwMain.SelectedNode = tvwMain.Nodes[0];


        SetConnectToMAC();
        // The update check runs only when a network interface is up; Information may set
        // _RunAutoUpdate, which is acted on when the form closes.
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

      /// <summary>
      /// Asks about unsaved changes. Yes saves through tsmFile_Save_Click, Cancel keeps the window
      /// open, and No closes without saving. The pending update runs only when closing goes ahead.
      /// </summary>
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

        if (_RunAutoUpdate && !e.Cancel)
        {
          autoUpdate = new AutoUpdate.Udpate();
          autoUpdate.RunUpdate();
        }

      }

      /// <summary>
      /// Accepts only file drops; anything else shows the no-drop cursor.
      /// </summary>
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

      /// <summary>
      /// Only the first dropped file is opened; its extension picks the loader, as for a file named
      /// on the command line.
      /// </summary>
      private void tvwMain_DragDrop(object sender, DragEventArgs e)
      {
        string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
        DialogResult result = DialogResult.None;
        string Sub_Name = "";

        // The form is disabled while the dropped file is handled and enabled again on each path
        // that reaches the end or a load error.
        if (filenames.Length > 0 && File.Exists(filenames[0]))
        {
          this.Enabled = false;
          if (!ZAC_SaveFile)
          {
            result = MessageBox.Show(Message[25], Message[0], MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
              // An application that has never been saved has no fullname, so Save As is asked for
              // a name first.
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
              // A loaded .ZAC or .GAB file counts as saved, while an imported .AGX file below is
              // marked changed so it must be saved in the editor's own format.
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

      /// <summary>
      /// Shows the panel that matches the numeric Tag of the selected node and loads its data. Tags
      /// 0 to 5 pick fixed panels, 201 the barcode panel, and the 300, 400 and 500 ranges a menu,
      /// lookup or form by its offset.
      /// </summary>
      private void tvwMain_AfterSelect(object sender, TreeViewEventArgs e)
      {
        // The handler does nothing while Setting is true or before zacFile has a file name, that
        // is, before zacFile.Initialize in frmMain_Load.
        if (Setting || e.Node == null || e.Node.Tag == null)
          return;
        if (zacFile.filename == null)
          return;
        // Setting is raised so that any selection triggered by the loads below is ignored.
        Setting = true;
        SelectedTreeNode(tvwMain, ref nodeMain);
        if (!IsNumeric(e.Node.Tag.ToString()))
          return;
        // Tag 402, for example, shows panLookupEdit and loads lookup 2; tag 300 shows panMenuEdit
        // and loads menu 0.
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

      /// <summary>
      /// The status-bar clock is updated on every tick of tmrClock, which frmMain_Load starts.
      /// </summary>
      private void tmrClock_Tick(object sender, EventArgs e)
      {
        tssClock.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
      }


      /// <summary>
      /// status true means saved or unchanged: both Save controls are disabled. false marks unsaved
      /// changes, which frmMain_FormClosing and tvwMain_DragDrop ask about.
      /// </summary>
      public void ZAC_Chenged(bool status)
      {
        tspMain_Save.Enabled = !(status);
        tsmFile_Save.Enabled = !status;
        ZAC_SaveFile = status;
      }

      /// <summary>
      /// Allows backspace (8) and the printable ASCII range 33 to 126, that is, everything visible
      /// except space.
      /// </summary>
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

      /// <summary>
      /// Allows backspace and 0-9, A-F, a-f. Lower-case letters are shifted by 32 to upper case, so
      /// typing 'b' (98) enters 'B' (66).
      /// </summary>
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

      /// <summary>
      /// Allows backspace and the digits 0-9 only.
      /// </summary>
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

      /// <summary>
      /// Allows backspace and printable ASCII 32 to 126, including space.
      /// </summary>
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
      /// <summary>
      /// The language list must exist before the panels are initialized; a saved index beyond the
      /// items present falls back to 0, English.
      /// </summary>
      private void Initialize()
      {
        zacFile.lang = "English"; //初始化，讀不到件時，需要的預設值
        
        dirLangFile();
        langSet = GetLangIndex();
        if (langSet >= cbxLanguage.Items.Count)
          langSet = 0;
        // Setting SelectedIndex raises cbxLanguage_SelectedIndexChanged, which translates the form
        // and writes the name back to Language.set.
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

        // Each link covers the whole label text and carries the http or mailto target built from
        // Website and E_mail.
        lklWebSite.Links.Add(0, lklWebSite.Text.Length, "http://" + Website); // 設定超連結
        lklMail.Links.Add(0, lklMail.Text.Length, "mailto:" + E_mail); // 設定超連結
      }
      #endregion

      /// <summary>
      /// Sets data[offset] up to data[length - 1]; every call in this form passes offset 0 and the
      /// full array length, so the whole array is filled.
      /// </summary>
      private void memset(ref byte[] data, byte value, int offset, int length)
      {
        for (int i = offset; i < length; i++)
          data[i] = value;
      }

      /// <summary>
      /// True for anything Double.TryParse accepts with NumberStyles.Any under invariant culture,
      /// such as "402", " 5 " or "1e3".
      /// </summary>
      private bool IsNumeric(object Expression)
      {
        bool isNum;
        double retNum;

        isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
        return isNum;
      }

      #region messages and helpers
      /// <summary>
      /// Texts of the message boxes and status lines, read as frmMain.Message[n] by this form, BT and the four
      /// transfer forms. LanguageSetting puts them into the chosen language; Message_English keeps the English
      /// texts, which are the keys of the language files. Numbers no code reads are empty.
      /// </summary>
      public static string[] Message = new string[81]
      {
        "Message",                                                  //0 caption of every message box
        "",
        "The folder does not exist!",                               //2
        "", "", "", "",
        "Please enter a file name!",                                //7
        "Searching for the device ...",                             //8
        "Device not found!",                                        //9
        "Communication error!",                                     //10
        "The device does not answer!",                              //11
        "Waiting for the device ...",                               //12
        "Time out!",                                                //13
        "Received",                                                 //14 "Received" n "records"
        "records",                                                  //15
        "Receiving cancelled!",                                     //16
        "Upload completed!",                                        //17
        "Failed to open the COM port!",                             //18
        "The data has been saved. View it now?",                    //19
        "The data has been saved.",                                 //20
        "", "", "", "",
        "The application has changed. Save it?",                    //25
        "Failed to open the file!",                                 //26
        "This file cannot be opened here!",                         //27
        "", "", "", "", "", "", "", "", "",
        "Upload failed!",                                           //37
        "Sending",                                                  //38 "Sending" n/total
        "Checking the device ...",                                  //39
        "The device is not the right one!",                         //40
        "Cancelled!",                                               //41
        "Download completed!",                                      //42
        "Receiving packet",                                         //43 "Receiving packet" n
        "The file does not exist!",                                 //44
        "Checking the device ...",                                  //45
        "The device is not the right one!",                         //46
        "Time out!",                                                //47
        "The baud rates do not match!",                             //48
        "Download cancelled!",                                      //49
        "Lookup download completed!",                               //50
        "",
        "The folder does not exist!",                               //52
        "Upload cancelled!",                                        //53
        "Upload completed!",                                        //54
        "Failed to receive the file!",                              //55
        "Checking the device ...",                                  //56
        "Wrong device or communication failed!",                    //57
        "The max length is longer than the lookup field!",          //58
        "The device did not accept the Bluetooth settings!",        //59
        "The device's Bluetooth answer is not valid!",              //60
        "Unknown Bluetooth mode!",                                  //61
        "No Bluetooth radio on this computer!",                     //62
        "The PIN code needs at least 4 characters!",                //63
        "The device MAC needs 12 hex digits!",                      //64
        "Removing the old pairing ...",                             //65
        "Pairing ...",                                              //66
        "Paired. Turning on the serial port service ...",           //67
        "Searching for the Bluetooth COM port ... ",                //68 + seconds
        "Connected ",                                               //69 + "[ COMn ]"
        "No Bluetooth COM port found!",                             //70
        "",
        "Connecting ...",                                           //72
        "",
        "The device is set to USB, not Bluetooth!",                 //74
        "Waiting for the authentication ...",                       //75
        "Retry ",                                                   //76 + number
        "Pairing failed!",                                          //77
        "Waiting for the Bluetooth device ...",                     //78 + seconds
        "Download cancelled!",                                      //79
        "Waiting for the authentication ..."                        //80 + seconds
      };
      /// <summary>
      /// Static fields are initialized in textual order, so this clone is taken after Message is
      /// filled and keeps the English keys that LanguageSetting translates from.
      /// </summary>
      private static string[] Message_English = (string[])Message.Clone();

      /// <summary>
      /// Static, so other forms can read the alias without a frmMain instance.
      /// </summary>
      public static ZAC.PROJ_NAME proj_alias = ZAC.PROJ_NAME.NONE;
      private ZAC.ZACFile zacFile;
      private ZAC.ENCODE_TYPE encode_type = ZAC.ENCODE_TYPE.ANSI;
      private string E_mail = "service@example.com";
      private string Website = "www.example.com";
      private bool IsOpen = false;
      private bool ZAC_SaveFile = true;   //true: saved or unchanged
      /// <summary>
      /// Set by Information when the server lists a newer version; read only when the form closes.
      /// </summary>
      private bool _RunAutoUpdate = false;
      private string deviceMAC = "";
      private string devicePIN = "";
      /// <summary>
      /// True when no UI language was saved yet and the alias is PRIRIRO; set by GetLangIndex.
      /// </summary>
      private bool first_run_bema = false;
      private bool hide_process = false;
      private int langSet = 0;
      private TreeNode nodeMain = null;
      /// <summary>
      /// Static, together with langName, so the static LanguageSetting can translate any form;
      /// langList[i] matches cbxLanguage item i + 1, with item 0 being English.
      /// </summary>
      private static List<Language._LangInfo> langList = new List<Language._LangInfo>();
      private static string langName = "English";   //the UI language findList looks for
      /// <summary>
      /// Holds the UI language name between runs, under section Language and key Name.
      /// </summary>
      private string langSetFile = Path.Combine(Application.StartupPath, "Language.set");
      //The VCOM driver tag: this file stands beside the program once the driver installer has run.
      private string driverTag = Path.Combine(Application.StartupPath, "VCOM.installed");

      /// <summary>
      /// The version number without the leading "v"; frmMain_Load prefixes it.
      /// </summary>
      private string Component_Version()
      {
        return autoUpdate.Component_Version();
      }

      /// <summary>
      /// Reads the information file from the update server; a Version newer than this program's marks the update
      /// that runs when the window closes.
      /// </summary>
      private string Information(string uri, string username, string password, string filename, ref List<string> info)
      {
        string result = autoUpdate.Information(uri, username, password, filename, ref info);
        Version ftpVersion;

        foreach (string text in info)
        {
          // Each returned text may hold several lines; both CRLF and LF endings are split.
          foreach (string line in text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
          {
            string[] data = line.Split('=');
            if (data.Length == 2 && data[0].Trim() == "Version" && Version.TryParse(data[1].Replace('[', ' ').Replace(']', ' ').Trim(), out ftpVersion))
              _RunAutoUpdate = ftpVersion > new Version(Component_Version());
          }
        }
        return result;
      }

      /// <summary>
      /// Reports only whether some network interface is up; it does not test the update server.
      /// </summary>
      private bool ConnectionExists()
      {
        return NetworkInterface.GetIsNetworkAvailable();
      }

      /// <summary>
      /// Only the presence of the tag file counts, not its content.
      /// </summary>
      private bool CheckDriverInstallTag()
      {
        return File.Exists(driverTag);
      }

      private void SetDriverInstallTag()
      {
        File.WriteAllText(driverTag, "VCOM Installer");
      }

      /// <summary>
      /// Shows this computer's Bluetooth address as the MAC the reader connects to; without a radio the box stays
      /// as it is.
      /// </summary>
      private void SetConnectToMAC()
      {
        // A result of any length other than 12 leaves the MAC box and BT_MAC unchanged.
        string mac = BT.GetDevicInformtion();
        if (mac.Length == 12)
        {
          txtInit_BT_MAC.Text = mac;
          // Called directly so that the MAC is formatted and stored in BT_MAC the same way as a
          // typed one.
          MacText_LostFocus(txtInit_BT_MAC, EventArgs.Empty);
        }
      }

      /// <summary>
      /// 12 hex digits become BT_MAC and are shown as 00 : 11 : 22 : 33 : 44 : 55.
      /// </summary>
      private void MacText_LostFocus(object sender, EventArgs e)
      {
        // "0011aabbccdd" becomes "0011AABBCCDD", which is stored in BT_MAC and shown as "00 : 11 :
        // AA : BB : CC : DD". Any length other than 12 leaves both unchanged.
        string mac = txtInit_BT_MAC.Text.Replace(" : ", "").Trim().ToUpper();
        string text = "";

        if (mac.Length != 12)
          return;
        // The loop covers the first five pairs, each followed by a separator; the sixth pair is
        // added after the loop, without one.
        for (int i = 0; i < 10; i += 2)
          text = text + mac.Substring(i, 2) + " : ";
        BT_MAC = mac;
        txtInit_BT_MAC.Text = text + mac.Substring(10, 2);
      }

      private void MacText_GotFocus(object sender, EventArgs e)
      {
        // Removes the separators so the user edits the bare 12 digits.
        txtInit_BT_MAC.Text = txtInit_BT_MAC.Text.Replace(" : ", "").Trim().ToUpper();
      }

      private void PinText_LostFocus(object sender, EventArgs e)
      {
        // An empty PIN is stored too, but it disables the send button.
        BT_PIN = txtInit_BT_PIN.Text;
        btnSendBTsettings.Enabled = (txtInit_BT_PIN.Text.Length > 0);
      }

      private void ReleaseFocus()
      {
        lvwForm.Focus();
      }

      private void SelectedTreeNode(TreeView tvw, ref TreeNode node)
      {
        // Copies the current selection into the caller's variable; tvwMain_AfterSelect keeps it in
        // nodeMain.
        node = tvw.SelectedNode;
      }

      /// <summary>
      /// The extension of a file name in capitals, without the dot ("" when there is none).
      /// </summary>
      private string GetFileInfo_SubName(string fn)
      {
        // Only the name part is looked at, so dots in folder names do not count.
        // "C:\data\Shop.gab" gives "GAB".
        string name = new FileInfo(fn).Name;
        int idx = name.LastIndexOf(".");

        if (idx > 0)
          return name.Substring(idx + 1, name.Length - idx - 1).ToUpper();
        return "";
      }

      private void StrToByteArray(string str, ref byte[] data)
      {
        // ASCII encoding turns characters outside 0 to 127 into '?'. data is zero-filled first,
        // and text longer than data makes Array.Copy throw.
        byte[] byteArray = Encoding.ASCII.GetBytes(str);

        memset(ref data, 0, 0, data.Length);
        Array.Copy(byteArray, 0, data, 0, byteArray.Length);
      }

      /// <summary>
      /// The code page of each coding language, as the languages list them (e.g. Português (ISO-8859-1)).
      /// </summary>
      private Encoding CodingEncoding(ZAC.ENCODE_TYPE type)
      {
        // Code pages for the coding languages; any other type, ANSI included, uses
        // Encoding.Default.
        switch (type)
        {
          case ZAC.ENCODE_TYPE.Big5: return Encoding.GetEncoding(950);
          case ZAC.ENCODE_TYPE.JIS: return Encoding.GetEncoding(932);
          case ZAC.ENCODE_TYPE.Portuguese:
          case ZAC.ENCODE_TYPE.Spanish: return Encoding.GetEncoding(28591);
          case ZAC.ENCODE_TYPE.Polish: return Encoding.GetEncoding(28592);
          case ZAC.ENCODE_TYPE.Russian: return Encoding.GetEncoding(28595);
          case ZAC.ENCODE_TYPE.Russian2: return Encoding.GetEncoding(1251);
          case ZAC.ENCODE_TYPE.Greek: return Encoding.GetEncoding(28597);
          case ZAC.ENCODE_TYPE.Hebrew: return Encoding.GetEncoding(28598);
          case ZAC.ENCODE_TYPE.Turkish: return Encoding.GetEncoding(28599);
          default: return Encoding.Default;
        }
      }

      /// <summary>
      /// As ZAC's PromptingToArray, in the code page of encode_type, but data keeps its length: a form item's
      /// prompt is 21 bytes on file and on the terminal. reset gives a new array; text that does not fit is cut.
      /// </summary>
      private void Encoder(string str, ref byte[] data, bool reset)
      {
        byte[] arr = CodingEncoding(encode_type).GetBytes(str);

        // With reset, data is replaced by a new array of the same length rather than overwritten
        // in place, so other references to the old array keep their bytes.
        if (reset)
          data = new byte[data.Length];
        memset(ref data, 0, 0, data.Length);
        Array.Copy(arr, 0, data, 0, Math.Min(arr.Length, data.Length));
      }

      /// <summary>
      /// Text stored in the code page of from is written again in the code page of encode_type, in as many bytes
      /// as before (cut or padded with 0).
      /// </summary>
      private void Recode(ref byte[] data, ZAC.ENCODE_TYPE from)
      {
        if (data == null)
          return;
        // Decodes the whole array and cuts at the first 0: a 21-byte prompt holding "ABC" and 18
        // zeros becomes "ABC", which Encoder writes back into a new 21-byte array.
        string text = CodingEncoding(from).GetString(data);
        int n = text.IndexOf('\0');

        if (n >= 0)
          text = text.Substring(0, n);
        Encoder(text, ref data, true);
      }

      /// <summary>
      /// The index of text in arr; 0 (the "Nil" entry) when it is not there.
      /// </summary>
      private int IndexOfArray(string[] arr, string text)
      {
        // Callers rely on entry 0 being the fallback, so arr must start with it.
        int idx = Array.IndexOf(arr, text);
        return (idx < 0) ? 0 : idx;
      }

      /// <summary>
      /// Puts the file name into the brackets of the window title.
      /// </summary>
      private void Change_TitleString(string fileName)
      {
        // "App [ New File.ZAC ]" with fileName "Shop.ZAC" becomes "App [ Shop.ZAC ]"; a title
        // without brackets just gets them appended.
        int idx = Text.IndexOf(" [ ");
        if (idx >= 0)
          Text = Text.Substring(0, idx);
        Text = Text + " [ " + fileName + " ]";
      }

      /// <summary>
      /// lang is zacFile.lang, a name of ZAC.LANG_NAME: it gives encode_type, and the menu item of that coding
      /// language (tsmLng_ and the name of its ENCODE_TYPE) gets the check mark. Another name counts as ANSI.
      /// </summary>
      private void Change_Coding_Lang(string lang)
      {
        // Index 0 and names not found (-1) both give ANSI. The cast below requires ZAC.LANG_NAME
        // to list names in the same order as ENCODE_TYPE up to Greek.
        int idx = Array.IndexOf(ZAC.LANG_NAME, lang);

        encode_type = (idx > 0 && idx <= (int)ZAC.ENCODE_TYPE.Greek) ? (ZAC.ENCODE_TYPE)idx : ZAC.ENCODE_TYPE.ANSI;
        coding_language = encode_type.ToString();
        // Every drop-down item must be a ToolStripMenuItem named "tsmLng_" plus its ENCODE_TYPE
        // name; only the match is checked.
        foreach (ToolStripItem item in tsmLng.DropDownItems)
          ((ToolStripMenuItem)item).Checked = (item.Name == "tsmLng_" + encode_type);
      }

      /// <summary>
      /// The tsmLng_* items: the chosen coding language goes into zacFile.lang and encode_type, and the prompts
      /// already stored are written again in its code page.
      /// </summary>
      private void tsmLng_Click(object sender, EventArgs e)
      {
        // The old type must be read before Change_Coding_Lang overwrites encode_type, because
        // Recode decodes with it and encodes with the new one.
        ZAC.ENCODE_TYPE from = encode_type;
        // "tsmLng_" is 7 characters, so tsmLng_Greek gives "Greek", which must be an ENCODE_TYPE
        // name or Enum.Parse throws.
        ZAC.ENCODE_TYPE type = (ZAC.ENCODE_TYPE)Enum.Parse(typeof(ZAC.ENCODE_TYPE), ((ToolStripItem)sender).Name.Substring(7));

        zacFile.lang = ZAC.LANG_NAME[(int)type];
        Change_Coding_Lang(zacFile.lang);
        // Recode makes new arrays, so each list element is assigned back; menu and form prompts
        // are passed by ref and replaced directly.
        for (int i = 0; i < zacFile.startup.prompt.Length; i++)
          for (int j = 0; j < zacFile.startup.prompt[i].data.Count; j++)
          {
            byte[] data = zacFile.startup.prompt[i].data[j];
            Recode(ref data, from);
            zacFile.startup.prompt[i].data[j] = data;
          }
        for (int i = 0; i < zacFile.menu.Length; i++)
        {
          Recode(ref zacFile.menu[i].caption, from);
          for (int j = 0; j < zacFile.menu[i].item.Length; j++)
            Recode(ref zacFile.menu[i].item[j].prompt, from);
        }
        for (int i = 0; i < zacFile.form.Length; i++)
          for (int j = 0; j < zacFile.form[i].item.Length; j++)
            Recode(ref zacFile.form[i].item[j].prompt, from);
        // The recoded prompts are changes and enable Save.
        ZAC_Chenged(false);
      }

      private void tsmFile_Save_Click(object sender, EventArgs e)
      {
        // fullname is "" until the application has been saved or loaded from a file. A failed save
        // leaves the changed state as it was.
        if (zacFile.fullname == "")
          tsmFile_SaveAs_Click(sender, e);
        else if (zac.SaveZAC_ToFile(zacFile))
          ZAC_Chenged(true);
      }

      private void tsmFile_SaveAs_Click(object sender, EventArgs e)
      {
        SaveFileDialog sfd = new SaveFileDialog();
        // The extension offered follows the alias, as for the default file name.
        string subName = (proj_alias == ZAC.PROJ_NAME.PRIRIRO) ? "GAB" : "ZAC";

        sfd.Filter = subName + " (*." + subName + ")|*." + subName;
        sfd.FileName = zacFile.filename + "." + subName;
        if (sfd.ShowDialog(this) != DialogResult.OK)
          return;
        // The name parts are taken from the chosen path before saving, so even a failed save keeps
        // the new name in zacFile.
        zacFile.fullname = sfd.FileName;
        zacFile.filename = Path.GetFileNameWithoutExtension(sfd.FileName);
        zacFile.subname = GetFileInfo_SubName(sfd.FileName);
        if (zac.SaveZAC_ToFile(zacFile))
        {
          ZAC_Chenged(true);
          Change_TitleString(zacFile.filename + "." + zacFile.subname);
        }
      }
      #endregion

      #region language
      /// <summary>
      /// Static because LanguageSetting is static; it compares names exactly, case included.
      /// </summary>
      private static bool findList(Language._LangInfo info)
      {
        return (info.Name == langName);
      }

      /// <summary>
      /// Lists English and one language per file of the language folder in cbxLanguage.
      /// </summary>
      private void dirLangFile()
      {
        //m_lang is written with the Windows separator
        string dir = m_lang.Replace('\\', Path.DirectorySeparatorChar);

        // Both lists are rebuilt together so that langList[i] stays at cbxLanguage index i + 1.
        langList.Clear();
        cbxLanguage.Items.Clear();
        cbxLanguage.Items.Add("English");
        if (!Directory.Exists(dir))
          return;
        string[] files = Directory.GetFiles(dir);
        // Sorting keeps the order, and so the saved index meaning, the same between runs whatever
        // order the file system returns.
        Array.Sort(files);
        foreach (string fn in files)
        {
          langList.Add(Language.Load(fn));
          cbxLanguage.Items.Add(langList[langList.Count - 1].Name);
        }
      }

      /// <summary>
      /// The UI language chosen last time (cbxLanguage's index, English when none was chosen yet).
      /// </summary>
      private int GetLangIndex()
      {
        // An empty name means nothing was saved yet; langName must be set before the FindIndex
        // below, which matches on it.
        langName = AutoUpdate.Config.ContentReader("Language", "Name", "", langSetFile);
        first_run_bema = (langName == "" && proj_alias == ZAC.PROJ_NAME.PRIRIRO);
        // Not found gives -1 + 1 = 0, English; the second language file found gives 1 + 1 = 2.
        return langList.FindIndex(predicate) + 1;
      }

      private void cbxLanguage_SelectedIndexChanged(object sender, EventArgs e)
      {
        // The name is saved at once, so the next start opens in the same language.
        langName = cbxLanguage.Text;
        AutoUpdate.Config.ContentWrite("Language", "Name", langName, langSetFile);
        LanguageSetting(this);
      }

      /// <summary>
      /// Puts Message and the texts of form's controls (their English text is in their Tag) into the language
      /// chosen in cbxLanguage.
      /// </summary>
      public static void LanguageSetting(Form form)
      {
        Language._LangInfo info = langList.Find(findList);

        // Each message is translated again from its English key, so switching languages repeatedly
        // never works from an earlier translation.
        for (int i = 0; i < Message.Length; i++)
          Message[i] = info.Find(Message_English[i]);
        SetControlText(form, info);
      }

      private static void SetControlText(Control ctrl, Language._LangInfo info)
      {
        // Only controls whose Tag holds a string are translated; the Tag keeps the English key
        // while Text changes.
        if (ctrl.Tag is string)
          ctrl.Text = info.Find((string)ctrl.Tag);
        // ToolStrip items are not in Controls, so they are walked separately, including their
        // drop-down items.
        if (ctrl is ToolStrip)
          foreach (ToolStripItem item in ((ToolStrip)ctrl).Items)
            SetItemText(item, info);
        foreach (Control c in ctrl.Controls)
          SetControlText(c, info);
      }

      private static void SetItemText(ToolStripItem item, Language._LangInfo info)
      {
        if (item.Tag is string)
          item.Text = info.Find((string)item.Tag);
        // Drop-down items are walked recursively, so nested submenus are translated too.
        if (item is ToolStripDropDownItem)
          foreach (ToolStripItem sub in ((ToolStripDropDownItem)item).DropDownItems)
            SetItemText(sub, info);
      }
      #endregion
    }
}
#endregion
