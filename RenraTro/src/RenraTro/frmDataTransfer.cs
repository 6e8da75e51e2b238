/*
 * Reads records from a device over a serial port, a USB virtual COM port or a Bluetooth serial
 * link, and writes them to a text file. Settings are kept in a Jet database by UpdateCommSettings
 * and ReadComSetting, with the MAC, PIN and COM lists stored as three parallel records; the
 * started flag stops changes made during loading from being saved. btnSend_Click checks the form,
 * copies what the worker needs into fields and starts bgwRemote. bgwRemote_DoWork finds or
 * connects the port, runs the remote-mode handshake, collects checksummed packets into recvData
 * and answers the end message with the PC time. bgwRemote_RunWorkerCompleted then writes recvData
 * to the chosen file on the UI thread, and exitDownload is the cancel flag that every read loop
 * polls.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.IO;
using InTheHand.Net.Bluetooth;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using AutoUpdate;

namespace RenraTro
{
    public partial class frmDataTransfer : Form
    {
        /// <summary>
        /// Path of the Jet database file whose SETTINGS table holds every record this form reads
        /// and writes. Each database method opens and closes its own connection to it.
        /// </summary>
        string m_DevFile = Application.StartupPath + "\\settings.dat";

        /// <summary>
        /// Interface language passed to the constructor. Only "Português" changes anything here,
        /// and only for the Pririro project alias in frmDataTransfer_Load.
        /// </summary>
        string language = "";

        #region [*** Variable Declaration ***]
        /// <summary>
        /// Stays true until frmDataTransfer_Load has run Initialize, so UpdateCommSettings returns
        /// at once while stored values are pushed into the controls and their change events fire.
        /// Without it, a half-filled form would be saved over the stored record.
        /// </summary>
        private bool started = true;

        /// <summary>
        /// Highlight for a MAC or PIN box that is being edited or holds fewer than four characters.
        /// UpdateCommSettings sets both boxes back to SetColorEnd after each save.
        /// </summary>
        private Color SetColor = SystemColors.Highlight;
        private Color SetColorEnd = SystemColors.Window;
        /// <summary>
        /// Copy of cbxDownload.SelectedIndex (0 serial/USB, 1 SPP Master, 2 SPP Slave) taken on the
        /// UI thread, so bgwRemote_DoWork can branch on the mode without touching the combo box.
        /// </summary>
        private int Download_Mode = -1;

        /// <summary>
        /// Holds the PIN for each entry of cbxDevicesMac at the same index. ADD_MAC removes and
        /// inserts in both lists together, and cbxDevicesMac_SelectedIndexChanged reads the PIN by
        /// the selected index, so the two lists must keep the same length and order.
        /// </summary>
        private List<string> PIN_Code_Record = new List<string>();

        /// <summary>
        /// COM port passed between the worker and getBTCOM. The worker puts a detected port here
        /// before getBTCOM stores it in RecordBTComPort. getBTCOM then leaves the port stored for
        /// the selected MAC here, or "COM" when the lookup throws.
        /// </summary>
        public string recrodCom = "";

        /// <summary>
        /// Fixed frames used by SendBT_settings: the six bytes each expected reply must start with,
        /// and the request sent first. The MAC and PIN frames have zero bytes that are overwritten
        /// with the local MAC (bytes 5 to 10) and the PIN (bytes 5 to 12).
        /// </summary>
        private byte[] Read_MBT_Pin = new byte[6]{ 0x02, 0x4D, 0x50, 0x49, 0x4E, 0x3A };
        private byte[] Read_SBT_Mac = new byte[6]{ 0x02, 0x53, 0x4D, 0x41, 0x43, 0x3A };
        private byte[] send_BT_Mac = new byte[12] { 0x02, 0x4D, 0x41, 0x43, 0x3A, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x03 };
        private byte[] send_BT_Pin = new byte[14] { 0x02, 0x50, 0x49, 0x4E, 0x3A, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x03 };
        private byte[] send_BT_param = new byte[15] { 0x02, 0x73, 0x65, 0x6e, 0x64, 0x20, 0x42, 0x54, 0x20, 0x70, 0x61, 0x72, 0x61, 0x6d, 0x03 };

        /// <summary>
        /// Three-byte reply that SendBT_settings turns into result -6.
        /// </summary>
        private byte[] USB = new byte[3] { 0x02, 0x55, 0x03 };

        /// <summary>
        /// Framed replies that SendBT_settings compares against. They differ from the 4-byte
        /// protocol_ACK and protocol_NAK that bgwRemote_DoWork uses.
        /// </summary>
        private byte[] ACK = new byte[5] { 0x02, 0x41, 0x43, 0x4B, 0x03 };
        private byte[] ack = new byte[3] { 0x41, 0x43, 0x4B };
        private byte[] NAK = new byte[5] { 0x02, 0x4E, 0x41, 0x4B, 0x03 };

        /// <summary>
        /// Chooses whether SendBT_settings expects a 13-byte or a 15-byte frame after the first
        /// ACK. Any other value reports Message[61] and sets result to -1.
        /// </summary>
        private int BT_Mode = -1;
        /// <summary>
        /// SendBT_settings fills these with the peer MAC as hex and the PIN in use. The worker
        /// compares deviceMAC with MAC_code to decide whether to take over the reported port
        /// number.
        /// </summary>
        private string MAC_code = "";
        private string PIN_code = "";

        /// <summary>
        /// COM port recorded for each cbxDevicesMac entry, parallel to PIN_Code_Record; "COM" marks
        /// a slot with no known port. It starts with five such entries so the indexes exist before
        /// ReadBTCOM loads the stored list.
        /// </summary>
        public List<string> RecordBTComPort = new List<string>() { "COM", "COM", "COM", "COM", "COM" };

        /// <summary>
        /// Read delays that btnSend_Click parses from the hidden timing boxes when both hold text.
        /// </summary>
        private int timedelay = 200;
        private int starttimer = 500;

        /// <summary>
        /// MasterGetMAC is set to the address of the last device reported by the Bluetooth InRange
        /// or authentication handler, and the Master branch of the worker waits until it is not
        /// empty. MasterMAC is the address SeachMaster connects to.
        /// </summary>
        private string MasterMAC = "";
        private string MasterGetMAC = "";

        /// <summary>
        /// Static copies of the PIN and of the 12-character MAC without separators, as validated by
        /// btnSend_Click and read by the worker. The Master branch overwrites deviceMAC with the
        /// address it waited for.
        /// </summary>
        public static string deviceMAC;
        public static string devicePIN;

        /// <summary>
        /// Receive buffer that every ReadPort call replaces with a new array, so its length is the
        /// byte count of the last read only.
        /// </summary>
        private byte[] g_cReceBuf = new byte[0];
        /// <summary>
        /// Packets the worker accepted after a good checksum, each still holding its last three
        /// bytes. btnSend_Click clears the list and bgwRemote_RunWorkerCompleted writes it to the
        /// file.
        /// </summary>
        private List<byte[]> recvData = new List<byte[]>();
        /// <summary>
        /// Port settings copied from the form for the worker. COM may later be replaced by a
        /// detected port name.
        /// </summary>
        private int BaudRate = 115200;
        private string COM = "";

        /// <summary>
        /// Set while the form is closing, so bgwRemote_RunWorkerCompleted neither writes the file
        /// nor touches controls.
        /// </summary>
        private bool exitapplication = false;

        /// <summary>
        /// Bluetooth event sources, hooked in frmDataTransfer_Load only when a primary radio
        /// exists. btEvent records that, so closing unhooks them only in that case.
        /// </summary>
        private BluetoothWin32Authentication bwa;
        private BluetoothWin32Events MyBTWin32Events;
        /// <summary>
        /// OnMaster and MasterExit end the wait loop in SeachMaster, and OtherConnect copies
        /// chkOtherConnect for the worker. startMaster lets the Bluetooth handlers pair only while
        /// a Master download is starting. spaired stops them from pairing again on each event.
        /// </summary>
        private bool OnMaster;
        private bool MasterExit;
        private bool OtherConnect;
        private bool startMaster;
        private bool spaired;

        /// <summary>
        /// Shared connection and reader. dbinit overwrites cnn and dbRelease clears it, so one
        /// database method must release the connection before the next one calls dbinit.
        /// </summary>
        private OleDbConnection cnn;
        private OleDbDataReader dbReader;

        /// <summary>
        /// IsOpen is the outcome of the last PortOpen or PortClose, and exitDownload is polled by
        /// every read loop and by the worker to stop at once. useCradleIR equal to 1 adds the
        /// baud-rate handshake in the worker.
        /// </summary>
        private bool IsOpen;
        private bool exitDownload;
        private int useCradleIR;

        /// <summary>
        /// USB vendor and product pair that SearchDevice_VCOM matches against device IDs as four
        /// hex digits each.
        /// </summary>
        private struct _HIDD
        {
            public uint PID;
            public uint VID;
        }

        /// <summary>
        /// 用於防止系統在下載時待機
        /// </summary>
        /// <param name="esFlags"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);
        /// <summary>
        /// Flags for SetThreadExecutionState. The worker passes the two required flags without
        /// ES_CONTINUOUS to reset the idle timers once, and passes ES_CONTINUOUS alone when it
        /// ends.
        /// </summary>
        private const uint ES_CONTINUOUS = 0x80000000;
          private const uint ES_SYSTEM_REQUIRED = 0x00000001;
          private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        #endregion
          /// <summary>
          /// Hex letters that cbxDevicesMac_KeyPress accepts in addition to digits and control
          /// keys.
          /// </summary>
          char[] exMac_str = new char[12] { 'a', 'b', 'c', 'd', 'e', 'f', 'A', 'B', 'C', 'D', 'E', 'F' };

        /// <summary>
        /// 

        /// Constructer 

        /// </summary >
        public frmDataTransfer()
        { InitializeComponent();
        }

        /// <summary>
        /// 

        /// Constructer 

        /// </summary >
        public frmDataTransfer(string lang)
        { language = lang;
            InitializeComponent();
            // btnCancel takes the place of btnSend, so ControlStatus swaps the two buttons just by
            // showing or hiding Cancel.
            btnCancel.Location = btnSend.Location;
        }

        /// <summary>
        /// 

        /// 載入 / 初始化 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
    void frmDataTransfer_Load(object sender, EventArgs e)
     {
         // Each pair of controls shares one position. The Master-only txtPCPin and lblPCMac sit
         // where the Slave-only PIN box and MAC list are, and the visibility set for each mode
         // decides which one is seen.
         btnCancel.Location = btnSend.Location;
         txtPCPin.Location = txtDevicesPIN.Location;
         lblPCMac.Location = cbxDevicesMac.Location;

         // Loads the hidden read-timing values from ReadSettings.set, or creates that file with
         // defaults when it is missing.
         ReadTimeSettings(true);

         List<string> PortNames = new List<string>();
         int i = 0;
         GetSerialPortNames(ref PortNames);

         #region [*** Pririro ***]
         // For the Pririro alias in Portuguese, the two save-mode entries are relabelled in place.
         // Their indexes, which UpdateCommSettings saves and RunWorkerCompleted uses, do not
         // change.
         if (frmMain.proj_alias == ZAC.PROJ_NAME.PRIRIRO)
         {
             if (language == "Português")
             {
                 string[] SaveMode = new string[2] { "Anexar", "Sobrescrever" };

                 for (i = 0; i < SaveMode.Length; i++)
                 {
                     cbxFile_SaveMode.Items[i] = SaveMode[i];
                 }
             }
         }
         #endregion

         // Removes the error icons that the designer set on both PIN boxes.
         errorProvider1.Clear();

         // Initialize fills the lists and loads the stored record. started is cleared only after
         // it, so nothing is saved during loading.
         Initialize();

         started = false;

         this.Show();

         // Moves focus to a label so no edit box starts focused. A focused cbxDevicesMac would
         // lose its separators through MacCbx_GotFocus.
         ReleaseFocus();

         // Hooks the focus events of the MAC list: leaving it runs ADD_MAC to store the typed
         // address, and entering it strips the separators for editing.
         if (cbxDevicesMac.GetType() == typeof(ComboBox))
         {
             ComboBox mac_tbx = cbxDevicesMac;
             mac_tbx.LostFocus += new EventHandler(MacCbx_LostFocus);
             mac_tbx.GotFocus += new EventHandler(MacCbx_GotFocus);
         }

         // Bluetooth handlers are installed only when a radio is present. bwa passes pairing
         // requests to AuthHandler, and InRange reports nearby devices to MyBTWin32Events_InRange.
         if (BluetoothRadio.PrimaryRadio != null)
         {
             MyBTWin32Events = BluetoothWin32Events.GetInstance();
             MyBTWin32Events.InRange += new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange);
             bwa = new BluetoothWin32Authentication(new EventHandler<BluetoothWin32AuthenticationEventArgs>(AuthHandler));
             btEvent = true;
         }

     }

        private void MacCbx_LostFocus(object sender, EventArgs e)
        {
            // Leaving the MAC list commits its text through ADD_MAC. That saves all settings when
            // the address and PIN are valid, and shows a message box when they are not.
            ADD_MAC();
        }

        private void MacCbx_GotFocus(object sender, EventArgs e)
        {
           
            // Turns "00 : 11 : 22 : 33 : 44 : 55" into "001122334455", so the 12-character limit
            // set in cbxDevicesMac_KeyPress fits the text being edited.
            cbxDevicesMac.Text = cbxDevicesMac.Text.Replace(" : ", "").Trim().ToUpper();
        }

        /// <summary>
        /// 

        /// 關閉表單 / FromClosing 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
        private void frmDataTransfer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the form before anything is torn down. started is false by now, so this writes
            // to the database.
            UpdateCommSettings();

            // Writes the read-timing boxes back only when the Visible entry of ReadSettings.set is
            // "1", the same condition that shows them.
            if (Config.ContentReader("Data Reader_settings", "Visible", "0", Application.StartupPath + "\\ReadSettings.set") =="1")
                       ReadTimeSettings(false);
         
            // Order matters here. exitDownload makes any running read loop stop, then the port is
            // closed, and exitapplication keeps the worker's completion handler from writing the
            // file after the form is gone.
            exitDownload = true;
            PortClose();
            exitapplication=true;
            if (bgwRemote.IsBusy)
            {
                bgwRemote.CancelAsync();
            }

            // Unhooks only what frmDataTransfer_Load hooked. Clearing startMaster stops the
            // handlers from pairing in the meantime.
            if (BluetoothRadio.PrimaryRadio != null && btEvent)
            {
                startMaster=false;
                MyBTWin32Events.InRange -= new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange);
                bwa.Dispose();
            }
        }

         /// <summary>
        /// 

        /// CheckBox.CheckedChanged 

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
   void chkSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Any of the three file check boxes saves the whole settings record.
            UpdateCommSettings();
        }

        /// <summary>
        /// 

        /// ComboBox.CheckedChanged 

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
    void cbxSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
          
        }

     /// <summary>
    /// 

    /// ComboBox.CheckedChanged 

    /// </summary >
   /// <param name=" sender "></param >
       /// <param name=" e "></param >
  void cbxFile_Encoding_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the encoding saves the whole settings record.
            UpdateCommSettings();
        }

        /// <summary>
        /// 

        /// 按鈕 -> 開啟檔案目錄 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
    void btnFile_Directory_Click(object sender, EventArgs e)
        {
            // Picks the output file. The name is only stored and saved here; CheckOutputFile
            // checks its folder when Send is pressed. Cancel keeps the current name.
            SaveFileDialog dlg = new SaveFileDialog();

            ReleaseFocus();

            dlg.Filter = "Data File(*.txt)|*.txt|All File(*.*)|*.*";

            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                txtFile_Directory.Text = dlg.FileName;
              
                UpdateCommSettings();
            }
            dlg.Dispose();
            dlg = null;
        }

        /// <summary>
        /// 

        /// 滑鼠左鍵按下 -> 更新 Com Port
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
    private void cbxComport_MouseDown(object sender, MouseEventArgs e)
        {
            
            // The list is rebuilt on each click so newly attached ports appear. Serial/USB mode
            // always offers AUTO, and the Bluetooth modes offer it only while Other Connect is
            // off.
            if (cbxDownload.SelectedIndex == 0)
            {
                ReflashCommInfo(true);
                   return;
            }
            ReflashCommInfo(!chkOtherConnect.Checked);
     
        }

        /// <summary>
        /// 

        /// 按鈕 -> 開啟設定表單 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
     void btnConvert_Click(object sender, EventArgs e)
        {
            // Opens the conversion form as a modal dialog and disposes of it when it closes.
            frmDataConvert frm = new frmDataConvert();

            frm.ShowDialog();
            frm.Dispose();
            frm = null;
        }

        private void cbxDownload_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rearranges the form for the chosen interface, copies the index into Download_Mode,
            // then saves. Case 0 hides every Bluetooth control. Case 1 (Master) shows the PC MAC
            // and PC PIN, and case 2 (Slave) shows the device MAC list and its PIN, both unless
            // Other Connect is checked. With Other Connect checked, the port list is enabled and
            // lacks AUTO.
            switch (cbxDownload.SelectedIndex)
            {
                case 0:
                    // The combo box is disabled while the list is rebuilt and enabled again at the
                    // end of the handler.
                    cbxDownload.Enabled = false;
                    ReflashCommInfo(true);
                    // Choosing any mode other than Master sets MasterExit, which ends
                    // SeachMaster's wait.
                    MasterExit = true;
                    cbxComport.Enabled = true;
                    cbxDevicesMac.Visible = false;
                    lblDeviceMac.Visible = false;
                    txtDevicesPIN.Visible = false;
                    lblDevicePIN.Visible = false;
                    txtPCPin.Visible = false;
                    lblPCMac.Visible = false;
                    chkOtherConnect.Visible = false;
                    lblMsg.Text = "";
                    btnSend.Visible = true;
                    break;
                case 1:  //Master
                    ReflashCommInfo(!chkOtherConnect.Checked);
                    // If the port box is empty after the rebuild, the first entry is selected;
                    // that entry is AUTO when it was added.
                    if (cbxComport.Text == "")
                    {
                        cbxComport.SelectedIndex = 0;
                    }
                    cbxComport.Enabled = chkOtherConnect.Checked;
                    cbxDevicesMac.Visible = false;
                    // Master mode reuses lblDeviceMac as the "PC Mac :" caption beside lblPCMac,
                    // and Slave mode sets the caption back.
                    lblDeviceMac.Text = "PC Mac :";
                    lblDeviceMac.Visible = !chkOtherConnect.Checked;
                    txtDevicesPIN.Visible = false;
                    txtPCPin.Visible = !chkOtherConnect.Checked;
                    lblDevicePIN.Visible = !chkOtherConnect.Checked;
                    lblPCMac.Visible = !chkOtherConnect.Checked;
                    chkOtherConnect.Visible = true;

                    if (!chkOtherConnect.Checked)
                    {
                        // A 12-character address from BT.GetDevicInformtion is shown with
                        // separators. Anything else shows "No MAC" and Message[62].
                        string mac_addr = BT.GetDevicInformtion();

                        if (mac_addr.Length == 12)
                        {
                            // Each insertion adds three characters, so the next pair starts five
                            // places later. "001122334455" becomes "00 : 11 : 22 : 33 : 44 : 55"
                            // after insertions at 2, 7, 12, 17 and 22.
                            for (int x = 0; x < 5; x++)
                                mac_addr = mac_addr.Insert((x * 5) + 2, " : ");
                            
                            lblPCMac.Text = mac_addr;
                        }
                        else 
                        {
                            lblPCMac.Text = "No MAC";
                            lblMsg.Text = frmMain.Message[62];
                        }
                    
                    }

                    break;
                case 2: //SPP Slave
                    cbxDownload.Enabled = chkOtherConnect.Checked;
                    ReflashCommInfo(!chkOtherConnect.Checked);
                    MasterExit = true;
                    lblDeviceMac.Text = "Device Mac :";
                    if (cbxComport.Text == "")
                    {
                        cbxComport.SelectedIndex = 0;
                    }
                    cbxComport.Enabled = chkOtherConnect.Checked;
                    lblPCMac.Visible = false;
                    cbxDevicesMac.Visible = !chkOtherConnect.Checked;
                    lblDeviceMac.Visible = !chkOtherConnect.Checked;
                    txtDevicesPIN.Visible = !chkOtherConnect.Checked;
                    lblDevicePIN.Visible = !chkOtherConnect.Checked;
                    txtPCPin.Visible = false;
                    chkOtherConnect.Visible = true;
                    cbxDownload.Enabled = true;
                    lblMsg.Text = "";
                    btnSend.Visible = true;
                    break;
            }
            // The worker reads the mode from this copy.
            Download_Mode = cbxDownload.SelectedIndex;

            // If the list text is empty, the first MAC entry is selected, which in turn loads its
            // PIN.
            DeviceMacControl();

            UpdateCommSettings();
            cbxDownload.Enabled = true;
            // In Master mode, the enabled state of the Send button is left as it was.
            if (cbxDownload.SelectedIndex != 1)
            {
                btnSend.Enabled = true;
            }
        }

        private void chkOtherConnect_CheckedChanged(object sender, EventArgs e)
        {
            // Other Connect means the port is chosen by hand: the list is enabled and AUTO is left
            // out. With it off, the Bluetooth modes fill in the port themselves.
            cbxComport.Enabled = chkOtherConnect.Checked;
            switch (cbxDownload.SelectedIndex)
            {
                case 0: //RS232/USB VCOM
                    ReflashCommInfo(true);
                    txtPCPin.Visible = false;
                    break;
                case 1: // RF SPP Master                 
                    lblPCMac.Visible = !chkOtherConnect.Checked;
                    lblDeviceMac.Visible = !chkOtherConnect.Checked;
                    txtPCPin.Visible = !chkOtherConnect.Checked;
                    ReflashCommInfo(!chkOtherConnect.Checked);
                    if (!chkOtherConnect.Checked)
                    {
                        // Formats the PC address with separators in the same way as in
                        // cbxDownload_SelectedIndexChanged.
                        string mac_addr = BT.GetDevicInformtion();

                        if (mac_addr.Length == 12)
                        {
                            for (int x = 0; x < 5; x++)
                                mac_addr = mac_addr.Insert((x * 5) + 2, " : ");
                            
                            lblPCMac.Text = mac_addr;
                        }
                        else
                        {
                            lblPCMac.Text = "No MAC";
                            lblMsg.Text =frmMain.Message[62];
                        }
                       
                    }
                       
                    break;
                case 2:
                    cbxDevicesMac.Visible = !chkOtherConnect.Checked;
                    lblDeviceMac.Visible = !chkOtherConnect.Checked;
                    txtDevicesPIN.Visible = !chkOtherConnect.Checked;
                    lblDevicePIN.Visible = !chkOtherConnect.Checked;
                    ReflashCommInfo(!chkOtherConnect.Checked);
                    txtPCPin.Visible = false;
                    break;
            }
            // Selects the first port when the rebuild left the box empty, then saves the new
            // state.
            if (cbxComport.Text == "")
            {
                cbxComport.SelectedIndex = 0;
            }
            UpdateCommSettings();
        }

        private void btnVisible_Click(object sender, EventArgs e)
        {
               // Hides the read-timing controls and stores Visible = 0. They then stay hidden on
               // the next load and are no longer written back on Send or on close.
               string filePath = Application.StartupPath + "\\ReadSettings.set";

            Config.ContentWrite("Data Reader_settings", "Visible", "0", filePath);

            lblStartime.Visible = false;
            lblReadtime.Visible = false;
            txtStartReadtime.Visible = false;
            txtReadtime.Visible = false;
            btnVisible.Visible = false;
        }

        private void txtStartReadtime_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace reach the box; setting Handled to
            // true drops any other key.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void txtDataReadtime_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as txtStartReadtime_KeyPress: digits and control keys only.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void txtPCPin_TextChanged(object sender, EventArgs e)
        {
            // With fewer than four characters, the box shows the error icon and the highlight.
            // Reaching four clears the errors of errorProvider1 on every control, including the
            // device PIN box.
            if (txtPCPin.Text.Length < 4)
            {
                errorProvider1.SetError(txtPCPin, "Please the enter greater than 4 Character length !!");
                txtPCPin.BackColor = SetColor;
            }
            else
            {
                errorProvider1.Clear();
            }
        }

        private void txtPCPin_KeyDown(object sender, KeyEventArgs e)
        {
            // Highlights the box while its text is still shorter than four characters.
            if (txtPCPin.Text.Length < 4)
            {
                txtPCPin.BackColor = SetColor;
            }
        }

        private void txtPCPin_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts digits, control keys and letters. Any other key is dropped, and a tooltip
            // listing the allowed characters appears near the end of the text, placed at about 8
            // pixels per character.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || char.IsUpper(e.KeyChar) || char.IsLower(e.KeyChar))
            {
                if (txtPCPin.Text.Length < 4)
                {
                    txtPCPin.BackColor = SetColor;
                }
                e.Handled = false;
                toolTip1.Hide(txtPCPin);
            }
            else
            {
                e.Handled = true;
                toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ Z ] or [ a ~ z ]", txtPCPin, txtPCPin.Text.Length * 8, 23);
            }

        }

        void hComm_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Shows the serial error event's arguments in a message box. SerialPort raises this
            // event on a secondary thread, not on the UI thread.
            MessageBox.Show(e.ToString());
        }

        #region [*** Function : Database ***]
        /// <summary>
        /// 

        /// 初始化資料庫連線 
  

        /// </summary >
  /// <param name=" fn "></param >
        private void dbinit(string fn)
        {
            try
            {
                // Opens the file at fn through the Jet 4.0 OLE DB provider into the shared cnn.
                // Errors reach the caller unchanged.
                cnn = new OleDbConnection("provider=microsoft.jet.oledb.4.0;data source=" + fn);
                cnn.Open();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 

        /// 釋放資料庫連線 
  

        /// </summary >
        private void dbRelease()
        {
            // Closes and clears cnn. ReadComSetting tests it for null to tell whether a connection
            // is still open.
            cnn.Close();
            cnn = null;
        }
        #endregion

        #region [*** Function : ByteConvert ***]
        private string ArrayToPrompting(byte[] data, int offset, int length)
        {
            // Turns a stored settings blob into text. The bytes are read as the system ANSI code
            // page, re-encoded as UTF-8 and decoded, and the string is cut at its first NUL.
            byte[] callData = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.UTF8, data);
            string callStr = System.Text.Encoding.UTF8.GetString(callData);
            int ptr_find = callStr.IndexOf("\0");
            if (ptr_find >= 0)
            {
                callStr = callStr.Substring(0, ptr_find);
            }
 
            return callStr;
        }

        private void PromptingToArray(string str, ref byte[] data)
        {
            // Reverse of ArrayToPrompting: the string is converted from UTF-16 to the system ANSI
            // code page and copied into a newly sized array. Characters that code page lacks may
            // not survive the conversion.
            byte[] callData = System.Text.Encoding.Unicode.GetBytes(str);
            byte[] targData = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, callData);
            data = new byte[targData.Length];
            memset(ref data, 0, 0, data.Length);
            System.Array.Copy(targData, 0, data, 0, targData.Length);
        }
        #endregion

        #region [*** Function : 介面 ***]
        private void Initialize()
        {
            // Applies the language texts and selects the first entry of each list. ReadComSetting
            // then overwrites them with the stored record when it can be read.
            frmMain.LanguageSetting(this);
           
            cbxFile_SaveMode.SelectedIndex = 0;
            cbxFile_Encoding.SelectedIndex = 0;
            cbxBaudrate.SelectedIndex = 0;
            cbxDownload.SelectedIndex = 0;
            ReflashCommInfo(true);
            ReadComSetting();
        }

        private void memset(ref byte[] data, byte value, int offset, int length)
        {
            // Sets data[offset] up to data[length - 1] to value. Callers pass offset 0 and the
            // array length, which clears the whole array.
            for (int i = offset; i < length; i++)
            {
                data[i] = value;
            }
        }

        private bool memcmp(byte[] source, int source_offset, byte[] target, int target_offset, int length)
        {
            // Returns true when length bytes match from the two offsets; the first difference ends
            // the loop. Both arrays must hold offset + length bytes, or indexing throws.
            bool status = true;

            for (int i = 0; i < length; i++)
            {
                if (source[source_offset + i] != target[target_offset + i])
                {
                    status = false;
                }

                if (!status)
                {
                    break;
                }
            }

            return status;
        }

        private void ReleaseFocus()
        {
            // Focusing a label moves the caret out of the edit boxes and combo boxes.
            lblFile_Directory.Focus();
        }

        /// <summary>
        /// 

        /// 更新 COM Port 資訊
  

        /// </summary >
  /// <param name=" addAuto "></param >
        private void ReflashCommInfo(bool addAuto)
        {
            // Rebuilds the port list from the sorted system names, with "AUTO" at index 0 when
            // addAuto is set. It then restores the previous text or selects the first entry. With
            // no ports and addAuto false, the list stays empty.
            List<string> PortNames = new List<string>();
            string OrgDefaultPort = cbxComport.Text;
            GetSerialPortNames(ref PortNames);

            cbxComport.Items.Clear();
            cbxComport.Text = "";
            for (int i = 0; i < PortNames.Count; i++)
            {
                cbxComport.Items.Add(PortNames[i]);
            }

            if (addAuto)
            {
                cbxComport.Items.Insert(0, "AUTO");
            }

            if (cbxComport.Items.Count > 0)
            {
                if (OrgDefaultPort != "")
                {
                    cbxComport.Text = OrgDefaultPort;
                }
                else
                {
                    cbxComport.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 

        /// 讀取通訊設定 
  

        /// </summary >
        private void ReadComSetting()
        {
            OleDbCommand dbCommand;
            string[] msgSplit = new string[0];
            bool status = false;
            string strContent = "";

            // Reads the 'Data Trandfer' record, whose 0x03-separated fields are written by
            // UpdateCommSettings in this order: port, baud rate, interface index, file path,
            // save-mode index, the Return, Line-Feed and View flags as "1" or "0", encoding index,
            // MAC index, Other Connect flag, and the port again.
            dbinit(m_DevFile);             // 初始化資料庫連線
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Data Trandfer';";
            dbReader = dbCommand.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] callData = (byte[])dbReader["Content"];
                strContent = ArrayToPrompting(callData, 0, callData.Length);
                msgSplit = strContent.Split('\x03');

                // A record with fewer than 11 fields is ignored, and the defaults below are used.
                if (msgSplit.Length >= 11)
                {
                    cbxComport.Text = msgSplit[0];
                    cbxBaudrate.Text = msgSplit[1];
                    // Setting these indexes fires the selection handlers. Their saves do nothing
                    // because started is still true.
                    cbxDownload.SelectedIndex = int.Parse(msgSplit[2]);
                    txtFile_Directory.Text = msgSplit[3];
                    cbxFile_SaveMode.SelectedIndex = int.Parse(msgSplit[4]);
                    chkFile_Return.Checked = msgSplit[5] == "1";
                    chkFile_LineFeed.Checked = msgSplit[6] == "1";
                    chkFile_ViewData.Checked = msgSplit[7] == "1";
                    if (msgSplit.Length > 8)
                    {
                        cbxFile_Encoding.SelectedIndex = int.Parse(msgSplit[8]);
                    }
                    // With Other Connect on, the twelfth field, when present, restores the port
                    // that was chosen by hand.
                    if (msgSplit.Length >= 11 && msgSplit[10] == "1")
                    {
                        chkOtherConnect.Checked = true;
                        if (msgSplit.Length >= 12)
                        {
                            cbxComport.Text = msgSplit[11];
                        }
                    }
                    // The connection is released before the three list readers run, because each
                    // of them opens the shared cnn again.
                    dbCommand = null;             // 還原資源
                    dbRelease();                  // 釋放資料庫連線
                    try
                    {
                        ReadBTMAC();
                        ReadBTPIN();
                        ReadBTCOM();
                        // Field 9 picks both the MAC entry and its PIN. Any exception here, such
                        // as an index outside either list, sends the form to the defaults below.
                        cbxDevicesMac.SelectedIndex =int.Parse( msgSplit[9]);
                        txtDevicesPIN.Text = PIN_Code_Record[int.Parse(msgSplit[9])].ToString();
                        status = true;

                    }
                    catch
                    {
                        status = false;
                    }
                }
            }

            
            if (!status)
            {
                // When no usable record was found, every control goes back to its first entry or
                // its checked state. A connection still open from the failed read is released
                // below.
                cbxComport.SelectedIndex = 0;
                cbxBaudrate.SelectedIndex = 0;
                cbxDownload.SelectedIndex = 0;
                txtFile_Directory.Text = "";
                cbxFile_SaveMode.SelectedIndex = 0;
                cbxFile_Encoding.SelectedIndex = 0;
                chkFile_Return.Checked = true;
                chkFile_LineFeed.Checked = true;
                chkFile_ViewData.Checked = true;                
                // The lists are loaded here too; PIN and COM first, because selecting the first
                // MAC reads both.
                if (cnn != null)
                    dbRelease();
                ReadBTPIN();
                ReadBTCOM();
                ReadBTMAC();
            }
        }

        //讀取預設的MAC,COM,Pin資訊，如果沒有則使用獨有的資訊
        private void ReadBTMAC()
        {
            // Fills cbxDevicesMac from the first five 0x03-separated fields of the 'BT MAC'
            // record. A missing or shorter record gives five placeholder addresses, "A1 : B1 : C1
            // : D1 : E1 : F1" up to the same pattern with 5, with the first one selected.
            OleDbCommand dbCommand;
            string[] msgSplit = new string[0];
            bool status = false;
            string strContent = "";
            string data_name = "BT MAC";

            
            dbinit(m_DevFile);             // 初始化資料庫連線
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '"+data_name+"';";
            dbReader = dbCommand.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] callData = (byte[])dbReader["Content"];
                strContent = ArrayToPrompting(callData, 0, callData.Length);
                msgSplit = strContent.Split('\x03');

                if (msgSplit.Length >= 5)
                {
                    try
                    { 
                        cbxDevicesMac.Items.Clear();
                        for (int i = 0; i < 5; i++)
                        {
                            cbxDevicesMac.Items.Add(msgSplit[i]);
                        }
                        status = true;

                    }
                    catch
                    {
                        status = false;
                    }
                }
            }


            if (!status)
            {
                //預設值
                cbxDevicesMac.Items.Clear();
                for (int i = 1; i < 6; i++)
                {
                    cbxDevicesMac.Items.Add("A"+i.ToString()+" : B"+i.ToString()+" : C"+i.ToString()+" : D"+i.ToString()+" : E"+i.ToString()+" : F"+i.ToString());
                    cbxDevicesMac.SelectedIndex = 0;
                }
            }

            dbCommand = null;             // 還原資源
            dbRelease();                  // 釋放資料庫連線
        }

        private void ReadBTPIN()
        {
            // Loads PIN_Code_Record from the five PINs of the 'BT PIN' record. When the record has
            // exactly six fields, as UpdateBTPIN writes it, the sixth field fills txtPCPin.
            OleDbCommand dbCommand;
            string[] msgSplit = new string[0];
            bool status = false;
            string strContent = "";
            string data_name = "BT PIN";


            dbinit(m_DevFile);             // 初始化資料庫連線
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '"+ data_name +"';";
            dbReader = dbCommand.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] callData = (byte[])dbReader["Content"];
                strContent = ArrayToPrompting(callData, 0, callData.Length);
                msgSplit = strContent.Split('\x03');

                if (msgSplit.Length>=5)
                {
                    try
                    {
                        PIN_Code_Record.Clear();
                        for (int i = 0; i < 5; i++)
                        {
                            PIN_Code_Record.Add(msgSplit[i]);
                        }
                        if (msgSplit.Length == 6)
                        {
                            txtPCPin.Text = msgSplit[5];
                        }
                        status = true;

                    }
                    catch
                    {
                        status = false;
                    }
                }
            }


            if (!status)
            {
                // Fallback PINs step by 11111111 from 12345678, giving 12345678, 23456789,
                // 34567900, 45679011 and 56790122. They are appended to the list as it stands.
                int pin = 12345678;
              
          
                for (int i = 1; i < 6; i++)
                {
                    PIN_Code_Record.Add(pin.ToString());
                    pin = pin + 11111111;
                }
                txtDevicesPIN.Text =PIN_Code_Record[0].ToString();
                txtPCPin.Text = "12345678";
            }

            dbCommand = null;             // 還原資源
            dbRelease();                  // 釋放資料庫連線
        }

        private void ReadBTCOM()
        {
            // Loads RecordBTComPort from the first five fields of the 'BT COM' record; otherwise
            // five "COM" entries are appended.
            OleDbCommand dbCommand;
            string[] msgSplit = new string[0];
            bool status = false;
            string strContent = "";
            string data_name = "BT COM";
            
            dbinit(m_DevFile);             // 初始化資料庫連線
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + data_name + "';";
            dbReader = dbCommand.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] callData = (byte[])dbReader["Content"];
                strContent = ArrayToPrompting(callData, 0, callData.Length);
                msgSplit = strContent.Split('\x03');

                if (msgSplit.Length >= 5)
                {
                    try
                    {
                        RecordBTComPort.Clear();
                        for (int i = 0; i < 5; i++)
                        {
                            RecordBTComPort.Add(msgSplit[i]);
                        }
                        status = true;

                    }
                    catch
                    {
                        status = false;
                    }
                }
            }


            if (!status)
            {
                for (int i = 1; i < 6; i++)
                {
                    RecordBTComPort.Add("COM");
                }
            }

            dbCommand = null;             // 還原資源
            dbRelease();                  // 釋放資料庫連線
        }


        /// <summary>
        /// 

        /// 更新通訊設定 
  

        /// </summary >
        private void UpdateCommSettings()
        {
            // Does nothing during loading; see started.
            if (started)
            {
                return;
            }

            OleDbCommand dbCommand;
            byte[] callData = new byte[0];
            bool status = false;
            string strTempSendStr = "";

            #region [*** 設定值 -> 字串 ***]
            // Builds the 'Data Trandfer' record in the field order that ReadComSetting expects.
            // Each field ends with 0x03, so splitting gives the fields by index.
            strTempSendStr = cbxComport.Text + '\x03'
                   + cbxBaudrate.Text + '\x03'
                   + cbxDownload.SelectedIndex.ToString() + '\x03'
                   + txtFile_Directory.Text.Trim() + '\x03'
                   + cbxFile_SaveMode.SelectedIndex.ToString() + '\x03'
                   + (chkFile_Return.Checked ? '1' : '0') + '\x03'
                   + (chkFile_LineFeed.Checked ? '1' : '0') + '\x03'
                   + (chkFile_ViewData.Checked ? '1' : '0') + '\x03'
                   + cbxFile_Encoding.SelectedIndex.ToString() + '\x03';
            // The MAC index, the Other Connect flag and the port are appended, and the three list
            // records are saved, all inside a try. If any step throws, the rest is skipped and the
            // shorter record is still saved.
            try
            {
                 strTempSendStr = strTempSendStr + cbxDevicesMac.SelectedIndex.ToString() + '\x03';

                 if (chkOtherConnect.Checked)
                 {
                     strTempSendStr = strTempSendStr + '1';
                 }
                 else
                 {
                     strTempSendStr = strTempSendStr + '0';
                 }

                 strTempSendStr = strTempSendStr + '\x03' + cbxComport.Text;
                 // The three list records are written before this method's own dbinit, because
                 // each of them opens and releases the shared connection itself.
                 UpdateBTMAC();
                 UpdateBTPIN();
                 UpdateBTCOM();
            }
            catch
            {
            
            }
            PromptingToArray(strTempSendStr, ref callData);
            #endregion

            // An existing row is updated, otherwise a new one is inserted; the content is passed
            // as a binary parameter.
            dbinit(m_DevFile);             // 初始化資料庫連線

            #region [*** 檢查設定是否存在資料庫中 ***]
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Data Trandfer';";
            dbReader = dbCommand.ExecuteReader();
            status = dbReader.Read();
            #endregion

            #region [*** 更新設定資料 ***]
            dbCommand = null;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;

            if (!status)
            {
                dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('Data Trandfer',@btyContent);";
            }
            else
            {
                dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = 'Data Trandfer';";
            }

            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = callData;
            dbCommand.ExecuteNonQuery();
            #endregion

            dbCommand = null;             // 還原資源
            dbRelease();                  // 釋放資料庫連線

            // Saving ends the edit highlight of the MAC and PIN boxes.
            txtDevicesPIN.BackColor = SetColorEnd;
            cbxDevicesMac.BackColor = SetColorEnd;
        }

        private void UpdateBTMAC()
        {
            OleDbCommand dbCommand;
            bool status = false;
            byte[] callData = new byte[0];
            string strTempSendStr = "";
            string data_name="BT MAC";
            #region [*** 設定值 -> 字串 ***]
            try
            {
                // Joins every MAC entry, upper-cased, with 0x03 between entries and none after the
                // last. An empty list throws on Items[-1] inside the try, and an empty record is
                // saved.
                for (int i = 0; i < cbxDevicesMac.Items.Count - 1; i++)
                {
                
                 strTempSendStr = strTempSendStr + cbxDevicesMac.Items[i].ToString().ToUpper()+ '\x03';

                }
                strTempSendStr = strTempSendStr + cbxDevicesMac.Items[cbxDevicesMac.Items.Count-1].ToString().ToUpper();
            }
            catch
            {
              
            }
           
            PromptingToArray(strTempSendStr, ref callData);
            #endregion

            // Same insert-or-update as in UpdateCommSettings, for the 'BT MAC' row.
            dbinit(m_DevFile);             // 初始化資料庫連線

            #region [*** 檢查設定是否存在資料庫中 ***]
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + data_name + "';";
            dbReader = dbCommand.ExecuteReader();
            status = dbReader.Read();
            #endregion

            #region [*** 更新設定資料 ***]
            dbCommand = null;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;

            if (!status)
            {
                dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + data_name + "',@btyContent);";
            }
            else
            {
                dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + data_name + "';";
            }

            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = callData;
            dbCommand.ExecuteNonQuery();
            #endregion

            dbCommand = null;             // 還原資源
            dbRelease();                  // 釋放資料庫連線
        }
        private void UpdateBTPIN()
        {
            OleDbCommand dbCommand;
            bool status = false;
            byte[] callData = new byte[0];
            string strTempSendStr = "";
            string data_name = "BT PIN";
            #region [*** 設定值 -> 字串 ***]
            try
            {
                // Writes one PIN per MAC entry, each followed by 0x03, then the PC PIN as the last
                // field. ReadBTPIN reads that field back when it finds exactly six fields.
                for (int i = 0; i < cbxDevicesMac.Items.Count; i++)
                {

                    strTempSendStr = strTempSendStr + PIN_Code_Record[i].ToString().ToUpper() + '\x03';

                }
                strTempSendStr = strTempSendStr + txtPCPin.Text.ToUpper().Trim();//存入個人PIN
            }
            catch
            {

            }

            PromptingToArray(strTempSendStr, ref callData);
            #endregion

            // Same insert-or-update as in UpdateCommSettings, for the 'BT PIN' row.
            dbinit(m_DevFile);             // 初始化資料庫連線

            #region [*** 檢查設定是否存在資料庫中 ***]
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + data_name + "';";
            dbReader = dbCommand.ExecuteReader();
            status = dbReader.Read();
            #endregion

            #region [*** 更新設定資料 ***]
            dbCommand = null;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;

            if (!status)
            {
                dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + data_name + "',@btyContent);";
            }
            else
            {
                dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + data_name + "';";
            }

            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = callData;
            dbCommand.ExecuteNonQuery();
            #endregion

            dbCommand = null;             // 還原資源
            dbRelease();                  // 釋放資料庫連線
        }

        private void UpdateBTCOM()
        {
            OleDbCommand dbCommand;
            bool status = false;
            byte[] callData = new byte[0];
            string strTempSendStr = "";
            string data_name = "BT COM";
            #region [*** 設定值 -> 字串 ***]
            try
            {
                // Writes one upper-cased RecordBTComPort entry per MAC entry, separated by 0x03,
                // in the same layout as UpdateBTMAC.
                for (int i = 0; i < cbxDevicesMac.Items.Count - 1; i++)
                {

                    strTempSendStr = strTempSendStr + RecordBTComPort[i].ToString().ToUpper() + '\x03';

                }
                strTempSendStr = strTempSendStr + RecordBTComPort[cbxDevicesMac.Items.Count - 1].ToString().ToUpper();
            }
            catch
            {
            }

            PromptingToArray(strTempSendStr, ref callData);
            #endregion

            // Same insert-or-update as in UpdateCommSettings, for the 'BT COM' row.
            dbinit(m_DevFile);             // 初始化資料庫連線

            #region [*** 檢查設定是否存在資料庫中 ***]
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + data_name + "';";
            dbReader = dbCommand.ExecuteReader();
            status = dbReader.Read();
            #endregion

            #region [*** 更新設定資料 ***]
            dbCommand = null;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;

            if (!status)
            {
                dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + data_name + "',@btyContent);";
            }
            else
            {
                dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + data_name + "';";
            }

            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = callData;
            dbCommand.ExecuteNonQuery();
            #endregion

            dbCommand = null;             // 還原資源
            dbRelease();                  // 釋放資料庫連線
        }

        private void ControlStatus(bool status)
        {
            // false locks both group boxes and shows Cancel in the Send button's place during a
            // transfer; true restores them.
            gbxFile.Enabled = status;
           
            gbxCommunication.Enabled = status;
           
            btnCancel.Visible = !status;
        }

        /// <summary>
        /// 

        /// 字串 -> 位元陣列 - ASCII 碼  
  

        /// </summary >
  /// <param name=" str "></param >
  /// <param name=" data "></param >
        private void StrToByteArray(string str, ref byte[] data)
        {
            // Zeroes the existing array, then writes the ASCII bytes of str into it; characters
            // outside ASCII become '?'. The array is not resized, so it must be at least as long
            // as str.
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();

            byte[] callData = asciiEncoding.GetBytes(str);
            memset(ref data, 0, 0, data.Length);
            System.Array.Copy(callData, 0, data, 0, callData.Length);
        }

        /// <summary>
        /// 

        /// 位元陣列 -> 字串
  

        /// </summary >
  /// <param name=" data "></param >
  /// <param name=" offset "></param >
  /// <param name=" length "></param >
        /// <returns ></returns >
        private string ByteArrayToString(byte[] data, int offset, int length)
        {
            // Copies length bytes from offset and turns NUL bytes into spaces, so a record keeps
            // its full width instead of being cut short. The bytes are then read as the system
            // ANSI code page.
            byte[] tempData = new byte[length];
            byte[] callData = new byte[0];
            string callStr = "";
            int ptr_find = -1;

            System.Array.Copy(data, offset, tempData, 0, length);
        
            for (int i = 0; i < length; i++)
            {
                if (tempData[i] == 0)
                {
                    tempData[i] = 0x20;
                }
            }

            callData = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.UTF8, tempData);
            callStr = System.Text.Encoding.UTF8.GetString(callData);

            ptr_find = callStr.IndexOf("\0");
            if (ptr_find >= 0)
            {
                callStr = callStr.Substring(0, ptr_find);
            }

            return callStr;
        }
        #endregion
        /// <summary>
        /// 

        /// 取得目前 COM Ports 
  

        /// </summary >
  /// <param name=" PortNames "></param >
        public void GetSerialPortNames(ref List<string> PortNames)
        {
            // Fills PortNames with the system's serial port names through the Visual Basic
            // Computer.Ports object. They are sorted as strings, so "COM10" comes before "COM2".
            if (PortNames == null)
                PortNames = new List<string>();
            else
                PortNames.Clear();
            Microsoft.VisualBasic.Devices.Computer c = new Microsoft.VisualBasic.Devices.Computer();
            foreach (string sPort in c.Ports.SerialPortNames)
            {
                PortNames.Add(sPort);
            }
            PortNames.Sort();
        }

        /// <summary>
        /// 

        /// 開啟 COM Port 
  

        /// </summary >
  /// <param name=" Port "></param >
  /// <param name=" BaudRate "></param >
  /// <param name=" Parity "></param >
  /// <param name=" DataBits "></param >
  /// <param name=" StopBits "></param >
  /// <param name=" RtsEnable "></param >
  /// <param name=" DtrEnable "></param >
        /// <returns ></returns >
        public bool PortOpen(string Port, int BaudRate, Parity Parity, int DataBits, StopBits StopBits, bool RtsEnable, bool DtrEnable)
        {
            // An open port is reused as it is, so the requested settings apply only when a new
            // port is opened.
            if (hComm.IsOpen)
            {
                return IsOpen = true;
            }

            // Each open builds a new SerialPort in hComm, with no handshake and a received event
            // after every byte.
            hComm = new SerialPort();
            try
            {
                hComm.PortName = Port;
                hComm.BaudRate = BaudRate;
                hComm.Parity = Parity;
                hComm.DataBits = DataBits;
                hComm.StopBits = StopBits;
                hComm.RtsEnable = RtsEnable;
                hComm.DtrEnable = DtrEnable;
                hComm.Handshake = Handshake.None;
                hComm.ReceivedBytesThreshold = 1;
            }
            catch
            {
                IsOpen = false;
            }
            try
            {
                // IsOpen ends true only if Open succeeds. A failure while setting properties or
                // opening leaves it false.
                if (!hComm.IsOpen && hComm != null)
                {
                    hComm.Open();
                    IsOpen = true;
                    System.Threading.Thread.Sleep(1);
                }
            }
            catch
            {
                IsOpen = false;
            }

         

            return IsOpen;
        }


        /// <summary>
        /// 

        /// 關閉 COM Port 
  

        /// </summary >
        public void PortClose()
        {
            // Closing a port that is not open does nothing. Otherwise IsOpen becomes false even
            // when Close throws.
            if (!hComm.IsOpen)
            {
                return;
            }
            try
            {
                if (hComm != null)
                {
                    hComm.Close();
                    IsOpen = false;
                }
            }
            catch
            {
                IsOpen = false;
            }
        }

        /// <summary>
        /// 

        /// 取的 Port 狀態 
  

        /// </summary >
        /// <returns ></returns >
        public bool PortStatus
        {
            get { return IsOpen; }
        }

        /// <summary>
        /// 

        /// 將資料傳送至 COM Port 上 
  

        /// </summary >
  /// <param name=" SendArray "></param >
  /// <param name=" Offset "></param >
  /// <param name=" Count "></param >
        public bool WritePort(byte[] SendArray, int Offset, int Count)
        {
            // Discards both buffers before every write, so any unread input is lost and callers
            // read only after writing. Returns false when the port is closed or the write throws,
            // which includes a write timeout after 3 s.
            if (!hComm.IsOpen)
            {
                return false;
            }
            bool status = false;
            try
            {
                hComm.DiscardInBuffer();
                hComm.DiscardOutBuffer();
                hComm.WriteTimeout = 3000;
                hComm.Write(SendArray, Offset, Count);
                status = true;
            }
            catch
            {
                status = false;
            }

            return status;

        }

        public int ReadPortSize(int recTimeOut)
        {
            // Scans incoming bytes for the 0xBD marker and returns the 16-bit length after it, low
            // byte first: 0xBD 0x10 0x01 gives 0x10 + 0x01 × 256 = 272. Bytes before the marker
            // are consumed and lost. Returns 0 on timeout, on cancel or when the port is closed.
            int msg_length = 0;

            if (!hComm.IsOpen)
            {
                return msg_length;
            }

            byte temp;
            byte low = 0;
            byte high = 0;
            bool protocol_find = false;
            
            int loop = 0;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();
        
            while (true)
            {
                // recTimeOut counts from the start of the call, not from the last byte received.
                if (stopwatch.ElapsedMilliseconds > recTimeOut || exitDownload)
                {
                    break;
                }
              
                if (hComm.BytesToRead > 0)
                {
                    temp = (byte)hComm.ReadByte();
                    //當找到 0xbd時，接下來兩個 byte 為長度 (低位在前)
                    if (protocol_find)
                    {
                        if (loop == 0)
                        {
                            low = temp;
                        }
                        else
                        {                          
                            high = temp;
                            msg_length =low + (high * 256);
                            break;
                        }
                        loop++;
                    }
                    else if(temp==0xbd)
                    {
                        protocol_find = true;
                    }                 
                }
            }

            stopwatch.Stop();
            return msg_length;
        }


        public void ReadPort(ref byte[] RecvBty, int recTimeOut,int Count)
        {
            if (!hComm.IsOpen)
            {
                return;
            }

            // Collects bytes until exactly Count have arrived, until recTimeOut passes with no new
            // data, or until cancel; each chunk restarts the timer. With Count 0, as after
            // ReadPortSize times out, the loop ends after one pass unless bytes arrive during it.
            // RecvBty is left unchanged when the port is closed.
            List<byte> ByteArray = new List<byte>();
            int tarLength = Count;
            int i = 0;
            int numAvailData = 0;
            
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();
           
            do
            {
                if (stopwatch.ElapsedMilliseconds > recTimeOut||exitDownload)
                {
                    break;
                }

                if (hComm.BytesToRead > 0)
                {
                    i = 0;
                    numAvailData = hComm.BytesToRead;
                    byte[] tempdata = new byte[numAvailData];
                    numAvailData = hComm.Read(tempdata, 0, numAvailData);
                  
                    while (i < numAvailData)
                    {
                        ByteArray.Add(tempdata[i++]);
                    }
                    
                    stopwatch.Restart();
                }
              
            } while ((!exitDownload)&&(ByteArray.Count != tarLength));

            stopwatch.Stop();

            RecvBty = ByteArray.ToArray();
        }

        public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count, bool DataType)
        {
            if (!hComm.IsOpen)
            {
                return;
            }

            // Reads one byte at a time until the target count is reached, until recTimeOut passes
            // in silence, or until cancel. With DataType true, the first byte sets the target: a
            // first byte of 10 makes it 12 bytes. With DataType false, Count is the target.
            List<byte> ByteArray = new List<byte>();
            int tarLength = Count;

            if (DataType)
            {
                tarLength = -1;
            }
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();
           
            do
            {
                if (stopwatch.ElapsedMilliseconds > recTimeOut||exitDownload)
                {
                    break;
                }

                if (hComm.BytesToRead > 0)
                {
                    hComm.ReadTimeout = 3000;
                    ByteArray.Add((byte)hComm.ReadByte());
                  
                    stopwatch.Restart();

                    if (DataType && tarLength == -1)
                    {
                        tarLength = ByteArray[0]+2;
                    }
                    if (exitDownload)
                    {
                        break;
                    }
                }
              
            } while ((!exitDownload)&&(ByteArray.Count < tarLength));

            stopwatch.Stop();

            RecvBty = ByteArray.ToArray();
        }

        public void ReadPort(ref byte[] RecvBty, int stattimer, int recTimeOut, bool bt,int run)
        {
            if (!hComm.IsOpen)
            {
                return;
            }

            // Callers use this as a flush. With run 1, the driver's input buffer is discarded
            // first; any bytes still there are read, and the method returns without assigning
            // RecvBty. With bt false, it also returns without assigning. Otherwise it waits up to
            // stattimer for data, then reads until recTimeOut of silence. Callers pass 0 and 0,
            // which ends almost at once and usually leaves RecvBty empty.
            List<byte> ByteArray = new List<byte>();
            
            ByteArray.Clear();
           
            bool find_data = false;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();
            if (run == 1)
            {
                hComm.DiscardInBuffer();
                
                if (hComm.BytesToRead > 0)
                {
                    while (hComm.BytesToRead > 0)
                    {
                        ByteArray.Add((byte)hComm.ReadByte());
                    }
                    return;
                }
            }

            if (!bt)
            {
                return;
            }
            while (true)
            {
                if (!find_data && stopwatch.ElapsedMilliseconds > stattimer)
                {
                    break;
                } 
                else if (find_data && stopwatch.ElapsedMilliseconds > recTimeOut)
                {
                    break;
                }
                if (hComm.BytesToRead > 0)
                {
                    while (hComm.BytesToRead > 0)
                    {
                        ByteArray.Add((byte)hComm.ReadByte());
                    }
                    stopwatch.Restart();
                    find_data = true;

                }
               
            }

            stopwatch.Stop();

            RecvBty = ByteArray.ToArray();
        }

        public void ReadPort(ref byte[] RecvBty, int recTimeOut)
        {
            if (!hComm.IsOpen)
            {
                return;
            }

            // Waits up to recTimeOut for the first byte, then reads until 25 ms pass without a new
            // byte, so one burst of data gives one result.
            List<byte> ByteArray = new List<byte>();
            bool find_data = false;
          
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();
            while (true)
            {
                if (!find_data && stopwatch.ElapsedMilliseconds > recTimeOut)
                {
                    break;
                }
                else if (find_data && stopwatch.ElapsedMilliseconds > 25)
                {
                    break;
                }
                if (hComm.BytesToRead > 0)
                {
                    if (!find_data)
                    {
                        find_data = true;
                    }
                    while (hComm.BytesToRead > 0)
                    {
                        ByteArray.Add((byte)hComm.ReadByte());
                    }
                    stopwatch.Restart();
                }
            }

            stopwatch.Stop();

            RecvBty = ByteArray.ToArray();
        }

        private bool SearchDevice_VCOM(_HIDD[] ID, ref string COM)
        {
            // Looks for a USB device whose ID contains one of the given VID/PID pairs and takes
            // its port name from the device caption. For each USB controller association, the key
            // of the Dependent reference (the part after '=') is used, with double quotes turned
            // into single quotes for the WQL query, to fetch the matching Win32_PnPEntity.
            ManagementObjectSearcher search = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");

            bool status = false;

            #region [*** 取得 USB 控制器装置相依性 (Dependent) ***]
            foreach (ManagementObject usbDevice in search.Get())
            {
                string Dependent = usbDevice["Dependent"].ToString();
                string classGuid = Dependent.Split('=')[1];
                classGuid = classGuid.Replace('"', '\'');
                ManagementObjectSearcher search_usb = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity Where DeviceID = " + classGuid);

                // Only entries whose ID mentions both PID and VID are examined.
                if ((classGuid.IndexOf("PID") > 0) && (classGuid.IndexOf("VID") > 0))
                {
                    foreach (ManagementObject usbEntity in search_usb.Get())
                    {
                        // A device ID of the form USB\VID_xxxx&PID_xxxx\instance splits into three
                        // parts. The middle part must contain both values as four upper-case hex
                        // digits; PID 0x0300, for example, must appear as "0300".
                        string[] msgSplit = usbEntity["DeviceID"].ToString().Split('\\', '\\');

                        if (msgSplit.Length == 3 && msgSplit[0].ToUpper() == "USB" && msgSplit[1].ToUpper().IndexOf("PID") >= 0 && msgSplit[1].ToUpper().IndexOf("VID") >= 0)
                        {
                            bool find = false;
                            for (int i = 0; i < ID.Length; i++)
                            {
                                if ((msgSplit[1].ToUpper().IndexOf(ID[i].PID.ToString("x4").ToUpper()) >= 0) && (msgSplit[1].ToUpper().IndexOf(ID[i].VID.ToString("x4").ToUpper()) >= 0)) // 綁定值
                                {
                                    find = true;
                                    break;
                                }
                            }

                            if (find)
                            {
                                msgSplit = msgSplit[1].Split('&');                              
                                string CaptionStr = usbEntity["Caption"].ToString().Trim();
                                // Takes the port name between the first '(' and the first ')' of
                                // the caption: "Serial Device (COM7)" gives "COM7".
                                if (CaptionStr.IndexOf("(COM") >= 0)
                                {
                                    int b_inx, e_inx;
                                    b_inx = CaptionStr.IndexOf("(");
                                    e_inx = CaptionStr.IndexOf(")");
                                    COM = CaptionStr.Substring(b_inx + 1, e_inx - b_inx - 1);
                                    status = true;
                                    break;
                                }
                            }
                        }

                    }
                }
                search_usb.Dispose();
                if (status)
                {
                    break;
                }
            }
            #endregion
            search.Dispose();
            search = null;

            return status;
        }

        /// <summary>
        /// 

        /// 檢查檔案路徑 
  

        /// </summary >
  /// <param name=" fn "></param >
        /// <returns ></returns >
        private string CheckOutputFile(string fn)
        {
            // Returns an empty string when the path is usable, Message[7] when it is blank, and
            // Message[2] when its folder does not exist.
            string returnMsg = "";

            if (fn == "")
            {
                returnMsg = frmMain.Message[7];
            }
            else
            {
                FileInfo fi_td = new FileInfo(fn);

                if (!fi_td.Directory.Exists)
                {
                    returnMsg = frmMain.Message[2];
                }
                fi_td = null;
            }

            return returnMsg;
        }

        #region [*** 按鈕 : Send ***] 
        void btnSend_Click(object sender, EventArgs e)
        {
            // Locks the form first. Each failed check below unlocks it again before returning.
            ControlStatus(false);
            MasterGetMAC = "";
            startMaster = false;
            string chk_msg = CheckOutputFile(txtFile_Directory.Text.Trim());
            lblMsg.Text = "";
            ReleaseFocus();
            // In Slave mode, the typed MAC is committed to the list first; an invalid MAC or PIN
            // stops the transfer here.
            if (cbxDownload.SelectedIndex == 2)
            {
                if (!ADD_MAC())
                {
                    ControlStatus(true);
                    return;
                }
            }
            // Bluetooth modes without Other Connect need a supported radio. Master mode then sets
            // startMaster, so the Bluetooth handlers pair with the next device they report.
            if (!chkOtherConnect.Checked)
            {
                if (cbxDownload.SelectedIndex == 1 || cbxDownload.SelectedIndex == 2)
                {
                    if (!InTheHand.Net.Bluetooth.BluetoothRadio.IsSupported)
                    {
                        lblMsg.Text =frmMain.Message[62];
                        ControlStatus(true);
                        return;
                    }
                    if (cbxDownload.SelectedIndex == 1)
                        startMaster = true;
                }
            }


            if (chk_msg !="")
            {
                MessageBox.Show(chk_msg, frmMain.Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ControlStatus(true);
                return;
            }
            COM = cbxComport.Text;
            // Every mode needs a PIN of at least four characters and a MAC of 12 characters
            // without separators. This includes serial/USB mode, whose worker branch does not read
            // them.
            if (txtDevicesPIN.Text.Length >= 4)
            {

                devicePIN = txtDevicesPIN.Text;
            }
            else
            {
                lblMsg.Text = frmMain.Message[63];
                ControlStatus(true);
                return;
            }
            if (cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim().Length == 12)
            {
                deviceMAC = cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim();
            }
            else
            {
                 lblMsg.Text =frmMain.Message[64];
                ControlStatus(true);
                return;
            }

          
            #region [*** 設定自動讀怪時間 **]
            try
            {
               
                // Both timing boxes must be filled. A value that does not parse shows a message,
                // but the transfer still starts.
                if (txtReadtime.Text != "" && txtStartReadtime.Text != "")
                {
                    timedelay = int.Parse(txtReadtime.Text);
                    starttimer = int.Parse(txtStartReadtime.Text);
                    if (Config.ContentReader("Data Reader_settings", "Visible", "0", Application.StartupPath + "\\ReadSettings.set") == "1")
                        ReadTimeSettings(false);
                }
               
            }
            catch
            {
                MessageBox.Show("Plase enter number ~~!!\r\n請輸入數字 ~~!! ");
            }
            #endregion
            // The values copied here are the worker's only inputs from the form. The marquee runs
            // until RunWorkerCompleted resets it.
            BaudRate = int.Parse(cbxBaudrate.Text);
            recvData.Clear();
            lblMsg.Text = "";
            OtherConnect = chkOtherConnect.Checked;
            tsbMain.Style = ProgressBarStyle.Marquee;
            tsbMain.MarqueeAnimationSpeed = 70;
            bgwRemote.RunWorkerAsync();
        }
        #endregion

        /// <summary>
        /// 

        /// 按鈕 -> 取消下載 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
     void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only sets flags. exitDownload ends the read loops and the worker's wait
            // loops, startMaster stops pairing, and BT.Error_exit is set for the BT object.
            // RunWorkerCompleted unlocks the form.
            ReleaseFocus();
            exitDownload = true;
            startMaster = false;
            BT.Error_exit = true;
        }

        /// <summary>
        /// 

        /// BackgroundWorker.DoWork - Event 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
        private void bgwRemote_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so it uses Download_Mode, COM, BaudRate and OtherConnect
            // as copied by the UI rather than reading the controls. result carries the outcome: 0 means
            // continue, -1 cancelled or device not found, -2 protocol or checksum failure, -3 no
            // answer to the mode command. Any negative value skips the remaining stages.
            byte[] EnterRemoteMode = new byte[9] { 0x0F, 0x07, 0x33, 0x51, 0x52, 0x45, 0x41, 0x44, 0x0D };//進入Remote mode
            int[] baudrateData = new int[5] { 115200, 57600, 38400, 19200, 9600 };
            byte[] protocol_Remote = new byte[5] { 0x4F, 0x56, 0x45, 0x52, 0x0D };	// Remote
            byte[] protocol_ACK = new byte[4] { 0x41, 0x43, 0x4B, 0x0D };		    // ACK
            byte[] protocol_NAK = new byte[4] { 0x4E, 0x41, 0x4B, 0x0D };		    // NAK
            #region [*** 變數宣告 ***]
            byte[] msgSendTimeNow = new byte[19]; ;
            int i = 0, result = 0;
            int badPackets = 0;
            _HIDD[] ID = new _HIDD[1];
            ID[0].VID = 0x24EA;//藍芽模組;VID
            ID[0].PID = 0x0300;//PID
            int lastReply = 0;
            int numAvailData = 0;
            bool status = false;
            // Cleared at each start so that an earlier cancel does not stop this run.
            exitDownload = false;
      
			// Bt_Message passes status text from the BT object to lblMsg through ReportProgress.
			BT Bt=new BT();
			Bt.Message += Bt_Message; 
            BT.Error_exit=false;
            #endregion

            switch (Download_Mode)
            {
                case 0:
                    #region [*** RS232/USB VCOM Mode IR Cradle ***]
                    // Only the AUTO entry triggers a USB search; any other text is used as the
                    // port name as it stands. If the search fails, result becomes -1 and no port is
                    // opened.
                    if (COM.Trim().ToUpper() == "AUTO")
                    {
                        bgwRemote.ReportProgress(result = 0, frmMain.Message[8]);
                        if (!SearchDevice_VCOM(ID, ref COM))
                        {
                            bgwRemote.ReportProgress(result = -1, frmMain.Message[9]);
                        }
                    }
                    #endregion
                    break;
                case 1:
                    #region [*** RF SPP Master ***]
                    if (!OtherConnect)
                    {
                        #region [*** 等待Slave MAC ***]
                        Stopwatch stpw = new Stopwatch();

                        stpw.Reset();
                        stpw.Start();
                      
                        // Master mode waits until a Bluetooth handler sets MasterGetMAC, then
                        // until that device reports itself as authenticated, showing the elapsed
                        // seconds. Cancel returns without reaching the port stage.
                        while (MasterGetMAC == "")
                        {
                            bgwRemote.ReportProgress(result = 0, frmMain.Message[78] + " " + (stpw.ElapsedMilliseconds / 1000).ToString() + " sec");
                            if (exitDownload)
                            {

                                bgwRemote.ReportProgress(result = 0, frmMain.Message[41]);
                                return;
                            }
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(1);
                        }

                        // Parses the address from the handler into a device object; Refresh in the
                        // loop below re-reads its authentication state.
                        InTheHand.Net.Sockets.BluetoothDeviceInfo devinfo = new InTheHand.Net.Sockets.BluetoothDeviceInfo(InTheHand.Net.BluetoothAddress.Parse(MasterGetMAC));

                        while (!devinfo.Authenticated)
                        {
                            bgwRemote.ReportProgress(result = 0, frmMain.Message[80] + " " + (stpw.ElapsedMilliseconds / 1000).ToString() + " sec");
                            if (exitDownload)
                            {

                                bgwRemote.ReportProgress(result = 0, frmMain.Message[41]);
                                return;
                            }
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(1);
                            devinfo.Refresh();
                        }
                        stpw.Stop();

                        deviceMAC = MasterGetMAC;
                        status = true;

                        #endregion
                        if (status)
                        {
                            bgwRemote.ReportProgress(result = 0, frmMain.Message[72]);
                            // A result of 0 from Connect lets the port stage run on Bt.BTport; any
                            // other value skips that stage.
                            result = Bt.Connect(1, deviceMAC, devicePIN);
                           
                            if (result == 0)
                            {
                                hComm = Bt.BTport;
                            }

                            // When MAC_code differs from the address used, the port in
                            // BT.deviceCom replaces COM. getBTCOM, which runs on the UI thread,
                            // then stores it for the selected MAC.
                            if (deviceMAC != MAC_code)
                            {
                                COM = BT.deviceCom; //改變COM port，更新記錄中的 com port
                                recrodCom = COM;//使用偵測到的com port
                                getBTCOM();
                            }
                         
                        }
                    }
                    #endregion
                    break;
                case 2:
                    #region [*** RF SPP Slave ***]
                    if (!OtherConnect)
                    {
                        // Slave mode always goes on to connect, because status is set without any
                        // check.
                        bgwRemote.ReportProgress(result = 0, frmMain.Message[8]);
                          
                        status = true;
                        
                        if (status)
                        {
                            bgwRemote.ReportProgress(result = 0, frmMain.Message[72]);
                          
                            // getBTCOM puts the port stored for the selected MAC into recrodCom,
                            // which is copied into the static BTCom before connecting.
                            getBTCOM();
                            BTCom = recrodCom;

                            result = Bt.Connect(2, deviceMAC, devicePIN);
                            // A cancel during connecting ends the worker with Message[16] and
                            // skips the port stage.
                            if (exitDownload)
                            {
                                bgwRemote.ReportProgress(result = -1, frmMain.Message[16]);
                                return;
                            }

                            if (result == 0)
                            {
                                hComm = Bt.BTport;
                            }

                            if (deviceMAC != MAC_code)
                            {
                                COM = BT.deviceCom; //改變COM port，更新記錄中的 com port
                                recrodCom = COM;//使用偵測到的com port
                                getBTCOM();
                            }
                           
                        }
                    }
                    #endregion
                    break;
            }
            // The port is opened only when the setup stage left result at 0.
            if (result == 0)
            {                
                #region [*** 開啟 Port ***] (USB/RS232 and SPP)
                // Opens at 9600 baud with RTS and DTR off; the final rate and both lines are set
                // after the handshake. A port that is already open, such as Bt.BTport, keeps its
                // own settings.
                if (PortOpen(COM, 9600, Parity.None, 8, StopBits.One, false, false))
                {
                    #region [*** 進入Remote  Mode ***]
                    if (useCradleIR == 1)
                    {
                        // Byte 2 of the command is chosen from the requested baud rate; any rate
                        // not listed maps to 0x32.
                        switch (BaudRate)
                        {
                            case 115200: EnterRemoteMode[2] = 0x36; break;
                            case 57600: EnterRemoteMode[2] = 0x35; break;
                            case 38400: EnterRemoteMode[2] = 0x34; break;
                            case 19200: EnterRemoteMode[2] = 0x33; break;
                            default: EnterRemoteMode[2] = 0x32; break;
                        }

                        result = -3;
                
                        // Sends the command once per entry in baudrateData, and the first reply
                        // decides. A 0x0F echo is accepted and bytes 1 to 3 are then sent; any
                        // other reply is a protocol error. With no reply at all, result stays -3.
                        // BaudRate is overwritten with each value tried, so after a success it
                        // holds that attempt's rate, not the user's choice.
                        for (i = 0; i < baudrateData.Length; i++)
                        {
                            BaudRate = baudrateData[i];

                            #region [*** 送出 Mode Change command ***]
                            // Sends only the first command byte and waits 300 ms for one reply
                            // byte.
                            WritePort(EnterRemoteMode, 0, 1);
                            ReadPort(ref g_cReceBuf, 300, 1, false);

                            if (g_cReceBuf.Length > 0)
                            {
                                if (g_cReceBuf[0] == 0x0F)
                                {
                                    result = 0;

                                    // After the echo, bytes 1 to 3 complete the command.
                                    WritePort(EnterRemoteMode, 1, 3);

                                    System.Threading.Thread.Sleep(5);

                                    break;
                                }
                                else 
                                {
                                    bgwRemote.ReportProgress(result = -2, frmMain.Message[10]);
                                    break;
                                }

                            }
                            #endregion
                        }

                        if (result == -3)
                        {
                            bgwRemote.ReportProgress(result, frmMain.Message[11]);
                        }
                    }
                    #endregion

                    if (result == 0)
                    {
                        // Switches the port to the final rate with RTS and DTR raised, then waits
                        // briefly before polling.
                        hComm.BaudRate = BaudRate;
                        hComm.RtsEnable = true;
                        hComm.DtrEnable = true;
                        System.Threading.Thread.Sleep(5);
                        #region [Check_Remote]
                        // Every 500 ms this sends EnterRemoteMode from index 4 onward. It then
                        // waits for a reply that begins with ACK and carries the first packet
                        // after it. i counts polls that return fewer than 4 bytes. From the 30th
                        // such poll result becomes -2, and the loop stops on the next pass, after at
                        // least 30 × 500 ms = 15 s of sleeps.
                        i = 0;
                        bgwRemote.ReportProgress(result, frmMain.Message[12]);
                        while (true)
                        {
                            #region [* Variable Initial *]
                            if (exitDownload)
                            {
                                // A cancel during polling sets result to -1, which skips the
                                // receive stage.
                                result = -1;
                                break;
                            }
                            #endregion

                            System.Threading.Thread.Sleep(500);// 確認是否進入Remote mode 

                            // Sends bytes 4 to 8 of EnterRemoteMode on each poll.
                            WritePort(EnterRemoteMode, 4, 5);
                            
                            switch (Download_Mode)
                            {
                                case 0://USB
                                    // Serial/USB reads until 20 ms pass without a byte or 10000
                                    // bytes arrive. The Bluetooth modes read the length after the
                                    // 0xBD marker, then that many bytes.
                                    ReadPort(ref g_cReceBuf, 20, 10000, false);
                                    
                                    break;
                                case 1://SPP Master
                                case 2: //SPP Slave
                                    numAvailData = ReadPortSize(1000);
                                    ReadPort(ref g_cReceBuf, 1000, numAvailData);
                                    break;
                            }

                            // Fewer than 4 bytes counts as no reply. A reply of 4 or more bytes
                            // must start with ACK, or the handshake fails with -2.
                            if (g_cReceBuf.Length >= 4)
                            {
                                if (memcmp(protocol_ACK, 0, g_cReceBuf, 0, protocol_ACK.Length))
                                {
                                    byte[] buff = new byte[g_cReceBuf.Length - protocol_ACK.Length];
                                    // A reply of exactly the 4 ACK bytes carries no packet. The
                                    // loop then ends with result still 0, and reception continues in
                                    // the loop below.
                                    if (buff.Length <= 0)
                                    {
                                        break;
                                    }
                                    System.Array.Copy(g_cReceBuf, 4, buff, 0, buff.Length);
                                    // The checksum covers the packet minus its last three bytes.
                                    // Its low byte must match the third-last byte, and its next
                                    // byte the second-last.
                                    byte[] byteTemp = checkCRC(buff, 0);

                                    #region [*** CRC Check ***]
                                    // A checksum byte of 0x0D is compared as 0x0E, so such a byte
                                    // must arrive as 0x0E.
                                    if (byteTemp[0] == 0x0D)
                                    {
                                        byteTemp[0] = 0x0E;
                                    }

                                    if (byteTemp[1] == 0x0D)
                                    {
                                        byteTemp[1] = 0x0E;
                                    }

                                    if (byteTemp[1] == buff[buff.Length - 2] && byteTemp[0] == buff[buff.Length - 3])
                                    {
                                        WritePort(protocol_ACK, 0, protocol_ACK.Length);
                                        recvData.Add(buff);
                                        // lastReply remembers the last reply (1 = ACK, 2 = NAK)
                                        // so the receive loop can repeat it when a read comes back
                                        // empty.
                                        lastReply = 1;
                                    }
                                    else
                                    {
                                        
                                        // A bad checksum flushes pending input, then NAK asks for
                                        // the packet again.
                                        ReadPort(ref g_cReceBuf, 0, 0, true,1);
                                        WritePort(protocol_NAK, 0, protocol_NAK.Length);
                                        lastReply = 2;
                                    }
                                    #endregion
                                    break;
                                }
                                else
                                {
                                    bgwRemote.ReportProgress(result = -2, frmMain.Message[10]);
                                }                            
                            }
                            else
                            {
                                i++;
                            }
                            #region [*** Error ***]
                            if (result < 0)
                            {
                                break;
                            }
                            #endregion
                            if (i >= 30)
                            {
                                bgwRemote.ReportProgress(result = -2, frmMain.Message[13]);
                            }
                        }
                        #endregion                        
                    }

                    if (result == 0)
                    {
                        #region [*** Receive data ***]
                        // i is the number of the next packet, so i − 1 packets have been received
                        // when the loop ends.
                        i = 1;
                        while (true)
                        {
                            #region [*** 防止休眠 ***]
                            // i changes only on good packets, so this fires on every pass while
                            // the count sits at a multiple of 25. Each call resets the system and
                            // display idle timers.
                            if (i % 25 == 0)
                            {
                                SetThreadExecutionState(ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
                            }
                            #endregion
                          
                            #region [** Error Check  & Initial **]
                            if (exitDownload)
                            {
                                result = -1;
                                break;
                            }           
                            #endregion

                            #region [*** reading COM Port ***]
                            switch (Download_Mode)
                            {
                                case 0:
                                    // Waits 250 ms for the first byte; 25 ms of silence then ends
                                    // the packet.
                                    ReadPort(ref g_cReceBuf, 250);			// Read COM Port -> USB VCOM Mode
                                    break;
                                case 1:
                                case 2:
                                    // Waits 2.5 s for the marker and length, then up to 1 s of
                                    // silence for the packet.
                                    numAvailData = ReadPortSize(2500);
                                    ReadPort(ref g_cReceBuf, 1000, numAvailData);
                                    break;
                            }
                            #endregion
                            #region [*** 收到0時，發送responce ***]
                            if (g_cReceBuf.Length == 0)
                            {
                                if (lastReply == 1)
                                {
                                    WritePort(protocol_ACK, 0, protocol_ACK.Length);
                                }
                                else if (lastReply == 2)
                                {
                                    WritePort(protocol_NAK, 0, protocol_NAK.Length);
                                }
                                // continue skips the checks below, and the cancel flag is tested
                                // again at the top.
                                continue;

                            }
                            #endregion

                            #region [*** Commad Response ***]
                            // The 5-byte end reply is answered with "Time", the PC clock as
                            // yyyyMMddHHmmss, and 0x0D: 4 + 14 + 1 = 19 bytes, the size of
                            // msgSendTimeNow. This is the normal exit with result still 0.
                            if (g_cReceBuf.Length == 5 && memcmp(protocol_Remote, 0, g_cReceBuf, 0, protocol_Remote.Length)) // Respone 4F 56 45 52 0D
                            {                           
                                StrToByteArray("Time" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "\x0D", ref msgSendTimeNow);
                                WritePort(msgSendTimeNow, 0, msgSendTimeNow.Length);
                                break;
                            }
                            #endregion
                            #region [*** Data Check ***]
                            try
                            {
                                byte[] byteTemp = checkCRC(g_cReceBuf, 0);
                                #region [*** Check CRC Codec ***]
                                if (byteTemp[0] == 0x0D)
                                {
                                    byteTemp[0] = 0x0E;
                                }

                                if (byteTemp[1] == 0x0D)
                                {
                                    byteTemp[1] = 0x0E;
                                }
                                #endregion
                                // For a 7-byte packet, the first 4 bytes are summed. A sum of
                                // 0x0123 must arrive as 0x23 at index 4 and 0x01 at index 5; the
                                // last byte is not checked.
                                if (byteTemp[1] == g_cReceBuf[g_cReceBuf.Length - 2] && byteTemp[0] == g_cReceBuf[g_cReceBuf.Length - 3])
                                {
                                    // A good packet resets the run of bad packets, and is then
                                    // reported with its number, stored and acknowledged.
                                    badPackets = 0;
                                    bgwRemote.ReportProgress(i, frmMain.Message[14] + " " + i.ToString() + " " + frmMain.Message[15]);
                                    recvData.Add(g_cReceBuf);
                                    WritePort(protocol_ACK, 0, protocol_ACK.Length);
                                    lastReply = 1;
                                    i++;
                                }
                                else
                                {
                                    // badPackets counts consecutive bad packets. The fifth sets result to -2
                                    // and ends the loop; earlier ones flush input and send NAK.
                                    badPackets++;
                                    if (badPackets >= 5)
                                    {
                                        bgwRemote.ReportProgress(result = -2, frmMain.Message[10]);
                                    }
                                    else
                                    {
                                        ReadPort(ref g_cReceBuf, 0, 0, true,1);//CheckData：CRC Fail
                                        WritePort(protocol_NAK, 0, protocol_NAK.Length);
                                        lastReply = 2;
                                    }

                                }

                            }
                            catch
                            {
                                // A packet of fewer than three bytes throws during the checksum
                                // check and counts as a bad packet. Only the input is flushed: no
                                // NAK is sent, and lastReply keeps its previous value.
                                badPackets++;
                                if (badPackets >= 5)
                                {
                                    bgwRemote.ReportProgress(result = -2, frmMain.Message[10]);
                                }
                                else
                                {

                                    ReadPort(ref g_cReceBuf, 0, 0, true,1);
                                }
                            }
                            #endregion
                            #region [*** Error ***] 
                            if (result < 0)
                            {
                                break;
                            }
                            #endregion
                        }
                        // Clears the required flags, so the system may go idle again.
                        SetThreadExecutionState(ES_CONTINUOUS);
                        #endregion
                    }

                    #region [*** Message ***] 
                    // Cancel reports Message[16], and a normal end reports the packet count and
                    // then Message[17]. Any other failure keeps the last message it reported.
                    if (exitDownload==true)
                    {
                        bgwRemote.ReportProgress(0, frmMain.Message[16]);
                    }
                     else if (result == 0)
                    {
                        bgwRemote.ReportProgress(i - 1, frmMain.Message[14] + " " + (i - 1).ToString() + " " + frmMain.Message[15]);
                        bgwRemote.ReportProgress(0, frmMain.Message[17]);//upload successed _OK
                    }
                    #endregion
                }
                else
                {
                    // Reports Message[18] when the port could not be opened.
                    bgwRemote.ReportProgress(0, frmMain.Message[18]);
                }
                #endregion
                // Closes the port opened above; when result was not 0, this stage opened nothing.
                PortClose();
            }
        }

        /// <summary>
        /// 

        /// BackgroundWorker.ProgressChanged - Event 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
    void bgwRemote_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Only the text is shown. The percentage carries result codes or packet counts and is
            // not used here.
            string strMsg = (String)e.UserState;
            lblMsg.Text = strMsg;
        }

        /// <summary>
        /// 

        /// BackgroundWorker.RunWorkerCompleted - Event 
  

        /// </summary >
  /// <param name=" sender "></param >
  /// <param name=" e "></param >
    void bgwRemote_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Nothing is written while the form is closing.
            if (exitapplication)
            {
                return;
            }
           
            Encoding cur_Encode = Encoding.ASCII;
            tsbMain.MarqueeAnimationSpeed = 0;
            tsbMain.Style = ProgressBarStyle.Blocks;
            tsbMain.Value = 0;

            // The index order follows cbxFile_Encoding: entry 0 (ANSI) uses the system default
            // code page, and entries 1 to 5 use the named encodings.
            switch (cbxFile_Encoding.SelectedIndex)
            {
                case 1:
                    cur_Encode = Encoding.BigEndianUnicode;
                    break;
                case 2:
                    cur_Encode = Encoding.Unicode;
                    break;
                case 3:
                    cur_Encode = Encoding.UTF7;
                    break;
                case 4:
                    cur_Encode = Encoding.UTF8;
                    break;
                case 5:
                    cur_Encode = Encoding.UTF32;
                    break;
                default:
                    cur_Encode = Encoding.Default;
                    break;
            }

            // With no packets, nothing is written and no message is shown.
            if (recvData.Count > 0)
            {  
                    // Save-mode index 1 appends to the file; index 0 overwrites it.
                    StreamWriter fileData = new StreamWriter(txtFile_Directory.Text, cbxFile_SaveMode.SelectedIndex == 1 ? true : false, cur_Encode);
                    string sufStr = "";

                    #region [*** Initial ***]
                    // Each record ends with CR, LF, both or neither, according to the two check
                    // boxes.
                    if (chkFile_Return.Checked)
                    {
                        sufStr = sufStr + '\x0D';
                    }

                    if (chkFile_LineFeed.Checked)
                    {
                        sufStr = sufStr + '\x0A';
                    }
                    #endregion
                    for (int i = 0; i < recvData.Count; i++)
                    {
                        // Each packet is written without its first byte and its last three bytes,
                        // which hold the checksum: a 10-byte packet gives bytes 1 to 6. Packets of
                        // four bytes or fewer are skipped.
                        if (recvData[i].Length > 4)
                        {
                            string temp = ByteArrayToString(recvData[i], 1, recvData[i].Length - 4) + sufStr;

                            fileData.Write(temp);
                        }
                    }

                    fileData.Close();
                    fileData = null;

                    // With View checked, the user may open the file in Notepad; otherwise a
                    // completion message is shown.
                    if (chkFile_ViewData.Checked)
                    {
                        if (MessageBox.Show(frmMain.Message[19], frmMain.Message[0], MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = "Notepad.exe";
                            p.StartInfo.Arguments = txtFile_Directory.Text;
                           
                          
                            p.Start();
                          
                        }
                    }
                    else
                    {
                        MessageBox.Show(frmMain.Message[20], frmMain.Message[0], MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                
            }
            // Pairing stops and the form unlocks whether or not any data arrived.
            startMaster = false;
           
            ControlStatus(true);
            ReleaseFocus();
        }        

        void cbxDevicesMac_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The 12-character limit fits a MAC without separators. Keys other than digits, a to
            // f, A to F and control keys are dropped, and a tooltip appears.
            cbxDevicesMac.MaxLength = 12;
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar == exMac_str[0] || e.KeyChar == exMac_str[1] || e.KeyChar == exMac_str[2] || e.KeyChar == exMac_str[3] || e.KeyChar == exMac_str[4] || e.KeyChar == exMac_str[5] || e.KeyChar == exMac_str[6] || e.KeyChar == exMac_str[7] || e.KeyChar == exMac_str[8] || e.KeyChar == exMac_str[9] || e.KeyChar == exMac_str[10] || e.KeyChar == exMac_str[11])
            {
                e.Handled = false;
                toolTip1.Hide(cbxDevicesMac);
                cbxDevicesMac.BackColor = SetColor;
            }
            else
            {
                e.Handled = true;
                toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ F ]", cbxDevicesMac, cbxDevicesMac.Text.Length * 8, 23);
            }
        }
        void cbxDevicesMac_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxDevicesMac.SelectedIndex < 0) return;   // Mono raises this when the chosen item is removed
          
            // Shows the PIN kept at the same index as the chosen MAC; its port stays there too.
            txtDevicesPIN.Text = PIN_Code_Record[cbxDevicesMac.SelectedIndex].ToString();

            // Saves the new selection index, which ReadComSetting restores on the next load.
            UpdateCommSettings();
        }
        void txtDevicesPIN_TextChanged(object sender, EventArgs e)
        {
            // Same length check as txtPCPin_TextChanged; reaching four characters also clears the
            // PC PIN's error.
            if (txtDevicesPIN.Text.Length < 4)
            {
                errorProvider1.SetError(txtDevicesPIN, "Please the enter greater than 4 Character length !!");
                txtDevicesPIN.BackColor = SetColor;
            }
            else
            {
                errorProvider1.Clear();
            }
        }

        void txtDevicesPIN_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same key filter as txtPCPin_KeyPress: digits, letters and control keys.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || char.IsUpper(e.KeyChar) || char.IsLower(e.KeyChar))
            {
                if (txtDevicesPIN.Text.Length < 4)
                {
                    txtDevicesPIN.BackColor = SetColor;
                }
                e.Handled = false;
                toolTip1.Hide(txtDevicesPIN);
            }
            else
            {
                e.Handled = true;
                toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ Z ] or [ a ~ z ]", txtDevicesPIN, txtDevicesPIN.Text.Length * 8, 23);
            }
            
        }

        void txtDevicesPIN_KeyDown(object sender, KeyEventArgs e)
        {
            // Highlights the box while its text is still shorter than four characters.
            if (txtDevicesPIN.Text.Length < 4)
            {
                txtDevicesPIN.BackColor = SetColor;
            }
        }

        private void DeviceMacControl()
        {
            // When the list text is empty, selects the first MAC, and through its handler, that
            // MAC's PIN.
            if (cbxDevicesMac.Text=="")
                cbxDevicesMac.SelectedIndex = 0;
        }

        private bool ADD_MAC()
        {
            // Commits the typed MAC as the newest of up to five entries. The address is normalised
            // to "XX : XX : XX : XX : XX : XX". An equal entry is removed with its PIN and COM,
            // and that COM is kept for the new entry. A full list with no match drops its last
            // entry. The new entry goes to index 0 with the current PIN. Returns false, with a
            // message box, when the MAC is not 12 characters or the PIN has fewer than four.
            bool status = false;
            string str_temp = "";
            string add_mma = "";
            string add_COM_port = "";

            // Text with separators keeps its case except for the last pair; text without them is
            // upper-cased.
            if (cbxDevicesMac.Text.ToUpper().IndexOf(':')>-1)
            {
                str_temp = cbxDevicesMac.Text.Replace(" : ", "");
            }
            else
            {
                str_temp = cbxDevicesMac.Text.ToUpper();
            }
            int check_nomac = 0;
            if (str_temp.Length != 12)
                MessageBox.Show(" Mac code  enter errors !");
            else if (txtDevicesPIN.Text.Length < 4)
                MessageBox.Show(" Pin code  enter errors !");
            else
            {
                // The pairs at 0, 2, 4, 6 and 8 give the first five groups; the sixth group comes
                // from characters 10 and 11.
                for (int i = 0; i < 9; i = i + 2)
                {

                    add_mma = add_mma + str_temp.Substring(i, 2) + " : ";

                }
                add_mma = add_mma + cbxDevicesMac.Text.Replace(" : ", "").Substring(10, 2).ToUpper();


                for (int i = 0; i < cbxDevicesMac.Items.Count; i++)
                {

                    if (add_mma == cbxDevicesMac.Items[i].ToString())
                    {
                        
                        cbxDevicesMac.Items.RemoveAt(i);
                        PIN_Code_Record.RemoveAt(i);
                        add_COM_port = RecordBTComPort[i];
                        RecordBTComPort.RemoveAt(i);
                    }
                    else
                    {
                        check_nomac++;
                    }
                }
                // check_nomac counts the entries that did not match. When all five differ, the
                // oldest entry is dropped from all three lists.
                if (check_nomac == cbxDevicesMac.Items.Count && cbxDevicesMac.Items.Count==5)
                {
                    cbxDevicesMac.Items.RemoveAt(cbxDevicesMac.Items.Count - 1);
                    PIN_Code_Record.RemoveAt(cbxDevicesMac.Items.Count);
                    RecordBTComPort.RemoveAt(cbxDevicesMac.Items.Count);
                }
                // All three lists get the new entry at index 0, so their indexes stay aligned.
                cbxDevicesMac.Items.Insert(0,add_mma);
                PIN_Code_Record.Insert(0, txtDevicesPIN.Text);
                RecordBTComPort.Insert(0, add_COM_port);

                cbxDevicesMac.Text = add_mma;
                // This save also stores the three list records.
                UpdateCommSettings();
                status = true;
            }
            return status;       
        }
        void Bt_Message(string message)
        { 
                // Runs on whichever thread the BT object raises the message on; ReportProgress
                // hands the text to the UI thread.
                bgwRemote.ReportProgress(0, message); 
        }

        byte[] stringHextoByte(string Hex)
        {
            // Parses pairs of hex digits into up to six bytes: "0A1B2C3D4E5F" gives 0x0A, 0x1B,
            // 0x2C, 0x3D, 0x4E and 0x5F. With shorter input, the remaining bytes stay zero.
            byte[] myByte=new byte[6];
            string[] hex = new string[6];
            int HexCount = 0;

            for (int i = 0; i < Hex.Length; i = i + 2)
            {
                hex[HexCount] = "0x" + Hex.Substring(i, 2);
                myByte[HexCount] = (byte)System.Convert.ToInt32(hex[HexCount],16);
                HexCount++;
            }
            return myByte;
        }

        #region [SPP BT mode]
        public void SendBT_settings(string btCOM,ref int result)
        {           
            // Exchanges pairing data with the device over btCOM at 115200 baud. It sends the
            // parameter request and expects ACK, then reads a MAC frame (BT_Mode 2, 13 bytes) or a
            // PIN frame (BT_Mode 1, 15 bytes) and answers with the PIN or the local MAC. The local
            // MAC goes into bytes 5 to 10 of its frame and the first 8 PIN characters into bytes 5
            // to 12, so the PIN needs at least 8 characters or Array.Copy throws. result ends 0 on
            // success, -4 without ACK, -5 with no reply and -6 when the USB frame comes back.
            System.Array.Copy(stringHextoByte(frmMain.Get_Localinformation()), 0, send_BT_Mac, 5, 6);

            byte[] pin = System.Text.Encoding.ASCII.GetBytes(devicePIN);
            System.Array.Copy(pin, 0, send_BT_Pin, 5, 8);
            
            #region [Receive data ]
          
            if (PortOpen(btCOM, 115200, Parity.None, 8, StopBits.One, false, false))
            {
                WritePort(send_BT_param, 0, send_BT_param.Length);

                ReadPort(ref g_cReceBuf, 3000, 5);
                if (g_cReceBuf.Length > 0)
                {
                    // The comparison uses the reply's own length, so it checks the bytes received
                    // against the start of ACK.
                    if (!memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length))
                    {                       
                        bgwRemote.ReportProgress(result = -4, frmMain.Message[59]);
                        hComm.Close();
                        return;
                    }
                    else
                    {
                        if (BT_Mode == 2)
                        {
                            ReadPort(ref g_cReceBuf, 500, 13);
                        }
                        else if (BT_Mode == 1)
                        {
                            ReadPort(ref g_cReceBuf, 500, 15);
                        }
                        else
                        {                           
                            bgwRemote.ReportProgress(result = -1, frmMain.Message[61]);
                        }

                        switch (g_cReceBuf.Length)
                        {
                            case 14://ACK

                                break;

                            case 3: //if receive USB, it will be Remote mode 
                                if (memcmp(g_cReceBuf, 0, USB, 0, USB.Length))
                                {
                                    bgwRemote.ReportProgress(result = -6, frmMain.Message[74]);
                                }
                                break;

                            case 13: //if receive mac.
                                if (!memcmp(g_cReceBuf, 0, Read_SBT_Mac, 0, 6))
                                {
                                    bgwRemote.ReportProgress(result = -1, frmMain.Message[60]);
                                    hComm.Close();
                                    return;
                                }
                                else
                                {
                                    byte[] mac = new byte[6];
                                    // Bytes 6 to 11 of the 13-byte frame are the device MAC, kept
                                    // in MAC_code as hex.
                                    System.Array.Copy(g_cReceBuf, 6, mac, 0, mac.Length);

                                    PIN_code = devicePIN;
                                    MAC_code = frmMain.ToHexString(mac);

                            

                                    WritePort(send_BT_Pin, 0, send_BT_Pin.Length);

                                    ReadPort(ref g_cReceBuf, 3000, 5);
                                    if (g_cReceBuf.Length > 0 && memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length))
                                    {
                                        result = 0;
                                    }
                                }

                                break;
                            case 15: //if receive pin.
                                if (!memcmp(g_cReceBuf, 0, Read_MBT_Pin, 0, 6))
                                {
                                    bgwRemote.ReportProgress(result = -1, frmMain.Message[60]);
                                    hComm.Close();
                                    return;
                                }
                                else
                                {
                                    WritePort(send_BT_Mac, 0, send_BT_Mac.Length);

                                    byte[] pin1 = new byte[8];
                                    // Bytes 6 to 13 of the 15-byte frame are the device PIN.
                                    System.Array.Copy(g_cReceBuf, 6, pin1, 0, 8);
                                    PIN_code =System.Text.Encoding.ASCII.GetString(pin1);
                                    MAC_code = deviceMAC;
                                    result = 0;
                                    ReadPort(ref g_cReceBuf, 3000, 5);
                                }
                                break;
                        }
                    }


                }

                else //if no receive data
                {


                    result = -5;

                }
            }
            else
            {
                bgwRemote.ReportProgress(result = -1, frmMain.Message[18]);
            }
            #endregion
            hComm.Close();
        }
        /// <summary>
        /// 
        ///master端搜尋MAC及取得建立連線後的com port
        /// </summary >
        private void SeachMaster()
        {
            // Connects from the Master side. It waits until OnMaster or MasterExit is set. For an
            // authenticated MasterMAC, it tries the port recorded for that address in the log
            // file, then searches WMI for a port whose PnP ID holds the MAC, and finally pairs
            // directly through connectMaster. A port that is found is recorded with the fixed PIN,
            // and the download starts through onSendbuootn. MasterExit stops the process at each
            // step.
            string path_RealCOM = "C:\\RecordMacCOM.log";
            string com_port = "";
            int timeout = 60000;//60sec。
            List<string> detectPortCom = new List<string>();
            bool connect_fail = false;
            ZAC.Rec_MAC_COM rec_mac_com=new ZAC.Rec_MAC_COM();
            Stopwatch stpw = new Stopwatch();
            stpw.Reset();
            stpw.Start();
     
            // A busy loop that updates the label through Invoke on every pass until one of the two
            // flags is set.
            while (!OnMaster)
            {
                
                viewMessage(frmMain.Message[78] + " " + (stpw.ElapsedMilliseconds / 1000).ToString() + " sec");
            
                if (OnMaster)
                {
                    break;
                }
                else if (MasterExit)
                {
                    viewMessage("");
                    return;
                }        
            }
            
            stpw.Stop();
            
            // This local PIN hides the static devicePIN field, and it is the one passed to
            // connectMaster.
            string devicePIN = "12345678";
           
            
            if (MasterMAC != "")//判斷是否找到SLAVE MAC
            {
               
                InTheHand.Net.Sockets.BluetoothDeviceInfo devinfo = new InTheHand.Net.Sockets.BluetoothDeviceInfo(InTheHand.Net.BluetoothAddress.Parse(MasterMAC));

                if (devinfo.Authenticated)
                {
                    if (MasterExit)
                        return;

                    #region //利用舊紀錄的com port建立連線（避免還有其他的bluetooth com port影響）
                    if (System.IO.File.Exists(path_RealCOM))
                    {
                        if (MasterExit)
                            return;
                        //若前次連線成功，記錄list中會顯示與PAD連線的com port，否則顯示com:
                        com_port = Config.ContentReader(MasterMAC, "COM", "COM", path_RealCOM).Trim();

                        try
                        {
                            switch (com_port)
                            {
                                case "COM":
                                case "":
                                    viewMessage(frmMain.Message[68]);//"搜尋BT COM Port"
                                    detectPortCom = searchComport(MasterMAC,timeout);
                                    if(detectPortCom.Count<=0)
                                    {
                                        connect_fail = true;
                                    }
                                    if (MasterExit)
                                        return;
                                    break;
                                default:
                                    viewMessage(" Open last BT com : [" + com_port + "]");

                                    if (PortOpen(com_port, 115200, Parity.None, 8, StopBits.One, false, false))
                                    {
                                        detectPortCom.Add(com_port);
                                        PortClose(); 
                                        connect_fail = false;
                                        if (MasterExit)
                                            return;
                                    }
                                    else
                                    {
                                  
                                        if (MasterExit)
                                            return;
                                        viewMessage("  Open last BT com  : [" + com_port + "] fail");
                                        detectPortCom =  searchComport(MasterMAC,timeout);
                                        if(detectPortCom.Count<=0)
                                        {
                                            connect_fail = true;
                                        }
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                            connect_fail = true;
                        }
                    }
                    else
                    {
                        // No port recorded yet: search as for "COM" above.
                        detectPortCom = searchComport(MasterMAC, timeout);
                        if (detectPortCom.Count <= 0)
                        {
                            connect_fail = true;
                        }
                    }
                    #endregion
                    
                }
                else
                {
                    connect_fail = true;
                }
                
                //若因沒有bluetooth com port或是搜尋不到，直接連接
                if (connect_fail)
                {
                    // connectMaster pairs with the fixed PIN, enables the serial port service and
                    // then searches for the new port.
                    detectPortCom = connectMaster(MasterMAC, devicePIN);
                }

                //若搜尋到bluetooth正常建立連線，啟動開始下載
                if (detectPortCom.Count >0)
                {
                    #region//紀錄正常建立連線的bluetooth資訊
                    COM = detectPortCom[0];
                    viewMessage(frmMain.Message[69]+"[ "+COM+" ]");//"連線成功
                    rec_mac_com.MAC = MasterMAC;
                    rec_mac_com.COM = COM;
                    rec_mac_com.PIN = "12345678";
                    Recordmac(rec_mac_com, path_RealCOM);
                    #endregion

                    //送出Barcode
                  onSendbuootn();
                  connect_fail = false;
                }
             

            
            }
            viewMessage(" ");
        }
        /// <summary>
        /// 

        /// 搜尋com port 
  

        /// </summary >
        /// <returns >com port</returns >
        /// 
        public List<string> searchComport(string Mac,int recTimeOut)//若搜尋到有多個com port，會有問題
        {
            // Repeats the Win32_SerialPort query until a port's PNPDeviceID contains the MAC in
            // upper case, or until recTimeOut passes. Every match from that pass is returned.
            // Query errors are ignored and the query is retried.
            List<string> detectCom = new List<string>();
            detectCom.Clear();
            Stopwatch stpw = new Stopwatch();

            SelectQuery query = new SelectQuery("Win32_SerialPort");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            stpw.Reset();
            stpw.Start();
            while (stpw.ElapsedMilliseconds<recTimeOut)
            {
                try
                {
                    foreach (ManagementObject Port in searcher.Get())
                    {
                        object DeviceID = Port.GetPropertyValue("DeviceID");
                        object Pnpdeviceid = Port.GetPropertyValue("PNPDeviceID");

                        if (Pnpdeviceid.ToString().IndexOf(Mac.ToUpper())>-1)
                            detectCom.Add(DeviceID.ToString());                         
                    }
                    if(detectCom.Count>0)
                        break;
                }
                catch 
                {
                }
            
            }
            stpw.Stop();
            return detectCom;
        }

        private List<string> connectMaster(string MAC, string PIN)
        {
            // Sets the PIN for the address and enables its serial port service. It then searches
            // for a port for up to about 31 s, each search lasting up to 30 s. The loop ends early
            // when a port is found or the device already shows as authenticated.
            InTheHand.Net.Bluetooth.BluetoothSecurity.SetPin(InTheHand.Net.BluetoothAddress.Parse(MAC), PIN);
            InTheHand.Net.Sockets.BluetoothDeviceInfo devinfo = new InTheHand.Net.Sockets.BluetoothDeviceInfo(InTheHand.Net.BluetoothAddress.Parse(MAC));
            Guid Serial_Port = InTheHand.Net.Bluetooth.BluetoothService.SerialPort;
            devinfo.SetServiceState(Serial_Port, true);

            //搜尋com port，若超過30秒，代表沒有com port連線完畢
            Stopwatch stpw = new Stopwatch();
            stpw.Reset();
            stpw.Start();
            List<string> detect_port=new List<string>();
            InTheHand.Net.Sockets.BluetoothDeviceInfo devinfo1 = new InTheHand.Net.Sockets.BluetoothDeviceInfo(InTheHand.Net.BluetoothAddress.Parse(MAC));
            //尋找com port
            while (!devinfo1.Authenticated && stpw.ElapsedMilliseconds < 31000)
            {
                detect_port = searchComport(MAC,30000);
                if (detect_port.Count>0)
                {
                  
                    break;
                }
            }
            stpw.Stop();
            return detect_port;
        }
        private void Recordmac(ZAC.Rec_MAC_COM RMC, string filepath)
        {
            // Stores MAC, COM and PIN under a section named after the MAC, where SeachMaster reads
            // the COM entry the next time.
            Config.ContentWrite(RMC.MAC, "MAC", RMC.MAC, filepath);
            Config.ContentWrite(RMC.MAC, "COM", RMC.COM, filepath);
            Config.ContentWrite(RMC.MAC, "PIN", RMC.PIN, filepath);
           
        }
        /// <summary>
        /// Port for the Slave connection, set by the worker from recrodCom before it connects.
        /// </summary>
        public static string BTCom = "";

        private delegate void InvokebtCOM();
        private void getBTCOM()
        {
            // Must run on the UI thread because it reads cbxDevicesMac.SelectedIndex, so calls
            // from the worker go through Invoke, which blocks the worker until it returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokebtCOM(getBTCOM));
                return;
            }

            
            try
            {
                // A real port name in recrodCom is stored for the selected MAC. recrodCom then
                // takes the stored value back, so it ends as the selected MAC's port in both
                // cases.
                if (recrodCom != "" && recrodCom != "COM")
                {
                    RecordBTComPort[cbxDevicesMac.SelectedIndex] = recrodCom;
                }
                recrodCom = RecordBTComPort[cbxDevicesMac.SelectedIndex].ToString();


            }
            catch
            {
                recrodCom = "COM";
            }
        }

        private delegate void InvokeMessage( string message);
        private void viewMessage(string message)
        {
            // Sets lblMsg from any thread and waits until the UI thread has done it.
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokeMessage(viewMessage), new object[] { message });
             
                return;
            }
            lblMsg.Text = message;
    
        }
    
        private delegate void InvokeSendbutton();
        private void onSendbuootn()
        {
            // Starts a download from another thread by clicking Send on the UI thread.
            // PerformClick raises Click only on an enabled button, so Send is enabled just around
            // the call.
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokeSendbutton(onSendbuootn));
               
                return;
            }
            btnSend.Enabled = true;
            btnSend.PerformClick();
            btnSend.Enabled = false;
      
        }

        private byte[] checkCRC(byte[] ReceBuf,int offset)
        {
            // Sums the bytes from offset up to the fourth-last as an int and returns its four
            // bytes from BitConverter, lowest first on a little-endian machine. Callers compare
            // only bytes 0 and 1.
            byte[] crc = new byte[0];
            int temp = 0;

            for (int i = offset; i < ReceBuf.Length - 3; i++)
            {

                temp += ReceBuf[i];

            }
            crc = BitConverter.GetBytes(temp);

            return crc;
          }


        #endregion


        #region Read Setting
        private void ReadTimeSettings(bool WriteRead)
        {
            // With true, reads the timing values into the boxes and shows them when Visible is
            // "1". If the file is missing, it is created with Start Read Time 500, Read Time 150
            // and Visible 0. With false, writes the two boxes back.
            string filePath = Application.StartupPath + "\\ReadSettings.set";
            if (WriteRead)
            {

                if (System.IO.File.Exists(filePath))
                {
                    if (Config.ContentReader("Data Reader_settings", "Visible", "0", filePath).Trim() == "1")
                    {
                        lblStartime.Visible = true;
                        lblReadtime.Visible = true;
                        txtStartReadtime.Visible = true;
                        txtReadtime.Visible = true;
                        btnVisible.Visible = true;
                    }
                    txtStartReadtime.Text = Config.ContentReader("Data Reader_settings", "Start Read Time", "500", filePath).Trim();
                    txtReadtime.Text = Config.ContentReader("Data Reader_settings", "Read Time", "150", filePath).Trim();
                }
                else
                {
                    Config.ContentWrite("Data Reader_settings", "Start Read Time", "500", filePath);
                    Config.ContentWrite("Data Reader_settings", "Read Time", "150", filePath);
                    Config.ContentWrite("Data Reader_settings", "Visible", "0", filePath);
                }
            }
            else
            {
          
                Config.ContentWrite("Data Reader_settings", "Start Read Time", txtStartReadtime.Text, filePath);
                Config.ContentWrite("Data Reader_settings", "Read Time", txtReadtime.Text, filePath);
            }
        }

        //判斷是數字
        private bool IsNumeric(object Expression)
        {
            bool IsNumericRet;
            double OutNum;

            IsNumericRet = double.TryParse(
                    System.Convert.ToString(Expression),
                    System.Globalization.NumberStyles.Any,
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    out OutNum);

            return IsNumericRet;
        }
        #endregion

        #region 1105
        /// <summary>
        /// Set in frmDataTransfer_Load after the Bluetooth handlers are hooked;
        /// frmDataTransfer_FormClosing unhooks them only when it is true.
        /// </summary>
        bool btEvent = false;
        void MyBTWin32Events_InRange(object sender, BluetoothWin32RadioInRangeEventArgs e)
        {
            // Called off the UI thread, it posts itself again with BeginInvoke and clears
            // OnMaster. On the UI thread it records the device address in MasterGetMAC, which
            // releases the Master worker's wait. During a Master start, it pairs an unpaired
            // device once with txtPCPin (12345678 when the box is blank) and enables its serial
            // port service; an authenticated device resets spaired instead. In any other state,
            // the device's PIN is revoked.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange), new object[] { sender, e });
                OnMaster = false;
                return;
            }

            
            MasterGetMAC = e.Device.DeviceAddress.ToString();

            if (cbxDownload.SelectedIndex == 1 && startMaster)
            {
                if (e.Device.Authenticated)
                {
                    spaired = false;
                    return;
                }

                if (txtPCPin.Text == "")
                {
                    txtPCPin.Text = "12345678";
                }

                if (!spaired && BluetoothSecurity.SetPin(e.Device.DeviceAddress, txtPCPin.Text))
                {

                    Guid Serial_Port = BluetoothService.SerialPort;
                    e.Device.SetServiceState(Serial_Port, true);
                    System.Threading.Thread.Sleep(20);
                    spaired = true;
                }
            }
            else
            {
                BluetoothSecurity.RevokePin(e.Device.DeviceAddress);
            }

        }


        void AuthHandler(object sender, BluetoothWin32AuthenticationEventArgs e)
        {
            // Same logic as MyBTWin32Events_InRange, for the pairing requests that bwa delivers,
            // but it leaves OnMaster unchanged.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<BluetoothWin32AuthenticationEventArgs>(AuthHandler), new object[] { sender, e });
                return;
            }

            MasterGetMAC = e.Device.DeviceAddress.ToString();

            if (cbxDownload.SelectedIndex == 1 && startMaster)
            {
                if (e.Device.Authenticated)
                {
                    spaired = false;
                    return;
                }

                if (txtPCPin.Text == "")
                {
                    txtPCPin.Text = "12345678";
                }

                if (!spaired && BluetoothSecurity.SetPin(e.Device.DeviceAddress, txtPCPin.Text))
                {

                    Guid Serial_Port = BluetoothService.SerialPort;
                    e.Device.SetServiceState(Serial_Port, true);
                    System.Threading.Thread.Sleep(20);
                    spaired = true;
                }

            }
            else
            {
                
                BluetoothSecurity.RevokePin(e.Device.DeviceAddress);
            }

        }
        #endregion

    }
}
