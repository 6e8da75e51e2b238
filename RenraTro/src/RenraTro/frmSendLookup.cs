/*
 * Sends the lines of a text file to a device as framed packets over a serial port, either by cable
 * or over Bluetooth, and keeps the form's choices in a SETTINGS table. Most control events end in
 * UpdateCommSettings, which rewrites the saved records but does nothing until Load clears started,
 * so loading values never triggers a save. btnSend_Click checks the inputs on the UI thread, turns
 * each line into one packet in lookUpTable, copies the chosen port, rate and mode into fields, and
 * starts bgwRemote. bgwRemote_DoWork resolves and opens the port, repeats a start command until it
 * is acknowledged, then sends each packet and checks its reply, reporting only through
 * ReportProgress; the completion handler closes the port and gives the controls back. In master
 * mode the worker waits for MasterGetMAC, which only the radio event handlers set.
 */
using System;
using System.Collections.Generic;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.IO.Ports;
using System.Management;
using Microsoft.VisualBasic.Devices;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using AutoUpdate;

namespace RenraTro
{
    public partial class frmSendLookup : Form
    {
        /// <summary>
        /// USB product and vendor IDs that SearchDevice_VCOM looks for; each is formatted as four
        /// uppercase hex digits, so a PID of 0x300 is searched for as "0300".
        /// </summary>
        private struct _HIDD
        {
            public uint PID;
            public uint VID;
        };

        /// <summary>
        /// Win32 call that tells the system this thread still needs the machine and the display;
        /// DoWork renews the request every 25 packets and clears it with ES_CONTINUOUS alone when
        /// the send loop ends.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern uint SetThreadExecutionState(uint esFlags);
        /// <summary>
        /// Milliseconds ReadPortSize may spend finding the length header after each packet in the
        /// two Bluetooth modes; it is one limit for the whole search and is not reset per byte.
        /// </summary>
        private const int ReadPortSizeDelay = 5000;
        const uint ES_CONTINUOUS = 0x80000000;
        const uint ES_SYSTEM_REQUIRED = 1;
        const uint ES_DISPLAY_REQUIRED = 2;


        /// <summary>
        /// SendBT_settings compares the first six bytes of a 15-byte or 13-byte reply with these
        /// two prefixes to decide which reply arrived.
        /// </summary>
        byte[] Read_MBT_Pin = { 0x02,0x4D,0x50,0x49,0x4E,0x3A };       //ASCII => [STX]MPIN:
        byte[] Read_SBT_Mac = { 0x02,0x53,0x4D,0x41,0x43,0x3A };       //ASCII => [STX]SMAC:

        /// <summary>
        /// SendBT_settings overwrites bytes 5 to 10 of send_BT_Mac with six MAC bytes and bytes 5
        /// to 12 of send_BT_Pin with eight PIN characters; the leading and trailing bytes stay
        /// fixed.
        /// </summary>
        byte[] send_BT_Mac = { 0x02,0x4D,0x41,0x43,0x3A ,0x00,0x00,0x00,0x00,0x00,0x00 ,0x03};   //ASCII => [STX]MAC:   --- 12Byte
        byte[] send_BT_Pin = { 0x02,0x50,0x49,0x4E,0x3A ,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x03};   //ASCII => [STX]PIN:   --- 14Byte
        byte[] send_BT_param = { 0x02,0x73,0x65,0x6E,0x64,0x20,0x42,0x54,0x20,0x70,0x61,0x72,0x61,0x6D,0x03 }; //ASCII => [STX]send BT param[ETX]
        byte[] USB = { 0x02,0x55,0x03 };  //ASCII => [STX]U[ETX]
        /// <summary>
        /// SendBT_settings compares replies with ACK over the reply's own length, not over all five
        /// bytes.
        /// </summary>
        byte[] ACK = { 0x02, 0x41, 0x43, 0x4B, 0x03 }; //ASCII => [STX]ACK[ETX]
        byte[] ack = { 0x41, 0x43, 0x4b}; //ASCII => ACK
        byte[] NAK = { 0x02, 0x4E, 0x41, 0x4B, 0x03 }; //ASCII => [STX]NAK[ETX]

        /// <summary>
        /// SendBT_settings reads 13 reply bytes when this is 2 and 15 when it is 1, and reports
        /// message 61 for any other value.
        /// </summary>
        int BT_Mode = -1; //0=>USB , 1=> SSP master , 2=> SPP slave
        /// <summary>
        /// Set by SendBT_settings after an exchange; DoWork compares deviceMAC with MAC_code to
        /// decide whether to take the port name from BT.deviceCom.
        /// </summary>
        string MAC_code = "", PIN_code = "";

        /// <summary>
        /// recrodCom carries a port name between DoWork and getBTCOM. RecordBTComPort holds one
        /// port per MAC entry and must stay index-aligned with the cbxDevicesMac items and
        /// PIN_Code_Record; ADD_MAC keeps that by inserting and removing at the same index in all
        /// three.
        /// </summary>
        public string recrodCom = "";
        public List<string> RecordBTComPort = new List<string>(new string[] { "COM", "COM", "COM", "COM", "COM" });

        /// <summary>
        /// Idle timeout in milliseconds for reply bytes in the Bluetooth modes. btnSend_Click
        /// reloads it from txtReadtime when that box has text, and DoWork then adds 1000, so 200
        /// becomes 1200; with an empty box the previous value, including earlier additions, is kept
        /// and grows again.
        /// </summary>
        int timedelay = 200;

        /// <summary>
        /// Static, so shared by every instance of the form: btnSend_Click sets deviceMAC and
        /// devicePIN, DoWork replaces deviceMAC with MasterGetMAC in master mode, and mode 2 sets
        /// BTCom from recrodCom before Connect.
        /// </summary>
        public static string deviceMAC, devicePIN, BTCom = "";

        /// <summary>
        /// Settings file opened through dbinit by every Read and Update method.
        /// </summary>
        string m_DevFile = Application.StartupPath + "\\settings.dat";

        /// <summary>
        /// Created in Load only when a primary radio exists; btEvent records that, so FormClosing
        /// unhooks and disposes them only in that case.
        /// </summary>
        BluetoothWin32Authentication bwa = null;
        BluetoothWin32Events MyBTWin32Events;
        /// <summary>
        /// startMaster arms pairing in the radio event handlers for mode 1; spaired stops SetPin
        /// being repeated until an already-paired device resets it; OnMaster and MasterExit end the
        /// wait loop in SeachMaster; OtherConnect is the worker's copy of chkOtherConnect.
        /// </summary>
        Boolean OnMaster = false, MasterExit = false, startMaster = false, spaired = false, OtherConnect = false, btEvent = false;
        /// <summary>
        /// True while Load runs Initialize, so the many SelectedIndex and Checked changes made
        /// while loading write nothing back through UpdateCommSettings.
        /// </summary>
        Boolean started = true;
        private delegate void InvokeMessage(string message);
        private delegate void InvokeSendbutton();
        /// <summary>
        /// SetColor marks a MAC or PIN field that is being edited or is still too short;
        /// UpdateCommSettings puts SetColorEnd back once the values are saved.
        /// </summary>
        Color SetColor = SystemColors.Highlight, SetColorEnd = SystemColors.Window;
        /// <summary>
        /// One connection field shared by every settings method: dbinit replaces it and dbRelease
        /// closes and clears it, so each method opens and releases its own before another method
        /// does the same.
        /// </summary>
        OleDbConnection cnn;
        OleDbDataReader dbReader;
        /// <summary>
        /// Device PINs, index-aligned with the cbxDevicesMac items;
        /// cbxDevicesMac_SelectedIndexChanged and ReadComSetting index into it with the selected
        /// MAC index.
        /// </summary>
        List<string> PIN_Code_Record = new List<string>();

        /// <summary>
        /// Copy of cbxDownload.SelectedIndex taken when the selection changes, so DoWork can branch
        /// on the mode from its own thread: 0 is the cable entry, 1 and 2 the two SPP entries.
        /// </summary>
        int Download_Mode = -1;
        /// <summary>
        /// MasterGetMAC is written by InRange and AuthHandler and cleared at the start of every
        /// send; DoWork in mode 1 loops until it is non-empty. MasterMAC is read by SeachMaster.
        /// </summary>
        string MasterMAC = "", MasterGetMAC = "";

        /// <summary>
        /// The one port used by PortOpen, WritePort and the read methods; DoWork swaps in
        /// myBT.BTport after a Connect that returns 0.
        /// </summary>
        public SerialPort hComm = new System.IO.Ports.SerialPort();
        /// <summary>
        /// Replaced by each ReadPort call; a call on a closed port leaves the previous reply in
        /// place.
        /// </summary>
        byte[] g_cReceBuf = new byte[] { };

        /// <summary>
        /// One framed packet per file line plus a final end packet, rebuilt by each send; DoWork
        /// sends them in order and uses the count for progress.
        /// </summary>
        List<byte[]> lookUpTable = new List<byte[]>();
        /// <summary>
        /// Result of the last PortOpen or PortClose, returned by PortStatus; it is not refreshed if
        /// the port closes any other way.
        /// </summary>
        bool IsOpen = false;
        /// <summary>
        /// BaudRate is the user's rate, applied after the port has opened at 9600; DoWork runs the
        /// rate negotiation only when useCradleIR is 1.
        /// </summary>
        int BaudRate = 115200, useCradleIR = 0;
        string COM = "";
        bool exitDownload = false;
        /// <summary>
        /// Hex letters that cbxDevicesMac_KeyPress accepts besides digits and control keys.
        /// </summary>
        char[] exMac_str = new char[] { 'a', 'b', 'c', 'd', 'e', 'f', 'A', 'B', 'C', 'D', 'E', 'F' };

        public frmSendLookup()
        {
            InitializeComponent();
            // btnCancel sits on top of btnSend; ControlStatus shows it during a send so it covers
            // the send button, and Load repeats the placement after the designer layout.
            this.btnCancel.Location = this.btnSend.Location;
        } 

        /// <summary>
        /// Order matters here: Initialize fills the controls and loads the saved settings while
        /// started is still true, so none of the resulting events save anything; only after started
        /// is cleared do control changes write to the settings file.
        /// </summary>
        private void frmSendLookup_Load(object sender, EventArgs e)
        {
            this.btnCancel.Location = this.btnSend.Location;
            this.txtPCPin.Location = this.txtDevicesPIN.Location;
            this.lblPCMac.Location = this.cbxDevicesMac.Location;
            List<string> PortList = new List<string>();
            GetSerialPortNames(ref PortList);
            errorProvider1.Clear();
            Initialize();
            started = false;
            // Loads the read-time box and the visibility of its controls from ReadSettings.set, or
            // writes that file's defaults when it is missing.
            ReadTimeSettings(true);
            this.Show();
            ReleaseFocus();
            if (cbxDevicesMac.GetType() == typeof(ComboBox))
            {
                ComboBox cbx = cbxDevicesMac;
                // Gaining focus strips the " : " separators so the user edits twelve bare hex
                // characters; losing focus runs ADD_MAC, which checks and re-formats the entry and
                // moves it to the top of the list.
                cbx.LostFocus+=new EventHandler(MacCbx_LostFocus);
                cbx.GotFocus+=new EventHandler(MacCbx_GotFocus);
            }
            // Radio events are hooked only when a radio is present; btEvent lets FormClosing undo
            // exactly this.
            if (BluetoothRadio.PrimaryRadio != null)
            {
                MyBTWin32Events = BluetoothWin32Events.GetInstance();
                MyBTWin32Events.InRange += new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange);
                // Pairing requests from remote devices are routed to AuthHandler.
                bwa = new BluetoothWin32Authentication(AuthHandler);
                btEvent = true;
            }
        }
        
        private void MacCbx_LostFocus(object sender, EventArgs e) { ADD_MAC(); }

        /// <summary>
        /// For example "AA : BB : CC : DD : EE : FF" becomes "AABBCCDDEEFF", which fits the
        /// twelve-character MaxLength set on key press.
        /// </summary>
        private void MacCbx_GotFocus(object sender, EventArgs e) { cbxDevicesMac.Text = cbxDevicesMac.Text.Replace(" : ", "").Trim().ToUpper(); }

