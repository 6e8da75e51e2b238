/*
 * Drives a dialog that turns a loaded ZAC.ZACFile into a 32700-byte download image and streams it
 * to a device. The device is reached over a serial port, a USB virtual COM port found through WMI,
 * or a port obtained through Bluetooth pairing. On Load, the saved port, baud, interface and
 * Bluetooth MAC, PIN and COM lists come from a Jet database, then MakePackage patches the agx and
 * newSetting resources and PackageRawdata lays them into package. Start Download validates the
 * chosen interface and runs bgwRemote, whose DoWork opens the port, handshakes and sends 103-byte
 * frames, each waiting for a reply. Progress reaches the UI through ReportProgress and Invoke, and
 * exitDownload, set by Cancel or closing, stops every loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using Microsoft.VisualBasic.Devices;
using AutoUpdate;

namespace RenraTro
{
	/// <summary>
	/// A WinForms dialog whose fields fall into four groups: designer controls, frame templates for
	/// SendBT_settings, state shared between the UI thread and the bgwRemote worker (COM, BaudRate,
	/// Download_Mode, exitDownload, deviceMAC, devicePIN), and three parallel per-MAC lists. Index
	/// j of cbxDevicesMac.Items, PIN_Code_Record and RecordBTComPort describe the same device, so
	/// an insert or removal has to touch all three at the same index.
	/// </summary>
	public class frmSendApplication : Form
	{
		/// <summary>
		/// Holds one USB vendor and product ID pair. SearchDevice_VCOM formats each as four
		/// lowercase hex digits, uppercases them and looks for both inside the device ID text, so
		/// PID 768 is searched as "0300".
		/// </summary>
		private struct _HIDD
		{
			public uint PID;

			public uint VID;
		}

		/// <summary>
		/// Delegate types for Invoke and BeginInvoke. Methods called from the worker thread or from
		/// Bluetooth callbacks use them to re-run themselves on the UI thread before touching
		/// controls.
		/// </summary>
		private delegate void InvokeADD_MAC_View(string MAC);

		private delegate void InvokeMessage(string message);

		private delegate void InvokeSendbutton();

		private delegate void InvokeUpdateProgress(int Max, int Value);

		private delegate void InvokebtCOM();

		private delegate bool InvokegetMACandPIN(string MAC, string PIN);

		private delegate void MACandPIN();

		private const byte REPEAT_MODE = 128;

		private const byte MOMENTARY_MODE = 64;

		private const byte modeTrigger = 0;

		private const byte modeAutoScan = 1;

		private const byte modeAlternate = 2;

		private const byte modeMomentary = 3;

		private const byte modeAutoTrig = 4;

		private const byte modeAutoTrigStand = 5;

		private IContainer components = null;

		private GroupBox gbxCommunication;

		private ComboBox cbxDownload;

		private Label lblDownload;

		private ComboBox cbxComport;

		private ComboBox cbxBaudrate;

		private Label lblBaudrate;

		private Label lblComport;

		internal StatusStrip sspMain;

		internal ToolStripStatusLabel tssClock;

		internal ToolStripProgressBar tsbMain;

		private ImageList imlMain;

		private BackgroundWorker bgwRemote;

		private Panel panCancel;

		private Label lblMsg;

		private Button btnCancel;

		private Button btnSend;

		private ComboBox cbxDevicesMac;

		private Label lblDeviceMac;

		private ToolTip toolTip1;

		private Label lblDevicePIN;

		private TextBox txtDevicesPIN;

		private ErrorProvider errorProvider1;

		private Label lblPCMac;

		private CheckBox chkOtherConnect;

		/// <summary>
		/// The port every read and write helper uses. The designer creates it, but in the Bluetooth
		/// modes DoWork replaces it with myBT.BTport when myBT.Connect returns 0, and PortOpen then
		/// sets name, speed and framing on whichever instance is current.
		/// </summary>
		public SerialPort hComm;

		/// <summary>
		/// The Jet database holding the SETTINGS table. Each Read and Update method opens it
		/// through dbinit and closes it through dbRelease around its own queries, so no connection
		/// stays open between calls.
		/// </summary>
		private string m_DevFile = Application.StartupPath + "\\settings.dat";

		private ZAC zac = new ZAC();

		/// <summary>
		/// Count of bytes Text2Package copies per prompt. Package slots are 16 or 21 bytes wide, so
		/// in a 21-byte slot only the first 16 are copied, and the other 5 keep the 0 that
		/// PackageRawdata cleared them to.
		/// </summary>
		private int prompt_length = 16;

		/// <summary>
		/// True until Load has finished reading saved settings. Setting combo selections during
		/// ReadComSetting fires their change handlers, which call UpdateCommSettings. That method
		/// returns at once while this is true, so the half-restored state is not written back.
		/// </summary>
		private bool started = true;

		private Label label1;

		private BackgroundWorker backgroundWorker1;

		/// <summary>
		/// MAC_code is set by SendBT_settings and getMACandPIN and compared with deviceMAC in
		/// DoWork. DoWork clears it on exit, so on the next run any non-empty deviceMAC differs
		/// from it, and the port from the connect is stored again through getBTCOM.
		/// </summary>
		private string MAC_code = "";

		private string PIN_code = "";

		/// <summary>
		/// Templates for SendBT_settings, sent or compared by position. Read_MBT_Pin and
		/// Read_SBT_Mac are 6-byte prefixes checked against replies. send_BT_Mac and send_BT_Pin
		/// start with 2 and end with 3, and their zero bytes are filled before sending: six address
		/// bytes at 5 to 10, and eight PIN bytes at 5 to 12.
		/// </summary>
		private byte[] Read_MBT_Pin = new byte[6] { 2, 77, 80, 73, 78, 58 };

		private byte[] send_BT_Mac = new byte[12]
		{
			2, 77, 65, 67, 58, 0, 0, 0, 0, 0,
			0, 3
		};

		/// <summary>
		/// Static, so shared by all instances. DoWork in mode 2 copies recrodCom into it just
		/// before myBT.Connect.
		/// </summary>
		public static string BTCom = "";

		private byte[] Read_SBT_Mac = new byte[6] { 2, 83, 77, 65, 67, 58 };

		private byte[] send_BT_Pin = new byte[14]
		{
			2, 80, 73, 78, 58, 0, 0, 0, 0, 0,
			0, 0, 0, 3
		};

		private byte[] send_BT_param = new byte[15]
		{
			2, 115, 101, 110, 100, 32, 66, 84, 32, 112,
			97, 114, 97, 109, 3
		};

		/// <summary>
		/// USB and ACK are compared against whole replies in SendBT_settings, over the reply's own
		/// length.
		/// </summary>
		private byte[] USB = new byte[3] { 2, 85, 3 };

		private byte[] ACK = new byte[5] { 2, 65, 67, 75, 3 };

		private byte[] ack = new byte[3] { 65, 67, 75 };

		private byte[] NAK = new byte[5] { 2, 78, 65, 75, 3 };

		/// <summary>
		/// Selects the reply length SendBT_settings waits for after the first ACK: 2 reads 13 bytes
		/// and 1 reads 15. Any other value, including the initial -1, reports message 61 with
		/// result -1.
		/// </summary>
		private int BT_Mode = -1;

		/// <summary>
		/// The highlight color marks a MAC or PIN field as edited but unsaved. UpdateCommSettings
		/// sets the three fields back to SetColorEnd after it writes the database.
		/// </summary>
		private Color SetColor = SystemColors.Highlight;

		private Color SetColorEnd = SystemColors.Window;

		/// <summary>
		/// Copy of cbxDownload.SelectedIndex, numbered as in the combo items: 0 for the wired port,
		/// 1 and 2 for the two Bluetooth modes. DoWork branches on this field, and any mode above 0
		/// reads each reply as a length header followed by a body.
		/// </summary>
		private int Download_Mode = -1;

		private BT bt_function = new BT();

		/// <summary>
		/// MasterMAC, OnMaster and MasterExit steer SeachMaster. It waits until OnMaster turns true
		/// or MasterExit asks it to stop, then looks for a port for MasterMAC.
		/// </summary>
		private string MasterMAC = "";

		/// <summary>
		/// Port name passed between DoWork and getBTCOM. When empty, getBTCOM loads the remembered
		/// port for the selected MAC into it; when non-empty, getBTCOM stores it into
		/// RecordBTComPort.
		/// </summary>
		public string recrodCom = "";

		/// <summary>
		/// Address of the last device seen by MyBTWin32Events_InRange or AuthHandler. btnSend
		/// clears it in mode 1, and DoWork waits for it to become non-empty before pairing. Only
		/// Cancel ends that wait.
		/// </summary>
		private string MasterGetMAC = "";

		private BluetoothWin32Events MyBTWin32Events;

		/// <summary>
		/// PINs parallel to the MAC list items. UpdateBTPIN writes one per item plus the PC PIN, so
		/// a read-back record has six fields. ReadBTPIN keeps all six, and the sixth also fills
		/// txtPCPin.
		/// </summary>
		private List<string> PIN_Code_Record = new List<string>();

		/// <summary>
		/// Starts with five "COM" entries, one per MAC slot. ReadBTCOM replaces them with the five
		/// stored names when a record exists.
		/// </summary>
		public List<string> RecordBTComPort = new List<string> { "COM", "COM", "COM", "COM", "COM" };

		/// <summary>
		/// Set after BluetoothSecurity.SetPin succeeds in the in-range or authentication handler,
		/// so the PIN and serial service are set only once per pairing. An event reporting the
		/// device as authenticated clears it.
		/// </summary>
		private bool spaired;

		/// <summary>
		/// Kept so FormClosing can Dispose it. While it is alive, AuthHandler receives
		/// authentication requests.
		/// </summary>
		private BluetoothWin32Authentication bwa;

		private bool OnMaster;

		private bool MasterExit;

		private bool OtherConnect;

		private bool startMaster;

		private ZAC.ZACFile zacFile;

		/// <summary>
		/// True only when Load hooked the Bluetooth events, so FormClosing unhooks and disposes
		/// only what was created.
		/// </summary>
		private bool btEvent;

		/// <summary>
		/// Static and shared through BT_PIN and BT_MAC. btnSend sets devicePIN from the PC PIN box
		/// in mode 1 or the device PIN box in mode 2. In mode 2 it also sets deviceMAC as 12
		/// uppercase hex digits without separators, while DoWork mode 1 sets deviceMAC from
		/// MasterGetMAC.
		/// </summary>
		public static string devicePIN;

		public static string deviceMAC;

		/// <summary>
		/// Reply buffer. Each ReadPort call replaces it with a new array holding only what arrived,
		/// so callers check Length before comparing.
		/// </summary>
		private byte[] g_cReceBuf = new byte[0];

		/// <summary>
		/// The download image. PackageRawdata fills all 32700 bytes and sets the last to 90. DoWork
		/// sends all of it or only the first 30000 bytes, depending on which handshake reply
		/// matched.
		/// </summary>
		private byte[] package = new byte[32700];

		/// <summary>
		/// Speed the transfer runs at. The port always opens at 115200 and switches to this value
		/// only after the optional useCradleIR step.
		/// </summary>
		private int BaudRate = 115200;

		/// <summary>
		/// Port name for the transfer. "AUTO" is replaced by the WMI lookup in DoWork, and the
		/// Bluetooth modes take it from BT.deviceCom when deviceMAC differs from MAC_code.
		/// </summary>
		private string COM = "";

		public bool Z9000_in_ConnectingSeat = false;

		/// <summary>
		/// cnn is shared by all database methods. dbinit overwrites it and dbRelease closes and
		/// nulls it, so a method must release before calling another method that opens it.
		/// </summary>
		private OleDbConnection cnn;

		private OleDbDataReader dbReader;

		private bool IsOpen;

		/// <summary>
		/// Cancel flag read by ReadPortSize, both ReadPort overloads, and between every step of
		/// DoWork. btnCancel and FormClosing set it; DoWork clears it when it starts.
		/// </summary>
		private bool exitDownload;

		/// <summary>
		/// DoWork runs the baud-probing step with RunNormal2 only when this is 1; it starts at 0.
		/// </summary>
		private int useCradleIR;

		/// <summary>
		/// Hex letters, in both cases, that cbxDevicesMac_KeyPress accepts besides digits and
		/// control keys.
		/// </summary>
		private char[] exMac_str = new char[12]
		{
			'a', 'b', 'c', 'd', 'e', 'f', 'A', 'B', 'C', 'D',
			'E', 'F'
		};

		private TextBox txtPCPin;

		/// <summary>
		/// Both properties wrap static fields, so every instance of this form reads and writes the
		/// same PIN and MAC.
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
		/// Leaves zacFile null, while Load calls MakePackage, which reads zacFile. The ZACFile
		/// constructor supplies it.
		/// </summary>
		public frmSendApplication()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs ADD_MAC when the MAC box loses focus. ADD_MAC validates the entry, moves it to the
		/// top of the list with the current PIN and saves; bad input shows a message box.
		/// </summary>
		private void MacCbx_LostFocus(object sender, EventArgs e)
		{
			ADD_MAC();
		}

		/// <summary>
		/// Removes the " : " separators so the user edits bare hex. "A1 : B2 : C3 : D4 : E5 : F6"
		/// becomes "A1B2C3D4E5F6", which fits the 12-character limit set on key press.
		/// </summary>
		private void MacCbx_GotFocus(object sender, EventArgs e)
		{
			cbxDevicesMac.Text = cbxDevicesMac.Text.Replace(" : ", "").Trim().ToUpper();
		}

		/// <summary>
		/// Same ADD_MAC path when the PIN box loses focus, so a changed PIN is stored against the
		/// MAC at the top.
		/// </summary>
		private void PINText_LostFocus(object sender, EventArgs e)
		{
			ADD_MAC();
		}

		/// <summary>
		/// Keeps the configuration that MakePackage reads when Load builds the package.
		/// </summary>
		public frmSendApplication(ZAC.ZACFile zac)
		{
			zacFile = zac;
			InitializeComponent();
		}

		/// <summary>
		/// Forwards each message from the BT objects to the worker's progress event with percentage
		/// 0. ProgressChanged then shows the text without moving the bar.
		/// </summary>
		private void Bt_Message(string message)
		{
			bgwRemote.ReportProgress(0, message);
		}

		/// <summary>
		/// Order matters here. The overlapping locations put Cancel over Send and the PC fields
		/// over the device fields, so only one of each pair shows. Initialize restores settings
		/// while started is still true. MakePackage builds the image once, so later changes to
		/// zacFile are not sent by this form instance. Only after that is started cleared, so
		/// further changes are saved.
		/// </summary>
		private void frmSendApplication_Load(object sender, EventArgs e)
		{
			btnCancel.Location = btnSend.Location;
			txtPCPin.Location = txtDevicesPIN.Location;
			lblPCMac.Location = cbxDevicesMac.Location;
			bt_function.Message += Bt_Message;
			List<string> PortNames = new List<string>();
			GetSerialPortNames(ref PortNames);
			errorProvider1.Clear();
			Show();
			Initialize();
			MakePackage();
			started = false;
			ReleaseFocus();
			DeviceMacControl();
			if (cbxDevicesMac.GetType() == typeof(ComboBox))
			{
				ComboBox comboBox = cbxDevicesMac;
				comboBox.LostFocus += MacCbx_LostFocus;
				comboBox.GotFocus += MacCbx_GotFocus;
			}
			txtDevicesPIN.LostFocus += PINText_LostFocus;
			// Bluetooth events are hooked only when a primary radio exists; btEvent records this
			// for FormClosing.
			if (BluetoothRadio.PrimaryRadio != null)
			{
				MyBTWin32Events = BluetoothWin32Events.GetInstance();
				MyBTWin32Events.InRange += MyBTWin32Events_InRange;
				bwa = new BluetoothWin32Authentication(AuthHandler);
				btEvent = true;
			}
		}

		/// <summary>
		/// exitDownload is set first so the worker's read loops and DoWork steps stop. CancelAsync
		/// only raises CancellationPending, which DoWork does not read. The port is then closed and
		/// the current selections saved.
		/// </summary>
		private void frmSendApplication_FormClosing(object sender, FormClosingEventArgs e)
		{
			exitDownload = true;
			if (bgwRemote.IsBusy)
			{
				bgwRemote.CancelAsync();
			}
			PortClose();
			UpdateCommSettings();
			if (BluetoothRadio.PrimaryRadio != null && btEvent)
			{
				startMaster = false;
				MyBTWin32Events.InRange -= MyBTWin32Events_InRange;
				bwa.Dispose();
			}
		}

		/// <summary>
		/// Rebuilds the port list each time the box is pressed, so newly attached ports appear.
		/// "AUTO" is offered in mode 0, and in the Bluetooth modes only while Other Connect is
		/// unchecked.
		/// </summary>
		private void cbxComport_MouseDown(object sender, MouseEventArgs e)
		{
			if (cbxDownload.SelectedIndex == 0)
			{
				ReflashCommInfo(addAuto: true);
			}
			else
			{
				ReflashCommInfo(!chkOtherConnect.Checked);
			}
		}

		/// <summary>
		/// In the Bluetooth modes, checking Other Connect enables the port box and hides the MAC
		/// and PIN fields. Unchecking it disables the port box, puts "AUTO" in the list and, in
		/// mode 1, shows this PC's address.
		/// </summary>
		private void chkOtherConnect_CheckedChanged(object sender, EventArgs e)
		{
			cbxComport.Enabled = chkOtherConnect.Checked;
			switch (cbxDownload.SelectedIndex)
			{
			case 0:
				ReflashCommInfo(addAuto: true);
				txtPCPin.Visible = false;
				break;
			case 1:
				lblPCMac.Visible = !chkOtherConnect.Checked;
				lblDeviceMac.Visible = !chkOtherConnect.Checked;
				txtPCPin.Visible = !chkOtherConnect.Checked;
				ReflashCommInfo(!chkOtherConnect.Checked);
				if (!chkOtherConnect.Checked)
				{
					// The result of BT.GetDevicInformtion is shown only when it has 12 characters.
					// Each Insert adds three characters after the next pair, at 2, 7, 12, 17 and
					// 22, so "A1B2C3D4E5F6" becomes "A1 : B2 : C3 : D4 : E5 : F6". Any other
					// length shows "No MAC" and message 62.
					string mac_addr = BT.GetDevicInformtion();
					if (mac_addr.Length == 12)
					{
						for (int i = 0; i < 5; i++)
						{
							mac_addr = mac_addr.Insert(i * 5 + 2, " : ");
						}
						lblPCMac.Text = mac_addr;
					}
					else
					{
						lblPCMac.Text = "No MAC";
						lblMsg.Text = frmMain.Message[62];
					}
				}
				break;
			case 2:
				cbxDevicesMac.Visible = !chkOtherConnect.Checked;
				lblDeviceMac.Visible = !chkOtherConnect.Checked;
				txtDevicesPIN.Visible = !chkOtherConnect.Checked;
				lblDevicePIN.Visible = !chkOtherConnect.Checked;
				txtPCPin.Visible = false;
				ReflashCommInfo(!chkOtherConnect.Checked);
				break;
			}
			// Selects the first port when the refresh left no text, then saves.
			if (cbxComport.Text == "")
			{
				cbxComport.SelectedIndex = 0;
			}
			UpdateCommSettings();
		}

		/// <summary>
		/// The combo is disabled while the other controls are rearranged and re-enabled at the end.
		/// Mode 0 hides every Bluetooth field. Mode 1 relabels lblDeviceMac to show this PC's
		/// address with the PC PIN. Mode 2 shows the device MAC and PIN. Download_Mode is copied
		/// for DoWork, then the selection is saved.
		/// </summary>
		private void cbxDownload_SelectedIndexChanged(object sender, EventArgs e)
		{
			cbxDownload.Enabled = false;
			switch (cbxDownload.SelectedIndex)
			{
			case 0:
				ReflashCommInfo(addAuto: true);
				cbxComport.Enabled = true;
				cbxDevicesMac.Visible = false;
				lblDeviceMac.Visible = false;
				txtDevicesPIN.Visible = false;
				txtPCPin.Visible = false;
				lblDevicePIN.Visible = false;
				lblPCMac.Visible = false;
				chkOtherConnect.Visible = false;
				break;
			case 1:
				ReflashCommInfo(!chkOtherConnect.Checked);
				if (cbxComport.Text == "")
				{
					cbxComport.SelectedIndex = 0;
				}
				cbxComport.Enabled = chkOtherConnect.Checked;
				cbxDevicesMac.Visible = false;
				lblDeviceMac.Text = "PC Mac :";
				lblDeviceMac.Visible = !chkOtherConnect.Checked;
				txtDevicesPIN.Visible = false;
				txtPCPin.Visible = !chkOtherConnect.Checked;
				lblDevicePIN.Visible = !chkOtherConnect.Checked;
				lblPCMac.Visible = !chkOtherConnect.Checked;
				chkOtherConnect.Visible = true;
				if (!chkOtherConnect.Checked)
				{
					// Same 12-character formatting as in chkOtherConnect_CheckedChanged.
					string mac_addr = BT.GetDevicInformtion();
					if (mac_addr.Length == 12)
					{
						for (int i = 0; i < 5; i++)
						{
							mac_addr = mac_addr.Insert(i * 5 + 2, " : ");
						}
						lblPCMac.Text = mac_addr;
					}
					else
					{
						lblPCMac.Text = "No MAC";
						lblMsg.Text = frmMain.Message[62];
					}
				}
				break;
			case 2:
				ReflashCommInfo(!chkOtherConnect.Checked);
				if (cbxComport.Text == "")
				{
					cbxComport.SelectedIndex = 0;
				}
				cbxComport.Enabled = chkOtherConnect.Checked;
				cbxDevicesMac.Visible = !chkOtherConnect.Checked;
				lblDeviceMac.Text = "Device Mac :";
				lblDeviceMac.Visible = !chkOtherConnect.Checked;
				txtDevicesPIN.Visible = !chkOtherConnect.Checked;
				lblDevicePIN.Visible = !chkOtherConnect.Checked;
				txtPCPin.Visible = false;
				lblPCMac.Visible = false;
				chkOtherConnect.Visible = true;
				break;
			}
			lblMsg.Text = "";
			Download_Mode = cbxDownload.SelectedIndex;
			DeviceMacControl();
			UpdateCommSettings();
			cbxDownload.Enabled = true;
		}

		/// <summary>
		/// Opens a Jet 4.0 OLE DB connection on fn and stores it in cnn. The catch rethrows, so a
		/// missing or locked file surfaces in whichever Read or Update method called this.
		/// </summary>
		private void dbinit(string fn)
		{
			try
			{
				cnn = new OleDbConnection("provider=microsoft.jet.oledb.4.0;data source=" + fn);
				cnn.Open();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Closes cnn and sets it to null. The null is what ReadComSetting checks to avoid closing
		/// twice.
		/// </summary>
		private void dbRelease()
		{
			cnn.Close();
			cnn = null;
		}

		/// <summary>
		/// length is an end index, not a count: bytes from offset up to length - 1 are set. Every
		/// call here passes offset 0 and the array's length, which fills the whole array.
		/// </summary>
		private void memset(ref byte[] data, byte value, int offset, int length)
		{
			for (int i = offset; i < length; i++)
			{
				data[i] = value;
			}
		}

		/// <summary>
		/// True when the first length bytes match from the two offsets; the loop stops at the first
		/// difference. A length of 0 returns true. SendBT_settings passes the reply's own length,
		/// so a short reply is checked only against the start of ACK.
		/// </summary>
		private bool memcmp(byte[] source, int source_offset, byte[] target, int target_offset, int length)
		{
			bool result = true;
			for (int i = 0; i < length; i++)
			{
				if (source[source_offset + i] != target[target_offset + i])
				{
					result = false;
				}
				if (!result)
				{
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Applies the language text, fills the port list with "AUTO" first, then restores saved
		/// selections. The restore fires control handlers, which is why started must still be true
		/// here.
		/// </summary>
		private void Initialize()
		{
			frmMain.LanguageSetting(this);
			ReflashCommInfo(addAuto: true);
			ReadComSetting();
		}

		/// <summary>
		/// offset and length are not read. The whole array is converted from the system ANSI code
		/// page to UTF-8, decoded and cut at the first NUL, so a stored "COM3" followed by zero
		/// bytes reads back as "COM3".
		/// </summary>
		private string ArrayToPrompting(byte[] data, int offset, int length)
		{
			byte[] bData = Encoding.Convert(Encoding.Default, Encoding.UTF8, data);
			string str = Encoding.UTF8.GetString(bData);
			int IdxStopFlag = str.IndexOf("\0");
			if (IdxStopFlag >= 0)
			{
				str = str.Substring(0, IdxStopFlag);
			}
			return str;
		}

		/// <summary>
		/// The reverse of ArrayToPrompting. The text goes to the system ANSI code page with no
		/// terminator added, so data is exactly as long as the encoded text.
		/// </summary>
		private void PromptingToArray(string str, ref byte[] data)
		{
			byte[] unicodeBytes = Encoding.Unicode.GetBytes(str);
			byte[] ansiBytes = Encoding.Convert(Encoding.Unicode, Encoding.Default, unicodeBytes);
			data = new byte[ansiBytes.Length];
			memset(ref data, 0, 0, data.Length);
			Array.Copy(ansiBytes, 0, data, 0, ansiBytes.Length);
		}

		/// <summary>
		/// Remembers the current text, reloads the sorted port names and, when addAuto is set, puts
		/// "AUTO" at index 0. With ports COM3 and COM1 and addAuto true, the list is AUTO, COM1,
		/// COM3. The old text is put back when it was not empty; otherwise the first entry is
		/// selected. With no ports and no AUTO, the box stays empty.
		/// </summary>
		private void ReflashCommInfo(bool addAuto)
		{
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
			if (cbxComport.Items.Count <= 0)
			{
				return;
			}
			if (OrgDefaultPort != "")
			{
				cbxComport.Text = OrgDefaultPort;
			}
			else
			{
				cbxComport.SelectedIndex = 0;
			}
		}

		private void ReadComSetting()
		{
			bool DataExist = false;
			string merge = "";
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Send Application';";
			dbReader = oleDbCommand.ExecuteReader();
			if (dbReader.Read())
			{
				byte[] content = (byte[])dbReader["Content"];
				merge = ArrayToPrompting(content, 0, content.Length);
				string[] ConvertType = merge.Split(new string[1] { "\u0003" }, StringSplitOptions.None);
				if (ConvertType.Length >= 3)
				{
					try
					{
						cbxComport.Text = ConvertType[0];
						cbxBaudrate.Text = ConvertType[1];
						if (int.Parse(ConvertType[2]) > cbxDownload.Items.Count - 1)
						{
							ConvertType[2] = "0";
						}
						cbxDownload.SelectedIndex = int.Parse(ConvertType[2]);
						if (ConvertType.Length >= 5 && ConvertType[4] == "1")
						{
							chkOtherConnect.Checked = true;
							if (ConvertType.Length >= 6)
							{
								cbxComport.Text = ConvertType[5];
							}
						}
						// The connection is released before the three list readers, because each
						// of them calls dbinit, which replaces cnn.
						oleDbCommand = null;
						dbRelease();
						ReadBTMAC();
						ReadBTPIN();
						ReadBTCOM();
						// The MAC index is selected only after all three lists are loaded, since
						// its change handler reads PIN_Code_Record at that index. The PIN box is
						// then also set directly.
						cbxDevicesMac.SelectedIndex = int.Parse(ConvertType[3]);
						txtDevicesPIN.Text = PIN_Code_Record[int.Parse(ConvertType[3])];
						DataExist = true;
					}
					catch
					{
						DataExist = false;
					}
				}
			}
			// When nothing usable was read, the first entry of the port, baud and interface boxes
			// is selected.
			if (!DataExist)
			{
				cbxComport.SelectedIndex = 0;
				cbxBaudrate.SelectedIndex = 0;
				cbxDownload.SelectedIndex = 0;
				// The lists are loaded here too; PIN and COM first, because selecting the first
				// MAC reads both.
				if (cnn != null)
				{
					// Reached when no record, a short record, or a failure before the earlier
					// dbRelease left cnn open. A failure after that release leaves cnn null, and
					// the check skips it.
					dbRelease();
				}
				ReadBTPIN();
				ReadBTCOM();
				ReadBTMAC();
			}
		}

		/// <summary>
		/// Reads five MAC strings, stored already formatted with " : ". Extra fields are ignored,
		/// and fewer than five counts as missing. The defaults are placeholders: for j = 1 the item
		/// is "A1 : B1 : C1 : D1 : E1 : F1". Selecting item 0 fires the change handler, which reads
		/// PIN_Code_Record[0].
		/// </summary>
		private void ReadBTMAC()
		{
			bool DataExist = false;
			string merge = "";
			string name = "BT MAC";
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + name + "';";
			dbReader = oleDbCommand.ExecuteReader();
			if (dbReader.Read())
			{
				byte[] content = (byte[])dbReader["Content"];
				merge = ArrayToPrompting(content, 0, content.Length);
				string[] ConvertType = merge.Split(new string[1] { "\u0003" }, StringSplitOptions.None);
				if (ConvertType.Length >= 5)
				{
					try
					{
						cbxDevicesMac.Items.Clear();
						for (int i = 0; i < 5; i++)
						{
							cbxDevicesMac.Items.Add(ConvertType[i]);
						}
						DataExist = true;
					}
					catch
					{
						DataExist = false;
					}
				}
			}
			if (!DataExist)
			{
				cbxDevicesMac.Items.Clear();
				for (int j = 1; j < 6; j++)
				{
					cbxDevicesMac.Items.Add("A" + j.ToString() + " : B" + j.ToString() + " : C" + j.ToString() + " : D" + j.ToString() + " : E" + j.ToString() + " : F" + j);
					cbxDevicesMac.SelectedIndex = 0;
				}
			}
			oleDbCommand = null;
			dbRelease();
		}

		/// <summary>
		/// Keeps every stored field, normally five device PINs plus a sixth for the PC PIN, which
		/// also fills txtPCPin. Fewer than five fields counts as missing.
		/// </summary>
		private void ReadBTPIN()
		{
			bool DataExist = false;
			string merge = "";
			string name = "BT PIN";
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + name + "';";
			dbReader = oleDbCommand.ExecuteReader();
			if (dbReader.Read())
			{
				byte[] content = (byte[])dbReader["Content"];
				merge = ArrayToPrompting(content, 0, content.Length);
				string[] ConvertType = merge.Split(new string[1] { "\u0003" }, StringSplitOptions.None);
				if (ConvertType.Length >= 5)
				{
					try
					{
						PIN_Code_Record.Clear();
						for (int i = 0; i < ConvertType.Length; i++)
						{
							PIN_Code_Record.Add(ConvertType[i]);
						}
						if (ConvertType.Length == 6)
						{
							txtPCPin.Text = ConvertType[5];
						}
						DataExist = true;
					}
					catch
					{
						DataExist = false;
					}
				}
			}
			if (!DataExist)
			{
				// The defaults step by 11111111: 12345678, 23456789, 34567900, 45679011, 56790122.
				int tmp = 12345678;
				for (int j = 1; j < 6; j++)
				{
					PIN_Code_Record.Add(tmp.ToString());
					tmp += 11111111;
				}
				txtDevicesPIN.Text = PIN_Code_Record[0];
				txtPCPin.Text = "12345678";
			}
			oleDbCommand = null;
			dbRelease();
		}

		/// <summary>
		/// Reads exactly five remembered port names, one per MAC item. With no usable record, the
		/// list gets more "COM" placeholder entries.
		/// </summary>
		private void ReadBTCOM()
		{
			bool DataExist = false;
			string merge = "";
			string name = "BT COM";
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + name + "';";
			dbReader = oleDbCommand.ExecuteReader();
			if (dbReader.Read())
			{
				byte[] content = (byte[])dbReader["Content"];
				merge = ArrayToPrompting(content, 0, content.Length);
				string[] ConvertType = merge.Split(new string[1] { "\u0003" }, StringSplitOptions.None);
				if (ConvertType.Length >= 5)
				{
					try
					{
						RecordBTComPort.Clear();
						for (int i = 0; i < 5; i++)
						{
							RecordBTComPort.Add(ConvertType[i]);
						}
						DataExist = true;
					}
					catch
					{
						DataExist = false;
					}
				}
			}
			if (!DataExist)
			{
				for (int j = 1; j < 6; j++)
				{
					RecordBTComPort.Add("COM");
				}
			}
			oleDbCommand = null;
			dbRelease();
		}

		private void UpdateCommSettings()
		{
			if (started)
			{
				return;
			}
			byte[] data = new byte[0];
			bool DataExist = false;
			string merge = "";
			merge = cbxComport.Text + "\u0003" + cbxBaudrate.Text + "\u0003" + cbxDownload.SelectedIndex + "\u0003";
			try
			{
				merge = merge + cbxDevicesMac.SelectedIndex + "\u0003";
				if (chkOtherConnect.Checked)
				{
					merge += "1";
				}
				else
				{
					merge += "0";
				}
				merge = merge + "\u0003" + cbxComport.Text;
				UpdateBTMAC();
				UpdateBTPIN();
				UpdateBTCOM();
			}
			catch
			{
			}
			PromptingToArray(merge, ref data);
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Send Application';";
			dbReader = oleDbCommand.ExecuteReader();
			DataExist = dbReader.Read();
			oleDbCommand = null;
			oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			// Same upsert pattern as the list writers: the named row is inserted when absent and
			// updated otherwise, with the bytes bound as a binary parameter.
			if (!DataExist)
			{
				oleDbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('Send Application',@btyContent);";
			}
			else
			{
				oleDbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = 'Send Application';";
			}
			oleDbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = data;
			oleDbCommand.ExecuteNonQuery();
			oleDbCommand = null;
			dbRelease();
			// Resets the edit highlight now that the values are stored.
			txtDevicesPIN.BackColor = SetColorEnd;
			txtPCPin.BackColor = SetColorEnd;
			cbxDevicesMac.BackColor = SetColorEnd;
		}

		private void UpdateBTMAC()
		{
			bool DataExist = false;
			byte[] data = new byte[0];
			string merge = "";
			string name = "BT MAC";
			try
			{
				for (int i = 0; i < cbxDevicesMac.Items.Count - 1; i++)
				{
					merge = merge + cbxDevicesMac.Items[i].ToString().ToUpper() + "\u0003";
				}
				merge += cbxDevicesMac.Items[cbxDevicesMac.Items.Count - 1].ToString().ToUpper();
			}
			catch
			{
			}
			PromptingToArray(merge, ref data);
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + name + "';";
			dbReader = oleDbCommand.ExecuteReader();
			DataExist = dbReader.Read();
			oleDbCommand = null;
			oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			if (!DataExist)
			{
				oleDbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + name + "',@btyContent);";
			}
			else
			{
				oleDbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + name + "';";
			}
			oleDbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = data;
			oleDbCommand.ExecuteNonQuery();
			oleDbCommand = null;
			dbRelease();
		}

		private void UpdateBTPIN()
		{
			bool DataExist = false;
			byte[] data = new byte[0];
			string merge = "";
			string name = "BT PIN";
			try
			{
				for (int i = 0; i < cbxDevicesMac.Items.Count; i++)
				{
					merge = merge + PIN_Code_Record[i].ToUpper() + "\u0003";
				}
				merge += txtPCPin.Text.ToUpper().Trim();
			}
			catch
			{
			}
			PromptingToArray(merge, ref data);
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + name + "';";
			dbReader = oleDbCommand.ExecuteReader();
			DataExist = dbReader.Read();
			oleDbCommand = null;
			oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			if (!DataExist)
			{
				oleDbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + name + "',@btyContent);";
			}
			else
			{
				oleDbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + name + "';";
			}
			oleDbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = data;
			oleDbCommand.ExecuteNonQuery();
			oleDbCommand = null;
			dbRelease();
		}

		/// <summary>
		/// One port name per MAC item, joined like the MAC record. RecordBTComPort must have at
		/// least as many entries as the list.
		/// </summary>
		private void UpdateBTCOM()
		{
			bool DataExist = false;
			byte[] data = new byte[0];
			string merge = "";
			string name = "BT COM";
			try
			{
				for (int i = 0; i < cbxDevicesMac.Items.Count - 1; i++)
				{
					merge = merge + RecordBTComPort[i].ToUpper() + "\u0003";
				}
				merge += RecordBTComPort[cbxDevicesMac.Items.Count - 1].ToUpper();
			}
			catch
			{
			}
			PromptingToArray(merge, ref data);
			dbinit(m_DevFile);
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			oleDbCommand.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + name + "';";
			dbReader = oleDbCommand.ExecuteReader();
			DataExist = dbReader.Read();
			oleDbCommand = null;
			oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = cnn;
			oleDbCommand.CommandType = CommandType.Text;
			if (!DataExist)
			{
				oleDbCommand.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + name + "',@btyContent);";
			}
			else
			{
				oleDbCommand.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + name + "';";
			}
			oleDbCommand.Parameters.Add("@btyContent", OleDbType.Binary).Value = data;
			oleDbCommand.ExecuteNonQuery();
			oleDbCommand = null;
			dbRelease();
		}

		private void ReleaseFocus()
		{
			lblComport.Focus();
		}

		/// <summary>
		/// Passing false during a transfer disables the settings group and shows Cancel, which Load
		/// placed over Send. Passing true restores both.
		/// </summary>
		private void ControlStatus(bool status)
		{
			gbxCommunication.Enabled = status;
			btnCancel.Visible = !status;
		}

		/// <summary>
		/// Bit 0 is the lowest. Set_Bit on 0 with bit 3 gives 8, and Clear_bit on 255 with bit 7
		/// gives 127.
		/// </summary>
		private void Set_Bit(ref byte val, byte bit)
		{
			val |= (byte)(1 << bit);
		}

		private void Clear_bit(ref byte val, byte bit)
		{
			val &= (byte)(~(1 << bit));
		}

		private bool Try_Bit(byte value, byte n)
		{
			if ((value & (1 << n)) != 1 << n)
			{
				return false;
			}
			return true;
		}

		private void Change_Bit(ref byte[] rawdata, int nByte, byte nBit, bool status)
		{
			if (status)
			{
				Set_Bit(ref rawdata[nByte], nBit);
			}
			else
			{
				Clear_bit(ref rawdata[nByte], nBit);
			}
		}

		/// <summary>
		/// In the byte overload, only a status of exactly 1 sets the bit; 0, 2 or any other value
		/// clears it.
		/// </summary>
		private void Change_Bit(ref byte[] rawdata, int nByte, byte nBit, byte status)
		{
			if (status == 1)
			{
				Set_Bit(ref rawdata[nByte], nBit);
			}
			else
			{
				Clear_bit(ref rawdata[nByte], nBit);
			}
		}

		/// <summary>
		/// Fills the list from the system's serial port names and sorts them as strings, so COM10
		/// comes before COM2.
		/// </summary>
		public void GetSerialPortNames(ref List<string> PortNames)
		{
			if (PortNames == null)
			{
				PortNames = new List<string>();
			}
			PortNames.Clear();
			Computer computer = new Computer();
			foreach (string sPortName in computer.Ports.SerialPortNames)
			{
				PortNames.Add(sPortName);
			}
			PortNames.Sort();
		}

		/// <summary>
		/// Settings are applied first and their errors are ignored. The port is then opened unless
		/// it already is open; an already open port is not reopened, and true is returned.
		/// </summary>
		public bool PortOpen(string Port, int BaudRate, Parity Parity, int DataBits, StopBits StopBits, bool RtsEnable, bool DtrEnable)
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
				hComm.Handshake = Handshake.None;
				hComm.ReceivedBytesThreshold = 1;
			}
			catch
			{
				IsOpen = false;
			}
			try
			{
				if (!hComm.IsOpen)
				{
					hComm.Open();
				}
				IsOpen = true;
				Thread.Sleep(1);
				return IsOpen;
			}
			catch
			{
				IsOpen = false;
				return IsOpen;
			}
		}

		/// <summary>
		/// Does nothing when the port is closed. A closing error still leaves IsOpen false.
		/// </summary>
		public void PortClose()
		{
			if (!hComm.IsOpen)
			{
				return;
			}
			try
			{
				hComm.Close();
				IsOpen = false;
			}
			catch
			{
				IsOpen = false;
			}
		}

		public bool PortStatus
		{
			get
			{
				return IsOpen;
			}
		}

		/// <summary>
		/// Both buffers are discarded before each write, so bytes left over from an earlier
		/// exchange cannot be read as the reply to this one. The write waits at most 3000 ms and
		/// returns false on a closed port or any error. DoWork does not check the result and relies
		/// on the reply read that follows.
		/// </summary>
		public bool WritePort(byte[] SendArray, int Offset, int Count)
		{
			if (!hComm.IsOpen)
			{
				return false;
			}
			bool result = false;
			try
			{
				hComm.DiscardInBuffer();
				hComm.DiscardOutBuffer();
				hComm.WriteTimeout = 3000;
				hComm.Write(SendArray, Offset, Count);
				result = true;
				return result;
			}
			catch
			{
				result = false;
				return result;
			}
		}

		/// <summary>
		/// Skips bytes until the marker 189, then reads a 16-bit little-endian length: 189, 5, 0
		/// gives 5, and 189, 4, 1 gives 260. recTimeOut is measured from the start, not per byte. A
		/// timeout or cancel returns 0, and a following four-argument ReadPort with Count 0 then
		/// stops after at most one byte.
		/// </summary>
		public int ReadPortSize(int recTimeOut)
		{
			int result = 0;
			if (!hComm.IsOpen)
			{
				return result;
			}
			byte received = 0;
			byte low = 0;
			byte high = 0;
			bool markerSeen = false;
			int count = 0;
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Reset();
			stopwatch.Start();
			while (true)
			{
				if (stopwatch.ElapsedMilliseconds > recTimeOut || exitDownload)
				{
					break;
				}
				if (hComm.BytesToRead > 0)
				{
					received = (byte)hComm.ReadByte();
					if (markerSeen)
					{
						if (count == 0)
						{
							low = received;
						}
						else
						{
							high = received;
							result = low + high * 256;
							break;
						}
						count++;
					}
					else if (received == 189)
					{
						markerSeen = true;
					}
				}
			}
			stopwatch.Stop();
			return result;
		}

		/// <summary>
		/// Used by SendBT_settings. Clears the input buffer first, then collects bytes until
		/// exactly Count have arrived, the port stays silent for recTimeOut ms, or a cancel occurs.
		/// The stopwatch restarts after each byte. A short reply is returned as it is.
		/// </summary>
		public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count)
		{
			if (!hComm.IsOpen)
			{
				return;
			}
			// ReadTimeout only bounds a single ReadByte; the loop reads only when bytes are
			// already waiting.
			hComm.ReadTimeout = 2000;
			List<byte> list = new List<byte>();
			int reCount = Count;
			Stopwatch stopwatch = new Stopwatch();
			hComm.DiscardInBuffer();
			stopwatch.Reset();
			stopwatch.Start();
			do
			{
				if (stopwatch.ElapsedMilliseconds > recTimeOut)
				{
					break;
				}
				if (hComm.BytesToRead > 0)
				{
					list.Add((byte)hComm.ReadByte());
					stopwatch.Restart();
				}
			}
			while (list.Count != reCount && !exitDownload);
			stopwatch.Stop();
			RecvBty = list.ToArray();
		}

		/// <summary>
		/// Unlike the other overload, this one does not clear the input buffer, so bytes already
		/// waiting after ReadPortSize's header are kept. With DataType true, the first byte gives
		/// the length and the total is that plus 2, so a first byte of 3 means 5 bytes. With
		/// DataType false, Count bytes are awaited. Errors are swallowed, and the loop continues
		/// until the silence timeout or a cancel.
		/// </summary>
		public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count, bool DataType)
		{
			if (!hComm.IsOpen)
			{
				return;
			}
			List<byte> list = new List<byte>();
			int reCount = ((!DataType) ? Count : (-1));
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Reset();
			stopwatch.Start();
			while (true)
			{
				try
				{
					if (stopwatch.ElapsedMilliseconds > recTimeOut)
					{
						break;
					}
					if (hComm.BytesToRead > 0)
					{
						hComm.ReadTimeout = 3000;
						list.Add((byte)hComm.ReadByte());
						stopwatch.Restart();
						if (DataType && reCount == -1)
						{
							reCount = list[0] + 2;
						}
					}
					if (reCount != -1 && list.Count >= reCount)
					{
						break;
					}
					if (exitDownload)
					{
						break;
					}
				}
				catch
				{
				}
			}
			stopwatch.Stop();
			RecvBty = list.ToArray();
		}

		/// <summary>
		/// Walks the USB controller associations through WMI. Each Dependent reference is cut at
		/// '=' and its double quotes made single, giving the DeviceID literal for a Win32_PnPEntity
		/// query. A device qualifies when its DeviceID has three backslash parts, starts with USB,
		/// and holds both IDs of some _HIDD entry in hex. The port is the text in the first
		/// parentheses of its Caption, so "USB Serial Device (COM5)" yields "COM5". Only the first
		/// match is returned.
		/// </summary>
		private bool SearchDevice_VCOM(_HIDD[] ID, ref string COM)
		{
			ManagementObjectSearcher Searcher = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");
			bool Found = false;
			foreach (ManagementObject record in Searcher.Get())
			{
				string DependentStr = record["Dependent"].ToString();
				string dependent = DependentStr.Split('=')[1];
				dependent = dependent.Replace('"', '\'');
				ManagementObjectSearcher Searcher2 = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity Where DeviceID = " + dependent);
				// References without both PID and VID text are skipped before the second query
				// runs.
				if (dependent.IndexOf("PID") <= 0 || dependent.IndexOf("VID") <= 0)
				{
					continue;
				}
				foreach (ManagementObject record2 in Searcher2.Get())
				{
					string[] deviceID = record2["DeviceID"].ToString().Split('\\', '\\');
					if (deviceID.Length != 3 || !(deviceID[0].ToUpper() == "USB") || deviceID[1].ToUpper().IndexOf("PID") < 0 || deviceID[1].ToUpper().IndexOf("VID") < 0)
					{
						continue;
					}
					bool CompareDevice = false;
					for (int i = 0; i < ID.Length; i++)
					{
						if (deviceID[1].ToUpper().IndexOf(ID[i].PID.ToString("x4").ToUpper()) >= 0 && deviceID[1].ToUpper().IndexOf(ID[i].VID.ToString("x4").ToUpper()) >= 0)
						{
							CompareDevice = true;
							break;
						}
					}
					if (!CompareDevice)
					{
						continue;
					}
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
				Searcher2.Dispose();
				if (Found)
				{
					break;
				}
			}
			Searcher.Dispose();
			Searcher = null;
			return Found;
		}

		/// <summary>
		/// Marshals to the UI thread. Maximum is set before Value, because a Value above the
		/// current Maximum throws.
		/// </summary>
		private void UpdateProgress(int Max, int Value)
		{
			if (InvokeRequired)
			{
				Invoke(new InvokeUpdateProgress(UpdateProgress), Max, Value);
				return;
			}
			tsbMain.Maximum = Max;
			tsbMain.Value = Value;
		}

		/// <summary>
		/// Copies length bytes, then from the first byte equal to oldKey fills the rest of the
		/// copied range with newkey. With oldKey 0 and newkey 32, "AB" followed by zeros becomes
		/// "AB" followed by spaces, and an all-zero source becomes all spaces. With newkey 0 the
		/// copy is unchanged.
		/// </summary>
		private void Text2Package(byte[] data, int offset, ref byte[] dest, int start, int length, byte oldKey, byte newkey)
		{
			Array.Copy(data, offset, dest, start, length);
			for (int i = start; i < start + length; i++)
			{
				if (dest[i] != oldKey)
				{
					continue;
				}
				for (int j = i; j < start + length; j++)
				{
					dest[j] = newkey;
				}
				break;
			}
		}

		/// <summary>
		/// Builds the download image in package from three inputs: the raw application block
		/// (rawdata in MakePackage), newSettings (placed at 30000) and engine_2d (placed at 31000).
		/// The image is cleared first, so every byte not written here is 0. Most of the raw block
		/// lands 12 bytes lower: the first 23 image bytes come from raw 12 to 34, and menus start
		/// at raw 35.
		/// </summary>
		private void PackageRawdata(byte[] rawdata, byte[] newSettings, byte[] engine_2d)
		{
			byte lastItem = 0;
			// offset is the write position in package and starts right after the 23 header bytes.
			int offset = 23;
			int counter = 0;
			memset(ref package, 0, 0, package.Length);
			Array.Copy(rawdata, 12, package, 0, 23);
			// Each menu takes 350 bytes, the same stride MakePackage uses for menus in rawdata,
			// and the fields sit at the same relative positions. The caption is at 2, item prompts
			// start at 23, esc is at 233, next codes are at 234 to 243, and the three flags are at
			// 244 to 246. Byte 247 holds the prompt count, and the last 102 bytes stay 0.
			for (int i = 0; i < zacFile.menu.Length; i++)
			{
				package[offset++] = zacFile.menu[i].font_size;
				package[offset++] = zacFile.menu[i].caption_enable;
				// An empty caption is not copied and stays all zero. An empty item prompt below is
				// still copied and becomes 16 spaces.
				if (zacFile.menu[i].caption[0] != 0)
				{
					Text2Package(zacFile.menu[i].caption, 0, ref package, offset, prompt_length, 0, 32);
				}
				offset += 21;
				counter = 0;
				for (int j = 0; j < 10; j++)
				{
					if (zacFile.menu[i].item[j].prompt[0] != 0)
					{
						// counter counts the items with a non-empty prompt and is stored as the
						// last of the four flag bytes.
						counter++;
					}
					Text2Package(zacFile.menu[i].item[j].prompt, 0, ref package, offset, prompt_length, 0, 32);
					offset += 21;
				}
				package[offset++] = zacFile.menu[i].esc;
				for (int k = 0; k < 10; k++)
				{
					package[offset++] = zacFile.menu[i].item[k].next;
				}
				package[offset++] = zacFile.menu[i].save_caption;
				package[offset++] = zacFile.menu[i].save_selected_item;
				package[offset++] = zacFile.menu[i].pass_down;
				package[offset++] = (byte)counter;
				offset += 102;
			}
			// Forms use the same 1215-byte stride as in rawdata: 37 header bytes copied as stored,
			// eight 21-byte prompts with zeros kept as zeros, then 1010 bytes from form offset
			// 205. 37 + 168 + 1010 = 1215.
			int formBase = 3535;
			int formSize = 1215;
			for (int l = 0; l < zacFile.form.Length; l++)
			{
				lastItem = 0;
				Array.Copy(rawdata, l * formSize + formBase, package, offset, 37);
				offset += 37;
				// lastItem is the 1-based position of the last item whose data_type is neither 0
				// nor in 7 to 13. Types 1, 1, 1, 8, 0, 0, 0, 0 give 3; all zero gives 0.
				for (int item = 7; item >= 0; item--)
				{
					byte data_type = zacFile.form[l].item[item].data_type;
					if (data_type != 0 && (data_type < 7 || data_type > 13))
					{
						lastItem = (byte)(item + 1);
						break;
					}
				}
				for (int m = 0; m < zacFile.form[l].item.Length; m++)
				{
					Text2Package(zacFile.form[l].item[m].prompt, 0, ref package, offset, prompt_length, 0, 0);
					offset += 21;
				}
				Array.Copy(rawdata, l * formSize + (formBase + 37 + 168), package, offset, 1010);
				// Only 808 is added here, so lastItem overwrites the byte copied from form offset
				// 1013. The remaining 202 bytes of the 1010 copied stay as they are.
				offset += 808;
				package[offset] = lastItem;
				offset += 202;
			}
			// Three 122-byte lookup blocks are copied from raw 15685, ending at raw 16051.
			int lookupBase = 15685;
			int lookupSize = 122;
			for (int n = 0; n < 3; n++)
			{
				Array.Copy(rawdata, n * lookupSize + lookupBase, package, offset, 122);
				offset += 122;
			}
			// These 64 bytes stand in for raw 16051 to 16114: 20 spaces, one byte left at 0, then
			// the values 61 to 103.
			for (byte i = 0; i < 20; i++)
			{
				package[offset++] = 32;
			}
			offset++;
			for (byte i = 0; i < 43; i++)
			{
				package[offset++] = (byte)(61 + i);
			}
			// The slot runs from raw 16115 mix 16- and 21-byte widths, each copying 16 bytes with
			// zeros turned into spaces. counter tracks the raw position and offset the package
			// position, in step. The runs add up to 2404 bytes and end at raw 18519, where the
			// next block copy begins.
			counter = 0;
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 8; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 8; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 8; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 6; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 6; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 5; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 6; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 8; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 3; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 5; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 5; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 5; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 2; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 6; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			for (int i = 0; i < 8; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 16;
				offset += 16;
			}
			for (int i = 0; i < 3; i++)
			{
				Text2Package(rawdata, 16115 + counter, ref package, offset, prompt_length, 0, 32);
				counter += 21;
				offset += 21;
			}
			// dstOffset marks where the 205 bytes from raw 18519 land. The single-byte overrides
			// below are made relative to it, then the walk resumes 205 bytes further on.
			int dstOffset = offset;
			Array.Copy(rawdata, 18519, package, offset, 205);
			package[offset] = 1;
			// Each override lands on the byte where MakePackage stored the same field: start_form
			// at raw 18575 (+56), Upload_Interface at 18579 (+60), the six fields from
			// Download_Interface at 18601 to 18606 (+82 to +87), Modem_Speed at 18689 (+170), and
			// the three beep fields at 18711 to 18713 (+192 to +194). The package holds value + 1,
			// or + 48 for Backlight_Idle, so a Baudrate of 0 becomes 1. A start_form of 0 becomes
			// 1, and any other value becomes 11.
			offset += 56;
			package[offset] = ((zacFile.startup.start_form == 0) ? ((byte)1) : ((byte)11));
			offset += 4;
			package[offset] = (byte)(zacFile.initial.Upload_Interface + 1);
			offset += 22;
			package[offset++] = (byte)(zacFile.initial.Download_Interface + 1);
			package[offset++] = (byte)(zacFile.initial.Baudrate + 1);
			package[offset++] = (byte)(zacFile.initial.Backlight + 1);
			package[offset++] = (byte)(zacFile.initial.Backlight_Idle + 48);
			package[offset++] = (byte)(zacFile.initial.Data_Deletion + 1);
			package[offset++] = (byte)(zacFile.initial.Entry_Options + 1);
			offset += 82;
			package[offset++] = (byte)(zacFile.initial.Modem_Speed + 1);
			offset += 21;
			package[offset++] = (byte)(zacFile.initial.Key_Click + 1);
			package[offset++] = (byte)(zacFile.initial.Good_Read + 1);
			package[offset++] = (byte)(zacFile.initial.Warning_Beep + 1);
			// offset goes back to the start of the 205-byte block, so the walk continues at raw
			// 18724.
			offset = dstOffset;
			offset += 205;
			counter = 0;
			// From here the walk covers the rest of rawdata without gaps. It takes 118 bytes from
			// 18724, then 96 prompts of 21 ending at 20858, and a 4154-byte copy to 25012. Next
			// come 31 prompts, 10 bytes, and 3 and 4 more prompts ending at 25800, and finally the
			// tail from 25800 is copied whole.
			Array.Copy(rawdata, 18724, package, offset, 118);
			offset += 118;
			counter = 118;
			for (int i = 0; i < 96; i++)
			{
				Text2Package(rawdata, 18724 + counter, ref package, offset, prompt_length, 0, 32);
				offset += 21;
				counter += 21;
			}
			Array.Copy(rawdata, 20858, package, offset, 4154);
			offset += 4154;
			counter = 0;
			for (int i = 0; i < 31; i++)
			{
				Text2Package(rawdata, 25012 + counter, ref package, offset, prompt_length, 0, 32);
				offset += 21;
				counter += 21;
			}
			Array.Copy(rawdata, 25012 + counter, package, offset, 10);
			offset += 10;
			counter += 10;
			for (int i = 0; i < 3; i++)
			{
				Text2Package(rawdata, 25012 + counter, ref package, offset, prompt_length, 0, 32);
				offset += 21;
				counter += 21;
			}
			for (int i = 0; i < 4; i++)
			{
				Text2Package(rawdata, 25012 + counter, ref package, offset, prompt_length, 0, 32);
				offset += 16;
				counter += 16;
			}
			Array.Copy(rawdata, 25800, package, offset, rawdata.Length - 25800);
			// Fixed placements: newSettings at 30000, byte 30999 set to 1, and engine_2d's 1024
			// bytes at 31000 to 32023.
			Array.Copy(newSettings, 0, package, 30000, newSettings.Length);
			package[30999] = 1;
			Array.Copy(engine_2d, 0, package, 31000, engine_2d.Length);
			// Startup prompts are copied raw, 16 bytes each, without the zero-to-space step. Two
			// of the steps add 32, which leaves the slots at 32196 and 32244 zero; the run ends at
			// 32692.
			int slot = 32100;
			Array.Copy(zacFile.startup.prompt[4].data[9], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[31].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[31].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[4].data[10], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[4].data[11], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[32].data[0], 0, package, slot, 16);
			slot += 32;
			Array.Copy(zacFile.startup.prompt[33].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[33].data[1], 0, package, slot, 16);
			slot += 32;
			Array.Copy(zacFile.startup.prompt[32].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[32].data[2], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[32].data[3], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[32].data[4], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[32].data[5], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[32].data[6], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[34].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[34].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[34].data[2], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[35].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[36].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[36].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[36].data[2], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[37].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[37].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[37].data[2], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[38].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[38].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[39].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[39].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[39].data[2], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[0], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[1], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[2], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[3], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[4], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[5], 0, package, slot, 16);
			// The last three prompts go back to 32032 to 32079, the gap between the end of
			// engine_2d and 32100.
			slot = 32032;
			Array.Copy(zacFile.startup.prompt[40].data[6], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[7], 0, package, slot, 16);
			slot += 16;
			Array.Copy(zacFile.startup.prompt[40].data[8], 0, package, slot, 16);
			slot += 16;
			package[package.Length - 1] = 90;
		}

		/// <summary>
		/// Maps a language name, in its short form or in the form with a code page in parentheses,
		/// to the number stored at newSettings 322. Any name not listed gives 0.
		/// </summary>
		private ushort language_id(string language)
		{
			ushort code = 0;
			switch (language)
			{
			case "繁體中文":
			case "繁體中文 (BIG5)":
				code = 6;
				break;
			case "日本語":
			case "日本語 (JIS)":
				code = 7;
				break;
			case "Türk":
			case "Türk (ISO-8859-9)":
				code = 5;
				break;
			case "język polski":
			case "język polski (ISO-8859-2)":
				code = 2;
				break;
			case "Português":
			case "Português (ISO-8859-1)":
				code = 3;
				break;
			case "русский":
			case "русский (ISO-8859-5)":
				code = 4;
				break;
			case "עִבְרִית":
			case "עִבְרִית (ISO-8859-8)":
				code = 1;
				break;
			case "Español":
			case "Español (ISO-8859-1)":
				code = 8;
				break;
			case "русский2":
			case "русский (CP-1251)":
				code = 9;
				break;
			case "ไทย":
			case "ไทย (windows-874)":
				code = 11;
				break;
			default:
				code = 0;
				break;
			}
			return code;
		}

		/// <summary>
		/// Fills three images with the zacFile settings, then lays them into package. rawdata is
		/// the raw application block from agx. newSettings is the settings block from newSetting,
		/// cleared first, so any byte not written below is 0. engine_2d is a 1024-byte scan-engine
		/// table.
		/// </summary>
		private void MakePackage()
		{
			byte[] newSettings = Properties.Resources.newSetting;
			byte[] rawdata = Properties.Resources.agx;
			byte[] bytes = new byte[0];
			byte value = 0;
			memset(ref newSettings, 0, 0, newSettings.Length);
			// Single startup fields go to fixed raw bytes. PackageRawdata later writes 1 or 11 at
			// start_form's package position instead of copying raw 18575.
			rawdata[18575] = zacFile.startup.start_form;
			rawdata[18642] = zacFile.startup.prompt_fontSize;
			rawdata[18576] = zacFile.startup.data_delimiter[0];
			rawdata[18577] = zacFile.startup.data_delimiter[1];
			rawdata[18832] = zacFile.startup.browse_fontSize;
			// Startup prompts go to fixed raw positions, 16 or 21 bytes wide, mostly inside the
			// slot runs PackageRawdata walks from 16115 and from 18842 onward. prompt[4].data[8]
			// and prompt[30] go to newSettings instead.
			Array.Copy(zacFile.startup.prompt[0].data[0], 0, rawdata, 16115, 16);
			Array.Copy(zacFile.startup.prompt[0].data[1], 0, rawdata, 16131, 16);
			Array.Copy(zacFile.startup.prompt[0].data[2], 0, rawdata, 16147, 16);
			Array.Copy(zacFile.startup.prompt[1].data[0], 0, rawdata, 18328, 16);
			Array.Copy(zacFile.startup.prompt[1].data[1], 0, rawdata, 18344, 16);
			Array.Copy(zacFile.startup.prompt[1].data[2], 0, rawdata, 18360, 16);
			Array.Copy(zacFile.startup.prompt[1].data[3], 0, rawdata, 18376, 16);
			Array.Copy(zacFile.startup.prompt[1].data[4], 0, rawdata, 18392, 16);
			Array.Copy(zacFile.startup.prompt[1].data[5], 0, rawdata, 18408, 16);
			Array.Copy(zacFile.startup.prompt[1].data[6], 0, rawdata, 18424, 16);
			Array.Copy(zacFile.startup.prompt[1].data[7], 0, rawdata, 18440, 16);
			Array.Copy(zacFile.startup.prompt[1].data[8], 0, rawdata, 25736, 16);
			Array.Copy(zacFile.startup.prompt[1].data[9], 0, rawdata, 25752, 16);
			Array.Copy(zacFile.startup.prompt[1].data[10], 0, rawdata, 25768, 16);
			Array.Copy(zacFile.startup.prompt[1].data[11], 0, rawdata, 25784, 16);
			Array.Copy(zacFile.startup.prompt[2].data[0], 0, rawdata, 17686, 16);
			Array.Copy(zacFile.startup.prompt[2].data[1], 0, rawdata, 17702, 16);
			Array.Copy(zacFile.startup.prompt[2].data[2], 0, rawdata, 17718, 16);
			Array.Copy(zacFile.startup.prompt[2].data[3], 0, rawdata, 17734, 16);
			Array.Copy(zacFile.startup.prompt[2].data[4], 0, rawdata, 17750, 16);
			Array.Copy(zacFile.startup.prompt[3].data[0], 0, rawdata, 16179, 21);
			Array.Copy(zacFile.startup.prompt[3].data[1], 0, rawdata, 16200, 21);
			Array.Copy(zacFile.startup.prompt[3].data[2], 0, rawdata, 16221, 21);
			Array.Copy(zacFile.startup.prompt[3].data[3], 0, rawdata, 16242, 21);
			Array.Copy(zacFile.startup.prompt[3].data[4], 0, rawdata, 16263, 21);
			Array.Copy(zacFile.startup.prompt[3].data[5], 0, rawdata, 16284, 21);
			Array.Copy(zacFile.startup.prompt[3].data[6], 0, rawdata, 16305, 21);
			Array.Copy(zacFile.startup.prompt[3].data[7], 0, rawdata, 16326, 21);
			Array.Copy(zacFile.startup.prompt[4].data[0], 0, rawdata, 16672, 21);
			Array.Copy(zacFile.startup.prompt[4].data[1], 0, rawdata, 16693, 21);
			Array.Copy(zacFile.startup.prompt[4].data[2], 0, rawdata, 16714, 21);
			Array.Copy(zacFile.startup.prompt[4].data[3], 0, rawdata, 16735, 21);
			Array.Copy(zacFile.startup.prompt[4].data[4], 0, rawdata, 16756, 21);
			Array.Copy(zacFile.startup.prompt[4].data[5], 0, rawdata, 16777, 21);
			Array.Copy(zacFile.startup.prompt[4].data[6], 0, rawdata, 18745, 21);
			Array.Copy(zacFile.startup.prompt[4].data[7], 0, rawdata, 16798, 21);
			Array.Copy(zacFile.startup.prompt[4].data[8], 0, newSettings, 250, 21);
			Array.Copy(zacFile.startup.prompt[5].data[0], 0, rawdata, 16347, 16);
			Array.Copy(zacFile.startup.prompt[5].data[1], 0, rawdata, 16363, 16);
			Array.Copy(zacFile.startup.prompt[5].data[2], 0, rawdata, 16379, 16);
			Array.Copy(zacFile.startup.prompt[5].data[3], 0, rawdata, 16395, 16);
			Array.Copy(zacFile.startup.prompt[6].data[0], 0, rawdata, 16475, 16);
			Array.Copy(zacFile.startup.prompt[6].data[1], 0, rawdata, 16491, 16);
			Array.Copy(zacFile.startup.prompt[6].data[2], 0, rawdata, 16507, 16);
			Array.Copy(zacFile.startup.prompt[6].data[3], 0, rawdata, 16523, 16);
			Array.Copy(zacFile.startup.prompt[7].data[0], 0, rawdata, 16539, 16);
			Array.Copy(zacFile.startup.prompt[7].data[1], 0, rawdata, 16555, 16);
			Array.Copy(zacFile.startup.prompt[7].data[2], 0, rawdata, 16571, 16);
			Array.Copy(zacFile.startup.prompt[7].data[3], 0, rawdata, 16587, 16);
			Array.Copy(zacFile.startup.prompt[7].data[4], 0, rawdata, 16603, 16);
			Array.Copy(zacFile.startup.prompt[7].data[5], 0, rawdata, 16619, 16);
			Array.Copy(zacFile.startup.prompt[7].data[6], 0, rawdata, 16635, 16);
			Array.Copy(zacFile.startup.prompt[8].data[0], 0, rawdata, 16819, 21);
			Array.Copy(zacFile.startup.prompt[8].data[1], 0, rawdata, 16840, 21);
			Array.Copy(zacFile.startup.prompt[8].data[2], 0, rawdata, 16861, 21);
			Array.Copy(zacFile.startup.prompt[8].data[3], 0, rawdata, 16882, 21);
			Array.Copy(zacFile.startup.prompt[8].data[4], 0, rawdata, 16903, 21);
			Array.Copy(zacFile.startup.prompt[8].data[5], 0, rawdata, 16924, 21);
			Array.Copy(zacFile.startup.prompt[9].data[0], 0, rawdata, 16945, 21);
			Array.Copy(zacFile.startup.prompt[9].data[1], 0, rawdata, 16966, 21);
			Array.Copy(zacFile.startup.prompt[9].data[2], 0, rawdata, 16987, 21);
			Array.Copy(zacFile.startup.prompt[9].data[3], 0, rawdata, 17008, 21);
			Array.Copy(zacFile.startup.prompt[9].data[4], 0, rawdata, 17029, 21);
			Array.Copy(zacFile.startup.prompt[9].data[5], 0, rawdata, 17050, 21);
			Array.Copy(zacFile.startup.prompt[10].data[0], 0, rawdata, 17071, 21);
			Array.Copy(zacFile.startup.prompt[10].data[1], 0, rawdata, 17092, 21);
			Array.Copy(zacFile.startup.prompt[10].data[2], 0, rawdata, 17113, 21);
			Array.Copy(zacFile.startup.prompt[10].data[3], 0, rawdata, 17134, 21);
			Array.Copy(zacFile.startup.prompt[10].data[4], 0, rawdata, 17155, 21);
			Array.Copy(zacFile.startup.prompt[11].data[0], 0, rawdata, 17176, 21);
			Array.Copy(zacFile.startup.prompt[11].data[1], 0, rawdata, 17197, 21);
			Array.Copy(zacFile.startup.prompt[11].data[2], 0, rawdata, 17218, 21);
			Array.Copy(zacFile.startup.prompt[11].data[3], 0, rawdata, 17239, 21);
			Array.Copy(zacFile.startup.prompt[12].data[0], 0, rawdata, 17260, 21);
			Array.Copy(zacFile.startup.prompt[12].data[1], 0, rawdata, 17281, 21);
			Array.Copy(zacFile.startup.prompt[12].data[2], 0, rawdata, 17302, 21);
			Array.Copy(zacFile.startup.prompt[12].data[3], 0, rawdata, 17323, 21);
			Array.Copy(zacFile.startup.prompt[12].data[4], 0, rawdata, 18842, 21);
			Array.Copy(zacFile.startup.prompt[13].data[0], 0, rawdata, 17344, 21);
			Array.Copy(zacFile.startup.prompt[13].data[1], 0, rawdata, 17365, 21);
			Array.Copy(zacFile.startup.prompt[13].data[2], 0, rawdata, 17386, 21);
			Array.Copy(zacFile.startup.prompt[13].data[3], 0, rawdata, 17407, 21);
			Array.Copy(zacFile.startup.prompt[13].data[4], 0, rawdata, 17428, 21);
			Array.Copy(zacFile.startup.prompt[13].data[5], 0, rawdata, 17449, 21);
			Array.Copy(zacFile.startup.prompt[14].data[0], 0, rawdata, 17470, 21);
			Array.Copy(zacFile.startup.prompt[14].data[1], 0, rawdata, 17491, 21);
			Array.Copy(zacFile.startup.prompt[14].data[2], 0, rawdata, 17512, 21);
			Array.Copy(zacFile.startup.prompt[14].data[3], 0, rawdata, 17533, 21);
			Array.Copy(zacFile.startup.prompt[14].data[4], 0, rawdata, 17554, 21);
			Array.Copy(zacFile.startup.prompt[14].data[5], 0, rawdata, 17575, 21);
			Array.Copy(zacFile.startup.prompt[14].data[6], 0, rawdata, 17596, 21);
			Array.Copy(zacFile.startup.prompt[14].data[7], 0, rawdata, 17617, 21);
			Array.Copy(zacFile.startup.prompt[15].data[0], 0, rawdata, 25673, 21);
			Array.Copy(zacFile.startup.prompt[15].data[1], 0, rawdata, 25694, 21);
			Array.Copy(zacFile.startup.prompt[15].data[2], 0, rawdata, 25715, 21);
			Array.Copy(zacFile.startup.prompt[16].data[0], 0, rawdata, 17766, 21);
			Array.Copy(zacFile.startup.prompt[16].data[1], 0, rawdata, 17787, 21);
			Array.Copy(zacFile.startup.prompt[16].data[2], 0, rawdata, 17808, 21);
			Array.Copy(zacFile.startup.prompt[16].data[3], 0, rawdata, 17829, 21);
			Array.Copy(zacFile.startup.prompt[17].data[0], 0, rawdata, 16411, 16);
			Array.Copy(zacFile.startup.prompt[17].data[1], 0, rawdata, 16427, 16);
			Array.Copy(zacFile.startup.prompt[17].data[2], 0, rawdata, 16443, 16);
			Array.Copy(zacFile.startup.prompt[17].data[3], 0, rawdata, 16459, 16);
			Array.Copy(zacFile.startup.prompt[18].data[0], 0, rawdata, 17638, 16);
			Array.Copy(zacFile.startup.prompt[18].data[1], 0, rawdata, 17654, 16);
			Array.Copy(zacFile.startup.prompt[18].data[2], 0, rawdata, 17670, 16);
			Array.Copy(zacFile.startup.prompt[19].data[0], 0, rawdata, 17850, 16);
			Array.Copy(zacFile.startup.prompt[19].data[1], 0, rawdata, 17866, 16);
			Array.Copy(zacFile.startup.prompt[19].data[2], 0, rawdata, 17882, 16);
			Array.Copy(zacFile.startup.prompt[19].data[3], 0, rawdata, 17898, 16);
			Array.Copy(zacFile.startup.prompt[19].data[4], 0, rawdata, 17914, 16);
			Array.Copy(zacFile.startup.prompt[20].data[0], 0, rawdata, 17930, 16);
			Array.Copy(zacFile.startup.prompt[20].data[1], 0, rawdata, 17946, 16);
			Array.Copy(zacFile.startup.prompt[20].data[2], 0, rawdata, 17962, 16);
			Array.Copy(zacFile.startup.prompt[20].data[3], 0, rawdata, 17978, 16);
			Array.Copy(zacFile.startup.prompt[20].data[4], 0, rawdata, 17994, 16);
			Array.Copy(zacFile.startup.prompt[21].data[0], 0, rawdata, 18010, 16);
			Array.Copy(zacFile.startup.prompt[21].data[1], 0, rawdata, 18026, 16);
			Array.Copy(zacFile.startup.prompt[21].data[2], 0, rawdata, 18042, 16);
			Array.Copy(zacFile.startup.prompt[22].data[0], 0, rawdata, 18058, 16);
			Array.Copy(zacFile.startup.prompt[22].data[1], 0, rawdata, 18074, 16);
			Array.Copy(zacFile.startup.prompt[23].data[0], 0, rawdata, 18090, 16);
			Array.Copy(zacFile.startup.prompt[23].data[1], 0, rawdata, 18106, 16);
			Array.Copy(zacFile.startup.prompt[23].data[2], 0, rawdata, 18122, 16);
			Array.Copy(zacFile.startup.prompt[23].data[3], 0, rawdata, 18138, 16);
			Array.Copy(zacFile.startup.prompt[24].data[0], 0, rawdata, 18154, 16);
			Array.Copy(zacFile.startup.prompt[24].data[1], 0, rawdata, 18170, 16);
			Array.Copy(zacFile.startup.prompt[24].data[2], 0, rawdata, 18186, 16);
			Array.Copy(zacFile.startup.prompt[25].data[0], 0, rawdata, 25159, 21);
			Array.Copy(zacFile.startup.prompt[25].data[1], 0, rawdata, 25180, 21);
			Array.Copy(zacFile.startup.prompt[25].data[2], 0, rawdata, 25201, 21);
			Array.Copy(zacFile.startup.prompt[25].data[3], 0, rawdata, 25222, 21);
			Array.Copy(zacFile.startup.prompt[26].data[0], 0, rawdata, 18202, 21);
			Array.Copy(zacFile.startup.prompt[26].data[1], 0, rawdata, 18223, 21);
			Array.Copy(zacFile.startup.prompt[26].data[2], 0, rawdata, 18244, 21);
			Array.Copy(zacFile.startup.prompt[26].data[3], 0, rawdata, 18265, 21);
			Array.Copy(zacFile.startup.prompt[26].data[4], 0, rawdata, 18286, 21);
			Array.Copy(zacFile.startup.prompt[26].data[5], 0, rawdata, 18307, 21);
			Array.Copy(zacFile.startup.prompt[27].data[0], 0, rawdata, 25600, 21);
			Array.Copy(zacFile.startup.prompt[27].data[1], 0, rawdata, 25621, 21);
			Array.Copy(zacFile.startup.prompt[28].data[0], 0, rawdata, 18863, 21);
			Array.Copy(zacFile.startup.prompt[28].data[1], 0, rawdata, 18884, 21);
			Array.Copy(zacFile.startup.prompt[28].data[2], 0, rawdata, 18905, 21);
			Array.Copy(zacFile.startup.prompt[28].data[3], 0, rawdata, 18926, 21);
			Array.Copy(zacFile.startup.prompt[28].data[4], 0, rawdata, 18947, 21);
			Array.Copy(zacFile.startup.prompt[28].data[5], 0, rawdata, 18968, 21);
			Array.Copy(zacFile.startup.prompt[28].data[6], 0, rawdata, 18989, 21);
			Array.Copy(zacFile.startup.prompt[28].data[7], 0, rawdata, 19010, 21);
			Array.Copy(zacFile.startup.prompt[28].data[8], 0, rawdata, 19031, 21);
			Array.Copy(zacFile.startup.prompt[28].data[9], 0, rawdata, 19052, 21);
			Array.Copy(zacFile.startup.prompt[28].data[10], 0, rawdata, 19073, 21);
			Array.Copy(zacFile.startup.prompt[29].data[0], 0, rawdata, 18456, 21);
			Array.Copy(zacFile.startup.prompt[29].data[1], 0, rawdata, 18477, 21);
			Array.Copy(zacFile.startup.prompt[29].data[2], 0, rawdata, 18498, 21);
			Array.Copy(zacFile.startup.prompt[29].data[3], 0, rawdata, 18724, 21);
			Array.Copy(zacFile.startup.prompt[29].data[4], 0, rawdata, 18766, 21);
			Array.Copy(zacFile.startup.prompt[29].data[5], 0, rawdata, 18787, 21);
			Array.Copy(zacFile.startup.prompt[29].data[6], 0, rawdata, 18808, 21);
			Array.Copy(zacFile.startup.prompt[29].data[7], 0, rawdata, 16051, 21);
			// prompt[30] fills three 16-byte entries at newSettings 271, 287 and 303.
			for (int i = 0; i < 3; i++)
			{
				Array.Copy(zacFile.startup.prompt[30].data[i], 0, newSettings, 271 + i * 16, 16);
			}
			// The initial settings keep their raw values here. PackageRawdata writes several of
			// them into package again as value + 1.
			rawdata[18605] = zacFile.initial.Data_Deletion;
			rawdata[18606] = zacFile.initial.Entry_Options;
			rawdata[18607] = zacFile.initial.Stay_LCD_ms;
			rawdata[18711] = zacFile.initial.Key_Click;
			rawdata[18603] = zacFile.initial.Backlight;
			rawdata[18604] = zacFile.initial.Backlight_Idle;
			rawdata[18713] = zacFile.initial.Warning_Beep;
			rawdata[18712] = zacFile.initial.Good_Read;
			rawdata[18579] = zacFile.initial.Upload_Interface;
			Array.Copy(zacFile.initial.Upload_DialNumber, 0, rawdata, 18580, 20);
			rawdata[18601] = zacFile.initial.Download_Interface;
			Array.Copy(zacFile.initial.Download_DialNumber, 0, rawdata, 18690, 20);
			rawdata[18602] = zacFile.initial.Baudrate;
			rawdata[18689] = zacFile.initial.Modem_Speed;
			newSettings[319] = zacFile.initial.Corsor_Mode;
			rawdata[18656] = zacFile.function_key.enable;
			// One byte per function key, from raw 18632 upward.
			for (int j = 0; j < zacFile.function_key.fn.Length; j++)
			{
				rawdata[18632 + j] = zacFile.function_key.fn[j];
			}
			// Security settings: a 10-byte password at 18620, one byte per permission flag, and a
			// 5-byte password at 18835.
			Array.Copy(zacFile.security.Password10, 0, rawdata, 18620, 10);
			rawdata[18608] = zacFile.security.Settings;
			rawdata[18609] = zacFile.security.EditData;
			rawdata[18610] = zacFile.security.DeleteData;
			rawdata[18611] = zacFile.security.SetDateTime;
			rawdata[18612] = zacFile.security.LoadApplication;
			rawdata[18613] = zacFile.security.LoadLookupFile;
			rawdata[18714] = zacFile.security.KeyClick;
			rawdata[18715] = zacFile.security.BarcodeGoodRead;
			rawdata[18722] = zacFile.security.MobileLink;
			rawdata[18614] = zacFile.security.UploadPort;
			rawdata[18615] = zacFile.security.DownloadPort;
			rawdata[18616] = zacFile.security.Baudrate;
			rawdata[18617] = zacFile.security.Backlight;
			rawdata[18618] = zacFile.security.DataDeletion;
			rawdata[18619] = zacFile.security.EntryOptions;
			rawdata[18716] = zacFile.security.WarningBeep;
			rawdata[18834] = zacFile.security.AllowUploadAGX;
			Array.Copy(zacFile.security.Password5, 0, rawdata, 18835, 5);
			rawdata[18578] = zacFile.save_collect_data;
			// Data file k sits inside form k's 1215-byte block, with its enable byte at 3535 +
			// 1215k + 1035 and its 16-byte name right after. So k = 1 gives 5785 and 5786.
			rawdata[4570] = zacFile.data_file[0].enable;
			rawdata[5785] = zacFile.data_file[1].enable;
			rawdata[7000] = zacFile.data_file[2].enable;
			rawdata[8215] = zacFile.data_file[3].enable;
			rawdata[9430] = zacFile.data_file[4].enable;
			rawdata[10645] = zacFile.data_file[5].enable;
			rawdata[11860] = zacFile.data_file[6].enable;
			rawdata[13075] = zacFile.data_file[7].enable;
			rawdata[14290] = zacFile.data_file[8].enable;
			rawdata[15505] = zacFile.data_file[9].enable;
			Array.Copy(zacFile.data_file[0].filename, 0, rawdata, 4571, 16);
			Array.Copy(zacFile.data_file[1].filename, 0, rawdata, 5786, 16);
			Array.Copy(zacFile.data_file[2].filename, 0, rawdata, 7001, 16);
			Array.Copy(zacFile.data_file[3].filename, 0, rawdata, 8216, 16);
			Array.Copy(zacFile.data_file[4].filename, 0, rawdata, 9431, 16);
			Array.Copy(zacFile.data_file[5].filename, 0, rawdata, 10646, 16);
			Array.Copy(zacFile.data_file[6].filename, 0, rawdata, 11861, 16);
			Array.Copy(zacFile.data_file[7].filename, 0, rawdata, 13076, 16);
			Array.Copy(zacFile.data_file[8].filename, 0, rawdata, 14291, 16);
			Array.Copy(zacFile.data_file[9].filename, 0, rawdata, 15506, 16);
			// Scan_Mode 0 to 5 maps through this table to 1, 3, 4, 5, 6, 7 and goes into the upper
			// four bits of raw 32, keeping the lower four. Scan_Mode 2 gives 4, so raw 32 becomes
			// (raw 32 & 15) | 64. A Scan_Mode above 5 throws.
			byte[] buffer = new byte[6] { 1, 3, 4, 5, 6, 7 };
			value = buffer[zacFile.ccd.Scan_Mode];
			rawdata[32] &= 15;
			rawdata[32] |= (byte)(value << 4);
			// Read_Redundancy is shifted to start at bit 2 and ORed into raw 23, so bits already
			// set there stay set.
			value = zacFile.ccd.Read_Redundancy;
			value = (byte)(value << 2);
			rawdata[23] |= value;
			rawdata[33] = zacFile.ccd.TimeOut;
			rawdata[25810] = zacFile.ccd.Aiming_Duration;
			rawdata[18658] = zacFile.symbology.CodeID_Enable;
			for (int k = 0; k < 15; k++)
			{
				rawdata[18659 + k * 2] = zacFile.symbology.codeid[k].ID[0];
				rawdata[18659 + k * 2 + 1] = zacFile.symbology.codeid[k].ID[1];
			}
			// Symbology flags go into raw 12 to 34, one bit each, through Change_Bit, with bit 7
			// worth 128. Code39 Enable true sets raw 12 to raw 12 | 128; false clears that bit.
			Change_Bit(ref rawdata, 12, 7, zacFile.symbology.Code39.Enable);
			Change_Bit(ref rawdata, 17, 7, zacFile.symbology.Code39.STSP);
			Change_Bit(ref rawdata, 17, 6, zacFile.symbology.Code39.VCD);
			Change_Bit(ref rawdata, 17, 5, zacFile.symbology.Code39.TCD);
			Change_Bit(ref rawdata, 17, 4, zacFile.symbology.Code39.FullASCII);
			Change_Bit(ref rawdata, 12, 6, zacFile.symbology.Italian.Enable);
			Change_Bit(ref rawdata, 17, 3, zacFile.symbology.Italian.TCD);
			Change_Bit(ref rawdata, 12, 5, zacFile.symbology.French.Enable);
			Change_Bit(ref rawdata, 17, 2, zacFile.symbology.French.TCD);
			Change_Bit(ref rawdata, 12, 4, zacFile.symbology.Ind25.Enable);
			Change_Bit(ref rawdata, 18, 7, zacFile.symbology.Ind25.VCD);
			Change_Bit(ref rawdata, 18, 6, zacFile.symbology.Ind25.TCD);
			// STSP and Max values are ORed into bytes that also carry bit flags, while most Min
			// values replace their byte.
			rawdata[18] |= zacFile.symbology.Ind25.STSP;
			Change_Bit(ref rawdata, 24, 7, zacFile.symbology.Ind25.Qualification);
			rawdata[24] |= zacFile.symbology.Ind25.Max;
			rawdata[25] = zacFile.symbology.Ind25.Min;
			Change_Bit(ref rawdata, 12, 3, zacFile.symbology.Inter25.Enable);
			Change_Bit(ref rawdata, 17, 1, zacFile.symbology.Inter25.VCD);
			Change_Bit(ref rawdata, 17, 3, zacFile.symbology.Inter25.TCD);
			// The assignment inside this expression also stores the shifted value back into
			// zacFile.symbology.Inter25.STSP. Matrix25.STSP below is handled the same way, shifted
			// by 6.
			rawdata[18] |= zacFile.symbology.Inter25.STSP = (byte)(zacFile.symbology.Inter25.STSP << 2);
			Change_Bit(ref rawdata, 26, 7, zacFile.symbology.Inter25.Qualification);
			rawdata[26] |= zacFile.symbology.Inter25.Max;
			rawdata[27] = zacFile.symbology.Inter25.Min;
			Change_Bit(ref rawdata, 12, 2, zacFile.symbology.Matrix25.Enable);
			Change_Bit(ref rawdata, 18, 5, zacFile.symbology.Matrix25.VCD);
			Change_Bit(ref rawdata, 18, 4, zacFile.symbology.Matrix25.TCD);
			rawdata[19] |= zacFile.symbology.Matrix25.STSP = (byte)(zacFile.symbology.Matrix25.STSP << 6);
			Change_Bit(ref rawdata, 28, 7, zacFile.symbology.Matrix25.Qualification);
			rawdata[28] |= zacFile.symbology.Matrix25.Max;
			rawdata[29] = zacFile.symbology.Matrix25.Min;
			// Codabar STSP 0 to 4 maps to 0, 1, 3, 5, 7, placed from bit 3 of raw 19. STSP 2 gives
			// 3 << 3 = 24.
			byte[] codabarStsp = new byte[5] { 0, 1, 3, 5, 7 };
			Change_Bit(ref rawdata, 12, 1, zacFile.symbology.Codabar.Enable);
			rawdata[19] |= (byte)(codabarStsp[zacFile.symbology.Codabar.STSP] << 3);
			Change_Bit(ref rawdata, 14, 5, zacFile.symbology.Msi.Enable);
			rawdata[21] |= (byte)(zacFile.symbology.Msi.VCD << 6);
			rawdata[21] |= (byte)(zacFile.symbology.Msi.TCD << 4);
			Change_Bit(ref rawdata, 30, 7, zacFile.symbology.Msi.Qualification);
			rawdata[30] |= zacFile.symbology.Msi.Max;
			rawdata[31] |= zacFile.symbology.Msi.Min;
			Change_Bit(ref rawdata, 14, 4, zacFile.symbology.Plessey.Enable);
			Change_Bit(ref rawdata, 21, 2, zacFile.symbology.Plessey.ConvertUK);
			Change_Bit(ref rawdata, 21, 3, zacFile.symbology.Plessey.TCD);
			Change_Bit(ref rawdata, 12, 0, zacFile.symbology.Code93.Enable);
			Change_Bit(ref rawdata, 13, 6, zacFile.symbology.Upce.Enable);
			Change_Bit(ref rawdata, 13, 5, zacFile.symbology.Upce.Addon2);
			Change_Bit(ref rawdata, 13, 4, zacFile.symbology.Upce.Addon5);
			Change_Bit(ref rawdata, 21, 1, zacFile.symbology.Upce.Convert_UPCA);
			Change_Bit(ref rawdata, 22, 1, zacFile.symbology.Upce.System_Number);
			Change_Bit(ref rawdata, 22, 5, zacFile.symbology.Upce.TCD);
			Change_Bit(ref rawdata, 16, 6, zacFile.symbology.Upce.UPC_E1_Enable);
			Change_Bit(ref rawdata, 23, 1, zacFile.symbology.Upce.UPC_E1_Triple_Check);
			Change_Bit(ref rawdata, 13, 3, zacFile.symbology.Ean8.Enable);
			Change_Bit(ref rawdata, 13, 2, zacFile.symbology.Ean8.Addon2);
			Change_Bit(ref rawdata, 13, 1, zacFile.symbology.Ean8.Addon5);
			Change_Bit(ref rawdata, 23, 7, zacFile.symbology.Ean8.ConvertEAN13);
			Change_Bit(ref rawdata, 22, 3, zacFile.symbology.Ean8.TCD);
			Change_Bit(ref rawdata, 13, 0, zacFile.symbology.Ean13a.Enable);
			Change_Bit(ref rawdata, 14, 7, zacFile.symbology.Ean13a.Addon2);
			Change_Bit(ref rawdata, 14, 6, zacFile.symbology.Ean13a.Addon5);
			Change_Bit(ref rawdata, 22, 7, zacFile.symbology.Ean13a.ISBN);
			Change_Bit(ref rawdata, 22, 6, zacFile.symbology.Ean13a.ISSN);
			Change_Bit(ref rawdata, 22, 2, zacFile.symbology.Ean13a.TCD);
			Change_Bit(ref rawdata, 22, 0, zacFile.symbology.Ean13a.System_Number);
			Change_Bit(ref rawdata, 22, 4, zacFile.symbology.Ean13a.UPCA_TCD);
			Change_Bit(ref rawdata, 21, 0, zacFile.symbology.Ean13a.Convert_UPCA_E13);
			Change_Bit(ref rawdata, 23, 5, zacFile.symbology.Ean13a.GTIN);
			Change_Bit(ref rawdata, 14, 2, zacFile.symbology.Telepen.Enable);
			Change_Bit(ref rawdata, 14, 1, zacFile.symbology.Telepen.Orignal);
			Change_Bit(ref rawdata, 15, 6, zacFile.symbology.Gs1_Expand.Enable);
			Change_Bit(ref rawdata, 15, 5, zacFile.symbology.Gs1_Expand.CID);
			Change_Bit(ref rawdata, 15, 4, zacFile.symbology.Gs1_Expand.AID);
			Change_Bit(ref rawdata, 15, 3, zacFile.symbology.Gs1_Expand.TCD);
			Change_Bit(ref rawdata, 16, 7, zacFile.symbology.Gs1_Expand.ECID);
			Change_Bit(ref rawdata, 14, 0, zacFile.symbology.Gs1_Limit.Enable);
			Change_Bit(ref rawdata, 15, 2, zacFile.symbology.Gs1_Limit.CID);
			Change_Bit(ref rawdata, 15, 1, zacFile.symbology.Gs1_Limit.AID);
			Change_Bit(ref rawdata, 15, 0, zacFile.symbology.Gs1_Limit.TCD);
			Change_Bit(ref rawdata, 34, 7, zacFile.symbology.Code128.Enable);
			Change_Bit(ref rawdata, 34, 6, zacFile.symbology.Ean128.Enable);
			Change_Bit(ref rawdata, 34, 5, zacFile.symbology.Ean128.CID);
			Change_Bit(ref rawdata, 18830, 0, zacFile.symbology.Ean128.Separate);
			Change_Bit(ref rawdata, 34, 4, zacFile.symbology.Isbt128.Enable);
			Change_Bit(ref rawdata, 14, 3, zacFile.symbology.Coop25.Enable);
			Change_Bit(ref rawdata, 16, 1, zacFile.symbology.Coop25.VCD);
			Change_Bit(ref rawdata, 16, 0, zacFile.symbology.Coop25.TCD);
			Change_Bit(ref rawdata, 23, 4, zacFile.symbology.Negative_Barcode);
			// newSettings is filled from offset 0: byte 110 is set to 1, byte 320 holds the code
			// ID switch, and four scan-mode bytes are chosen below.
			int offset = 0;
			newSettings[offset + 110] = 1;
			newSettings[offset + 320] = zacFile.ccd.CodeID_Enable;
			short setting180 = 0;
			short setting187 = 0;
			short setting188 = 0;
			short setting189 = 0;
			// buffer is still the scan-mode table here; it is reused for byte buffers further
			// down. Each mapped mode sets four bytes at 180 and 187 to 189, and an unmapped value
			// leaves all four at 0.
			value = buffer[zacFile.ccd.Scan_Mode];
			switch (value)
			{
			case 1:
				setting180 = 0;
				setting187 = 1;
				setting188 = 4;
				setting189 = 20;
				break;
			case 3:
				setting180 = 0;
				setting187 = 2;
				setting188 = 4;
				setting189 = 24;
				break;
			case 4:
				setting180 = 0;
				setting187 = 0;
				setting188 = 68;
				setting189 = 24;
				break;
			case 5:
				setting180 = 128;
				setting187 = 1;
				setting188 = 4;
				setting189 = 24;
				break;
			case 6:
				setting180 = 0;
				setting187 = 0;
				setting188 = 4;
				setting189 = 24;
				break;
			case 7:
				setting180 = 0;
				setting187 = 1;
				setting188 = 4;
				setting189 = 0;
				break;
			}
			newSettings[offset + 180] = (byte)setting180;
			newSettings[offset + 187] = (byte)setting187;
			newSettings[offset + 188] = (byte)setting188;
			newSettings[offset + 189] = (byte)setting189;
			// Code ID entries are three bytes each from 111: a length, then two ID bytes. So entry
			// 2 starts at 117.
			offset += 111;
			for (int l = 0; l < zacFile.ccd.codeid.Length; l++)
			{
				newSettings[offset++] = zacFile.ccd.codeid[l].length;
				newSettings[offset++] = zacFile.ccd.codeid[l].ID[0];
				newSettings[offset++] = zacFile.ccd.codeid[l].ID[1];
			}
			// offset is reset to 0, so the bit fields below are offsets from the start of the
			// settings block.
			offset = 0;
			Change_Bit(ref newSettings, offset + 2, 0, zacFile.ccd.ean.EAN13_Enable);
			Change_Bit(ref newSettings, offset + 2, 1, zacFile.ccd.ean.EAN8_Enable);
			Change_Bit(ref newSettings, offset + 2, 5, zacFile.ccd.ean.EAN13_SendCheckDigit);
			Change_Bit(ref newSettings, offset + 2, 7, zacFile.ccd.ean.EAN8_SendCheckDigit);
			Change_Bit(ref newSettings, offset + 3, 0, zacFile.ccd.upc.UPCA_Enable);
			Change_Bit(ref newSettings, offset + 3, 1, zacFile.ccd.upc.UPCE_Enable);
			Change_Bit(ref newSettings, offset + 3, 4, zacFile.ccd.upc.UPCA_LeadingZero);
			Change_Bit(ref newSettings, offset + 3, 5, zacFile.ccd.upc.UPCA_SendCheckDigit);
			Change_Bit(ref newSettings, offset + 3, 6, zacFile.ccd.upc.UPCE_LeadingZero);
			Change_Bit(ref newSettings, offset + 3, 7, zacFile.ccd.upc.UPCE_SendCheckDigit);
			Change_Bit(ref newSettings, offset + 4, 0, zacFile.ccd.ue.UPCE2A_Enable);
			Change_Bit(ref newSettings, offset + 4, 1, zacFile.ccd.ue.UPCA2E13_Enable);
			Change_Bit(ref newSettings, offset + 4, 2, zacFile.ccd.ue.ISBN_ISSNConversion);
			Change_Bit(ref newSettings, offset + 2, 2, zacFile.ccd.ue.AddOn2);
			Change_Bit(ref newSettings, offset + 2, 3, zacFile.ccd.ue.AddOn5);
			Change_Bit(ref newSettings, offset + 5, 0, zacFile.ccd.code39.Enable);
			Change_Bit(ref newSettings, offset + 5, 1, zacFile.ccd.code39.SendStartStopChar);
			Change_Bit(ref newSettings, offset + 5, 2, zacFile.ccd.code39.CheckDigitVerification);
			Change_Bit(ref newSettings, offset + 5, 3, zacFile.ccd.code39.SendCheckDigit);
			Change_Bit(ref newSettings, offset + 5, 4, zacFile.ccd.code39.FullCode39_Enable);
			Change_Bit(ref newSettings, offset + 5, 5, zacFile.ccd.code39.ITPRConversion);
			Change_Bit(ref newSettings, offset + 5, 6, zacFile.ccd.code39.ITPR_TransmitAChar);
			Change_Bit(ref newSettings, offset + 5, 7, zacFile.ccd.code39.CheckDigitVerification);
			newSettings[offset + 6] = zacFile.ccd.code39.Min;
			newSettings[offset + 7] = zacFile.ccd.code39.Max;
			Change_Bit(ref newSettings, offset + 8, 0, zacFile.ccd.codabar.Enable);
			Change_Bit(ref newSettings, offset + 8, 1, zacFile.ccd.codabar.SendStartStopChar);
			Change_Bit(ref newSettings, offset + 8, 2, zacFile.ccd.codabar.SendCheckDigit);
			Change_Bit(ref newSettings, offset + 8, 3, zacFile.ccd.codabar.CheckDigitVerification);
			// Codabar STSP fills the upper four bits of byte 8, above the four flag bits just set;
			// STSP 3 adds 48.
			value = (byte)(zacFile.ccd.codabar.STSP << 4);
			newSettings[offset + 8] |= value;
			newSettings[offset + 9] = zacFile.ccd.codabar.Min;
			newSettings[offset + 10] = zacFile.ccd.codabar.Max;
			Change_Bit(ref newSettings, offset + 11, 0, zacFile.ccd.interleave25.Enable);
			Change_Bit(ref newSettings, offset + 11, 6, zacFile.ccd.interleave25.SendCheckDigit);
			Change_Bit(ref newSettings, offset + 11, 7, zacFile.ccd.interleave25.CheckDigitVerification);
			newSettings[offset + 12] = zacFile.ccd.interleave25.Min;
			newSettings[offset + 13] = zacFile.ccd.interleave25.Max;
			newSettings[offset + 14] = zacFile.ccd.interleave25.Fix1;
			newSettings[offset + 15] = zacFile.ccd.interleave25.Fix2;
			Change_Bit(ref newSettings, offset + 16, 0, zacFile.ccd.code128.Enable);
			Change_Bit(ref newSettings, offset + 16, 4, zacFile.ccd.code128.FNC2_Enable);
			Change_Bit(ref newSettings, offset + 16, 6, zacFile.ccd.code128.CheckDigitEnable);
			Change_Bit(ref newSettings, offset + 16, 7, zacFile.ccd.code128.SendCheckDigit);
			newSettings[offset + 17] = zacFile.ccd.code128.Min;
			newSettings[offset + 18] = zacFile.ccd.code128.Max;
			Change_Bit(ref newSettings, offset + 19, 0, zacFile.ccd.code93.Enable);
			Change_Bit(ref newSettings, offset + 19, 2, zacFile.ccd.code93.CheckDigitEnable);
			Change_Bit(ref newSettings, offset + 19, 3, zacFile.ccd.code93.SendCheckDigit);
			newSettings[offset + 20] = zacFile.ccd.code93.Min;
			newSettings[offset + 21] = zacFile.ccd.code93.Max;
			Change_Bit(ref newSettings, offset + 22, 0, zacFile.ccd.chinapost.Enable);
			newSettings[offset + 23] = zacFile.ccd.chinapost.Min;
			newSettings[offset + 24] = zacFile.ccd.chinapost.Max;
			newSettings[offset + 25] = zacFile.ccd.msi.MSI_Flag;
			newSettings[offset + 26] = zacFile.ccd.msi.Min;
			newSettings[offset + 27] = zacFile.ccd.msi.Max;
			Change_Bit(ref newSettings, offset + 29, 0, zacFile.ccd.standard25.ReadIATAEnable);
			Change_Bit(ref newSettings, offset + 29, 1, zacFile.ccd.standard25.Enable);
			Change_Bit(ref newSettings, offset + 29, 6, zacFile.ccd.standard25.SendCheckDigit);
			Change_Bit(ref newSettings, offset + 29, 7, zacFile.ccd.standard25.CheckDigitVerification);
			newSettings[offset + 30] = zacFile.ccd.standard25.Min;
			newSettings[offset + 31] = zacFile.ccd.standard25.Max;
			Change_Bit(ref newSettings, offset + 32, 0, zacFile.ccd.industry25.Enable);
			Change_Bit(ref newSettings, offset + 32, 6, zacFile.ccd.industry25.SendCheckDigit);
			Change_Bit(ref newSettings, offset + 32, 7, zacFile.ccd.industry25.CheckDigitVerification);
			newSettings[offset + 33] = zacFile.ccd.industry25.Min;
			newSettings[offset + 34] = zacFile.ccd.industry25.Max;
			Change_Bit(ref newSettings, offset + 35, 0, zacFile.ccd.rss14.Enable);
			Change_Bit(ref newSettings, offset + 35, 1, zacFile.ccd.rss14.Limited_Enable);
			Change_Bit(ref newSettings, offset + 35, 2, zacFile.ccd.rss14.Expanded_Enable);
			newSettings[offset + 37] = zacFile.ccd.rss14.RSS14E_Min;
			newSettings[offset + 38] = zacFile.ccd.rss14.RSS14E_Max;
			Change_Bit(ref newSettings, offset + 42, 0, zacFile.ccd.code11.Enable);
			Change_Bit(ref newSettings, offset + 42, 1, zacFile.ccd.code11.SendCheckDigit);
			Change_Bit(ref newSettings, offset + 42, 4, zacFile.ccd.code11.CheckDigitVerification);
			// OneTwoCheckDigit is placed from bit 2 only when verification is on. A value of 1
			// adds 4, and with verification off nothing is added.
			value = ((!zacFile.ccd.code11.CheckDigitVerification) ? ((byte)0) : ((byte)(zacFile.ccd.code11.OneTwoCheckDigit << 2)));
			newSettings[offset + 42] |= value;
			newSettings[offset + 43] = zacFile.ccd.code11.Min;
			newSettings[offset + 44] = zacFile.ccd.code11.Max;
			Change_Bit(ref newSettings, offset + 45, 0, zacFile.ccd.matrix25.Enable);
			Change_Bit(ref newSettings, offset + 45, 6, zacFile.ccd.matrix25.SendCheckDigit);
			Change_Bit(ref newSettings, offset + 45, 7, zacFile.ccd.matrix25.CheckDigitVerification);
			newSettings[offset + 46] = zacFile.ccd.matrix25.Min;
			newSettings[offset + 47] = zacFile.ccd.matrix25.Max;
			Change_Bit(ref newSettings, offset + 48, 0, zacFile.ccd.telepen.Enable);
			Change_Bit(ref newSettings, offset + 48, 1, zacFile.ccd.telepen.Mode);
			newSettings[offset + 49] = zacFile.ccd.telepen.Min;
			newSettings[offset + 50] = zacFile.ccd.telepen.Max;
			Change_Bit(ref newSettings, offset + 51, 1, zacFile.ccd.ue.EAN8_To_EAN13);
			Change_Bit(ref newSettings, offset + 51, 2, zacFile.ccd.ue.EAN13WithFirst0IDCode);
			Change_Bit(ref newSettings, offset + 51, 3, zacFile.ccd.ue.EAN13First0CantTransmitted);
			// Two text entries, each a length byte followed by 10 text bytes: 200 and 201 to 210,
			// then 212 and 213 to 222.
			newSettings[offset + 200] = zacFile.ccd.text[0].length;
			Array.Copy(zacFile.ccd.text[0].text, 0, newSettings, offset + 201, 10);
			newSettings[offset + 212] = zacFile.ccd.text[1].length;
			Array.Copy(zacFile.ccd.text[1].text, 0, newSettings, offset + 213, 10);
			// engine_2d starts with every byte at 187, so any address that no entry writes keeps
			// 187. Each zacFile._2d field carries its own address and value. The fixed writes
			// after them come last and replace whatever a field put at the same address.
			byte[] engine_2d = new byte[1024];
			memset(ref engine_2d, 187, 0, engine_2d.Length);
			engine_2d[zacFile._2d.UE.UPCA_Enable.addr] = zacFile._2d.UE.UPCA_Enable.value;
			engine_2d[zacFile._2d.UE.UPCE_Enable.addr] = zacFile._2d.UE.UPCE_Enable.value;
			engine_2d[zacFile._2d.UE.UPCE1_Enable.addr] = zacFile._2d.UE.UPCE1_Enable.value;
			engine_2d[zacFile._2d.UE.EAN8_Enable.addr] = zacFile._2d.UE.EAN8_Enable.value;
			engine_2d[zacFile._2d.UE.EAN13_Enable.addr] = zacFile._2d.UE.EAN13_Enable.value;
			engine_2d[zacFile._2d.UE.Bookland_EAN.addr] = zacFile._2d.UE.Bookland_EAN.value;
			engine_2d[zacFile._2d.UE.ISBN.addr] = zacFile._2d.UE.ISBN.value;
			engine_2d[zacFile._2d.UE.Supplementals.addr] = zacFile._2d.UE.Supplementals.value;
			engine_2d[zacFile._2d.UE.Redundancy.addr] = zacFile._2d.UE.Redundancy.value;
			engine_2d[zacFile._2d.UE.AIM_ID.addr] = zacFile._2d.UE.AIM_ID.value;
			engine_2d[zacFile._2d.UE.UPCA_SendCheckDigit.addr] = zacFile._2d.UE.UPCA_SendCheckDigit.value;
			engine_2d[zacFile._2d.UE.UPCE_SendCheckDigit.addr] = zacFile._2d.UE.UPCE_SendCheckDigit.value;
			engine_2d[zacFile._2d.UE.UPCE1_SendCheckDigit.addr] = zacFile._2d.UE.UPCE1_SendCheckDigit.value;
			engine_2d[zacFile._2d.UE.UPCA_Preamble.addr] = zacFile._2d.UE.UPCA_Preamble.value;
			engine_2d[zacFile._2d.UE.UPCE_Preamble.addr] = zacFile._2d.UE.UPCE_Preamble.value;
			engine_2d[zacFile._2d.UE.UPCE1_Preamble.addr] = zacFile._2d.UE.UPCE1_Preamble.value;
			engine_2d[zacFile._2d.UE.UPCE_A.addr] = zacFile._2d.UE.UPCE_A.value;
			engine_2d[zacFile._2d.UE.UPCE1_A.addr] = zacFile._2d.UE.UPCE1_A.value;
			engine_2d[zacFile._2d.UE.EAN8_Extend.addr] = zacFile._2d.UE.EAN8_Extend.value;
			engine_2d[zacFile._2d.UE.UCC_Coupon_Extended.addr] = zacFile._2d.UE.UCC_Coupon_Extended.value;
			engine_2d[zacFile._2d.UE.Coupon_Report.addr] = zacFile._2d.UE.Coupon_Report.value;
			engine_2d[zacFile._2d.UE.ISSN_EAN.addr] = zacFile._2d.UE.ISSN_EAN.value;
			engine_2d[zacFile._2d.Code128.Enable.addr] = zacFile._2d.Code128.Enable.value;
			engine_2d[zacFile._2d.Code128.GS1_128.addr] = zacFile._2d.Code128.GS1_128.value;
			engine_2d[zacFile._2d.Code128.ISBT.addr] = zacFile._2d.Code128.ISBT.value;
			engine_2d[zacFile._2d.Code128.ISBT_Concatenation.addr] = zacFile._2d.Code128.ISBT_Concatenation.value;
			engine_2d[zacFile._2d.Code128.Check_ISBT_Table.addr] = zacFile._2d.Code128.Check_ISBT_Table.value;
			engine_2d[zacFile._2d.Code128.ISBT_Redundancy.addr] = zacFile._2d.Code128.ISBT_Redundancy.value;
			engine_2d[zacFile._2d.Code128.Min.addr] = zacFile._2d.Code128.Min.value;
			engine_2d[zacFile._2d.Code128.Max.addr] = zacFile._2d.Code128.Max.value;
			engine_2d[zacFile._2d.Code39.Enable.addr] = zacFile._2d.Code39.Enable.value;
			engine_2d[zacFile._2d.Code39.Trioptic.addr] = zacFile._2d.Code39.Trioptic.value;
			engine_2d[zacFile._2d.Code39.Convert_Code32.addr] = zacFile._2d.Code39.Convert_Code32.value;
			engine_2d[zacFile._2d.Code39.Code32_Prefix.addr] = zacFile._2d.Code39.Code32_Prefix.value;
			engine_2d[zacFile._2d.Code39.CheckDigitVerification.addr] = zacFile._2d.Code39.CheckDigitVerification.value;
			engine_2d[zacFile._2d.Code39.SendCheckDigit.addr] = zacFile._2d.Code39.SendCheckDigit.value;
			engine_2d[zacFile._2d.Code39.Full_ASCII.addr] = zacFile._2d.Code39.Full_ASCII.value;
			engine_2d[zacFile._2d.Code39.Buffer.addr] = zacFile._2d.Code39.Buffer.value;
			engine_2d[zacFile._2d.Code39.Min.addr] = zacFile._2d.Code39.Min.value;
			engine_2d[zacFile._2d.Code39.Max.addr] = zacFile._2d.Code39.Max.value;
			engine_2d[zacFile._2d.Code93.Enable.addr] = zacFile._2d.Code93.Enable.value;
			engine_2d[zacFile._2d.Code93.Min.addr] = zacFile._2d.Code93.Min.value;
			engine_2d[zacFile._2d.Code93.Max.addr] = zacFile._2d.Code93.Max.value;
			engine_2d[zacFile._2d.Code11.Enable.addr] = zacFile._2d.Code11.Enable.value;
			engine_2d[zacFile._2d.Code11.CheckDigitVerification.addr] = zacFile._2d.Code11.CheckDigitVerification.value;
			engine_2d[zacFile._2d.Code11.SendCheckDigit.addr] = zacFile._2d.Code11.SendCheckDigit.value;
			engine_2d[zacFile._2d.Code11.Min.addr] = zacFile._2d.Code11.Min.value;
			engine_2d[zacFile._2d.Code11.Max.addr] = zacFile._2d.Code11.Max.value;
			engine_2d[zacFile._2d.Interleaved25.Enable.addr] = zacFile._2d.Interleaved25.Enable.value;
			engine_2d[zacFile._2d.Interleaved25.CheckDigitVerification.addr] = zacFile._2d.Interleaved25.CheckDigitVerification.value;
			engine_2d[zacFile._2d.Interleaved25.SendCheckDigit.addr] = zacFile._2d.Interleaved25.SendCheckDigit.value;
			engine_2d[zacFile._2d.Interleaved25.Convert_EAN13.addr] = zacFile._2d.Interleaved25.Convert_EAN13.value;
			engine_2d[zacFile._2d.Interleaved25.Min.addr] = zacFile._2d.Interleaved25.Min.value;
			engine_2d[zacFile._2d.Interleaved25.Max.addr] = zacFile._2d.Interleaved25.Max.value;
			engine_2d[zacFile._2d.Discrete25.Enable.addr] = zacFile._2d.Discrete25.Enable.value;
			engine_2d[zacFile._2d.Discrete25.Min.addr] = zacFile._2d.Discrete25.Min.value;
			engine_2d[zacFile._2d.Discrete25.Max.addr] = zacFile._2d.Discrete25.Max.value;
			engine_2d[zacFile._2d.Codabar.Enable.addr] = zacFile._2d.Codabar.Enable.value;
			engine_2d[zacFile._2d.Codabar.CLSI.addr] = zacFile._2d.Codabar.CLSI.value;
			engine_2d[zacFile._2d.Codabar.NOTIS.addr] = zacFile._2d.Codabar.NOTIS.value;
			engine_2d[zacFile._2d.Codabar.STSP.addr] = zacFile._2d.Codabar.STSP.value;
			engine_2d[zacFile._2d.Codabar.Min.addr] = zacFile._2d.Codabar.Min.value;
			engine_2d[zacFile._2d.Codabar.Max.addr] = zacFile._2d.Codabar.Max.value;
			engine_2d[zacFile._2d.MSI.Enable.addr] = zacFile._2d.MSI.Enable.value;
			engine_2d[zacFile._2d.MSI.CheckDigits.addr] = zacFile._2d.MSI.CheckDigits.value;
			engine_2d[zacFile._2d.MSI.SendCheckDigit.addr] = zacFile._2d.MSI.SendCheckDigit.value;
			engine_2d[zacFile._2d.MSI.CheckDigitAlgorithm.addr] = zacFile._2d.MSI.CheckDigitAlgorithm.value;
			engine_2d[zacFile._2d.MSI.Min.addr] = zacFile._2d.MSI.Min.value;
			engine_2d[zacFile._2d.MSI.Max.addr] = zacFile._2d.MSI.Max.value;
			engine_2d[zacFile._2d.Chinese25.Enable.addr] = zacFile._2d.Chinese25.Enable.value;
			engine_2d[zacFile._2d.Matrix25.Enable.addr] = zacFile._2d.Matrix25.Enable.value;
			engine_2d[zacFile._2d.Matrix25.CheckDigit.addr] = zacFile._2d.Matrix25.CheckDigit.value;
			engine_2d[zacFile._2d.Matrix25.SendCheckDigit.addr] = zacFile._2d.Matrix25.SendCheckDigit.value;
			engine_2d[zacFile._2d.Matrix25.Min.addr] = zacFile._2d.Matrix25.Min.value;
			engine_2d[zacFile._2d.Matrix25.Max.addr] = zacFile._2d.Matrix25.Max.value;
			engine_2d[zacFile._2d.Korean35.Enable.addr] = zacFile._2d.Korean35.Enable.value;
			engine_2d[zacFile._2d.Postal.US_Postnet.addr] = zacFile._2d.Postal.US_Postnet.value;
			engine_2d[zacFile._2d.Postal.US_Planet.addr] = zacFile._2d.Postal.US_Planet.value;
			engine_2d[zacFile._2d.Postal.US_SendCheckDigit.addr] = zacFile._2d.Postal.US_SendCheckDigit.value;
			engine_2d[zacFile._2d.Postal.UK_Postal.addr] = zacFile._2d.Postal.UK_Postal.value;
			engine_2d[zacFile._2d.Postal.UK_SendCheckDigit.addr] = zacFile._2d.Postal.UK_SendCheckDigit.value;
			engine_2d[zacFile._2d.Postal.Japan_Postal.addr] = zacFile._2d.Postal.Japan_Postal.value;
			engine_2d[zacFile._2d.Postal.Australia_Post.addr] = zacFile._2d.Postal.Australia_Post.value;
			engine_2d[zacFile._2d.Postal.Australia_Post_Format.addr] = zacFile._2d.Postal.Australia_Post_Format.value;
			engine_2d[zacFile._2d.Postal.Netherlands_KIX_Code.addr] = zacFile._2d.Postal.Netherlands_KIX_Code.value;
			engine_2d[zacFile._2d.Postal.USPS_4CB.addr] = zacFile._2d.Postal.USPS_4CB.value;
			engine_2d[zacFile._2d.Postal.UPU_FICS_Postal.addr] = zacFile._2d.Postal.UPU_FICS_Postal.value;
			engine_2d[zacFile._2d.GS1.Enable.addr] = zacFile._2d.GS1.Enable.value;
			engine_2d[zacFile._2d.GS1.Limited.addr] = zacFile._2d.GS1.Limited.value;
			engine_2d[zacFile._2d.GS1.Limited_Security_Level.addr] = zacFile._2d.GS1.Limited_Security_Level.value;
			engine_2d[zacFile._2d.GS1.Expanded.addr] = zacFile._2d.GS1.Expanded.value;
			engine_2d[zacFile._2d.GS1.Convert_UPC_EAN.addr] = zacFile._2d.GS1.Convert_UPC_EAN.value;
			engine_2d[zacFile._2d.Composite.CC_C.addr] = zacFile._2d.Composite.CC_C.value;
			engine_2d[zacFile._2d.Composite.CC_AB.addr] = zacFile._2d.Composite.CC_AB.value;
			engine_2d[zacFile._2d.Composite.TLC_39.addr] = zacFile._2d.Composite.TLC_39.value;
			engine_2d[zacFile._2d.Composite.UPC_Composite_Mode.addr] = zacFile._2d.Composite.UPC_Composite_Mode.value;
			engine_2d[zacFile._2d.Composite.Beep_Mode.addr] = zacFile._2d.Composite.Beep_Mode.value;
			engine_2d[zacFile._2d.Composite.GS1_128_Emulation.addr] = zacFile._2d.Composite.GS1_128_Emulation.value;
			engine_2d[zacFile._2d.PDF417.Enable.addr] = zacFile._2d.PDF417.Enable.value;
			engine_2d[zacFile._2d.PDF417.MicroPDF417.addr] = zacFile._2d.PDF417.MicroPDF417.value;
			engine_2d[zacFile._2d.Code128_2D.Emulation.addr] = zacFile._2d.Code128_2D.Emulation.value;
			engine_2d[zacFile._2d.DataMatrix.Enable.addr] = zacFile._2d.DataMatrix.Enable.value;
			engine_2d[zacFile._2d.DataMatrix.Inverse.addr] = zacFile._2d.DataMatrix.Inverse.value;
			engine_2d[zacFile._2d.DataMatrix.MirrorImages.addr] = zacFile._2d.DataMatrix.MirrorImages.value;
			engine_2d[zacFile._2d.Maxicode.Enable.addr] = zacFile._2d.Maxicode.Enable.value;
			engine_2d[zacFile._2d.QR.Enable.addr] = zacFile._2d.QR.Enable.value;
			engine_2d[zacFile._2d.QR.Inverse.addr] = zacFile._2d.QR.Inverse.value;
			engine_2d[zacFile._2d.QR.MicroQR.addr] = zacFile._2d.QR.MicroQR.value;
			engine_2d[zacFile._2d.Aztec.Enable.addr] = zacFile._2d.Aztec.Enable.value;
			engine_2d[zacFile._2d.Aztec.Inverse.addr] = zacFile._2d.Aztec.Inverse.value;
			engine_2d[zacFile._2d.Other.Inverse_1D.addr] = zacFile._2d.Other.Inverse_1D.value;
			engine_2d[45] = 2;
			engine_2d[56] = 1;
			engine_2d[77] = 1;
			engine_2d[78] = 1;
			engine_2d[93] = 0;
			engine_2d[94] = 0;
			engine_2d[104] = 13;
			engine_2d[105] = 13;
			engine_2d[106] = 13;
			engine_2d[128] = 1;
			engine_2d[136] = 99;
			engine_2d[137] = 6;
			engine_2d[138] = 0;
			engine_2d[140] = 0;
			engine_2d[144] = 2;
			engine_2d[145] = 1;
			engine_2d[146] = 17;
			engine_2d[151] = 0;
			engine_2d[154] = 0;
			engine_2d[155] = 20;
			engine_2d[156] = 11;
			engine_2d[157] = 1;
			engine_2d[158] = 4;
			engine_2d[159] = 1;
			engine_2d[188] = 4;
			engine_2d[233] = 0;
			engine_2d[235] = 0;
			engine_2d[236] = 1;
			engine_2d[238] = 1;
			engine_2d[239] = 20;
			engine_2d[256] = 0;
			engine_2d[258] = 0;
			engine_2d[259] = 0;
			engine_2d[297] = 1;
			engine_2d[298] = 1;
			engine_2d[299] = 1;
			engine_2d[300] = 1;
			engine_2d[301] = 0;
			engine_2d[302] = 0;
			engine_2d[303] = 2;
			engine_2d[304] = 1;
			engine_2d[305] = 65;
			engine_2d[306] = 2;
			engine_2d[313] = 1;
			engine_2d[314] = 2;
			engine_2d[323] = 0;
			engine_2d[324] = 0;
			engine_2d[328] = 22;
			engine_2d[329] = 17;
			engine_2d[334] = 0;
			engine_2d[335] = 0;
			engine_2d[360] = 1;
			engine_2d[361] = 1;
			engine_2d[381] = 6;
			engine_2d[390] = 180;
			engine_2d[402] = 0;
			engine_2d[421] = 65;
			engine_2d[429] = 0;
			engine_2d[564] = 1;
			engine_2d[568] = 50;
			engine_2d[609] = 1;
			engine_2d[612] = 0;
			engine_2d[621] = 0;
			engine_2d[624] = 0;
			engine_2d[625] = 0;
			engine_2d[628] = 1;
			engine_2d[647] = 0;
			engine_2d[648] = 0;
			engine_2d[649] = 0;
			engine_2d[664] = 0;
			engine_2d[665] = 0;
			engine_2d[666] = 0;
			engine_2d[667] = 3;
			engine_2d[668] = 0;
			engine_2d[669] = 10;
			engine_2d[674] = 0;
			engine_2d[677] = 0;
			engine_2d[692] = 0;
			engine_2d[693] = 1;
			engine_2d[716] = 0;
			engine_2d[719] = 0;
			engine_2d[721] = 0;
			engine_2d[723] = 0;
			engine_2d[744] = 2;
			engine_2d[806] = 0;
			engine_2d[810] = 0;
			engine_2d[855] = 0;
			engine_2d[859] = 0;
			engine_2d[860] = 0;
			engine_2d[866] = 0;
			engine_2d[867] = 0;
			engine_2d[868] = 0;
			engine_2d[869] = 0;
			engine_2d[870] = 1;
			engine_2d[871] = 223;
			engine_2d[872] = 2;
			engine_2d[873] = 239;
			engine_2d[874] = 1;
			engine_2d[875] = 144;
			engine_2d[876] = 0;
			engine_2d[877] = 100;
			engine_2d[898] = 0;
			engine_2d[899] = 100;
			// Menus are written into rawdata 350 bytes apart, starting at 35. Each has its font
			// size, caption flag, a 21-byte caption, ten 21-byte prompts from 23, esc at 233, next
			// codes at 234 to 243, and three flags at 244 to 246. Menu 1 starts at 385.
			uint menuBase = 35u;
			uint menuSize = 350u;
			for (uint menu = 0u; menu < zacFile.menu.Length; menu++)
			{
				uint menuOffset = menuBase + menu * menuSize;
				rawdata[menuOffset] = zacFile.menu[menu].font_size;
				rawdata[menuOffset + 1] = zacFile.menu[menu].caption_enable;
				Array.Copy(zacFile.menu[menu].caption, 0L, rawdata, menuOffset + 2, 21L);
				for (uint item = 0u; item < 10; item++)
				{
					Array.Copy(zacFile.menu[menu].item[item].prompt, 0L, rawdata, menuOffset + 23 + item * 21, 21L);
					rawdata[menuOffset + 234 + item] = zacFile.menu[menu].item[item].next;
				}
				rawdata[menuOffset + 233] = zacFile.menu[menu].esc;
				rawdata[menuOffset + 244] = zacFile.menu[menu].save_caption;
				rawdata[menuOffset + 245] = zacFile.menu[menu].save_selected_item;
				rawdata[menuOffset + 246] = zacFile.menu[menu].pass_down;
			}
			// Lookup blocks are 122 bytes apart, starting at 15685. The 16-bit values are split:
			// BitConverter gives the low byte first on a little-endian machine, so a length of 300
			// stores 44 at the block start and 1 at +120. Item offsets put their low bytes at +3
			// to +10 and their high bytes at +112 to +119.
			uint lookupBase = 15685u;
			uint lookupSize = 122u;
			for (int m = 0; m < zacFile.lookup.Length; m++)
			{
				bytes = new byte[0];
				uint lookupOffset = lookupBase + (uint)m * lookupSize;
				bytes = BitConverter.GetBytes(zacFile.lookup[m].length);
				rawdata[lookupOffset] = bytes[0];
				rawdata[lookupOffset + 120] = bytes[1];
				rawdata[lookupOffset + 1] = zacFile.lookup[m].number_of_field;
				rawdata[lookupOffset + 2] = zacFile.lookup[m].key_field;
				for (int n = 0; n < 8; n++)
				{
					bytes = BitConverter.GetBytes(zacFile.lookup[m].item[n].offset);
					rawdata[lookupOffset + 3 + n] = bytes[0];
					rawdata[lookupOffset + 112 + n] = bytes[1];
					rawdata[lookupOffset + 11 + n] = zacFile.lookup[m].item[n].length;
				}
				rawdata[lookupOffset + 19] = zacFile.lookup[m].delimiter;
				rawdata[lookupOffset + 20] = zacFile.lookup[m].can_be_uploaded;
				rawdata[lookupOffset + 21] = zacFile.lookup[m].input_no_match;
				rawdata[lookupOffset + 22] = zacFile.lookup[m].record_wrong;
				rawdata[lookupOffset + 23] = zacFile.lookup[m].only_read_data_once;
				rawdata[lookupOffset + 121] = zacFile.lookup[m].trim_space;
			}
			// Forms are 1215 bytes apart, starting at 3535. Per-item fields are arrays of eight
			// indexed by item, such as data_type at +29 to +36, so item 3's data_type is at +32.
			// Text fields take 10 bytes per item, the prompt 21 and the leading check code 6.
			uint formBase = 3535u;
			uint formSize = 1215u;
			for (uint form = 0u; form < zacFile.form.Length; form++)
			{
				uint formOffset = formBase + form * formSize;
				rawdata[formOffset] = zacFile.form[form].font_size;
				rawdata[formOffset + 1] = zacFile.form[form].esc;
				rawdata[formOffset + 2] = zacFile.form[form].next;
				rawdata[formOffset + 19] = zacFile.form[form].record;
				rawdata[formOffset + 20] = zacFile.form[form].lookup;
				rawdata[formOffset + 3] = zacFile.form[form].stamp_index;
				for (uint fn = 0u; fn < 4; fn++)
				{
					rawdata[formOffset + 1023 + fn] = zacFile.form[form].fn[fn];
				}
				rawdata[formOffset + 4] = zacFile.form[form].stamp.dt_separate_enable;
				rawdata[formOffset + 1059] = zacFile.form[form].stamp.dt_separate;
				rawdata[formOffset + 5] = zacFile.form[form].stamp.year_enable;
				rawdata[formOffset + 6] = zacFile.form[form].stamp.year_format;
				rawdata[formOffset + 7] = zacFile.form[form].stamp.month_enable;
				rawdata[formOffset + 8] = zacFile.form[form].stamp.day_enable;
				rawdata[formOffset + 9] = zacFile.form[form].stamp.date_separator_enable;
				rawdata[formOffset + 10] = zacFile.form[form].stamp.date_separator;
				rawdata[formOffset + 12] = zacFile.form[form].stamp.date_style;
				rawdata[formOffset + 13] = zacFile.form[form].stamp.hour_enable;
				rawdata[formOffset + 14] = zacFile.form[form].stamp.minute_enable;
				rawdata[formOffset + 15] = zacFile.form[form].stamp.second_enable;
				rawdata[formOffset + 16] = zacFile.form[form].stamp.time_separator_enable;
				rawdata[formOffset + 17] = zacFile.form[form].stamp.time_separator;
				for (uint item = 0u; item < 8; item++)
				{
					rawdata[formOffset + 21 + item] = zacFile.form[form].item[item].variable;
					rawdata[formOffset + 29 + item] = zacFile.form[form].item[item].data_type;
					Array.Copy(zacFile.form[form].item[item].prompt, 0L, rawdata, formOffset + 37 + item * 21, 21L);
					rawdata[formOffset + 205 + item] = zacFile.form[form].item[item].input_type;
					rawdata[formOffset + 213 + item] = zacFile.form[form].item[item].min;
					rawdata[formOffset + 221 + item] = zacFile.form[form].item[item].max;
					rawdata[formOffset + 229 + item] = zacFile.form[form].item[item].fix_data_enable;
					rawdata[formOffset + 245 + item] = zacFile.form[form].item[item].fix_data_length;
					rawdata[formOffset + 237 + item] = zacFile.form[form].item[item].aligns;
					rawdata[formOffset + 253 + item] = zacFile.form[form].item[item].init_value_enable;
					Array.Copy(zacFile.form[form].item[item].init_value, 0L, rawdata, formOffset + 261 + item * 10, 10L);
					rawdata[formOffset + 341 + item] = zacFile.form[form].item[item].add_prefix_enable;
					Array.Copy(zacFile.form[form].item[item].add_prefix_code, 0L, rawdata, formOffset + 349 + item * 10, 10L);
					rawdata[formOffset + 429 + item] = zacFile.form[form].item[item].add_suffix_enable;
					Array.Copy(zacFile.form[form].item[item].add_suffix_code, 0L, rawdata, formOffset + 437 + item * 10, 10L);
					rawdata[formOffset + 605 + item] = zacFile.form[form].item[item].input_mask;
					// data_type is read back from rawdata, and only types 2 and 3 get comparison
					// bytes. With CompareOperators 6, both bounds are stored, with low and high
					// bytes at 637/653 and 645/661. Any other operator stores CompareMax in the
					// 637/653 pair and leaves 645/661 as they were.
					byte data_type = rawdata[formOffset + 29 + item];
					if (data_type == 2 || data_type == 3)
					{
						rawdata[formOffset + 613 + item] = zacFile.form[form].item[item].CompareMatchMessage;
						rawdata[formOffset + 621 + item] = zacFile.form[form].item[item].Compare;
						rawdata[formOffset + 629 + item] = zacFile.form[form].item[item].CompareOperators;
						if (zacFile.form[form].item[item].CompareOperators == 6)
						{
							rawdata[formOffset + 637 + item] = zacFile.form[form].item[item].CompareMin[0];
							rawdata[formOffset + 653 + item] = zacFile.form[form].item[item].CompareMin[1];
							rawdata[formOffset + 645 + item] = zacFile.form[form].item[item].CompareMax[0];
							rawdata[formOffset + 661 + item] = zacFile.form[form].item[item].CompareMax[1];
						}
						else
						{
							rawdata[formOffset + 637 + item] = zacFile.form[form].item[item].CompareMax[0];
							rawdata[formOffset + 653 + item] = zacFile.form[form].item[item].CompareMax[1];
						}
					}
					rawdata[formOffset + 517 + item] = zacFile.form[form].item[item].read_partial_barcode;
					rawdata[formOffset + 525 + item] = zacFile.form[form].item[item].start_position;
					rawdata[formOffset + 533 + item] = zacFile.form[form].item[item].max_length;
					rawdata[formOffset + 541 + item] = zacFile.form[form].item[item].check_leading_enable;
					Array.Copy(zacFile.form[form].item[item].check_leading_code, 0L, rawdata, formOffset + 549 + item * 6, 6L);
					rawdata[formOffset + 1015 + item] = zacFile.form[form].item[item].cdv;
					rawdata[formOffset + 597 + item] = zacFile.form[form].item[item].auto_enter;
					rawdata[formOffset + 1085 + item] = zacFile.form[form].item[item].show_time_on_display;
					// buffer now holds BitConverter output; four bytes each are stored for
					// acc_base and acc_number.
					buffer = BitConverter.GetBytes(zacFile.form[form].item[item].acc_base);
					Array.Copy(buffer, 0L, rawdata, formOffset + 1100 + item * 4, 4L);
					buffer = BitConverter.GetBytes(zacFile.form[form].item[item].acc_number);
					Array.Copy(buffer, 0L, rawdata, formOffset + 1132 + item * 4, 4L);
					rawdata[formOffset + 1164 + item] = zacFile.form[form].item[item].acc_save_field;
				}
			}
			// Byte 321 is 1 only for the language name that language_id maps to 1. Bytes 322 and
			// 323 hold language_id's value, low byte first, so code 11 stores 11 and 0.
			if (zacFile.lang == "עִבְרִית")
			{
				newSettings[321] = 1;
			}
			else
			{
				newSettings[321] = 0;
			}
			buffer = BitConverter.GetBytes(language_id(zacFile.lang));
			Array.Copy(buffer, 0, newSettings, 322, 2);
			PackageRawdata(rawdata, newSettings, engine_2d);
		}

		/// <summary>
		/// Validates the selected interface and leaves at the first problem with the controls
		/// enabled again. Otherwise it falls through to default, which copies the port and speed
		/// into fields DoWork reads, saves the settings and starts bgwRemote. Mode 0 goes straight
		/// to default.
		/// </summary>
		private void btnSend_Click(object sender, EventArgs e)
		{
			ControlStatus(status: false);
			ReleaseFocus();
			startMaster = false;
			switch (cbxDownload.SelectedIndex)
			{
			case 1:
				MasterGetMAC = "";
				// Bluetooth support is required unless Other Connect is checked.
				if (!chkOtherConnect.Checked && !BluetoothRadio.IsSupported)
				{
					lblMsg.Text = frmMain.Message[62];
					ControlStatus(status: true);
					break;
				}
				// The PC PIN needs at least 4 characters and becomes devicePIN. startMaster then
				// lets the in-range and authentication handlers set this PIN on a device.
				if (txtPCPin.Text.Length >= 4)
				{
					devicePIN = txtPCPin.Text;
				}
				else
				{
					lblMsg.Text = frmMain.Message[63];
					ControlStatus(status: true);
					break;
				}
				startMaster = true;
				goto default;
			case 2:
				// ADD_MAC validates the MAC and PIN and moves the entry to the top, showing its
				// own message box on failure.
				if (!ADD_MAC())
				{
					ControlStatus(status: true);
					break;
				}
				if (!chkOtherConnect.Checked && !BluetoothRadio.IsSupported)
				{
					lblMsg.Text = frmMain.Message[62];
					ControlStatus(status: true);
					break;
				}
				// The MAC must be 12 characters once the separators are removed. It is stored
				// uppercase without separators, for example "A1B2C3D4E5F6".
				if (cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim().Length == 12)
				{
					deviceMAC = cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim();
				}
				else
				{
					lblMsg.Text = frmMain.Message[64];
					ControlStatus(status: true);
					break;
				}
				if (txtDevicesPIN.Text.Length < 4)
				{
					lblMsg.Text = frmMain.Message[63];
					ControlStatus(status: true);
					break;
				}
				devicePIN = txtDevicesPIN.Text;
				goto default;
			default:
				COM = cbxComport.Text;
				// cbxBaudrate is a drop-down list of numbers, so this parses one of its five
				// values.
				BaudRate = int.Parse(cbxBaudrate.Text);
				lblMsg.Text = "";
				tsbMain.Value = 0;
				OtherConnect = chkOtherConnect.Checked;
				UpdateCommSettings();
				bgwRemote.RunWorkerAsync();
				break;
			}
		}

		/// <summary>
		/// Only sets flags. The worker stops at its next check of exitDownload or BT.Error_exit,
		/// and RunWorkerCompleted restores the controls.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			exitDownload = true;
			BT.Error_exit = true;
			startMaster = false;
		}

		/// <summary>
		/// Runs on the worker thread in three stages, each needing result 0 to continue. First it
		/// gets a port (WMI lookup, Bluetooth wait and connect, or the chosen name). Then it opens
		/// the port and runs the optional useCradleIR step. Finally it handshakes and sends the
		/// frames. result uses 0 for success, -1 for cancel or no device, -2 for an unexpected
		/// reply and -3 for no reply. Controls are reached only through ReportProgress,
		/// UpdateProgress and the Invoke-based helpers.
		/// </summary>
		private void bgwRemote_DoWork(object sender, DoWorkEventArgs e)
		{
			// Request and reply byte arrays, sent or compared by position with memcmp.
			byte[] handshakeRequest = new byte[8] { 86, 69, 82, 83, 73, 79, 78, 13 };
			byte[] startShortPackage = new byte[7] { 67, 73, 80, 72, 69, 82, 13 };
			byte[] startFullPackage = new byte[7] { 90, 69, 66, 69, 88, 46, 128 };
			// Speeds tried in order by the useCradleIR step.
			int[] ReaderBaudrate = new int[5] { 115200, 57600, 38400, 19200, 9600 };
			// Only its first byte is sent while probing. Byte 2 is replaced by the code for
			// BaudRate, and bytes 1 to 3 go out after a reply of 15.
			byte[] RunNormal2 = new byte[4] { 15, 7, 51, 81 };
			byte[] RData = new byte[4] { 65, 67, 75, 13 };
			byte[] RData2 = new byte[4] { 78, 65, 75, 13 };
			byte[] secondBuf = new byte[5] { 86, 90, 57, 75, 13 };
			byte[] secondBuf2 = new byte[5] { 86, 49, 48, 54, 13 };
			int sendLength = 30000;
			List<byte[]> list = new List<byte[]>();
			bool fullPackage = true;
			int packageOffset = 0;
			int sequence = 0;
			int lengthCount = 0;
			exitDownload = false;
			bool spp_start = false;
			BT myBT = new BT();
			myBT.Message += Bt_Message;
			// BT.Error_exit is static; it is cleared here, and btnCancel sets it.
			BT.Error_exit = false;
			// The single USB ID pair the AUTO lookup matches.
			_HIDD[] HIDcompared = new _HIDD[1]
			{
				new _HIDD
				{
					VID = 9450u,
					PID = 768u
				}
			};
			int result = 0;
			switch (Download_Mode)
			{
			case 0:
				// AUTO looks the port up through WMI by the USB IDs in HIDcompared. When nothing is
				// found, result becomes -1 and no port is opened.
				if (COM.Trim().ToUpper() == "AUTO")
				{
					bgwRemote.ReportProgress(result = 0, frmMain.Message[8]);
					if (!SearchDevice_VCOM(HIDcompared, ref COM))
					{
						bgwRemote.ReportProgress(result = -1, frmMain.Message[9]);
					}
				}
				break;
			case 1:
				if (!OtherConnect)
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Reset();
					stopwatch.Start();
					// Waits, with no time limit, for an event handler to record a device address.
					// Cancel is checked on every pass, and the text shows the elapsed seconds.
					while (MasterGetMAC == "")
					{
						bgwRemote.ReportProgress(result = 0, frmMain.Message[78] + " " + (stopwatch.ElapsedMilliseconds / 1000).ToString() + " sec");
						if (exitDownload)
						{
							bgwRemote.ReportProgress(result = -1, frmMain.Message[41]);
							return;
						}
						Application.DoEvents();
						Thread.Sleep(1);
					}
					// Then polls the device's Authenticated state, refreshing it on each pass,
					// until pairing completes or the user cancels.
					BluetoothDeviceInfo selectedDevice = new BluetoothDeviceInfo(BluetoothAddress.Parse(MasterGetMAC));
					while (!selectedDevice.Authenticated)
					{
						bgwRemote.ReportProgress(result = 0, frmMain.Message[80] + " " + (stopwatch.ElapsedMilliseconds / 1000).ToString() + " sec");
						if (exitDownload)
						{
							bgwRemote.ReportProgress(result = -1, frmMain.Message[41]);
							return;
						}
						Application.DoEvents();
						Thread.Sleep(1);
						selectedDevice.Refresh();
					}
					stopwatch.Stop();
					deviceMAC = MasterGetMAC;
					spp_start = true;
					if (spp_start)
					{
						bgwRemote.ReportProgress(result = 0, frmMain.Message[72]);
						// hComm switches to myBT.BTport only when Connect returns 0. A non-zero
						// result skips opening and sending below.
						result = myBT.Connect(1, deviceMAC, devicePIN);
						if (result == 0)
						{
							hComm = myBT.BTport;
						}
						// When deviceMAC differs from MAC_code, as it does whenever the last run
						// cleared MAC_code, COM takes BT.deviceCom and getBTCOM stores it against
						// the selected MAC.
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
				if (!OtherConnect)
				{
					bgwRemote.ReportProgress(0, frmMain.Message[8]);
					spp_start = true;
					if (spp_start)
					{
						bgwRemote.ReportProgress(result = 0, frmMain.Message[72]);
						// With recrodCom empty, getBTCOM loads the port remembered for the
						// selected MAC. The value is published in BTCom before Connect.
						getBTCOM();
						BTCom = recrodCom;
						result = myBT.Connect(2, deviceMAC, devicePIN);
						if (result == 0)
						{
							hComm = myBT.BTport;
						}
						if (deviceMAC != MAC_code)
						{
							COM = BT.deviceCom;
							recrodCom = COM;
							getBTCOM();
						}
					}
				}
				break;
			}
			if (result == 0)
			{
				// Always opens at 115200 first, with RTS and DTR off.
				if (PortOpen(COM, 115200, Parity.None, 8, StopBits.One, false, false))
				{
					Thread.Sleep(1);
					if (useCradleIR == 1)
					{
						// BaudRate 57600, for example, puts 53 at RunNormal2[2]; any speed not
						// listed gets 50.
						switch (BaudRate)
						{
						case 115200:
							RunNormal2[2] = 54;
							break;
						case 57600:
							RunNormal2[2] = 53;
							break;
						case 38400:
							RunNormal2[2] = 52;
							break;
						case 19200:
							RunNormal2[2] = 51;
							break;
						default:
							RunNormal2[2] = 50;
							break;
						}
						result = -3;
						// Each speed gets the first byte and a 300 ms wait for one byte in reply.
						// A reply of 15 sets result 0 and sends the other three bytes. Any other
						// byte reports -2 and stops the probe. No reply at every speed leaves -3.
						for (int i = 0; i < ReaderBaudrate.Length; i++)
						{
							hComm.BaudRate = ReaderBaudrate[i];
							WritePort(RunNormal2, 0, 1);
							if (exitDownload)
							{
								PortClose();
								result = -1;
								return;
							}
							ReadPort(ref g_cReceBuf, 300, 1, DataType: false);
							if (exitDownload)
							{
								PortClose();
								result = -1;
								return;
							}
							if (g_cReceBuf.Length > 0)
							{
								if (g_cReceBuf[0] == 15)
								{
									result = 0;
									WritePort(RunNormal2, 1, 3);
									if (exitDownload)
									{
										PortClose();
										result = -1;
										return;
									}
									Thread.Sleep(5);
									break;
								}
								bgwRemote.ReportProgress(result = -2, frmMain.Message[10]);
								break;
							}
						}
						if (result == -3)
						{
							bgwRemote.ReportProgress(result, frmMain.Message[11]);
						}
					}
					if (result == 0)
					{
						// Switches to the chosen speed, raises RTS and DTR, and waits a second
						// before the handshake.
						hComm.BaudRate = BaudRate;
						hComm.RtsEnable = true;
						hComm.DtrEnable = true;
						Thread.Sleep(1000);
						bgwRemote.ReportProgress(result, frmMain.Message[39]);
						// The handshake gets up to three attempts. A reply starting with secondBuf
						// keeps fullPackage true, so startFullPackage and the full package follow.
						// A reply starting with secondBuf2 sets fullPackage false, so
						// startShortPackage and 30000 bytes follow. Each retry sets result back to
						// 0 when it reports, so a match on a later attempt clears an earlier -2 or
						// -3. If all three fail, the last error stays and no package is sent.
						for (int i = 0; i >= 0 && i < 3; i++)
						{
							if (i > 0)
							{
								bgwRemote.ReportProgress(result = 0, frmMain.Message[76] + (i + 1));
							}
							WritePort(handshakeRequest, 0, handshakeRequest.Length);
							if (exitDownload)
							{
								PortClose();
								bgwRemote.ReportProgress(result = -1, frmMain.Message[79]);
								return;
							}
							// When Download_Mode is above 0, a length header is read first and
							// then exactly that many bytes; mode 0 expects 5 bytes directly.
							if (Download_Mode > 0)
							{
								lengthCount = ReadPortSize(1000);
								ReadPort(ref g_cReceBuf, 3000, lengthCount, DataType: false);
							}
							else
							{
								ReadPort(ref g_cReceBuf, 3000, 5, DataType: false);
							}
							if (exitDownload)
							{
								PortClose();
								bgwRemote.ReportProgress(result = -1, frmMain.Message[79]);
								return;
							}
							if (g_cReceBuf.Length >= 5)
							{
								if (memcmp(secondBuf, 0, g_cReceBuf, 0, secondBuf.Length))
								{
									i = -1;
									break;
								}
								if (memcmp(secondBuf2, 0, g_cReceBuf, 0, secondBuf2.Length))
								{
									fullPackage = false;
									i = -1;
									break;
								}
								bgwRemote.ReportProgress(result = -2, frmMain.Message[40]);
							}
							else
							{
								bgwRemote.ReportProgress(result = -3, frmMain.Message[11]);
								Thread.Sleep(1000);
							}
						}
						if (result == 0)
						{
							// The start request depends on which handshake reply matched. The
							// device must answer with RData; anything else gives -2, and fewer
							// than 4 bytes gives -3.
							if (fullPackage)
							{
								WritePort(startFullPackage, 0, startFullPackage.Length);
							}
							else
							{
								WritePort(startShortPackage, 0, startShortPackage.Length);
							}
							if (exitDownload)
							{
								PortClose();
								bgwRemote.ReportProgress(result = -1, frmMain.Message[79]);
								return;
							}
							if (Download_Mode > 0)
							{
								lengthCount = ReadPortSize(1000);
								ReadPort(ref g_cReceBuf, 2000, lengthCount, DataType: false);
							}
							else
							{
								ReadPort(ref g_cReceBuf, 2000, 4, DataType: false);
							}
							if (exitDownload)
							{
								PortClose();
								bgwRemote.ReportProgress(result = -1, frmMain.Message[79]);
								return;
							}
							if (g_cReceBuf.Length >= 4)
							{
								if (!memcmp(RData, 0, g_cReceBuf, 0, RData.Length))
								{
									bgwRemote.ReportProgress(result = -2, frmMain.Message[40]);
								}
							}
							else
							{
								bgwRemote.ReportProgress(result = -3, frmMain.Message[11]);
							}
						}
					}
					if (result == 0)
					{
						sequence = 0;
						packageOffset = 0;
						list.Clear();
						// The full 32700-byte package is sent when the first reply matched
						// secondBuf. A secondBuf2 reply cuts it to the first 30000 bytes. Both
						// sizes are multiples of 100, so partFrame is 0 and every frame carries 100
						// full bytes: 327 or 300 frames.
						sendLength = ((!fullPackage) ? 30000 : package.Length);
						int fullFrames = sendLength / 100;
						int partFrame;
						if (sendLength % 100 == 0)
						{
							partFrame = 0;
						}
						else
						{
							partFrame = 1;
						}
						int frameCount = fullFrames + partFrame;
						for (int j = 0; j < frameCount; j++)
						{
							// Each frame is 103 bytes: 100 bytes from package, a 16-bit sum of
							// those bytes with the high byte at 100 and the low byte at 101, and
							// the low byte of the sequence at 102. 100 bytes of 1 sum to 100, so
							// frame[100] is 0 and frame[101] is 100. The largest sum, 25500, fits
							// in 16 bits. The sequence wraps from 255 to 0, so frame 256, counting
							// from 0, carries 0 again.
							byte[] frame = new byte[103];
							byte[] sumBytes = new byte[2];
							ushort sum = 0;
							Array.Copy(package, packageOffset, frame, 0, 100);
							for (int k = 0; k < 100; k++)
							{
								sum = (ushort)(sum + frame[k]);
							}
							sumBytes = BitConverter.GetBytes(sum);
							frame[100] = sumBytes[1];
							frame[101] = sumBytes[0];
							frame[102] = (byte)sequence;
							packageOffset += 100;
							sequence++;
							list.Add(frame);
							if (sequence > 255)
							{
								sequence = 0;
							}
						}
						// All frames are built before sending. The bar's maximum is the frame
						// count, and each acknowledged frame reports l + 1 as the bar position.
						UpdateProgress(frameCount, 0);
						for (int l = 0; l < list.Count; l++)
						{
							// Cancel is checked before each write and after each write and read.
							if (exitDownload)
							{
								result = -1;
								break;
							}
							WritePort(list[l], 0, list[l].Length);
							if (exitDownload)
							{
								PortClose();
								bgwRemote.ReportProgress(result = -1, frmMain.Message[79]);
								return;
							}
							if (Download_Mode > 0)
							{
								lengthCount = ReadPortSize(1000);
								ReadPort(ref g_cReceBuf, 10000, lengthCount, DataType: false);
							}
							else
							{
								ReadPort(ref g_cReceBuf, 10000, 4, DataType: false);
							}
							if (exitDownload)
							{
								PortClose();
								bgwRemote.ReportProgress(result = -1, frmMain.Message[79]);
								return;
							}
							// A reply matching neither RData nor RData2, or one shorter than 4
							// bytes, ends the transfer with -3.
							if (g_cReceBuf.Length >= 4)
							{
								if (memcmp(RData, 0, g_cReceBuf, 0, RData.Length))
								{
									bgwRemote.ReportProgress(l + 1, frmMain.Message[38] + " " + (l + 1) + "/" + list.Count);
									continue;
								}
								if (memcmp(RData2, 0, g_cReceBuf, 0, RData2.Length))
								{
									// A reply matching RData2 asks for the same frame again: l--
									// cancels the loop increment. There is no resend limit; only
									// cancel or a different reply leaves the loop.
									l--;
									continue;
								}
								bgwRemote.ReportProgress(result = -3, frmMain.Message[10]);
								break;
							}
							bgwRemote.ReportProgress(result = -3, frmMain.Message[11]);
							break;
						}
					}
					// For the final text, cancel takes priority over success. Both report -1,
					// which ProgressChanged shows without moving the bar.
					if (exitDownload)
					{
						bgwRemote.ReportProgress(-1, frmMain.Message[41]);
					}
					else if (result == 0)
					{
						bgwRemote.ReportProgress(-1, frmMain.Message[42]);
					}
				}
				else
				{
					// The port could not be opened.
					bgwRemote.ReportProgress(-1, frmMain.Message[18]);
				}
			}
			// Reached on every path that does not return early: closes the port, unhooks messages
			// and clears MAC_code.
			PortClose();
			myBT.Message -= Bt_Message;
			MAC_code = "";
		}

		/// <summary>
		/// ProgressPercentage is used as an absolute bar value, not a percentage. Values from 1 to
		/// the bar's maximum move the bar; 0 and negative values only change the text. UserState
		/// must be non-null.
		/// </summary>
		private void bgwRemote_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			string msg = e.UserState.ToString();
			if (e.ProgressPercentage > 0 && e.ProgressPercentage <= tsbMain.Maximum)
			{
				tsbMain.Value = e.ProgressPercentage;
			}
			lblMsg.Text = msg;
		}

		/// <summary>
		/// Runs after DoWork ends by any path, including early returns, so the controls always come
		/// back.
		/// </summary>
		private void bgwRemote_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			ControlStatus(status: true);
			ReleaseFocus();
			startMaster = false;
		}

		/// <summary>
		/// Loads the PIN stored at the same index, so PIN_Code_Record needs an entry for every
		/// item. The COM list stays in step with the MACs.
		/// </summary>
		private void cbxDevicesMac_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbxDevicesMac.SelectedIndex < 0) return;   // Mono raises this when the chosen item is removed
			txtDevicesPIN.Text = PIN_Code_Record[cbxDevicesMac.SelectedIndex];
			// Download_Mode is refreshed, and the selection is saved with its MAC index.
			Download_Mode = cbxDownload.SelectedIndex;
			DeviceMacControl();
			UpdateCommSettings();
		}

		/// <summary>
		/// Limits the box to 12 characters and lets through digits, control keys and the hex
		/// letters in exMac_str. An accepted key highlights the box as edited; any other key is
		/// dropped and a hint appears.
		/// </summary>
		private void cbxDevicesMac_KeyPress(object sender, KeyPressEventArgs e)
		{
			cbxDevicesMac.MaxLength = 12;
			if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar == exMac_str[0] || e.KeyChar == exMac_str[1] || e.KeyChar == exMac_str[2] || e.KeyChar == exMac_str[3] || e.KeyChar == exMac_str[4] || e.KeyChar == exMac_str[5] || e.KeyChar == exMac_str[6] || e.KeyChar == exMac_str[7] || e.KeyChar == exMac_str[8] || e.KeyChar == exMac_str[9] || e.KeyChar == exMac_str[10] || e.KeyChar == exMac_str[11])
			{
				e.Handled = false;
				toolTip1.Hide(cbxDevicesMac);
				cbxDevicesMac.BackColor = SetColor;
				return;
			}
			e.Handled = true;
			toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ F ] or[ a ~ f ]", cbxDevicesMac, cbxDevicesMac.Text.Length * 8, 23);
		}

		/// <summary>
		/// Under 4 characters, the box shows the error icon and the highlight. errorProvider1.Clear
		/// removes the errors from every control, including the other PIN box.
		/// </summary>
		private void txtDevicesPIN_TextChanged(object sender, EventArgs e)
		{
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

		/// <summary>
		/// char.IsUpper and char.IsLower accept any cased letter, not only A to Z, so accented
		/// letters pass too.
		/// </summary>
		private void txtDevicesPIN_KeyPress(object sender, KeyPressEventArgs e)
		{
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

		private void txtDevicesPIN_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtDevicesPIN.Text.Length < 4)
			{
				txtDevicesPIN.BackColor = SetColor;
			}
		}

		/// <summary>
		/// Same length rule as the device PIN box.
		/// </summary>
		private void txtPCPin_TextChanged(object sender, EventArgs e)
		{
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

		/// <summary>
		/// Same key filter as txtDevicesPIN_KeyPress.
		/// </summary>
		private void txtPCPin_KeyPress(object sender, KeyPressEventArgs e)
		{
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
				toolTip1.Show("Plase enter [A-Z] [a-z] [0 ~ 9]", txtPCPin, txtPCPin.Text.Length * 8, 23);
			}
		}

		private void txtPCPin_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtPCPin.Text.Length < 4)
			{
				txtPCPin.BackColor = SetColor;
			}
		}

		private bool GetisPair(string Mac)
		{
			return new BluetoothDeviceInfo(BluetoothAddress.Parse(deviceMAC)).Authenticated;
		}

		/// <summary>
		/// Writes MAC, COM and PIN as three keys under a section named by the MAC in filepath,
		/// through Config.ContentWrite.
		/// </summary>
		private void Recordmac(ZAC.Rec_MAC_COM RMC, string filepath)
		{
			Config.ContentWrite(RMC.MAC, "MAC", RMC.MAC, filepath);
			Config.ContentWrite(RMC.MAC, "COM", RMC.COM, filepath);
			Config.ContentWrite(RMC.MAC, "PIN", RMC.PIN, filepath);
		}

		/// <summary>
		/// Waits until OnMaster or MasterExit is set, then finds a port for MasterMAC. For a paired
		/// device it reads the port recorded in the ComFilePath log. "COM" or an empty value means
		/// a WMI search of up to 60 s; a recorded port that opens is used as it is, and one that
		/// fails to open triggers the search. An unpaired device, or a search that finds nothing,
		/// goes through connectMaster with PIN 12345678. A found port is recorded, and Send is
		/// pressed on the UI thread.
		/// </summary>
		private void SeachMaster()
		{
			string ComFilePath = "C:\\RecordMacCOM.log";
			string lastCom = "";
			int seachTimeOut = 60000;
			List<string> comport = new List<string>();
			bool SeachCOM = false;
			ZAC.Rec_MAC_COM RecordMC;
			RecordMC = default(ZAC.Rec_MAC_COM);
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Reset();
			stopwatch.Start();
			while (!OnMaster)
			{
				viewMessage(frmMain.Message[78] + " " + (stopwatch.ElapsedMilliseconds / 1000).ToString() + " sec");
				if (OnMaster)
				{
					break;
				}
				if (MasterExit)
				{
					viewMessage("");
					return;
				}
			}
			stopwatch.Stop();
			string DefaultPin = "12345678";
			if (MasterMAC != "")
			{
				BluetoothDeviceInfo selectedDevice = new BluetoothDeviceInfo(BluetoothAddress.Parse(MasterMAC));
				if (selectedDevice.Authenticated)
				{
					if (MasterExit)
					{
						return;
					}
					if (File.Exists(ComFilePath))
					{
						if (MasterExit)
						{
							return;
						}
						// The recorded COM is read under the MAC's section, with "COM" as the
						// fallback value.
						lastCom = Config.ContentReader(MasterMAC, "COM", "COM", ComFilePath).Trim();
						try
						{
							switch (lastCom)
							{
							case "COM":
							case "":
								viewMessage(frmMain.Message[68]);
								comport = searchComport(MasterMAC, seachTimeOut);
								if (comport.Count <= 0)
								{
									SeachCOM = true;
								}
								if (!MasterExit)
								{
									break;
								}
								return;
							default:
								viewMessage(" Open last BT com : [" + lastCom + "]");
								if (!PortOpen(lastCom, 115200, Parity.None, 8, StopBits.One, false, false))
								{
									if (MasterExit)
									{
										return;
									}
									viewMessage("  Open last BT com  : [" + lastCom + "] fail");
									comport = searchComport(MasterMAC, seachTimeOut);
									if (comport.Count <= 0)
									{
										SeachCOM = true;
									}
								}
								else
								{
									comport.Add(lastCom);
									PortClose();
									SeachCOM = false;
									if (MasterExit)
									{
										return;
									}
								}
								break;
							}
						}
						catch
						{
							SeachCOM = true;
						}
					}
					else
					{
						// No port recorded yet: search as for "COM" above.
						comport = searchComport(MasterMAC, seachTimeOut);
						if (comport.Count <= 0)
						{
							SeachCOM = true;
						}
					}
				}
				else
				{
					SeachCOM = true;
				}
				if (SeachCOM)
				{
					comport = connectMaster(MasterMAC, DefaultPin);
				}
				if (comport.Count > 0)
				{
					COM = comport[0];
					viewMessage(frmMain.Message[69] + "[ " + COM + " ]");
					RecordMC.MAC = MasterMAC;
					RecordMC.COM = COM;
					RecordMC.PIN = "12345678";
					Recordmac(RecordMC, ComFilePath);
					onSendbuootn();
					SeachCOM = false;
				}
			}
			viewMessage(" ");
		}

		/// <summary>
		/// Sets the PIN for MAC and enables its serial port service. It then repeats 30-second WMI
		/// searches while the device is not yet authenticated and less than 31 s have passed,
		/// stopping at the first port found. A device that already reports Authenticated skips the
		/// loop and gets an empty list.
		/// </summary>
		private List<string> connectMaster(string MAC, string PIN)
		{
			BluetoothSecurity.SetPin(BluetoothAddress.Parse(MAC), PIN);
			BluetoothDeviceInfo info = new BluetoothDeviceInfo(BluetoothAddress.Parse(MAC));
			Guid serialPortService = BluetoothService.SerialPort;
			info.SetServiceState(serialPortService, state: true);
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Reset();
			stopwatch.Start();
			List<string> result = new List<string>();
			BluetoothDeviceInfo info2 = new BluetoothDeviceInfo(BluetoothAddress.Parse(MAC));
			while (!info2.Authenticated && stopwatch.ElapsedMilliseconds < 31000)
			{
				result = searchComport(MAC, 30000);
				if (result.Count > 0)
				{
					break;
				}
			}
			stopwatch.Stop();
			return result;
		}

		/// <summary>
		/// Exchanges addresses and PINs over btCOM at 115200. After send_BT_param, the reply must
		/// match ACK over its own length. The next reply's length decides the outcome. 13 bytes
		/// starting with Read_SBT_Mac give the device address in bytes 6 to 11; this PIN is then
		/// sent, and an ACK sets result 0. 15 bytes starting with Read_MBT_Pin give an 8-byte PIN
		/// in bytes 6 to 13; this PC's address is then sent and result becomes 0. 3 bytes equal to
		/// USB give -6, and no reply gives -5.
		/// </summary>
		public void SendBT_settings(string btCOM, ref int result)
		{
			// Get_Localinformation must give 12 hex digits, which become the 6 bytes at
			// send_BT_Mac 5 to 10. devicePIN needs at least 8 ASCII characters for the copy into
			// send_BT_Pin.
			Array.Copy(stringHextoByte(frmMain.Get_Localinformation()), 0, send_BT_Mac, 5, 6);
			byte[] temp_pin = Encoding.ASCII.GetBytes(devicePIN);
			Array.Copy(temp_pin, 0, send_BT_Pin, 5, 8);
			if (PortOpen(btCOM, 115200, Parity.None, 8, StopBits.One, false, false))
			{
				WritePort(send_BT_param, 0, send_BT_param.Length);
				ReadPort(ref g_cReceBuf, 3000, 5);
				if (g_cReceBuf.Length > 0)
				{
					// A reply shorter than ACK passes when it equals the start of ACK.
					if (!memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length))
					{
						bgwRemote.ReportProgress(result = -4, frmMain.Message[59]);
						hComm.Close();
						return;
					}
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
					// Other lengths leave result as it was.
					switch (g_cReceBuf.Length)
					{
					case 3:
					{
						if (!memcmp(g_cReceBuf, 0, USB, 0, USB.Length))
						{
							break;
						}
						bgwRemote.ReportProgress(result = -6, frmMain.Message[74]);
						break;
					}
					case 13:
					{
						if (!memcmp(g_cReceBuf, 0, Read_SBT_Mac, 0, 6))
						{
							bgwRemote.ReportProgress(result = -1, frmMain.Message[60]);
							hComm.Close();
							return;
						}
						byte[] macBytes = new byte[6];
						Array.Copy(g_cReceBuf, 6, macBytes, 0, macBytes.Length);
						PIN_code = devicePIN;
						// MAC_code holds the address as hex text from frmMain.ToHexString.
						MAC_code = frmMain.ToHexString(macBytes);
						WritePort(send_BT_Pin, 0, send_BT_Pin.Length);
						ReadPort(ref g_cReceBuf, 3000, 5);
						if (g_cReceBuf.Length > 0 && memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length))
						{
							result = 0;
						}
						break;
					}
					case 15:
					{
						if (!memcmp(g_cReceBuf, 0, Read_MBT_Pin, 0, 6))
						{
							bgwRemote.ReportProgress(result = -1, frmMain.Message[60]);
							hComm.Close();
							return;
						}
						WritePort(send_BT_Mac, 0, send_BT_Mac.Length);
						byte[] pinBytes = new byte[8];
						Array.Copy(g_cReceBuf, 6, pinBytes, 0, 8);
						PIN_code = Encoding.ASCII.GetString(pinBytes);
						MAC_code = deviceMAC;
						result = 0;
						ReadPort(ref g_cReceBuf, 3000, 5);
						break;
					}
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
		/// Selecting item 0 when the box is empty fires the change handler, which loads that item's
		/// PIN.
		/// </summary>
		private void DeviceMacControl()
		{
			if (cbxDevicesMac.Text == "")
			{
				cbxDevicesMac.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Normalizes the box text to "XX : XX : XX : XX : XX : XX", so "a1b2c3d4e5f6" becomes "A1
		/// : B2 : C3 : D4 : E5 : F6". It then moves the entry to the front of all three parallel
		/// lists with the current PIN. A matching entry is removed first and its remembered COM
		/// kept. Returns false after a message box when the MAC is not 12 characters or the PIN is
		/// under 4.
		/// </summary>
		private bool ADD_MAC()
		{
			bool result = false;
			string Get_Mac = "";
			string Found_Mac = "";
			string Temp_Com = "";
			if (cbxDevicesMac.Text.ToUpper().IndexOf(':') > -1)
			{
				Get_Mac = cbxDevicesMac.Text.Replace(" : ", "");
			}
			else
			{
				Get_Mac = cbxDevicesMac.Text.ToUpper();
			}
			int MacNum = 0;
			if (Get_Mac.Length != 12)
			{
				MessageBox.Show(" Mac code  enter errors !");
			}
			else if (txtDevicesPIN.Text.Length < 4)
			{
				MessageBox.Show(" Pin code  enter errors !");
			}
			else
			{
				for (int i = 0; i < 9; i += 2)
				{
					Found_Mac = Found_Mac + Get_Mac.Substring(i, 2) + " : ";
				}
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
					{
						MacNum++;
					}
				}
				// MacNum equals the count only when no entry was removed. In that case a full list
				// of five drops its last entry in all three lists before the insert, keeping the
				// size at five.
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
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Repeats the Win32_SerialPort query until a port's PNPDeviceID contains Mac in uppercase,
		/// or recTimeOut ms pass. Query errors are swallowed and the query retried. Mac is matched
		/// as plain text apart from case, and the result lists DeviceID names such as "COM7".
		/// </summary>
		public List<string> searchComport(string Mac, int recTimeOut)
		{
			List<string> list = new List<string>();
			list.Clear();
			Stopwatch stopwatch = new Stopwatch();
			SelectQuery query = new SelectQuery("Win32_SerialPort");
			ManagementObjectSearcher moSearch = new ManagementObjectSearcher(query);
			stopwatch.Reset();
			stopwatch.Start();
			while (stopwatch.ElapsedMilliseconds < recTimeOut)
			{
				try
				{
					foreach (object obj in moSearch.Get())
					{
						ManagementObject managementObject = (ManagementObject)obj;
						object deviceId = managementObject.GetPropertyValue("DeviceID");
						object pnpDeviceId = managementObject.GetPropertyValue("PNPDeviceID");
						if (pnpDeviceId.ToString().IndexOf(Mac.ToUpper()) > -1)
						{
							list.Add(deviceId.ToString());
						}
					}
					if (list.Count > 0)
					{
						break;
					}
				}
				catch
				{
				}
			}
			stopwatch.Stop();
			return list;
		}

		/// <summary>
		/// Callable from any thread. Off the UI thread it re-runs itself through Invoke and waits.
		/// </summary>
		private void viewMessage(string message)
		{
			if (InvokeRequired)
			{
				Invoke(new InvokeMessage(viewMessage), message);
			}
			else
			{
				lblMsg.Text = message;
			}
		}

		/// <summary>
		/// PerformClick raises Click only while the button is enabled, so Send is enabled for the
		/// call and disabled again afterwards. The Click handler runs inside PerformClick before
		/// the button is disabled.
		/// </summary>
		private void onSendbuootn()
		{
			if (InvokeRequired)
			{
				Invoke(new InvokeSendbutton(onSendbuootn));
				return;
			}
			btnSend.Enabled = true;
			btnSend.PerformClick();
			btnSend.Enabled = false;
		}

		/// <summary>
		/// Runs on the UI thread because it reads the selected MAC index. An empty recrodCom is
		/// loaded from RecordBTComPort at that index; a non-empty one is stored there.
		/// </summary>
		private void getBTCOM()
		{
			if (InvokeRequired)
			{
				Invoke(new InvokebtCOM(getBTCOM));
				return;
			}
			if (recrodCom == null || recrodCom == "")
			{
				recrodCom = RecordBTComPort[cbxDevicesMac.SelectedIndex].ToString();
			}
			else
			{
				RecordBTComPort[cbxDevicesMac.SelectedIndex] = recrodCom;
			}
		}

		/// <summary>
		/// Formats MAC_code in pairs, so "A1B2C3D4E5F6" becomes "A1 : B2 : C3 : D4 : E5 : F6". An
		/// address already in the list ends the method at once. Otherwise the last item is dropped
		/// and the new one put first, then shown and saved, and PIN_code is reset to 12345678.
		/// </summary>
		private void MAC_PIN()
		{
			if (cbxDevicesMac.InvokeRequired)
			{
				Invoke(new MACandPIN(MAC_PIN));
				return;
			}
			string Mac = "";
			try
			{
				for (int i = 0; i < MAC_code.Length - 2; i += 2)
				{
					Mac = Mac + MAC_code.Substring(i, 2) + " : ";
				}
				Mac += MAC_code.Substring(MAC_code.Length - 2, 2);
				for (int j = 0; j < cbxDevicesMac.Items.Count; j++)
				{
					if (cbxDevicesMac.Items[j].ToString() == Mac.ToUpper())
					{
						return;
					}
				}
				cbxDevicesMac.Items.RemoveAt(cbxDevicesMac.Items.Count - 1);
				cbxDevicesMac.Items.Insert(0, Mac.ToUpper());
			}
			catch
			{
			}
			cbxDevicesMac.Text = Mac.ToUpper();
			UpdateCommSettings();
			PIN_code = "12345678";
		}

		/// <summary>
		/// Moves an address to the top of the MAC list, like ADD_MAC but leaving the PIN and COM
		/// lists alone, then shows and saves it. MAC needs at least 10 characters, and the box text
		/// needs 12 once the separators are removed.
		/// </summary>
		private void ADD_MAC_View(string MAC)
		{
			if (InvokeRequired)
			{
				Invoke(new InvokeADD_MAC_View(ADD_MAC_View), MAC);
				return;
			}
			string Mac = "";
			for (int i = 0; i < 9; i += 2)
			{
				Mac = Mac + MAC.Substring(i, 2) + " : ";
			}
			Mac += cbxDevicesMac.Text.Replace(" : ", "").Substring(10, 2);
			int allItem = 0;
			for (int j = 0; j < cbxDevicesMac.Items.Count; j++)
			{
				if (Mac == cbxDevicesMac.Items[j].ToString())
				{
					cbxDevicesMac.Items.RemoveAt(j);
					continue;
				}
				allItem++;
				if (allItem == cbxDevicesMac.Items.Count && cbxDevicesMac.Items.Count == 5)
				{
					cbxDevicesMac.Items.RemoveAt(cbxDevicesMac.Items.Count - 1);
				}
			}
			cbxDevicesMac.Items.Insert(0, Mac);
			cbxDevicesMac.Text = Mac;
			UpdateCommSettings();
		}

		/// <summary>
		/// Returns whether MAC matches the box text once separators, spaces and case are ignored.
		/// On a match, MAC_code takes the box value. Off the UI thread, the result comes back
		/// through Invoke.
		/// </summary>
		private bool getMACandPIN(string MAC, string PIN)
		{
			bool result = false;
			if (InvokeRequired)
			{
				result = (bool)Invoke(new InvokegetMACandPIN(getMACandPIN), MAC, PIN);
			}
			else if (cbxDevicesMac.Text.Replace(" : ", "").Trim().ToUpper() == MAC.ToUpper().Trim())
			{
				MAC_code = cbxDevicesMac.Text.Replace(" : ", "").Trim().ToUpper();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Appends each byte as a decimal number on its own line, so bytes 2 and 255 give the lines
		/// "2" and "255". File.Exists is false for a directory path, so CreateDirectory always
		/// runs, and it does nothing for a directory that already exists.
		/// </summary>
		public void Wirtertxt(byte[] package, string filePath)
		{
			if (!File.Exists(getFilePath(filePath, 2)))
			{
				Directory.CreateDirectory(getFilePath(filePath, 2));
			}
			StreamWriter streamWriter = new StreamWriter(filePath, append: true);
			for (int i = 0; i < package.Length; i++)
			{
				streamWriter.WriteLine(package[i].ToString());
			}
			streamWriter.Close();
		}

		/// <summary>
		/// Returns one System.IO.Path view of filePath chosen by mode; mode 2, the one used here,
		/// gives the directory. Modes outside 0 to 9 return the input unchanged.
		/// </summary>
		public string getFilePath(string filePath, int mode)
		{
			switch (mode)
			{
			case 0:
				filePath = Path.GetFullPath(filePath);
				break;
			case 1:
				filePath = Path.GetPathRoot(filePath);
				break;
			case 2:
				filePath = Path.GetDirectoryName(filePath);
				break;
			case 3:
				filePath = Path.GetFileName(filePath);
				break;
			case 4:
				filePath = Path.GetFileNameWithoutExtension(filePath);
				break;
			case 5:
				filePath = Path.GetExtension(filePath);
				break;
			case 6:
				filePath = Path.ChangeExtension(filePath, "txt");
				break;
			case 7:
				filePath = Path.Combine(filePath, "path1\\path2");
				break;
			case 8:
				filePath = Path.GetTempPath();
				break;
			case 9:
				filePath = Path.GetTempFileName();
				break;
			case 10:
				Path.GetRandomFileName();
				break;
			}
			return filePath;
		}

		/// <summary>
		/// Reads two hex digits per byte into a 6-byte array, so "A1B2C3D4E5F6" gives 161, 178,
		/// 195, 212, 229, 246. Shorter text leaves trailing zeros; more than 12 digits or an odd
		/// count throws.
		/// </summary>
		private byte[] stringHextoByte(string Hex)
		{
			byte[] bytes = new byte[6];
			string[] hexTexts = new string[6];
			int index = 0;
			for (int i = 0; i < Hex.Length; i += 2)
			{
				hexTexts[index] = "0x" + Hex.Substring(i, 2);
				bytes[index] = (byte)Convert.ToInt32(hexTexts[index], 16);
				index++;
			}
			return bytes;
		}

		/// <summary>
		/// Off the UI thread, it reposts itself with BeginInvoke and clears OnMaster. On the UI
		/// thread, every in-range device sets MasterGetMAC, which ends DoWork's mode 1 wait. While
		/// mode 1 is selected and a download has started, an unpaired device gets the PC PIN
		/// (12345678 if the box is empty) and its serial port service enabled, once. At any other
		/// time, the device's PIN is revoked.
		/// </summary>
		private void MyBTWin32Events_InRange(object sender, BluetoothWin32RadioInRangeEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange), new object[2] { sender, e });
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
					Guid serialPortService = BluetoothService.SerialPort;
					e.Device.SetServiceState(serialPortService, state: true);
					Thread.Sleep(20);
					spaired = true;
				}
			}
			else
			{
				BluetoothSecurity.RevokePin(e.Device.DeviceAddress);
			}
		}

		/// <summary>
		/// Same pairing step as the in-range handler, for authentication requests and on the UI
		/// thread. Outside a mode 1 download it just returns without revoking.
		/// </summary>
		private void AuthHandler(object sender, BluetoothWin32AuthenticationEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<BluetoothWin32AuthenticationEventArgs>(AuthHandler), new object[2] { sender, e });
				return;
			}
			MasterGetMAC = e.Device.DeviceAddress.ToString();
			if (cbxDownload.SelectedIndex != 1 || !startMaster)
			{
				return;
			}
			if (e.Device.Authenticated)
			{
				spaired = false;
			}
			else
			{
				if (txtPCPin.Text == "")
				{
					txtPCPin.Text = "12345678";
				}
				if (!spaired && BluetoothSecurity.SetPin(e.Device.DeviceAddress, txtPCPin.Text))
				{
					Guid serialPortService = BluetoothService.SerialPort;
					e.Device.SetServiceState(serialPortService, state: true);
					Thread.Sleep(20);
					spaired = true;
				}
			}
		}

		/// <summary>
		/// Disposing components also disposes what the designer registered with it: hComm,
		/// toolTip1, errorProvider1 and imlMain.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The order of cbxDownload's three items fixes the mode numbers used
		/// everywhere. hComm starts at 115200 with a 3000 ms read timeout. The PIN boxes start with
		/// texts that ReadComSetting and ReadBTPIN overwrite when they load or default the
		/// settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSendApplication));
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
			this.sspMain = new System.Windows.Forms.StatusStrip();
			this.tssClock = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsbMain = new System.Windows.Forms.ToolStripProgressBar();
			this.imlMain = new System.Windows.Forms.ImageList(this.components);
			this.bgwRemote = new System.ComponentModel.BackgroundWorker();
			this.panCancel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblMsg = new System.Windows.Forms.Label();
			this.btnSend = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.hComm = new System.IO.Ports.SerialPort(this.components);
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.gbxCommunication.SuspendLayout();
			this.sspMain.SuspendLayout();
			this.panCancel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.errorProvider1).BeginInit();
			this.SuspendLayout();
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
			this.gbxCommunication.Location = new System.Drawing.Point(8, 9);
			this.gbxCommunication.Name = "gbxCommunication";
			this.gbxCommunication.Size = new System.Drawing.Size(472, 170);
			this.gbxCommunication.TabIndex = 173;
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
			this.txtPCPin.Location = new System.Drawing.Point(336, 132);
			this.txtPCPin.MaxLength = 8;
			this.txtPCPin.Name = "txtPCPin";
			this.txtPCPin.Size = new System.Drawing.Size(93, 23);
			this.txtPCPin.TabIndex = 186;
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
			this.chkOtherConnect.Location = new System.Drawing.Point(281, 30);
			this.chkOtherConnect.Name = "chkOtherConnect";
			this.chkOtherConnect.Size = new System.Drawing.Size(124, 20);
			this.chkOtherConnect.TabIndex = 185;
			this.chkOtherConnect.Text = "Other Connect";
			this.chkOtherConnect.UseVisualStyleBackColor = true;
			this.chkOtherConnect.CheckedChanged += new System.EventHandler(this.chkOtherConnect_CheckedChanged);
			// 
			// lblPCMac
			// 
			this.lblPCMac.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblPCMac.Location = new System.Drawing.Point(336, 98);
			this.lblPCMac.Name = "lblPCMac";
			this.lblPCMac.Size = new System.Drawing.Size(219, 23);
			this.lblPCMac.TabIndex = 184;
			this.lblPCMac.Text = "AA : BB :  CC : DD : EE : FF";
			this.lblPCMac.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPCMac.Visible = false;
			// 
			// txtDevicesPIN
			// 
			this.txtDevicesPIN.BackColor = System.Drawing.SystemColors.Window;
			this.errorProvider1.SetError(this.txtDevicesPIN, "Please enter 4 character Length !!");
			this.txtDevicesPIN.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.errorProvider1.SetIconPadding(this.txtDevicesPIN, 5);
			this.txtDevicesPIN.Location = new System.Drawing.Point(111, 132);
			this.txtDevicesPIN.MaxLength = 8;
			this.txtDevicesPIN.Name = "txtDevicesPIN";
			this.txtDevicesPIN.Size = new System.Drawing.Size(93, 23);
			this.txtDevicesPIN.TabIndex = 183;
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
			this.lblDevicePIN.Location = new System.Drawing.Point(9, 135);
			this.lblDevicePIN.Name = "lblDevicePIN";
			this.lblDevicePIN.Size = new System.Drawing.Size(100, 16);
			this.lblDevicePIN.TabIndex = 182;
			this.lblDevicePIN.Tag = "PIN Code :";
			this.lblDevicePIN.Text = "PIN Code :";
			this.lblDevicePIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDevicePIN.Visible = false;
			// 
			// lblDeviceMac
			// 
			this.lblDeviceMac.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDeviceMac.ForeColor = System.Drawing.Color.Black;
			this.lblDeviceMac.Location = new System.Drawing.Point(9, 101);
			this.lblDeviceMac.Name = "lblDeviceMac";
			this.lblDeviceMac.Size = new System.Drawing.Size(100, 16);
			this.lblDeviceMac.TabIndex = 179;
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
			this.cbxDevicesMac.Location = new System.Drawing.Point(111, 98);
			this.cbxDevicesMac.Name = "cbxDevicesMac";
			this.cbxDevicesMac.Size = new System.Drawing.Size(219, 23);
			this.cbxDevicesMac.TabIndex = 178;
			this.cbxDevicesMac.Text = "AA : BB :  CC : DD : EE : FF";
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
			this.cbxDownload.Location = new System.Drawing.Point(111, 28);
			this.cbxDownload.Name = "cbxDownload";
			this.cbxDownload.Size = new System.Drawing.Size(150, 24);
			this.cbxDownload.TabIndex = 65;
			this.cbxDownload.SelectedIndexChanged += new System.EventHandler(this.cbxDownload_SelectedIndexChanged);
			// 
			// lblDownload
			// 
			this.lblDownload.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDownload.ForeColor = System.Drawing.Color.Black;
			this.lblDownload.Location = new System.Drawing.Point(9, 32);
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
			this.cbxComport.Location = new System.Drawing.Point(111, 62);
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
			this.cbxBaudrate.Location = new System.Drawing.Point(323, 62);
			this.cbxBaudrate.Name = "cbxBaudrate";
			this.cbxBaudrate.Size = new System.Drawing.Size(100, 24);
			this.cbxBaudrate.TabIndex = 63;
			// 
			// lblBaudrate
			// 
			this.lblBaudrate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBaudrate.ForeColor = System.Drawing.Color.Black;
			this.lblBaudrate.Location = new System.Drawing.Point(187, 66);
			this.lblBaudrate.Name = "lblBaudrate";
			this.lblBaudrate.Size = new System.Drawing.Size(130, 16);
			this.lblBaudrate.TabIndex = 62;
			this.lblBaudrate.Tag = "Baudrate :";
			this.lblBaudrate.Text = "Baudrate :";
			this.lblBaudrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblComport
			// 
			this.lblComport.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblComport.ForeColor = System.Drawing.Color.Black;
			this.lblComport.Location = new System.Drawing.Point(9, 66);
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
			this.sspMain.Location = new System.Drawing.Point(0, 268);
			this.sspMain.Name = "sspMain";
			this.sspMain.Size = new System.Drawing.Size(488, 24);
			this.sspMain.TabIndex = 174;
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
			this.panCancel.Controls.Add(this.label1);
			this.panCancel.Controls.Add(this.btnCancel);
			this.panCancel.Controls.Add(this.lblMsg);
			this.panCancel.Controls.Add(this.btnSend);
			this.panCancel.Location = new System.Drawing.Point(8, 190);
			this.panCancel.Name = "panCancel";
			this.panCancel.Size = new System.Drawing.Size(472, 70);
			this.panCancel.TabIndex = 177;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 16);
			this.label1.TabIndex = 170;
			// 
			// btnCancel
			// 
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCancel.ImageIndex = 11;
			this.btnCancel.ImageList = this.imlMain;
			this.btnCancel.Location = new System.Drawing.Point(317, 39);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(169, 28);
			this.btnCancel.TabIndex = 168;
			this.btnCancel.Tag = "Cancel Download";
			this.btnCancel.Text = "Cancel Download";
			this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Visible = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblMsg
			// 
			this.lblMsg.ForeColor = System.Drawing.Color.Blue;
			this.lblMsg.Location = new System.Drawing.Point(8, 6);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(458, 28);
			this.lblMsg.TabIndex = 169;
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnSend
			// 
			this.btnSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSend.ImageIndex = 22;
			this.btnSend.ImageList = this.imlMain;
			this.btnSend.Location = new System.Drawing.Point(152, 39);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(169, 28);
			this.btnSend.TabIndex = 167;
			this.btnSend.Tag = "Start Download";
			this.btnSend.Text = "Start Download";
			this.btnSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnSend.UseVisualStyleBackColor = true;
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// hComm
			// 
			this.hComm.BaudRate = 115200;
			this.hComm.ReadTimeout = 3000;
			// 
			// frmSendApplication
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(488, 292);
			this.Controls.Add(this.panCancel);
			this.Controls.Add(this.sspMain);
			this.Controls.Add(this.gbxCommunication);
			this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSendApplication";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "Send Application";
			this.Text = "Send Application";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSendApplication_FormClosing);
			this.Load += new System.EventHandler(this.frmSendApplication_Load);
			this.gbxCommunication.ResumeLayout(false);
			this.gbxCommunication.PerformLayout();
			this.sspMain.ResumeLayout(false);
			this.sspMain.PerformLayout();
			this.panCancel.ResumeLayout(false);
			this.panCancel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