        private void frmSendLookup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // exitDownload is set first because ReadPortSize and the DoWork loops poll it and
            // would otherwise keep running until their timeouts.
            exitDownload = true;
            if (bgwRemote.IsBusy) { bgwRemote.CancelAsync(); }
            PortClose();
            // Saves the current control values one last time.
            UpdateCommSettings();
            // The read time is saved only while the Visible entry in ReadSettings.set enables its
            // controls.
            if (Config.ContentReader("SendLookup_settings", "Visible", "0", Application.StartupPath + "\\ReadSettings.set") == "1") { ReadTimeSettings(false); }
            // InRange is removed with a new delegate instance; this works because delegate removal
            // compares target and method, not the instance.
            if ((BluetoothRadio.PrimaryRadio != null) && (btEvent)) {
                startMaster = false;
                MyBTWin32Events.InRange -= new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange);
                bwa.Dispose();
            }
        }

        private void btnFile_Directory_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            ReleaseFocus();
            // Starts the dialog on the current file when one is set.
            if (txtFile_Directory.Text != "") { fd.FileName = txtFile_Directory.Text; }            
            fd.Filter = "Data File(*.txt)|*.txt|All File(*.*)|*.*";
            fd.Multiselect = false;
            if (fd.ShowDialog() != DialogResult.Cancel)
            {
                txtFile_Directory.Text = fd.FileName;                
                // The new path is saved at once.
                UpdateCommSettings();
            }
            fd.Dispose(); fd = null;
        }
                
        private void cbxComport_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCommSettings();
        }

        private void cbxComport_MouseDown(object sender, MouseEventArgs e)
        {
            // The list is rebuilt on every click so newly attached ports appear; AUTO is offered
            // for the cable entry, and for the Bluetooth modes only while Other Connect is
            // unchecked.
            if (cbxDownload.SelectedIndex == 0){this.ReflashCommInfo(true);}
            else { this.ReflashCommInfo(chkOtherConnect.Checked == false); }
        }

        private void chkParagraph_CheckedChanged(object sender, EventArgs e)
        {
            ReleaseFocus();
            // Offset and length apply only while the box is checked; btnSend_Click reads
            // chkParagraph, not the panel.
            panParagraph.Enabled = chkParagraph.Checked;
            UpdateCommSettings();
        }

        private void nudValue_ValueChanged(object sender, EventArgs e)
        {
            UpdateCommSettings();
        }

        /// <summary>
        /// Shows the fields each interface needs: the cable entry shows only port and rate, SPP
        /// master shows this PC's own MAC and PIN, SPP slave shows the stored device MAC list and
        /// its PIN. With Other Connect checked the Bluetooth fields are hidden and the port becomes
        /// selectable. The new index is stored in Download_Mode for the worker and the settings are
        /// saved.
        /// </summary>
        private void cbxDownload_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbxDownload.SelectedIndex)
            {
                case 0:
                    cbxDownload.Enabled = false;
                    ReflashCommInfo(true);
                    // Setting MasterExit ends a SeachMaster wait; the slave entry sets it too.
                    MasterExit = true;
                    cbxComport.Enabled = true;
                    cbxDevicesMac.Visible = false;
                    lblDeviceMac.Visible = false;
                    txtDevicesPIN.Visible = false;
                    lblDevicePIN.Visible = false;
                    this.txtPCPin.Visible = false;
                    lblPCMac.Visible = false;
                    chkOtherConnect.Visible = false;
                    lblMsg.Text = "";
                    btnSend.Visible = true;
                    break;
                case 1:
                    this.ReflashCommInfo(!chkOtherConnect.Checked);
                    // Falls back to the first port entry when the refreshed list left nothing
                    // chosen.
                    if (cbxComport.Text == "") { cbxComport.SelectedIndex = 0; }
                    cbxComport.Enabled = chkOtherConnect.Checked;
                    cbxDevicesMac.Visible = false;
                    lblDeviceMac.Text = "PC Mac :";
                    lblDeviceMac.Visible = (chkOtherConnect.Checked == false);
                    txtDevicesPIN.Visible = false;
                    txtPCPin.Visible = (chkOtherConnect.Checked == false);
                    lblDevicePIN.Visible = (chkOtherConnect.Checked == false);
                    lblPCMac.Visible = (chkOtherConnect.Checked == false);
                    chkOtherConnect.Visible = true;
                    if (chkOtherConnect.Checked == false)
                    {
                        String GetlocalMac = BT.GetDevicInformtion();
                        // Formats a twelve-character address by inserting " : " at 2, 7, 12, 17
                        // and 22; each insertion adds three characters, so the next pair boundary
                        // moves by five. "001122334455" becomes "00 : 11 : 22 : 33 : 44 : 55". Any
                        // other length shows "No MAC" and message 62.
                        if (GetlocalMac.Length == 12)
                        {
                            for (int i = 0; i < 5; i++) { GetlocalMac = GetlocalMac.Insert(i * 5 + 2, " : "); }
                            lblPCMac.Text = GetlocalMac;
                        }
                        else
                        {
                            lblPCMac.Text = "No MAC";
                            lblMsg.Text = frmMain.Message[62];
                        }
                    }
                    break;
                case 2:
                    cbxDownload.Enabled = chkOtherConnect.Checked;
                    this.ReflashCommInfo(!chkOtherConnect.Checked);
                    MasterExit = true;
                    lblDeviceMac.Text = "Device Mac :";
                    if (cbxComport.Text == "") { cbxComport.SelectedIndex = 0; }
                    cbxComport.Enabled = chkOtherConnect.Checked;
                    lblPCMac.Visible = false;
                    cbxDevicesMac.Visible = chkOtherConnect.Checked == false;
                    lblDeviceMac.Visible = chkOtherConnect.Checked == false;
                    txtDevicesPIN.Visible = chkOtherConnect.Checked == false;
                    lblDevicePIN.Visible = chkOtherConnect.Checked == false;
                    txtPCPin.Visible = false;
                    chkOtherConnect.Visible = true;
                    cbxDownload.Enabled = true;
                    lblMsg.Text = "";
                    btnSend.Visible = true;
                    break;
            }
            // DoWork must not read controls, so it uses this copy.
            Download_Mode = cbxDownload.SelectedIndex;
            // Makes sure a MAC entry is shown.
            DeviceMacControl();
            UpdateCommSettings();
            cbxDownload.Enabled = true;
            // In master mode the send button's state is left as it was.
            if (cbxDownload.SelectedIndex != 1) { btnSend.Enabled = true; }
        }

        /// <summary>
        /// Checked means the port is chosen by hand instead of through the pairing flow, so the
        /// Bluetooth fields of the current interface are hidden and AUTO is left out of the port
        /// list for modes 1 and 2.
        /// </summary>
        private void chkOtherConnect_CheckedChanged(object sender, EventArgs e)
        {
            cbxComport.Enabled = chkOtherConnect.Checked;
            switch (cbxDownload.SelectedIndex)
            {
                case 0:
                    ReflashCommInfo( true );
                    txtPCPin.Visible = false;
                    break;
                case 1:
                    lblPCMac.Visible = (chkOtherConnect.Checked == false);
                    lblDeviceMac.Visible = (chkOtherConnect.Checked == false);
                    txtPCPin.Visible = (chkOtherConnect.Checked == false);
                    ReflashCommInfo(  !chkOtherConnect.Checked);
                    if (chkOtherConnect.Checked == false)
                    {
                        // Same twelve-character check and formatting as in
                        // cbxDownload_SelectedIndexChanged.
                        String GetlocalMac = BT.GetDevicInformtion();
                        if (GetlocalMac.Length == 12)
                        {
                            for (int i = 0; i < 5; i++) { GetlocalMac = GetlocalMac.Insert(i * 5 + 2, " : "); }
                            lblPCMac.Text = GetlocalMac;
                        }
                        else
                        {
                            lblPCMac.Text = "No MAC";
                            lblMsg.Text = frmMain.Message[62];
                        }
                    }
                    break;
                case 2:
                    cbxDevicesMac.Visible = chkOtherConnect.Checked == false;
                    lblDeviceMac.Visible = chkOtherConnect.Checked == false;
                    txtDevicesPIN.Visible = chkOtherConnect.Checked == false;
                    lblDevicePIN.Visible = chkOtherConnect.Checked == false;
                    ReflashCommInfo( !chkOtherConnect.Checked);
                    txtPCPin.Visible = false;
                    break;
            }
            // Refilling the port list can leave no selection.
            if (cbxComport.Text == "") { cbxComport.SelectedIndex = 0; }
            UpdateCommSettings();
        }

        /// <summary>
        /// Uses the Jet 4.0 OLE DB provider, which exists only as a 32-bit component, so the
        /// process must run as 32-bit.
        /// </summary>
        private void dbinit(string fn)
        {
            try
            {
                // The data source is the path passed in; every caller passes m_DevFile. A failure
                // to open propagates to the caller.
                cnn = new OleDbConnection("provider=microsoft.jet.oledb.4.0;data source=" + fn);
                cnn.Open();
            }
            catch { throw; }
        }

        private void dbRelease()
        {
            // This dereferences cnn, so calling it with no connection throws; ReadComSetting
            // checks cnn first for that reason.
            cnn.Close();
            cnn = null;
        }

        /// <summary>
        /// Fills from offset up to, but not including, index length, so length is an end index
        /// rather than a count; every call here passes offset 0, where the two mean the same.
        /// </summary>
        private void memset(ref byte[] data, byte value, int offset, int length)
        {
            for (int i = offset; i < length; i++) { data[i] = value; }
        }

        /// <summary>
        /// Returns true when length bytes match from the two offsets, stopping at the first
        /// difference; with length 0 it returns true without reading either array. Calls in
        /// SendBT_settings pass the received length, so a reply is accepted when it matches that
        /// many leading bytes of the expected one.
        /// </summary>
        private bool memcmp(byte[] source, int source_offset, byte[] target, int target_offset, int length)
        {
            bool Result = true;
            for (int i = 0; i < length; i++) 
            {
                if (source[source_offset + i] != target[target_offset + i])
                {
                    Result = false;
                }                
                if(!Result){break;}
            }
            return Result;
        }

        /// <summary>
        /// Reads the whole stored array as text in the system's default code page, through a UTF-8
        /// round trip, and cuts it at the first NUL, so content written by PromptingToArray comes
        /// back as the same string.
        /// </summary>
        private string ArrayToPrompting(byte[] data, int offset, int length)
        {
            byte[] bData = Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.UTF8, data);
            string str = Encoding.UTF8.GetString(bData);
            int IdxStopFlag = str.IndexOf("\0");
            if (IdxStopFlag >= 0) { str = str.Substring(0, IdxStopFlag); }
            return str;
        }

        /// <summary>
        /// Encodes the string in the system's default code page, the same one ArrayToPrompting
        /// reads back; the output array has exactly the encoded length, so no NUL is appended.
        /// </summary>
        private void PromptingToArray(string str, ref byte[] data)
        {
            byte[] bData = Encoding.Unicode.GetBytes(str);
            byte[] bDatas = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, bData);
            data = new byte[bDatas.Length];
            memset(ref data, 0x00, 0, data.Length);
            Array.Copy(bDatas, 0, data, 0, bDatas.Length);
        }

        /// <summary>
        /// Sets defaults first and then lets ReadComSetting overwrite them from the file; the index
        /// changes raise selection events, which save nothing while started is true.
        /// </summary>
        private void Initialize()
        {
            frmMain.LanguageSetting(this);
            cbxLang.SelectedIndex = 0;
            cbxBaudrate.SelectedIndex = 0;
            cbxDownload.SelectedIndex = 0;
            ReflashCommInfo(true);
            ReadComSetting();            
        }

        /// <summary>
        /// Rebuilds the sorted port list, with AUTO as the first entry when addAuto is set, then
        /// tries to restore the previous choice by its text, or selects the first entry when there
        /// was none.
        /// </summary>
        private void ReflashCommInfo(Boolean addAuto)
        {
            List<string> PortList = new List<string>();
            String tmp = cbxComport.Text;
            GetSerialPortNames(ref PortList);
            cbxComport.Items.Clear(); 
            cbxComport.Text = "";
            for (int i = 0; i < PortList.Count; i++) { cbxComport.Items.Add(PortList[i]); }
            if (addAuto) { cbxComport.Items.Insert(0, "AUTO"); }
            if (cbxComport.Items.Count > 0)
            {
                if (tmp != ""){cbxComport.Text = tmp;}
                else { cbxComport.SelectedIndex = 0; }
            }
        }

        /// <summary>
        /// Loads the 'Send Lookup' record, whose content is fields joined by \x03 in the order
        /// UpdateCommSettings writes them: port, rate, interface index, file path, paragraph flag,
        /// offset, length, MAC index, Other Connect flag and the port again. For example
        /// "COM3\x03115200\x030\x03data.txt\x030\x031\x0320\x030\x030\x03COM3". A missing record,
        /// fewer than seven fields or a failure in the list reads falls back to the defaults.
        /// </summary>
        private void ReadComSetting()
        {
            string[] ConvertType = new string[] { };
            bool DataExist = false;
            string merge = "";            
            dbinit(m_DevFile);
            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Send Lookup';";
            dbReader = dbCommand.ExecuteReader();
            if (dbReader.Read())
            {
                byte[] bData = (byte[])dbReader["Content"];
                merge = ArrayToPrompting(bData, 0, bData.Length);
                ConvertType = merge.Split(new string[] { "\x03" }, StringSplitOptions.None);
                // Only the first seven fields are required; fields 7 to 9 are used when present.
                if (ConvertType.Length >= 7)
                {
                    cbxComport.Text = ConvertType[0];
                    cbxBaudrate.Text = ConvertType[1];
                    // Raises cbxDownload_SelectedIndexChanged, which sets visibility and
                    // Download_Mode; its save is skipped because started is still true.
                    cbxDownload.SelectedIndex = int.Parse(ConvertType[2]);
                    txtFile_Directory.Text = ConvertType[3];
                    chkParagraph.Checked = (ConvertType[4].Trim() == "1");
                    // NumericUpDown throws when the stored value lies outside its range: 0 to 1024
                    // for the offset, 1 to 255 for the length.
                    nudOffset.Value = int.Parse(ConvertType[5]);
                    nudLength.Value = int.Parse(ConvertType[6]);  
                    if ((ConvertType.Length >= 9) && (ConvertType[8] == "1")) {
                        chkOtherConnect.Checked = true;
                        // Field 9 overrides the port from field 0 when Other Connect was on; both
                        // are written from the same box.
                        if (ConvertType.Length >= 10) { cbxComport.Text = ConvertType[9]; }
                    }
                    // The connection is released before the list reads because each of them opens
                    // its own through dbinit, which replaces cnn.
                    dbCommand = null;
                    dbRelease();
                    try
                    {
                        // Order matters: the MAC list must exist before field 7 selects an entry,
                        // and that selection raises cbxDevicesMac_SelectedIndexChanged, which
                        // reads PIN_Code_Record. A bad index throws into the catch and the
                        // defaults below are applied.
                        ReadBTMAC();
                        ReadBTPIN();
                        ReadBTCOM();
                        cbxDevicesMac.SelectedIndex = int.Parse(ConvertType[7]);
                        txtDevicesPIN.Text = PIN_Code_Record[int.Parse(ConvertType[7])];
                        DataExist = true;
                    }
                    catch { DataExist = false; }
                }
            }
            if (!DataExist)
            {
                // Defaults used when nothing valid was stored: first port and rate, the cable
                // entry, no file, no paragraph, offset 1 and length 20.
                cbxComport.SelectedIndex = 0;
                cbxBaudrate.SelectedIndex = 0;
                cbxDownload.SelectedIndex = 0;
                txtFile_Directory.Text = "";
                chkParagraph.Checked = false;
                nudOffset.Value = 1;
                nudLength.Value = 20;
                // The lists are loaded here too; PIN and COM first, because selecting the first
                // MAC reads both.
                if (cnn != null) { dbRelease(); }
                ReadBTPIN();
                ReadBTCOM();
                ReadBTMAC();
            }
        }

        /// <summary>
        /// Fills the MAC list from the first five \x03-separated fields of the 'BT MAC' record;
        /// without a usable record it builds five placeholders from "A1 : B1 : C1 : D1 : E1 : F1"
        /// to "A5 : B5 : C5 : D5 : E5 : F5" and selects the first.
        /// </summary>
        private void ReadBTMAC()
        {
            string[] ConvertType = new string[] { };
            bool DataExist = false;
            string merge = "";
            string Name = "BT MAC";
            //////////////// Read Mac Code ////////////////
            dbinit(m_DevFile);
            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + Name + "';";
            dbReader = dbCommand.ExecuteReader();
            if (dbReader.Read())
            {
                byte[] bData = (byte[])dbReader["Content"];
                merge = ArrayToPrompting(bData, 0, bData.Length);
                ConvertType = merge.Split(new string[] { "\x03" }, StringSplitOptions.None);
                if (ConvertType.Length >= 5)
                {
                    try
                    {
                        cbxDevicesMac.Items.Clear();
                        for (int i = 0; i < 5; i++) { cbxDevicesMac.Items.Add(ConvertType[i]); }                        
                        DataExist = true;
                    }
                    catch { DataExist = false; }
                }
            }
            if (!DataExist)
            {
                cbxDevicesMac.Items.Clear();
                for (int i = 1; i < 6; i++) { cbxDevicesMac.Items.Add("A" + i + " : B" + i + " : C" + i + " : D" + i + " : E" + i + " : F" + i); cbxDevicesMac.SelectedIndex = 0; }
            }
            dbCommand = null;
            dbRelease();            
        }

        /// <summary>
        /// Loads every field of 'BT PIN' into PIN_Code_Record. UpdateBTPIN writes one PIN per MAC
        /// entry and then the PC PIN, so five entries give six fields and the sixth also goes to
        /// txtPCPin. The default list starts at 12345678 and adds 11111111 each time: 12345678,
        /// 23456789, 34567900, 45679011, 56790122.
        /// </summary>
        private void ReadBTPIN()
        {
            string[] ConvertType = new string[] { };
            bool DataExist = false;
            string merge = "";
            string Name = "BT PIN";
            //////////////// Read Pin Code ////////////////
            dbinit(m_DevFile);
            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + Name + "';";
            dbReader = dbCommand.ExecuteReader();
            if (dbReader.Read())
            {
                byte[] bData = (byte[])dbReader["Content"];
                merge = ArrayToPrompting(bData, 0, bData.Length);
                ConvertType = merge.Split(new string[] { "\x03" }, StringSplitOptions.None);
                if (ConvertType.Length >= 5)
                {
                    try
                    {
                        PIN_Code_Record.Clear();
                        for (int i = 0; i < ConvertType.Length; i++) { PIN_Code_Record.Add(ConvertType[i]); }
                        if (ConvertType.Length == 6) { txtPCPin.Text = ConvertType[5]; }
                        DataExist = true;
                    }
                    catch { DataExist = false; }
                }
            }
            if (!DataExist)
            {
                int tmp = 12345678;
                for (int i = 1; i < 6; i++){PIN_Code_Record.Add(tmp.ToString());tmp += 11111111;}
                txtDevicesPIN.Text = PIN_Code_Record[0];
                txtPCPin.Text = "12345678";
            }
            dbCommand = null;
            dbRelease();
        }

        /// <summary>
        /// Loads the first five fields of 'BT COM' into RecordBTComPort, one port per MAC entry;
        /// "COM" marks an entry without a recorded port, and getBTCOM never stores that value over
        /// a real one.
        /// </summary>
        private void ReadBTCOM()
        {
            string[] ConvertType = new string[] { };
            bool DataExist = false;
            string merge = "";
            string Name = "BT COM";
            //////////////// Read COM ////////////////
            dbinit(m_DevFile);
            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + Name + "';";
            dbReader = dbCommand.ExecuteReader();
            if (dbReader.Read())
            {
                byte[] bData = (byte[])dbReader["Content"];
                merge = ArrayToPrompting(bData, 0, bData.Length);
                ConvertType = merge.Split(new string[] { "\x03" }, StringSplitOptions.None);
                if (ConvertType.Length >= 5)
                {
                    try
                    {
                        RecordBTComPort.Clear();
                        for (int i = 0; i < 5; i++) { RecordBTComPort.Add(ConvertType[i]); }   
                        DataExist = true;
                    }
                    catch { DataExist = false; }
                }
            }
            if (!DataExist)
            {
                for (int i = 1; i < 6; i++) { RecordBTComPort.Add("COM"); }
            }
            dbCommand = null;
            dbRelease();
        }

        /// <summary>
        /// Builds the 'Send Lookup' record from the controls, saves the three Bluetooth lists, then
        /// inserts or updates the record; the field order must match what ReadComSetting parses. It
        /// returns at once while started is true.
        /// </summary>
        private void UpdateCommSettings()
        {
            if (started) {return;}
            byte[] bData = new byte[] { };
            bool DataExist = false;
            string merge = "";
            merge = cbxComport.Text + '\x03' + cbxBaudrate.Text + '\x03' + cbxDownload.SelectedIndex + '\x03' + txtFile_Directory.Text.Trim() + '\x03' + (chkParagraph.Checked? "1":"0")
                                    + '\x03' + nudOffset.Value + '\x03' + nudLength.Value + '\x03';
            // An exception from the three list saves is swallowed, and the main record is still
            // written below.
            try 
            { 
                merge += cbxDevicesMac.SelectedIndex.ToString() + '\x03';
                if (chkOtherConnect.Checked == true) merge += "1"; else merge += "0";
                merge += '\x03' + cbxComport.Text;
                //////////////// Write Mac ////////////////
                UpdateBTMAC(); 
                //////////////// Write PIN ////////////////
                UpdateBTPIN();
                //////////////// Write COM ////////////////
                UpdateBTCOM();
            }
            catch {}
            PromptingToArray(merge, ref bData);
            dbinit(m_DevFile);

            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Send Lookup';";
            dbReader = dbCommand.ExecuteReader();
            // Only tests whether the record exists, to choose INSERT or UPDATE.
            DataExist = dbReader.Read();
            dbCommand = null;

            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            if (DataExist == false) { dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('Send Lookup',@btyContent);"; }
            else { dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = 'Send Lookup';"; }
            // Passing the content as a binary parameter keeps the \x03 separators and code-page
            // bytes as they are.
            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = bData;
            dbCommand.ExecuteNonQuery();
            dbCommand = null;
            dbRelease();
            // Marks the MAC and PIN fields as saved.
            this.txtDevicesPIN.BackColor = SetColorEnd;
            this.cbxDevicesMac.BackColor = SetColorEnd;
        }

        /// <summary>
        /// Saves the MAC list uppercased and joined by \x03 with no trailing separator, five
        /// entries giving five fields. With an empty list the loop adds nothing and the last-item
        /// lookup throws into the catch, so an empty string is stored.
        /// </summary>
        private void UpdateBTMAC()
        {
            bool Update = false;
            byte[] bData = new byte[] { };
            string merge = "";
            string Name = "BT MAC";
            try
            {
                for (int i = 0; i < cbxDevicesMac.Items.Count-1; i++) { merge += cbxDevicesMac.Items[i].ToString().ToUpper() + '\x03'; }
                merge += cbxDevicesMac.Items[cbxDevicesMac.Items.Count-1].ToString().ToUpper();
            }
            catch { }
            PromptingToArray(merge, ref bData);
            dbinit(m_DevFile);
            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + Name + "';";
            dbReader = dbCommand.ExecuteReader();
            Update = dbReader.Read();
            dbCommand = null;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            if (Update == false) { dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + Name + "',@btyContent);"; }
            else { dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + Name + "';"; }
            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = bData;
            dbCommand.ExecuteNonQuery();
            dbCommand = null;
            dbRelease();              
        }

        /// <summary>
        /// Saves one PIN per MAC entry, each followed by \x03, then the PC PIN, so the field count
        /// is entries plus one; if PIN_Code_Record is shorter than the MAC list, the catch leaves
        /// only the PINs joined so far and no PC PIN.
        /// </summary>
        private void UpdateBTPIN()
        {
            bool Update = false;
            byte[] bData = new byte[] { };
            string merge = "";
            string Name = "BT PIN";
            try
            {
                for (int i = 0; i < cbxDevicesMac.Items.Count; i++) { merge += PIN_Code_Record[i].ToUpper() + '\x03'; }
                merge += txtPCPin.Text.ToUpper().Trim();
            }
            catch { }
            PromptingToArray(merge, ref bData);
            dbinit(m_DevFile);
            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + Name + "';";
            dbReader = dbCommand.ExecuteReader();
            Update = dbReader.Read();
            dbCommand = null;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            if (Update == false) { dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + Name + "',@btyContent);"; }
            else { dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + Name + "';"; }
            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = bData;
            dbCommand.ExecuteNonQuery();
            dbCommand = null;
            dbRelease();
        }

        /// <summary>
        /// Saves one port per MAC entry joined by \x03, with the same empty-list behaviour as
        /// UpdateBTMAC.
        /// </summary>
        private void UpdateBTCOM()
        {
            bool Update = false;
            byte[] bData = new byte[] { };
            string merge = "";
            string Name = "BT COM";
            try
            {
                for (int i = 0; i < cbxDevicesMac.Items.Count-1; i++) { merge += RecordBTComPort[i].ToUpper() + '\x03'; }
                merge += RecordBTComPort[cbxDevicesMac.Items.Count-1].ToUpper();
            }
            catch { }
            PromptingToArray(merge, ref bData);
            dbinit(m_DevFile);
            OleDbCommand dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + Name + "';";
            dbReader = dbCommand.ExecuteReader();
            Update = dbReader.Read();
            dbCommand = null;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = cnn;
            dbCommand.CommandType = CommandType.Text;
            if (Update == false) { dbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + Name + "',@btyContent);"; }
            else { dbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + Name + "';"; }
            dbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = bData;
            dbCommand.ExecuteNonQuery();
            dbCommand = null;
            dbRelease();
        }

        private void ReleaseFocus()
        {
            lblFile_Directory.Focus();
        }

        /// <summary>
        /// Passed false during a send: hides Browse, disables the interface group and shows Cancel
        /// over Start; every early return in btnSend_Click and the worker's completion handler pass
        /// true.
        /// </summary>
        private void ControlStatus(bool status)
        {
            btnFile_Directory.Visible = status;
            gbxCommunication.Enabled = status;
            btnCancel.Visible = !status;
        }

        /// <summary>
        /// ASCII-encodes str into the existing buffer after zeroing it; the buffer must be at least
        /// as long as the text or Array.Copy throws. "OVER\r" fills a five-byte buffer exactly.
        /// </summary>
        private void StrToByteArray(string str, ref byte[] data)
        {
            ASCIIEncoding encoding = new ASCIIEncoding(); 
            Byte[] temp = encoding.GetBytes(str);
            memset(ref data, 0x00, 0, data.Length);            
            Array.Copy(temp, 0, data, 0, temp.Length);
        }

        /// <summary>
        /// Lists the serial port names and sorts them as strings, so COM10 comes before COM2.
        /// </summary>
        public void GetSerialPortNames(ref List<string> PortNames)
        {
            if (PortNames == null) { PortNames = new List<string>(); }
            PortNames.Clear();
            Microsoft.VisualBasic.Devices.Computer myComputer = new Microsoft.VisualBasic.Devices.Computer();
            foreach (string sPortName in myComputer.Ports.SerialPortNames)
            {
                PortNames.Add(sPortName);
            }
            PortNames.Sort();
        }

        /// <summary>
        /// Applies the settings and opens hComm if it is not open yet. If it is already open,
        /// setting PortName throws and the first catch clears IsOpen, but the second block finds
        /// the port open and returns true with the old settings still in force. Returns false when
        /// opening fails.
        /// </summary>
        public bool PortOpen(string Port, int BaudRate, System.IO.Ports.Parity Parity, int DataBits, System.IO.Ports.StopBits StopBits, Boolean RtsEnable, Boolean DtrEnable)
        {
            try
            {
                hComm.PortName = Port;
                hComm.BaudRate = BaudRate;
                hComm.Parity = Parity;
                hComm.DataBits = DataBits;
                hComm.StopBits = StopBits;
                hComm.RtsEnable = RtsEnable;
                hComm.DtrEnable = DtrEnable;                    
                hComm.Handshake = System.IO.Ports.Handshake.None;
                hComm.ReceivedBytesThreshold = 1;                                                        
            }
            catch { IsOpen = false; }
            try
            {
                if (!hComm.IsOpen) { hComm.Open(); }
                IsOpen = true;
                Thread.Sleep( 1);
            }
            catch { IsOpen = false; }
            return IsOpen;
        }

        public void PortClose()
        {
            if (!hComm.IsOpen) { return; }
            try 
            { 
                hComm.Close();
                IsOpen = false;
            }
            catch { IsOpen = false; }
        }

        public bool PortStatus
        {
            get { return IsOpen; }
        }

        /// <summary>
        /// Discards both buffers before every write, so any unread bytes of an earlier reply are
        /// lost; a reply must be read after the write that caused it. Returns false on a closed
        /// port or on a failed write, including one that takes longer than 3 s.
        /// </summary>
        public Boolean WritePort(byte[] SendArray, int Offset, int Count)
        {
            if(!hComm.IsOpen){ return false; }            
            bool Result = false;
            try
            {
                hComm.DiscardInBuffer();
                hComm.DiscardOutBuffer();
                hComm.WriteTimeout = 3000;
                hComm.Write(SendArray, Offset, Count);
                Result = true;
            }
            catch {Result = false;}
            return Result;
        }

        /// <summary>
        /// Skips incoming bytes until the marker 0xBD, then reads the next two bytes as a
        /// little-endian length: BD 04 00 gives 4, BD 10 01 gives 16 + 256 = 272. recTimeOut is one
        /// deadline for the whole search. Returns 0 on timeout, on cancel or on a closed port; the
        /// loop polls without sleeping.
        /// </summary>
        public int ReadPortSize(int recTimeOut)
        {
            int ss = 0;
            if (!hComm.IsOpen) { return ss; }
            byte d2;
            byte d1 = 0, s1 = 0;
            Boolean flag = false;
            int count = 0;
            Stopwatch reTimer = new Stopwatch();
            reTimer.Reset();
            reTimer.Start();
            while (true)
            {
                if (reTimer.ElapsedMilliseconds > (double)recTimeOut || exitDownload == true) { break; }
                if (hComm.BytesToRead > 0)
                {
                    d2 = (byte)hComm.ReadByte();
                    if (flag)
                    {
                        if (count == 0) { d1 = d2; }
                        else
                        {
                            s1 = d2;
                            ss = d1 + s1 * 256;
                            break;
                        }
                        count++;continue;
                    }                    
                    if (d2 == 0xBD){flag = true;}
                }
            }
            reTimer.Stop();
            return ss;
        }
        
        /// <summary>
        /// Collects bytes until Count have arrived or none has come for recTimeOut milliseconds;
        /// the deadline restarts after each byte, and a tick is 100 ns, so 3000 ms is 30,000,000
        /// ticks. On a closed port it returns without touching RecvBty. A read error ends the loop
        /// and whatever arrived is returned.
        /// </summary>
        public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count)
        {
            if (!hComm.IsOpen) { return; }
            List<byte> ReceDat = new List<byte>();
            try
            {
                long preSysTick = DateTime.Now.Ticks;                
                int reCount = Count;
                while (true)
                {
                    DateTime S1 = System.DateTime.Now;
                    if (S1.Ticks - preSysTick > recTimeOut * 10000) { break; }
                    if (hComm.BytesToRead > 0)                    
                    {
                        ReceDat.Add((byte)hComm.ReadByte());
                        preSysTick = System.DateTime.Now.Ticks;
                    }
                    if (ReceDat.Count == reCount) { break; }
                }
            }
            catch {}
            RecvBty = ReceDat.ToArray();
        }

        /// <summary>
        /// Like the overload above, but timed with a restarted Stopwatch and finished once at least
        /// reCount bytes are held. With Count 0, as after a ReadPortSize timeout, that check passes
        /// on the first turn, so at most one byte is returned at once. With DataType true the first
        /// byte received becomes the target count; every call in this form passes false.
        /// </summary>
        public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count, bool DataType)
        {
            if (!hComm.IsOpen) { return; }
            List<byte> ReceDat = new List<byte>();
            int reCount = (DataType ? -1 : Count);
            Stopwatch reTimer = new Stopwatch();
            reTimer.Reset();
            reTimer.Start();
            try
            {
                while (true)
                {
                    if (reTimer.ElapsedMilliseconds > (double)recTimeOut) { break; }
                    if (hComm.BytesToRead > 0)
                    {
                        hComm.ReadTimeout = 3000;
                        ReceDat.Add((byte)hComm.ReadByte());
                        if (DataType && reCount == -1) { reCount = ReceDat[0]; }
                        reTimer.Restart();
                    }
                    if (ReceDat.Count >= reCount) { break; }
                }
            }
            catch { }
            reTimer.Stop();
            RecvBty = ReceDat.ToArray();
        }

        /// <summary>
        /// Finds the COM port of an attached USB device: for each USB controller association it
        /// takes the dependent device ID, swaps double quotes for single ones so it fits a WQL
        /// query, and looks up the PnP entity. A match needs a device ID of three
        /// backslash-separated parts starting with USB whose middle part holds both the PID and VID
        /// of some entry; the port comes from the parentheses of the caption, so "USB Serial Device
        /// (COM5)" gives COM5. COM changes only on success.
        /// </summary>
        private Boolean SearchDevice_VCOM(_HIDD[] ID, ref string COM)
        {
            ManagementObjectSearcher Searcher = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");
            Boolean Found = false;
            foreach (ManagementObject record in Searcher.Get())
            {
                String DependentStr = record["Dependent"].ToString();
                String dependent = DependentStr.Split('=')[1];
                dependent = dependent.Replace('\"', '\'');
                ManagementObjectSearcher Searcher2 = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity Where DeviceID = " + dependent);
                if (dependent.IndexOf("PID") > 0 && dependent.IndexOf("VID") > 0)
                {
                    foreach (ManagementObject record2 in Searcher2.Get())
                    {
                        string[] deviceID = record2["DeviceID"].ToString().Split(new char[] { '\\', '\\' });
                        if (deviceID.Length == 3 && deviceID[0].ToUpper() == "USB")
                        {
                            if (deviceID[1].ToUpper().IndexOf("PID") >= 0 && deviceID[1].ToUpper().IndexOf("VID") >= 0)
                            {
                                Boolean CompareDevice = false;
                                for (int i = 0; i < ID.Length; i++)
                                {
                                    if ((deviceID[1].ToUpper().IndexOf(ID[i].PID.ToString("x4").ToUpper()) >= 0) && 
                                        (deviceID[1].ToUpper().IndexOf(ID[i].VID.ToString("x4").ToUpper()) >= 0))                                
                                    {
                                        CompareDevice = true;
                                        break;
                                    }
                                }
                                if (CompareDevice)
                                {
                                    string tmpStr = record2["Caption"].ToString().Trim();
                                    if (tmpStr.IndexOf("(COM") >= 0)
                                    {
                                        int indexS = tmpStr.IndexOf("(");
                                        int indexE = tmpStr.IndexOf(")");
                                        COM = tmpStr.Substring(indexS + 1, indexE - indexS - 1);
                                        Found = true;
                                        break;
                                    }
                                }                                
                            }
                        }
                    }
                }
                Searcher2.Dispose();
                if (Found) { break; }
            }
            Searcher.Dispose();
            Searcher = null;
            return Found;
        }

        /// <summary>
        /// Returns "" when the file exists, message 7 for an empty name and message 44 for a
        /// missing file.
        /// </summary>
        private string CheckOutputFile(string fn)
        {
            string Result = "";
            if (fn == "") { Result = frmMain.Message[7]; }
            else 
            {
                FileInfo fi = new FileInfo(fn);
                if (!File.Exists(fn)) { Result = frmMain.Message[44]; }                
            }
            return Result;
        }

        /// <summary>
        /// Checks the inputs, builds lookUpTable from the chosen file and starts bgwRemote; every
        /// early exit calls ControlStatus(true) to give the controls back.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            ControlStatus(false);
            startMaster=false;
            MasterGetMAC="";
            
            string msg = CheckOutputFile(txtFile_Directory.Text.Trim());
            string fn = txtFile_Directory.Text.Trim();
            lblMsg.Text = "";
            ReleaseFocus();
            // In slave mode the typed MAC and PIN are first stored through ADD_MAC, which shows
            // its own message and returns false for a bad entry.
            if (cbxDownload.SelectedIndex == 2 && ADD_MAC() == false) { ControlStatus(true); return; }
            if (chkOtherConnect.Checked == false)
            {            
                if (cbxDownload.SelectedIndex == 1 || cbxDownload.SelectedIndex == 2)
                {
                    // The Bluetooth modes need a local radio unless Other Connect is checked.
                    if (BluetoothRadio.IsSupported == false)
                    {
                        lblMsg.Text = frmMain.Message[62];
                        ControlStatus(true);
                        return;
                    }
                    // Arms the radio event handlers to pair the next device in master mode.
                    if (cbxDownload.SelectedIndex == 1) { startMaster = true; }
                }
            }
            if (msg != "")
            {
                MessageBox.Show(msg, frmMain.Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ControlStatus(true);
                return;
            }
            // Lines are read in the system's default code page, the same one PromptingToArray
            // encodes into.
            StreamReader streamReader = new StreamReader(fn, Encoding.Default);            
            string rd_str = "";
            lookUpTable.Clear();
            rd_str = streamReader.ReadLine();
            // Sequence number for the Bluetooth frames, running across the whole file and also
            // used for the end packet.
            short sequence = 0;
            while (rd_str != null)
            {                
                byte[] temp = new byte[rd_str.Length + 3];
                byte[] checksum = new byte[] { };
                byte[] tmpData = new byte[] { };
                short sum = 0;
                PromptingToArray(rd_str, ref tmpData);
                // Takes nudLength bytes starting at the 1-based position nudOffset and pads with
                // spaces. "ABCDEFG" with offset 3 and length 4 gives "CDEF"; "AB" with offset 1
                // and length 4 gives "AB" and two spaces. Offsets 0 and 1 both start at the first
                // byte.
                if (chkParagraph.Checked)
                {
                    byte[] Defined = new byte[(int)nudLength.Value];
                    int writeCount = 0;
                    memset(ref Defined, 0x20, 0, Defined.Length);
                    for (int i = 0; i < tmpData.Length; i++)
                    {                        
                        if (((i + 1) >= nudOffset.Value) && (writeCount < nudLength.Value))
                        {
                            Defined[writeCount++] = tmpData[i];
                        }
                        if (writeCount >= nudLength.Value) { break; }
                    }
                    tmpData = new byte[Defined.Length];
                    Array.Copy(Defined, 0, tmpData, 0, tmpData.Length);
                }
                switch (cbxDownload.SelectedIndex)
                {
                    // Cable frame: the data, the checksum high byte, the checksum low byte, then
                    // 0x0D. The sum is kept in a short and wraps at 16 bits, and BitConverter
                    // gives little-endian bytes on little-endian machines, so index 1 is the high
                    // byte. A checksum byte equal to 0x0D is sent as 0x0E, so 0x0D appears only at
                    // the end. "AB" gives 41 42 00 83 0D.
                    case 0: //USB
                        temp = new byte[tmpData.Length+3];
                        memset(ref temp, 0x00, 0, temp.Length);
                        Array.Copy(tmpData, 0, temp, 0, tmpData.Length);
                        for (int i = 0; i < temp.Length - 3; i++)
                        {
                            sum += temp[i];
                        }
                        checksum = BitConverter.GetBytes(sum);
                        temp[temp.Length - 3] = (checksum[1] == 0x0D ? (byte)0x0E : checksum[1]);//(byte)((sum & 0xFF00) >> 8);
                        temp[temp.Length - 2] = (checksum[0] == 0x0D ? (byte)0x0E : checksum[0]);//(byte)(sum & 0xFF);
                        temp[temp.Length - 1] = 0x0D;
                        break;
                    default:
                        // Bluetooth frame: sequence, total length high and low, the data, checksum
                        // high and low, then 0x0D. The length counts the six framing bytes and the
                        // checksum covers only the data. With sequence 0, "AB" gives 00 00 08 41
                        // 42 00 83 0D.
                        temp = new byte[tmpData.Length + 6];
                        memset(ref temp, 0x00, 0, temp.Length);
                        if (sequence == 0) { temp[0] = Convert.ToByte(sequence); } else { temp[0] = Convert.ToByte((sequence % 256)); }
                        // The sequence runs from 0 to 255 and then starts again at 0.
                        if (sequence <= 254) { sequence++; } else { sequence = 0; }
                        temp[1] = (byte)((tmpData.Length + 6) / 256);
                        temp[2] = (byte)((tmpData.Length + 6) % 256);
                        Array.Copy(tmpData, 0, temp, 3, tmpData.Length);
                        for (int i = 3; i < temp.Length - 3; i++)
                        {
                            sum += temp[i];
                        }
                        checksum = BitConverter.GetBytes(sum);
                        temp[temp.Length - 3] = (checksum[1] == 0x0D ? (byte)0x0E : checksum[1]);//(byte)((sum & 0xFF00) >> 8);
                        temp[temp.Length - 2] = (checksum[0] == 0x0D ? (byte)0x0E : checksum[0]);//(byte)(sum & 0xFF);
                        temp[temp.Length - 1] = 0x0D;
                        break;
                }
                lookUpTable.Add(temp);
                rd_str = streamReader.ReadLine();
            }            
            streamReader.Close();
            streamReader.Dispose();
            streamReader = null;

            // End packet, added in every mode: the sequence byte, then 8 / 255 = 0 and 8 % 255 = 8
            // as the length, then the five ASCII bytes of "OVER\r"; it carries no checksum.
            byte[] SendOver = new byte[5];
            StrToByteArray("OVER\r", ref SendOver);
            byte[] temp2 = new byte[8];
            Array.Copy(SendOver, 0, temp2, 3, SendOver.Length);
            temp2[0] = Convert.ToByte(sequence);
            temp2[1] = Convert.ToByte(temp2.Length / 255);
            temp2[2] = Convert.ToByte(temp2.Length % 255);
            lookUpTable.Add(temp2);
            // The PIN and MAC are checked in every mode, after the packets are built; the MAC must
            // have twelve characters once the separators are removed.
            if (txtDevicesPIN.Text.Length >= 4) { devicePIN = txtDevicesPIN.Text; }
            else
            {
                lblMsg.Text = frmMain.Message[63];
                ControlStatus(true);
                return;
            }
            if (cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim().Length == 12) { deviceMAC = cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim(); }
            else
            {
                lblMsg.Text = frmMain.Message[64];
                ControlStatus(true);
                return;
            }
            try
            {
                // A non-numeric read time only shows a message and the send goes on with the
                // previous timedelay; a valid value is also written back when the read-time
                // controls are enabled.
                if (txtReadtime.Text != "")
                {
                    timedelay = int.Parse(txtReadtime.Text);
                    if (Config.ContentReader("SendLookup_settings", "Visible", "0", Application.StartupPath + "\\ReadSettings.set") == "1") { ReadTimeSettings(false); }
                }
            }
            catch { MessageBox.Show("Plase enter number ~~!!\r\n請輸入數字 ~~!! "); }
            // The bar's maximum is the packet count minus one; ProgressChanged ignores larger
            // values, so the last acknowledgement leaves the bar at its maximum.
            tsbMain.Value = 0;
            tsbMain.Maximum = (lookUpTable.Count-1);
            // The worker must not read controls from its thread, so the values it needs are copied
            // into fields here.
            COM = cbxComport.Text;
            BaudRate = int.Parse(cbxBaudrate.Text);
            lblMsg.Text = "";
            OtherConnect = chkOtherConnect.Checked;
            // RunWorkerAsync throws if the worker is still busy.
            bgwRemote.RunWorkerAsync();
        }

        /// <summary>
        /// Only sets flags: the worker loops and ReadPortSize poll exitDownload and stop at their
        /// next check; CancelAsync is not called here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            exitDownload = true;
            startMaster = false;            
        }

        /// <summary>
        /// Runs on the worker thread. It resolves the port for the mode, opens it at 9600,
        /// optionally negotiates the rate, repeats the start command until a reply begins with the
        /// acknowledgement bytes, then sends each packet and checks its reply. returnResult is 0
        /// while all goes well; -1 follows cancel or a failed port search, -2 and -3 follow bad or
        /// missing replies, and a non-zero value skips the later phases.
        /// </summary>
        private void bgwRemote_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {            
            byte[] startDownload = new byte[] { 0x5A, 0x45, 0x42, 0x45, 0x58, 0x2E, 0x0D };
            
            int[] ReaderBaudrate = new int[] { 115200, 57600, 38400, 19200, 9600 };
            byte[] BaudSyncSend = new byte[] { 0x46, 0x55, 0x46, 0x46, 0x0D };
            byte[] RunNormal2 = new byte[] { 0x0F, 0x07, 0x33, 0x51 };     //in OEM mode control baurate
            byte[] RData = new byte[] { 0x41, 0x43, 0x4b, 0x0D };
            byte[] RData2 = new byte[] { 0x4E, 0x41, 0x4B, 0x0D };
            int returnResult=0, OpenPaser=0, Oi=0, ExErrCount=0, NaKErrCount=0, lengthCount=0;
            _HIDD[] HIDcompared = { new _HIDD { PID = 0x300, VID = 0x24EA } };
            exitDownload = false;
            Boolean spp_start=false;
            exitDownload = false;
            BT myBT = new BT();
            // Messages raised by myBT reach the label through Bt_Message.
            myBT.Message += Bt_Message;
            BT.Error_exit=false;
            switch (Download_Mode)
            {
                case 0:
                    // AUTO is replaced by the port found for the ID pair in HIDcompared; if none
                    // is found, returnResult becomes -1 and nothing is opened.
                    if (COM.Trim().ToUpper() == "AUTO")
                    {
                        bgwRemote.ReportProgress(returnResult=0, frmMain.Message[8]);
                        if (SearchDevice_VCOM(HIDcompared, ref COM) == false)
                        {
                            bgwRemote.ReportProgress(returnResult=-1, frmMain.Message[9]);
                        }
                    }
                    break;
                case 1:
                    if (OtherConnect == false)
                    {
                        Stopwatch reTimer = new Stopwatch();
                        reTimer.Reset();
                        reTimer.Start();
                        // Waits without a timeout for a radio event handler to set MasterGetMAC;
                        // only Cancel ends the wait early, reporting message 41.
                        while (MasterGetMAC == "")
                        {
                            bgwRemote.ReportProgress(returnResult = 0, frmMain.Message[78] + " " + (reTimer.ElapsedMilliseconds / 1000).ToString() + " sec");
                            if (exitDownload == true) { bgwRemote.ReportProgress(returnResult = 0, frmMain.Message[41]); return; }
                            Application.DoEvents();
                            Thread.Sleep(1);
                        }
                        BluetoothDeviceInfo selectedDevice = new BluetoothDeviceInfo(BluetoothAddress.Parse(MasterGetMAC));
                        // Then waits until the chosen device reports that it is paired, refreshing
                        // its state on each turn.
                        while (!selectedDevice.Authenticated)
                        {
                            bgwRemote.ReportProgress(returnResult = 0, frmMain.Message[80] + " " + (reTimer.ElapsedMilliseconds / 1000).ToString() + " sec");
                            if (exitDownload == true) { bgwRemote.ReportProgress(returnResult = -1, frmMain.Message[41]); return; }
                            Application.DoEvents();
                            Thread.Sleep(1);
                            selectedDevice.Refresh();
                        }
                        reTimer.Stop();
                        deviceMAC = MasterGetMAC;
                        spp_start = true;
                        if (spp_start == true )
                        {
                            bgwRemote.ReportProgress(returnResult = 0, frmMain.Message[72]);
                            // On a result of 0 the port object from myBT replaces hComm before
                            // PortOpen below.
                            returnResult = myBT.Connect(1, deviceMAC, devicePIN);
                            if (returnResult == 0) { hComm = myBT.BTport; }
                            // When the device differs from the last one handled by
                            // SendBT_settings, the port from BT.deviceCom is used and recorded for
                            // the selected MAC entry through getBTCOM.
                            if (deviceMAC != MAC_code)
                            {
                                COM = BT.deviceCom;
                                recrodCom = COM;
                                getBTCOM();
                            }
                        }
                    }
                    break;
                case 2:
                    bgwRemote.ReportProgress(0, frmMain.Message[8]);                        
                    spp_start = true;
                    if (spp_start == true)
                    {
                        bgwRemote.ReportProgress(returnResult = 0, frmMain.Message[72]);
                        // getBTCOM runs on the UI thread and loads the port stored for the
                        // selected MAC entry into recrodCom, which is handed over in BTCom before
                        // Connect.
                        getBTCOM();
                        BTCom = recrodCom;
                        returnResult = myBT.Connect(2, deviceMAC, devicePIN);
                        if (returnResult == 0) { hComm = myBT.BTport; }
                        if (deviceMAC != MAC_code)
                        {
                            COM = BT.deviceCom;
                            recrodCom = COM;
                            getBTCOM();
                        }
                    }
                    break;
            }
           
            if (returnResult == 0)
            {
                // The port opens at 9600 first; the chosen rate is applied just before the
                // handshake.
                if (PortOpen(COM, 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, false, false))
                {
                    // Rate negotiation: the third byte of RunNormal2 is set from BaudRate, then
                    // each reader rate is tried by sending the first byte and waiting 300 ms. A
                    // reply of 0x0F sends the remaining three bytes and continues; any other reply
                    // stops with -2, and no reply at any rate leaves -3 and reports message 11.
                    if (useCradleIR == 1)
                    {                                                
                        switch (BaudRate){
                            case 115200: RunNormal2[2] = 0x36;break;
                            case 57600: RunNormal2[2] = 0x35; break;
                            case 38400: RunNormal2[2] = 0x34; break;
                            case 19200: RunNormal2[2] = 0x33; break;
                            default: RunNormal2[2] = 0x32; break;
                        }                  
                        returnResult = -3;
                        for (int i = 0; i < ReaderBaudrate.Length; i++)
                        {
                            hComm.BaudRate = ReaderBaudrate[i];
                            WritePort(RunNormal2, 0, 1);
                            ReadPort(ref g_cReceBuf, 300, 1, false);
                            if (g_cReceBuf.Length > 0)
                            {
                                if (g_cReceBuf[0] == 0xF) 
                                { 
                                    returnResult = 0;
                                    WritePort(RunNormal2, 1, 3);
                                    Thread.Sleep( 5);
                                    break;
                                }
                                else { bgwRemote.ReportProgress(returnResult = -2, frmMain.Message[10]); break;}
                            }
                        }
                        if (returnResult == -3) { bgwRemote.ReportProgress(returnResult, frmMain.Message[11]); }
                    }
                    if (exitDownload == true)
                    {
                        PortClose(); returnResult = -1;
                        return;
                    }
                    if (returnResult == 0)
                    {
                        // Switches to the chosen rate, raises RTS and DTR and waits two seconds
                        // before the first command.
                        hComm.BaudRate = BaudRate;
                        hComm.RtsEnable = true;
                        hComm.DtrEnable = true;                        
                        Thread.Sleep(2000);
                        OpenPaser = 0;
                        bgwRemote.ReportProgress(returnResult, frmMain.Message[45]);
                        
                        // Handshake: each pass sends startDownload and reads the reply; the
                        // Bluetooth modes read the length header and then that many bytes, the
                        // cable mode waits 500 ms for four. A reply starting with the
                        // acknowledgement ends the loop; any other reply of four or more bytes
                        // sets -2 and ends it. After 30 passes without a reply, message 47 is
                        // reported with -2, and the next pass ends the loop on the returnResult
                        // check, keeping -2 even if that pass was acknowledged.
                        while (true)
                        {
                            if (exitDownload == true)
                            {
                                returnResult = -1;  break;
                            }
                            WritePort(startDownload, 0, startDownload.Length);
                            if (Download_Mode > 0)
                            {
                                lengthCount = ReadPortSize(2000);
                                ReadPort(ref g_cReceBuf, 1000, lengthCount, false);                            
                            }
                            else ReadPort(ref g_cReceBuf, 500, 4, false);
                            if (g_cReceBuf.Length >= 4)
                            {
                                if (memcmp(RData, 0, g_cReceBuf, 0, RData.Length)) { break; }
                                else bgwRemote.ReportProgress(returnResult = -2, frmMain.Message[46]);
                            }
                            else
                            {
                                OpenPaser++;
                            }
                            
                            if (exitDownload == true)
                            {
                                returnResult = -1; break;
                            }
                            if (returnResult < 0)
                            {
                                break;
                            }
                            if (OpenPaser >= 30)
                            {
                                bgwRemote.ReportProgress(returnResult = -2, frmMain.Message[47]);
                            }
                        }
                    }
                    if (exitDownload == true)
                    {
                        PortClose();
                        returnResult = -1;
                        return;
                    }
                    // Short pause in the Bluetooth modes before the first packet.
                    if (Download_Mode != 0)
                    {
                        Thread.Sleep(50);
                    }
                    if (returnResult == 0 && lookUpTable.Count > 0)
                    {
                        switch (Download_Mode) {
                            case 1:
                            case 2:
                                // Bluetooth replies get one extra second of idle timeout.
                                timedelay += 1000;
                                break;
                        }
                        for (Oi = 0; Oi < lookUpTable.Count; Oi++)
                        {
                            if (exitDownload == true){
                                returnResult = -1;
                                break;
                            }
                            // Renews the keep-awake request every 25 packets, starting with the
                            // first.
                            if (Oi % 25 == 0){SetThreadExecutionState(ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);}
                            WritePort(lookUpTable[Oi], 0, lookUpTable[Oi].Length);
                            switch (Download_Mode)
                            {
                                case 0:
                                    // Cable replies are four bytes within a 3 s idle timeout;
                                    // Bluetooth replies are read by their length header.
                                    ReadPort(ref g_cReceBuf, 3000, 4, false);
                                    break;
                                case 1:
                                case 2:
                                    lengthCount = ReadPortSize(ReadPortSizeDelay);
                                    ReadPort(ref g_cReceBuf, timedelay, lengthCount, false);
                                    break;
                            }
                            
                            if (g_cReceBuf.Length >= 4)
                            {
                                // Reply handling: exactly the four RData bytes report progress Oi
                                // + 1 and reset the error count. The four RData2 bytes count a NAK
                                // and step Oi back, so the same packet is sent again; NAKs have no
                                // limit and do not count as errors. A four-byte reply matching the
                                // first four bytes of BaudSyncSend, or a five-byte reply matching
                                // all of it, reports message 48; anything else, short or empty
                                // replies included, reports message 11. Each of these sets -3.
                                if ((g_cReceBuf.Length == 4) && (memcmp(RData, 0, g_cReceBuf, 0, RData.Length) == true))
                                {
                                    bgwRemote.ReportProgress(Oi + 1, frmMain.Message[38] + " " + (Oi + 1).ToString() + "/" + lookUpTable.Count.ToString());
                                    ExErrCount = 0;
                                }
                                else if ((g_cReceBuf.Length == 4) && (memcmp(RData2, 0, g_cReceBuf, 0, RData2.Length) == true))
                                {
                                    NaKErrCount ++;
                                    bgwRemote.ReportProgress(Oi + 1, frmMain.Message[38] + " " + (Oi + 1).ToString() + "/" + lookUpTable.Count.ToString() + 
                                        " [Read nak count :" + NaKErrCount + " ]");
                                    Oi--;
                                }
                                else if ((g_cReceBuf.Length == 4) && (memcmp(BaudSyncSend, 0, g_cReceBuf, 0, BaudSyncSend.Length-1) == true))
                                {
                                    bgwRemote.ReportProgress(returnResult = -3, frmMain.Message[48]);
                                }                                
                                else if((g_cReceBuf.Length == 5) && (memcmp(BaudSyncSend, 0, g_cReceBuf, 0, BaudSyncSend.Length) == true)){
                                    bgwRemote.ReportProgress(returnResult = -3, frmMain.Message[48]);
                                }
                                else
                                {
                                    bgwRemote.ReportProgress(returnResult = -3, frmMain.Message[11]);
                                }                                                                
                            }
                            else
                            {                                
                                bgwRemote.ReportProgress(returnResult = -3, frmMain.Message[11]);
                            }
                            
                            // An error ends the cable send at once. The Bluetooth modes resend the
                            // same packet; the count is tested before it is increased, so errors
                            // one to four retry and the fifth in a row ends the loop with -3. An
                            // acknowledgement resets the count.
                            if (returnResult != 0)
                            {
                                if (Download_Mode == 0) { break; }
                                if ((ExErrCount++) > 3) { break; }
                                bgwRemote.ReportProgress(Oi + 1, frmMain.Message[38] + " " + (Oi + 1).ToString() + "/" + lookUpTable.Count.ToString() + 
                                    " [Read Err count :" + ExErrCount + " ]");
                                Oi--;
                                returnResult = 0;
                            }
                        }
                        // ES_CONTINUOUS alone clears the earlier system and display requirements.
                        SetThreadExecutionState(ES_CONTINUOUS);
                    }
                    if (exitDownload == true)
                    {
                        // Cancel during the send loop ends with message 49.
                        bgwRemote.ReportProgress(returnResult = -1, frmMain.Message[49]);
                        return;
                    }
                    if (returnResult == 0)
                    {
                        // Reported with 0, so only the label changes.
                        bgwRemote.ReportProgress(0, frmMain.Message[50]);                        
                        return;
                    }
                }
                else { bgwRemote.ReportProgress(returnResult = -2, frmMain.Message[18]); }
            }
        }

        /// <summary>
        /// Runs on the UI thread. The percentage argument carries the packet number, which moves
        /// the bar only when it lies between 1 and the bar's maximum; 0 and the negative result
        /// codes change only the label, which always shows the message.
        /// </summary>
        private void bgwRemote_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            string msg = e.UserState.ToString();
            try
            {
                if (e.ProgressPercentage > 0 && e.ProgressPercentage <= tsbMain.Maximum){tsbMain.Value = e.ProgressPercentage;}                
            }catch {}
            lblMsg.Text = msg;
        }

        /// <summary>
        /// Closes the port and gives the controls back whatever the outcome, cancel included.
        /// </summary>
        private void bgwRemote_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            PortClose();
            ControlStatus(true);
            ReleaseFocus();
        }
        
        /// <summary>
        /// Accepts digits, control keys and the hex letters in exMac_str and marks the box as
        /// edited; other keys are swallowed and a hint appears about 8 pixels to the right per
        /// typed character. MaxLength limits typing to the twelve bare hex characters that the
        /// focus handler leaves.
        /// </summary>
        private void cbxDevicesMac_KeyPress(object sender, KeyPressEventArgs e)
        {
            cbxDevicesMac.MaxLength = 12;
            if ((char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)) ||
                (e.KeyChar == exMac_str[0] || e.KeyChar == exMac_str[1] || e.KeyChar == exMac_str[2] ||
                 e.KeyChar == exMac_str[3] || e.KeyChar == exMac_str[4] || e.KeyChar == exMac_str[5] ||
                 e.KeyChar == exMac_str[6] || e.KeyChar == exMac_str[7] || e.KeyChar == exMac_str[8] ||
                 e.KeyChar == exMac_str[9] || e.KeyChar == exMac_str[10] || e.KeyChar == exMac_str[11])) {
                e.Handled = false;
                toolTip1.Hide(cbxDevicesMac);
                cbxDevicesMac.BackColor = SetColor;
            }
            else
            {
                e.Handled = true;
                toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ F ] or[ a ~ f ]", cbxDevicesMac, (cbxDevicesMac.Text.Length * 8), 23);
            }
        }

        /// <summary>
        /// Shows the PIN stored for the selected entry; its port stays at the same index.
        /// </summary>
        private void cbxDevicesMac_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxDevicesMac.SelectedIndex < 0) return;   // Mono raises this when the chosen item is removed
            txtDevicesPIN.Text = PIN_Code_Record[cbxDevicesMac.SelectedIndex];
            UpdateCommSettings();
        }

        /// <summary>
        /// Accepts digits, control keys and letters; the box is highlighted while the PIN still has
        /// fewer than four characters before the key is applied.
        /// </summary>
        private void txtDevicesPIN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || char.IsUpper(e.KeyChar) || char.IsLower(e.KeyChar))
            {
                if(txtDevicesPIN.Text.Length < 4){
                    txtDevicesPIN.BackColor = SetColor;
                }
                e.Handled = false;
                toolTip1.Hide(txtDevicesPIN);
            }
            else
            {
                e.Handled = true;
                toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ Z ] or [ a ~ z ]", txtDevicesPIN, (txtDevicesPIN.Text.Length * 8), 23);
            }
        }

        /// <summary>
        /// Fewer than four characters set the error icon and the highlight; otherwise
        /// errorProvider1.Clear removes every error on the provider, including one shown for
        /// txtPCPin.
        /// </summary>
        private void txtDevicesPIN_TextChanged(object sender, EventArgs e)
        {
            if (txtDevicesPIN.Text.Length < 4) { 
                errorProvider1.SetError(txtDevicesPIN, "Please the enter greater than 4 Character length !!");
                txtDevicesPIN.BackColor = SetColor;
                
            }
            else { errorProvider1.Clear(); }
        }

        /// <summary>
        /// KeyDown fires before the key changes the text, so the length checked is the old one.
        /// </summary>
        private void txtDevicesPIN_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDevicesPIN.Text.Length < 4)
            {
                txtDevicesPIN.BackColor = SetColor;                
            }
        }

        /// <summary>
        /// Exchanges pairing data over btCOM at 115200: sends send_BT_param and expects an
        /// acknowledgement, then reads a 13-byte or 15-byte reply chosen by BT_Mode and answers it.
        /// A 13-byte reply with the Read_SBT_Mac prefix gives MAC_code from bytes 6 to 11 and is
        /// answered with the PIN; a 15-byte reply with the Read_MBT_Pin prefix gives PIN_code from
        /// bytes 6 to 13 and is answered with the local MAC. result is 0 on success, -5 without a
        /// reply, -6 for the three USB bytes, and -1 or -4 for other failures; the port is closed
        /// on every path.
        /// </summary>
        public void SendBT_settings(string btCOM, ref int result)
        {
            // The local address must be twelve hex characters for stringHextoByte, and devicePIN
            // must hold at least eight ASCII bytes or Array.Copy throws.
            Array.Copy(stringHextoByte(frmMain.Get_Localinformation()), 0, send_BT_Mac, 5, 6);
            byte[] temp_pin = System.Text.Encoding.ASCII.GetBytes(devicePIN);
            Array.Copy(temp_pin, 0, send_BT_Pin, 5, 8);
            if (PortOpen(btCOM, 115200, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, false, false))
            {
                WritePort(send_BT_param, 0, send_BT_param.Length);
                ReadPort(ref g_cReceBuf, 3000, 5);
                if (g_cReceBuf.Length > 0)
                {
                    if (memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length) == false)
                    {
                        bgwRemote.ReportProgress(result = -4, frmMain.Message[59]);
                        hComm.Close();
                        return;
                    }
                    if (BT_Mode == 2)
                    {
                        ReadPort(ref g_cReceBuf, 500, 13);     //ASCII => [STX]SMAC:001122334455[ETX]
                    }
                    else if (BT_Mode == 1)
                    {
                        ReadPort(ref g_cReceBuf, 500, 15);     //ASCII => [STX]MPIN:12345678[ETX]
                    }
                    else
                    {
                        bgwRemote.ReportProgress(result = -1, frmMain.Message[61]);
                    }
                    switch (g_cReceBuf.Length)
                    {
                        case 14:
                            break;
                        //USB      => 02 55 03
                        case 3:
                            if (memcmp(g_cReceBuf, 0, USB, 0, USB.Length) == true)
                            {
                                bgwRemote.ReportProgress(result = -6, frmMain.Message[74]);
                            }
                            break;
                        //0x02 0x53 0x4D 0x41 0x43 0x3A 0x00 0x11 0x22 0x33 0x44 0x55 0x03
                        case 13:
                            {
                                if (memcmp(g_cReceBuf, 0, Read_SBT_Mac, 0, 6) == true)
                                {
                                    byte[] IOReceBuf = new byte[6];
                                    Array.Copy(g_cReceBuf, 6, IOReceBuf, 0, IOReceBuf.Length);
                                    PIN_code = devicePIN;
                                    MAC_code = frmMain.ToHexString(IOReceBuf);
                                    WritePort(send_BT_Pin, 0, send_BT_Pin.Length);
                                    ReadPort(ref g_cReceBuf, 3000, 5);
                                    if (g_cReceBuf.Length > 0 && memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length) == true)
                                    {
                                        result = 0;
                                    }
                                }
                                else
                                {
                                    bgwRemote.ReportProgress(result = -1, frmMain.Message[60]);
                                    hComm.Close();
                                    return;
                                }
                            }
                            break;
                        //0x02 0x4D 0x50 0x49 0x4E 0x3A 0x31 0x32 0x33 0x34 0x35 0x36 0x37 0x38 0x03
                        case 15:
                            {
                                if (memcmp(g_cReceBuf, 0, Read_MBT_Pin, 0, 6) == true)
                                {
                                    WritePort(send_BT_Mac, 0, send_BT_Mac.Length);
                                    byte[] IOReceBuf = new byte[8];
                                    Array.Copy(g_cReceBuf, 6, IOReceBuf, 0, 8);
                                    PIN_code = Encoding.ASCII.GetString(IOReceBuf);
                                    MAC_code = deviceMAC;
                                    result = 0;
                                    ReadPort(ref g_cReceBuf, 3000, 5);
                                }
                                else
                                {
                                    bgwRemote.ReportProgress(result = -1, frmMain.Message[60]);
                                    hComm.Close();
                                    return;
                                }
                            }
                            break;
                    }
                }
                else
                {
                    result = -5;
                }
            }
            else
            {
                bgwRemote.ReportProgress(result = -1, frmMain.Message[18]);
            }
            hComm.Close();
        }

        /// <summary>
        /// Turns each pair of hex characters into one byte, up to six: "001A2B3C4D5E" gives 00 1A
        /// 2B 3C 4D 5E. Fewer characters leave trailing zero bytes; more than twelve overrun the
        /// six-entry arrays, and an odd length makes Substring throw.
        /// </summary>
        byte[] stringHextoByte(string Hex)
        {
            byte[] sData = new byte[6];
            string[] DataChangeIn = new string[6];
            int i = 0;
            for (int j = 0; j < Hex.Length; j += 2)
            {
                DataChangeIn[i] = "0x" + Hex.Substring(j, 2);
                sData[i] = (byte)(Convert.ToInt32(DataChangeIn[i], 16));
                i++;
            }
            return sData;
        }

        /// <summary>
        /// Progress 0 leaves the bar alone and only shows the message.
        /// </summary>
        private void Bt_Message(string message)
        {
            bgwRemote.ReportProgress(0, message);
        }
        
        /// <summary>
        /// Waits, polling without sleep, until OnMaster or MasterExit is set, then finds the serial
        /// port for MasterMAC. For a paired device it first tries the port last recorded for that
        /// MAC in the log file, otherwise it searches the system's serial ports for up to 60 s; an
        /// unpaired device, or a search that finds nothing, goes through connectMaster with the
        /// default PIN. A found port is recorded with the MAC and PIN and the send is started
        /// through onSendbuootn; MasterExit at any checkpoint returns at once.
        /// </summary>
        private void SeachMaster()
        {
            string ComFilePath = "C:\\RecordMacCOM.log";
            ZAC.Rec_MAC_COM RecordMC = new ZAC.Rec_MAC_COM();  // 用來錄製 MAC 和 COM Port
            string lastCom = "";
            int seachTimeOut = 60000;
            List<string> bt_comport = new List<string>();
            Boolean SeachCOM = false;         

            Stopwatch reTimer = new Stopwatch();
            reTimer.Reset();
            reTimer.Start();
            while (OnMaster == false)
            {
                viewMessage(frmMain.Message[78] + " " + (reTimer.ElapsedMilliseconds / 1000).ToString() + " sec");
                if (OnMaster==true) { break; }
                if (MasterExit == true) { viewMessage(""); return; }
            }
            reTimer.Stop();

            /////////////////////////////  Connect BT--Com mode  ////////////////////////////////

            string DefaultPin = "12345678";
            if (MasterMAC != "")
            {
                BluetoothDeviceInfo selectedDevice = new BluetoothDeviceInfo(BluetoothAddress.Parse(MasterMAC));
                if (selectedDevice.Authenticated)
                {
                    if (MasterExit == true) { return; }
                    if (File.Exists(ComFilePath))
                    {
                        if (MasterExit == true) { return; }
                        lastCom = Config.ContentReader(MasterMAC, "COM", "COM", ComFilePath).Trim(); // Read COMx use blue mac last
                        try
                        {
                            switch (lastCom)
                            {
                                case "COM":
                                case "":
                                    {
                                        viewMessage(frmMain.Message[68]);
                                        bt_comport = this.searchComport(MasterMAC, seachTimeOut);  // search blue mac belong com Port  

                                        if (bt_comport.Count <= 0) { SeachCOM = true; }                                        
                                        if (MasterExit == true) { return; }
                                        break;
                                    }
                                // A recorded port that opens is taken as the right one and closed
                                // again for the send; one that fails to open falls back to the
                                // search.
                                default:  //  Last use BT-COM port first to be tested 
                                    {
                                        viewMessage(" Open last BT com : [" + lastCom + "]");
                                        if (!PortOpen(lastCom, 115200, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, false, false))
                                        {
                                            if (MasterExit == true) { return; }
                                            viewMessage("  Open last BT com  : [" + lastCom + "] fail");
                                            bt_comport = this.searchComport(MasterMAC, seachTimeOut);  // search blue mac belong com Port

                                            if (bt_comport.Count <= 0) { SeachCOM = true; }
                                        }
                                        else
                                        {
                                            bt_comport.Add(lastCom);
                                            PortClose();
                                            SeachCOM = false;   if (MasterExit == true) { return; }
                                        }
                                        break;
                                    }
                            }
                        }
                        catch { SeachCOM = true; }
                    }
                    else
                    {
                        // No port recorded yet: search as for "COM" above.
                        bt_comport = this.searchComport(MasterMAC, seachTimeOut);
                        if (bt_comport.Count <= 0) { SeachCOM = true; }
                    }
                }
                else
                {
                    SeachCOM = true;
                }
                if (SeachCOM == true)
                {
                    bt_comport = this.connectMaster(MasterMAC, DefaultPin);
                }
                if (bt_comport.Count > 0)
                {
                    COM = bt_comport[0];
                    viewMessage(frmMain.Message[69] + "[ " + COM + " ]");
                    RecordMC.MAC = MasterMAC;
                    RecordMC.COM = COM;
                    RecordMC.PIN = "12345678";
                    // Saved in the log so that the next run tries this port first.
                    this.Recordmac(RecordMC, ComFilePath);    // record new BT Mac and com port information                                       
                    this.onSendbuootn();
                    SeachCOM = false;
                }
            }
            viewMessage(" ");
        }

        /// <summary>
        /// Queries Win32_SerialPort again and again, without sleeping, until some port's
        /// PNPDeviceID contains Mac in uppercase or recTimeOut milliseconds pass; it returns every
        /// match from the first pass that finds one, or an empty list. Query errors are ignored and
        /// the loop retries.
        /// </summary>
        public List<string> searchComport(string Mac, int recTimeOut)
        {
            List<string> comport = new List<string>();
            comport.Clear();
            Stopwatch reTimer = new Stopwatch();
            SelectQuery query = new SelectQuery("Win32_SerialPort");
            ManagementObjectSearcher moSearch = new ManagementObjectSearcher(query);
            reTimer.Reset();
            reTimer.Start();

            while (reTimer.ElapsedMilliseconds < recTimeOut)
            {
                try
                {
                    foreach (ManagementObject obj in moSearch.Get())
                    {
                        ManagementObject mo = obj;
                        object name = mo.GetPropertyValue("DeviceID");
                        object PNPDeviceID = mo.GetPropertyValue("PNPDeviceID");
                        if (PNPDeviceID.ToString().IndexOf(Mac.ToUpper()) > -1)
                        {                            
                            comport.Add(name.ToString());
                        }
                    }
                    if (comport.Count > 0) break;
                }
                catch { }
            }
            reTimer.Stop();
            return comport;
        }

        /// <summary>
        /// Sets the PIN for the address and enables its serial port service, then searches for the
        /// matching port while the device does not report paired. Each search may take 30 s and no
        /// new one starts after 31 s, so at most two run, about 60 s in the worst case; a device
        /// already reported as paired gives an empty list without a search.
        /// </summary>
        private List<string> connectMaster(string MAC, string PIN)
        {
            BluetoothSecurity.SetPin(BluetoothAddress.Parse(MAC), PIN);
            BluetoothDeviceInfo info = new BluetoothDeviceInfo(BluetoothAddress.Parse(MAC));
            Guid serialPortService = BluetoothService.SerialPort;
            info.SetServiceState(serialPortService, true);

            Stopwatch reTimer = new Stopwatch();
            reTimer.Reset();
            reTimer.Start();

            List<string> bt_comport = new List<string>();
            BluetoothDeviceInfo info2 = new BluetoothDeviceInfo(BluetoothAddress.Parse(MAC));
            while (info2.Authenticated == false && reTimer.ElapsedMilliseconds < 31000)
            {
                bt_comport = this.searchComport(MAC, 30000);
                if (bt_comport.Count > 0) { break; }
            }
            reTimer.Stop();
            return bt_comport;
        }

        /// <summary>
        /// Writes MAC, COM and PIN under a section named by the MAC, the same section SeachMaster
        /// reads COM from.
        /// </summary>
        private void Recordmac(ZAC.Rec_MAC_COM RMC, string filepath)
        {
            Config.ContentWrite(RMC.MAC, "MAC", RMC.MAC, filepath);
            Config.ContentWrite(RMC.MAC, "COM", RMC.COM, filepath);
            Config.ContentWrite(RMC.MAC, "PIN", RMC.PIN, filepath);
        }    

        private void DeviceMacControl()
        {
            // Selects the first entry when the box is blank.
            if (cbxDevicesMac.Text == "") { cbxDevicesMac.SelectedIndex = 0; }
        }

        /// <summary>
        /// Checks the MAC box and PIN, then moves the entry to the front of a list of at most five
        /// together with its PIN and port, and saves. Twelve bare characters such as "aabbccddeeff"
        /// are uppercased and become "AA : BB : CC : DD : EE : FF". A matching entry is removed
        /// first and its port carried to the new front entry; with no match in a full list, the
        /// last entry and its PIN and port are dropped. Returns false after a message box for a bad
        /// entry.
        /// </summary>
        private bool ADD_MAC()
        {
            Boolean Result = false;
            string Get_Mac="",Found_Mac="",Temp_Com="";
            if (cbxDevicesMac.Text.ToUpper().IndexOf(':') > -1) Get_Mac = cbxDevicesMac.Text.Replace(" : ", "");
            else Get_Mac = cbxDevicesMac.Text.ToUpper();

            int MacNum = 0;
            if (Get_Mac.Length != 12)
                MessageBox.Show(" Mac code  enter errors !");                
            else if (txtDevicesPIN.Text.Length < 4)
                MessageBox.Show(" Pin code  enter errors !");
            else
            {
                // Builds five pairs with separators from the bare text; the sixth pair is taken
                // from the box text afterwards.
                for (int j = 0; j < 9; j = j + 2)
                    Found_Mac = Found_Mac + Get_Mac.Substring(j, 2) + " : ";

                Found_Mac += cbxDevicesMac.Text.Replace(" : ", "").Substring(10, 2).ToUpper();
              
                for (int j = 0; j < cbxDevicesMac.Items.Count; j++)
                {
                    if (Found_Mac == cbxDevicesMac.Items[j].ToString())
                    {                         
                        cbxDevicesMac.Items.RemoveAt(j);
                        PIN_Code_Record.RemoveAt(j);
                        Temp_Com = RecordBTComPort[j];
                        RecordBTComPort.RemoveAt(j);
                    }
                    else
                        MacNum++;
                }

                // MacNum equal to the item count means no entry matched.
                if (MacNum == cbxDevicesMac.Items.Count && cbxDevicesMac.Items.Count == 5)
                {                    
                    cbxDevicesMac.Items.RemoveAt(cbxDevicesMac.Items.Count - 1);
                    PIN_Code_Record.RemoveAt(cbxDevicesMac.Items.Count);
                    RecordBTComPort.RemoveAt(cbxDevicesMac.Items.Count);
                }
                    
                cbxDevicesMac.Items.Insert(0, Found_Mac);
                PIN_Code_Record.Insert(0, txtDevicesPIN.Text);
                RecordBTComPort.Insert(0, Temp_Com);
                cbxDevicesMac.Text = Found_Mac;
                UpdateCommSettings();
                Result = true;
            }
            return Result;
        }

        private delegate void InvokebtCOM();
        /// <summary>
        /// Needs the UI thread because it reads the MAC box, so worker calls go through Invoke and
        /// wait. A real port in recrodCom, anything but "" or "COM", is stored for the selected
        /// entry; recrodCom is then reloaded from that slot, so after the call it holds the entry's
        /// port.
        /// </summary>
        private void getBTCOM()
        {
            if (this.InvokeRequired)
            {
                Invoke(new InvokebtCOM(getBTCOM));
                return;
            }
            if (recrodCom != "" && recrodCom != "COM")
            {
                RecordBTComPort[cbxDevicesMac.SelectedIndex] = recrodCom;
            }
            recrodCom = RecordBTComPort[cbxDevicesMac.SelectedIndex].ToString();
        }
        
        /// <summary>
        /// Callable from any thread; off the UI thread it runs itself again there through Invoke.
        /// </summary>
        private void viewMessage(string message)
        {            
            if (this.InvokeRequired)
            {                
                Invoke(new InvokeMessage(viewMessage), new object[] { message });
                return;
            }
            lblMsg.Text = message;
        }

        /// <summary>
        /// Enables the send button only for the click, since PerformClick does nothing on a
        /// disabled button, then disables it again.
        /// </summary>
        private void onSendbuootn()
        {            
            if (this.InvokeRequired)
            {                
                Invoke(new InvokeSendbutton(onSendbuootn));
                return;
            }
            this.btnSend.Enabled = true;
            this.btnSend.PerformClick();            
            this.btnSend.Enabled = false;
        }

        /// <summary>
        /// true loads at start-up: when ReadSettings.set exists, the read-time controls are shown
        /// if Visible is "1", and the box takes Read Time, default "150", replacing the designer's
        /// 15000; without the file, Read Time 150 and Visible 0 are written. false saves the box
        /// text as Read Time.
        /// </summary>
        private void ReadTimeSettings(bool WriteRead)
        {
            string fn = Application.StartupPath + "\\ReadSettings.set";
            if (WriteRead)
            {
                if (System.IO.File.Exists(fn))
                {
                    if (Config.ContentReader("SendLookup_settings", "Visible", "0", fn).Trim() == "1")
                    {
                        lblReadtime.Visible = true;
                        txtReadtime.Visible = true;
                        btnVisible.Visible = true;
                    }
                    txtReadtime.Text = Config.ContentReader("SendLookup_settings", "Read Time", "150", fn).Trim();
                }
                else
                {
                    Config.ContentWrite("SendLookup_settings", "Read Time", "150", fn);
                    Config.ContentWrite("SendLookup_settings", "Visible", "0", fn);
                }
            }
            else { Config.ContentWrite("SendLookup_settings", "Read Time", txtReadtime.Text, fn); }
        }

        /// <summary>
        /// Off the UI thread the event is posted again with BeginInvoke and OnMaster is cleared. On
        /// the UI thread any device seen sets MasterGetMAC, which ends DoWork's wait in master
        /// mode. While master mode is armed, an unpaired device gets txtPCPin as its PIN (12345678
        /// when the box is empty) and its serial port service enabled, once until an already-paired
        /// device resets spaired; otherwise any PIN set for the device is revoked.
        /// </summary>
        private void MyBTWin32Events_InRange(object sender, BluetoothWin32RadioInRangeEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange), new object[] { sender, e });
                OnMaster = false; 
                return;
            }
            MasterGetMAC = e.Device.DeviceAddress.ToString();
            if ((cbxDownload.SelectedIndex == 1) && (startMaster == true))
            {
                if (e.Device.Authenticated == true) { spaired = false; return; }
                if (txtPCPin.Text == "") { txtPCPin.Text = "12345678"; }
                if (spaired == false && BluetoothSecurity.SetPin(e.Device.DeviceAddress, txtPCPin.Text))
                {
                    Guid serialPortService = BluetoothService.SerialPort;
                    e.Device.SetServiceState(serialPortService, true);
                    Thread.Sleep(20);
                    spaired = true;
                }
            }
            else { BluetoothSecurity.RevokePin(e.Device.DeviceAddress); }
        }

        /// <summary>
        /// Same steps as MyBTWin32Events_InRange, for the pairing requests passed in through bwa.
        /// </summary>
        private void AuthHandler(object sender, BluetoothWin32AuthenticationEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<BluetoothWin32AuthenticationEventArgs>(AuthHandler), new object[] { sender, e });
                return;
            }
            MasterGetMAC = e.Device.DeviceAddress.ToString();
            if ((cbxDownload.SelectedIndex == 1) && (startMaster == true))
            {
                if (e.Device.Authenticated == true) { spaired = false; return; }
                if (txtPCPin.Text == "") { txtPCPin.Text = "12345678"; }
                if (spaired == false && BluetoothSecurity.SetPin(e.Device.DeviceAddress, txtPCPin.Text))
                {
                    Guid serialPortService = BluetoothService.SerialPort;
                    e.Device.SetServiceState(serialPortService, true);
                    Thread.Sleep(20);
                    spaired = true;
                }
            }
            else { BluetoothSecurity.RevokePin(e.Device.DeviceAddress); }
        }
        
        /// <summary>
        /// Hides the read-time controls and stores Visible as 0, so later sends and closing no
        /// longer save the read time.
        /// </summary>
        private void btnVisible_Click(object sender, EventArgs e)
        {
            string fn = Application.StartupPath + "\\ReadSettings.set";
            Config.ContentWrite("SendLookup_settings", "Visible", "0", fn);
            lblReadtime.Visible = false;
            txtReadtime.Visible = false;
            btnVisible.Visible = false;
        }

        private void txtReadtime_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys may be typed, since btnSend_Click parses the text as an
            // int.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)) { e.Handled = false; }
            else { e.Handled = true; }
        }

        /// <summary>
        /// KeyDown sees the text before the key is applied.
        /// </summary>
        private void txtPCPin_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPCPin.Text.Length < 4) { txtPCPin.BackColor = SetColor;}
        }

        /// <summary>
        /// Same rules as txtDevicesPIN_KeyPress, for the PC PIN used when pairing in master mode.
        /// </summary>
        private void txtPCPin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || char.IsUpper(e.KeyChar) || char.IsLower(e.KeyChar))
            {
                if (txtPCPin.Text.Length < 4) { txtPCPin.BackColor = SetColor; }
                e.Handled = false;
                toolTip1.Hide(txtPCPin);
            }
            else
            {
                e.Handled = true;
                toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ Z ] or [ a ~ z ]", txtPCPin, (txtPCPin.Text.Length * 8), 23);
            }
        }

        /// <summary>
        /// As with the device PIN, Clear removes the errors of both PIN boxes.
        /// </summary>
        private void txtPCPin_TextChanged(object sender, EventArgs e)
        {
            if (txtPCPin.Text.Length < 4)
            {
                errorProvider1.SetError(txtPCPin, "Please the enter greater than 4 Character length !!");
                txtPCPin.BackColor = SetColor;
            }
            else { errorProvider1.Clear(); }
        }
    }
}
