/*
 * Receives an application package from a device over a serial link (a direct or USB virtual COM
 * port, or a Bluetooth serial port) and saves it as a .ZAC or .GAB file. Connection and output
 * settings are kept in the SETTINGS table of a Jet database beside the executable. They form one
 * main record plus three parallel lists (device MAC, PIN, COM) whose entries share an index with
 * cbxDevicesMac's items, so every insert or removal must touch all three together. Load restores
 * the controls while started is true, so the handlers this fires do not write back; after that,
 * many control handlers call UpdateCommSettings, which rewrites every record. Send validates the
 * inputs and starts bgwRemote: DoWork opens the shared hComm port, runs a fixed command and reply
 * handshake, and collects 103-byte packets into agx, and RunWorkerCompleted joins them and writes
 * the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;
using InTheHand.Net;
using System.Diagnostics;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;
using System.Runtime.InteropServices;
using AutoUpdate;

namespace RenraTro {
    public partial class frmUploadZAC : Form
    {

  

        /// <summary>
        /// Set by btnSend_Click only after validation (PIN exactly 8 characters, MAC exactly 12
        /// characters once the " : " separators are removed), then read by the worker for
        /// BtEvent.Connect and by SendBT_settings. Being static, the values are shared by every
        /// instance of the form.
        /// </summary>
        static public string devicePIN, deviceMAC;

        public bool Z9000_in_ConnectingSeat;

        private BluetoothWin32Authentication bwa;
        private BluetoothWin32Events MyBTWin32Events;

        /// <summary>
        /// Every dbinit call opens this file as the Jet data source, so all the settings readers
        /// and writers in this form share the same SETTINGS table.
        /// </summary>
        private string m_DevFile = Application.StartupPath + @"\settings.dat";
        /// <summary>
        /// Used only in RunWorkerCompleted, to write the assembled package to disk.
        /// </summary>
        private ZAC zac = new ZAC();
        /// <summary>
        /// Stays true through construction and Initialize, so the SelectedIndexChanged,
        /// CheckedChanged and TextChanged events raised while saved values are restored return
        /// early from UpdateCommSettings instead of overwriting the record being read. The Load
        /// handler clears it once Initialize finishes.
        /// </summary>
        private bool started = true;
        /// <summary>
        /// Copied from cbxDownload.SelectedIndex by its change handler; the worker switches on it.
        /// Any value other than 0 or 1 takes the worker's default branch, which leaves COM exactly
        /// as typed and _Result at 0.
        /// </summary>
        private int Download_Mode = -1;//0:RS232/USB VCOM 1:BT Master
        /// <summary>
        /// Filled by SendBT_settings and exposed through the MAC and PIN properties. MAC_PIN
        /// formats MAC_code for the list, and the worker compares deviceMAC against it to decide
        /// whether to take the port name from BT.deviceCom.
        /// </summary>
        private string MAC_code = "";
        private string PIN_code = "";
        /// <summary>
        /// Written unchanged as the first request in SendBT_settings; the reply to it is checked
        /// against ACK.
        /// </summary>
        private byte[] send_BT_param = new byte[15] { 0x02, 0x73, 0x65, 0x6E, 0x64, 0x20, 0x42, 0x54, 0x20, 0x70, 0x61, 0x72, 0x61, 0x6D, 0x03 };//send BT param
        /// <summary>
        /// SendBT_settings compares received replies against this frame, over as many bytes as
        /// actually arrived.
        /// </summary>
        private byte[] ACK = new byte[] { 0x02, 0x41, 0x43, 0x4B, 0x03 };
        private byte[] ack = { 0x41, 0x43, 0x4B };
        private byte[] NAK = new byte[] { 0x02, 0x4E, 0x41, 0x4B, 0x03 };
        /// <summary>
        /// Compared against a 3-byte reply in the length switch of SendBT_settings.
        /// </summary>
        private byte[] USB = { 0x02, 0x55, 0x03 };
        private byte[] send_BT_settings = new byte[14] { 0x02, 0x50, 0x49, 0x4E, 0x3A, 0, 0, 0, 0, 0, 0, 0, 0, 0x03 };
        /// <summary>
        /// The five leading bytes and the final byte are fixed; the six zero bytes at offsets 5 to
        /// 10 are overwritten with the local MAC address by SendBT_settings before the frame is
        /// sent.
        /// </summary>
        private byte[] send_BT_Mac = new byte[12] { 0x02, 0x4D, 0x41, 0x43, 0x3A, 0, 0, 0, 0, 0, 0, 0x03 };
        /// <summary>
        /// The eight zero bytes at offsets 5 to 12 receive the ASCII bytes of devicePIN in
        /// SendBT_settings; the first five bytes and the last byte are fixed.
        /// </summary>
        private byte[] send_BT_Pin = new byte[14] { 0x02, 0x50, 0x49, 0x4E, 0x3A, 0, 0, 0, 0, 0, 0, 0, 0, 0x03 };  //PIN: Command ,lens 9
        /// <summary>
        /// Six-byte prefix expected at the start of the 13-byte slave reply; the six MAC bytes
        /// follow at offsets 6 to 11.
        /// </summary>
        private byte[] Read_SBT_Mac = new byte[] { 0x02, 0x53, 0x4D, 0x41, 0x43, 0x3A }; //read slave  bt mac
        /// <summary>
        /// Six-byte prefix expected at the start of the 15-byte master reply; the eight PIN bytes
        /// follow at offsets 6 to 13.
        /// </summary>
        private byte[] Read_MBT_Pin = new byte[] { 0x02, 0x4D, 0x50, 0x49, 0x4E, 0x3A }; //read master bt pin
        /// <summary>
        /// One port name per cbxDevicesMac slot, at the same index as the item and as its
        /// PIN_Code_Record entry. ReadBTCOM reloads it, ADD_MAC moves an entry together with its
        /// MAC, and getBTCOM reads or writes the selected slot.
        /// </summary>
        public List<string> RecordBTComPort = new List<string>() { "COM", "COM", "COM", "COM", "COM" };
        /// <summary>
        /// PIN per device slot, indexed like cbxDevicesMac.Items. ReadBTPIN may also leave the PC
        /// PIN as a sixth entry, and cbxDevicesMac_SelectedIndexChanged indexes into it directly,
        /// so it must never be shorter than the item list.
        /// </summary>
        private List<string> PIN_Code_Record = new List<string>();//create PIN code list
        /// <summary>
        /// Chooses how many reply bytes SendBT_settings waits for after the ACK: 1 expects the
        /// 13-byte MAC reply, 2 the 15-byte PIN reply; any other value reports -1 and keeps the ACK
        /// bytes in the buffer.
        /// </summary>
        private int BT_Mode = -1;//1:slave 2:master

        /// <summary>
        /// SetColor marks a MAC or PIN field that is being edited or is incomplete;
        /// UpdateCommSettings puts SetColorEnd back on both fields once the settings are saved.
        /// </summary>
        private Color SetColor = SystemColors.Highlight;
        private Color SetColorEnd = SystemColors.Window;

     

        /// <summary>
        /// for BT master
        /// </summary>
        private string MasterMAC = "";
        /// <summary>
        /// Overwritten with the reporting device's address by the in-range and authentication
        /// handlers, and cleared at every Send click.
        /// </summary>
        private string MasterGetMAC = "";
        /// <summary>
        /// Two-way link used by getBTCOM: when empty it is loaded from the selected slot of
        /// RecordBTComPort, otherwise its value is stored into that slot.
        /// </summary>
        public string recrodCom = "";

        /// <summary>
        /// The single port behind PortOpen, WritePort, every ReadPort overload and PortClose. The
        /// worker may replace it with BtEvent.BTport after a successful Bluetooth connect, after
        /// which the same helpers act on that port.
        /// </summary>
        public SerialPort hComm = new SerialPort();
        /// <summary>
        /// The in-range and authentication handlers pair only while this is true and Bluetooth
        /// Master (index 1) is selected. Changing the interface and closing the form both clear it.
        /// </summary>
        private bool onMasterRun = false;
        /// <summary>
        /// SeachMaster spins until this or MasterExit becomes true; the in-range handler clears it
        /// when it re-posts itself to the UI thread.
        /// </summary>
        private bool OnMaster = false;
        /// <summary>
        /// Set whenever the interface selection changes; SeachMaster checks it at several points
        /// and returns as soon as it sees true.
        /// </summary>
        private bool MasterExit = false;
        private bool OtherConnect = false;
        /// <summary>
        /// Set after SetPin succeeds, so later events for the same unpaired device do not pair
        /// again; cleared when an already authenticated device reports in.
        /// </summary>
        private bool spaired = false;
        private bool onBtEvent = false;
        /// <summary>
        /// Set by btnSend_Click when Bluetooth Master is the chosen interface.
        /// </summary>
        private bool startMaster;

        /// <summary>
        /// Holds at most one connection at a time: dbinit replaces and opens it, and dbRelease
        /// closes it and sets it to null. Each reader and writer opens and releases its own
        /// connection, which is why UpdateCommSettings calls the three list writers before it opens
        /// its own.
        /// </summary>
        private System.Data.OleDb.OleDbConnection cnn;
        /// <summary>
        /// Reader of the most recent SELECT; each method reads only its first row to learn whether
        /// the named setting exists.
        /// </summary>
        private System.Data.OleDb.OleDbDataReader dbReader;
        private bool IsOpen;
        /// <summary>
        /// Written at the very end of DoWork (true only when _Result ended at 0) and read by
        /// RunWorkerCompleted to decide whether to build and save the file.
        /// </summary>
        private bool upload_result;
        /// <summary>
        /// Set by the Cancel button and by FormClosing, cleared at the start of DoWork, and checked
        /// before each packet read in the receive loop.
        /// </summary>
        private bool exitDownload;
        /// <summary>
        /// Only the value 1 makes the worker probe for the cradle before the handshake; any other
        /// value goes straight to the handshake.
        /// </summary>
        private int useCradleIR;

        /// <summary>
        /// Shared receive buffer. Each ReadPort overload replaces it with a new array holding only
        /// the bytes that arrived, so callers test its Length to tell a timeout from a full reply.
        /// On a closed port the overloads return without touching it, leaving the previous
        /// contents.
        /// </summary>
        private byte[] g_cReceBuf = new byte[0];
        /// <summary>
        /// Cleared at the start of each run; the receive loop adds one 103-byte copy per packet.
        /// </summary>
        private List<byte[]> agx = new List<byte[]>();
        /// <summary>
        /// Bytes 0 to 4 hold the typed password in the default code page, and btnSend_Click sets
        /// byte 5 to 0x0D (carriage return) before the worker sends all six bytes.
        /// </summary>
        private byte[] Password = new byte[6];
        /// <summary>
        /// Taken from cbxBaudrate on Send. The port is first opened at 9600, and the worker
        /// switches to this rate only after the optional cradle step.
        /// </summary>
        private int BaudRate = 115200;
        /// <summary>
        /// Target port name, copied from cbxComport on Send. The value "AUTO" makes the worker
        /// replace it with the port found by SearchDevice_VCOM; the Bluetooth branch may replace it
        /// with BT.deviceCom.
        /// </summary>
        private string COM = "";
        /// <summary>
        /// The twelve hex letters, in both cases, that cbxDevicesMac_KeyPress accepts besides
        /// digits and control keys.
        /// </summary>
        private char[] exMac_str = new char[] { 'a', 'b', 'c', 'd', 'e', 'f', 'A', 'B', 'C', 'D', 'E', 'F' };


        public void SendBT_settings()
        {
        }

        /// <summary>
        /// Configures a Bluetooth adapter over a USB serial port. It fills the MAC and PIN frames,
        /// opens usbCOM at 115200, sends the parameter request and checks for ACK, then reads a MAC
        /// reply (slave) or a PIN reply (master) according to BT_Mode. Result codes are -5 when
        /// nothing arrives, -4 when the first reply is not ACK, -1 when a prefix does not match,
        /// and 0 on success. Some reply lengths leave result unchanged, and the port is closed on
        /// every path.
        /// </summary>
        public void SendBT_settings(string usbCOM, ref int result)
        {
            // stringHextoByte needs an even number of hex digits; twelve digits give the six bytes
            // copied into offsets 5 to 10.
            System.Array.Copy(stringHextoByte(frmMain.Get_Localinformation()), 0, send_BT_Mac, 5, 6);
            byte[] data = Encoding.ASCII.GetBytes(devicePIN);
            // Exactly eight bytes are copied. A devicePIN shorter than 8 characters makes
            // Array.Copy throw, and a longer one is cut to its first 8 bytes.
            System.Array.Copy(data, 0, send_BT_Pin, 5, 8);

            // Always 115200 baud, no parity, 8 data bits, one stop bit, with RTS and DTR off,
            // whatever cbxBaudrate shows.
            if (PortOpen(usbCOM, 115200, Parity.None, 8, StopBits.One, false, false))
            {
                WritePort(send_BT_param, 0, send_BT_param.Length);
                // Waits up to 3 s for exactly 5 bytes; on timeout the buffer holds only what
                // arrived, possibly nothing.
                ReadPort(ref g_cReceBuf, 3000, 5);//read ACK
                if (g_cReceBuf.Length <= 0)
                {
                    result = -5;    //timeout
                }
                else
                {
                    // Compares only as many bytes as arrived, so a 3-byte reply matching the first
                    // 3 bytes of ACK passes this check.
                    if (!memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length))//判斷是否等於ACK
                    {
                        bgwRemote.ReportProgress((result = -4), frmMain.Message[59]);//not is BT Device                  
                        hComm.Close();
                        return;
                    }

                    // BT_Mode picks the expected reply size: 13 bytes (6-byte prefix plus 6 MAC
                    // bytes plus one more) or 15 bytes (6-byte prefix plus 8 PIN bytes plus one
                    // more), each within 500 ms.
                    if (BT_Mode == 0x01)//slave mode
                    {
                        ReadPort(ref g_cReceBuf, 500, 13); //read Mac                
                    }
                    else if (BT_Mode == 0x02)//master mode
                    {
                        ReadPort(ref g_cReceBuf, 500, 15);
                    }
                    else
                    {
                        bgwRemote.ReportProgress(result = -1, frmMain.Message[61]);//not is BT Device  
                    }

                    // Dispatches on how many bytes arrived: 14 does nothing, 3 is compared with
                    // USB, 13 is parsed as a MAC reply, 15 as a PIN reply. Any other count,
                    // including a short read after a timeout, falls to default and leaves result
                    // as it was.
                    switch (g_cReceBuf.Length)
                    {
                        case 14:

                            break;
                        case 3:// read USB
                            // A 3-byte reply equal to USB reports -1 with message 74; any other
                            // 3-byte reply leaves result untouched.
                            if (!memcmp(g_cReceBuf, 0, USB, 0, USB.Length))
                            {

                            }
                            else
                                bgwRemote.ReportProgress((result = -1), frmMain.Message[74]);//not is BT Device  
                            break;
                        case 13:// read mac

                            // The first six bytes must equal Read_SBT_Mac, otherwise -1 is
                            // reported and the port closed before returning.
                            if (!memcmp(g_cReceBuf, 0, Read_SBT_Mac, 0, Read_SBT_Mac.Length))//compare  02 53 4d 41 43 3A  
                            {
                                bgwRemote.ReportProgress((result = -1), frmMain.Message[60]);//not is BT Device  
                                hComm.Close();
                                return;
                            }

                            // Bytes 6 to 11 of the 13-byte reply become MAC_code as a hex string,
                            // while PIN_code takes the PIN entered on this form.
                            byte[] mac = new byte[6];
                            System.Array.Copy(g_cReceBuf, 6, mac, 0, 6);//antenna MAC

                            PIN_code = devicePIN;
                            MAC_code = frmMain.ToHexString(mac);
                            result = 0;
                            // After a valid MAC reply the PIN frame built at the top is sent, and
                            // up to 5 reply bytes are read within 3 s.
                            WritePort(send_BT_Pin, 0, send_BT_Pin.Length);
                            ReadPort(ref g_cReceBuf, 3000, 5);//read ACK
                            if (memcmp(g_cReceBuf, 0, ACK, 0, g_cReceBuf.Length))//判斷是否等於ACK
                            {
                                result = 0;

                            }

                            break;
                        case 15://read PIN

                            // Only the first six bytes are compared, so the trailing bytes of the
                            // 15-byte reply do not affect acceptance.
                            if (!memcmp(g_cReceBuf, 0, Read_MBT_Pin, 0, 6))//compare  02 4d 50 49 4E 3A   
                            {
                                bgwRemote.ReportProgress((result = -1), frmMain.Message[60]);//not is BT Device  
                                hComm.Close();
                                return;
                            }
                            // The local MAC frame is sent only once the PIN reply has passed its
                            // prefix check.
                            WritePort(send_BT_Mac, 0, send_BT_Mac.Length);

                            byte[] pin = new byte[8];
                            // Bytes 6 to 13 are the eight PIN characters; MAC_code keeps the MAC
                            // entered on this form.
                            System.Array.Copy(g_cReceBuf, 6, pin, 0, 8);//antenna PIN

                            PIN_code = Encoding.ASCII.GetString(pin);
                            MAC_code = deviceMAC;

                            // ADD_MAC_View switches to the UI thread itself, so this can run from
                            // the background worker.
                            ADD_MAC_View(MAC_code);

                            result = 0;


                            break;
                        default:
                            break;
                    }
                }



            }
            else
            {
                // Only a progress message is sent here; result keeps whatever value the caller
                // passed in.
                bgwRemote.ReportProgress(-1, frmMain.Message[18]);//COM Port open error
            }

            hComm.Close();
        }

        /// <summary>
        /// 連線DEBUG location
        /// </summary>
        /// <param name="message"></param>
        private void Bt_Message(String message)
        {
            // Hooked to BtEvent.Message in DoWork. Progress 0 leaves the bar alone and shows the
            // text in blue, because ProgressChanged moves the bar only for positive values and
            // turns the label red only for negative ones.
            bgwRemote.ReportProgress(0, message);
        }

        /// <summary>
        ///  find com port
        /// </summary>
        /// <param name="Mac"></param>
        /// <param name="recTimeOut"></param>
        /// <returns></returns>
        public List<string> searchComport(string Mac, int recTimeOut)
        {
            // Polls WMI's Win32_SerialPort class until at least one port's PNPDeviceID contains
            // the MAC, or recTimeOut milliseconds pass. It loops without pausing, and query
            // exceptions are swallowed so the next pass retries. The returned list holds the
            // DeviceID of every matching port from the first successful pass, or nothing after a
            // timeout.
            List<string> ComNum = new List<string>();
            ComNum.Clear();
            Stopwatch sw = new Stopwatch();
            SelectQuery s = new SelectQuery("Win32_SerialPort");
            ManagementObjectSearcher objOSDetails = new ManagementObjectSearcher(s);

            sw.Reset();
            sw.Start();
            while (sw.ElapsedMilliseconds < recTimeOut)
            {
                try
                {

                    foreach (var obj in objOSDetails.Get())
                    {
                        ManagementObject mo = (ManagementObject)obj;
                        Object DeviceID = mo.GetPropertyValue("DeviceID");
                        Object PNPDeviceID = mo.GetPropertyValue("PNPDeviceID");

                        // Only the MAC is upper-cased, so the match relies on PNPDeviceID already
                        // containing it in capitals, e.g. "AABBCCDDEEFF" with no separators.
                        if (PNPDeviceID.ToString().IndexOf(Mac.ToUpper()) > -1)//If you find a Mac is equal to ----- add to list
                        {
                            ComNum.Add(DeviceID.ToString());
                        }

                    }
                    if (ComNum.Count > 0)
                    {
                        break;//跳出窗口
                    }
                }
                catch
                {

                }
            }//while

            sw.Stop();
            return ComNum;

        }

        /// <summary>
        /// PIN code matching
        /// </summary>
        /// <param name="MAC"></param>
        /// <param name="PIN"></param>
        /// <returns>COM  num list</returns>
        private List<string> connectMaster(string MAC, string PIN)
        {

            // Registers PIN for the address, enables the serial port service on the device, then
            // calls searchComport repeatedly while the device is not authenticated and under 31 s
            // have passed. It returns the first non-empty port list found, or an empty list.
            BluetoothSecurity.SetPin(BluetoothAddress.Parse(MAC), PIN);

            BluetoothDeviceInfo bdi = new BluetoothDeviceInfo(BluetoothAddress.Parse(MAC));

            Guid serialPortService = BluetoothService.SerialPort;

            bdi.SetServiceState(serialPortService, true);
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            List<string> ComNum = new List<string>();
            BluetoothDeviceInfo bdi2 = new BluetoothDeviceInfo(BluetoothAddress.Parse(MAC));
            // Each searchComport call may itself take up to 30 s, so a second call can start near
            // the 30 s mark and the whole wait can stretch to about 60 s.
            while (!bdi2.Authenticated && sw.ElapsedMilliseconds < 31000)
            {
                ComNum = searchComport(MAC, 30000);
                if (ComNum.Count > 0)
                {
                    break;
                }
            }
            sw.Stop();
            return ComNum;

        }

        /// <summary>
        /// write to .txt file
        /// </summary>
        /// <param name="wirtertxt">byte</param>
        /// <param name="filePath">下載地址</param>
        public static void Wirtertxt(byte[] wirtertxt, string filePath)
        {


            // Appends to filePath a line with the byte count, then one line per byte in upper-case
            // hex with no zero padding: 10 is written as "0xA " and 255 as "0xFF ". The containing
            // directory is created first.
            string DataString = "";
            // File.Exists returns false for a directory, so this branch runs even when the folder
            // exists; CreateDirectory does nothing when the folder is already there. A filePath
            // with no directory part yields an empty name, which CreateDirectory rejects with an
            // exception.
            if (!File.Exists(getFilePath(filePath, 2)))//存放地址不存在 假如使用絕對路徑 getFilePath(filePath,1)
            {
                System.IO.Directory.CreateDirectory(getFilePath(filePath, 2));
            }

            StreamWriter sw = new StreamWriter(filePath, true);//第二個參數 true表示 新增
            sw.WriteLine("總數total : " + wirtertxt.Length.ToString());//寫入告示
            for (int i = 0; i < wirtertxt.Length; i++)                //寫入資料
            {

                // Convert.ToString(value, 16) gives lower-case digits without padding, hence the
                // ToUpper and the one-digit output for values below 16.
                DataString = "0x" + Convert.ToString(wirtertxt[i], 16).ToUpper() + " ";
                sw.WriteLine(DataString);
            }
            sw.Close();
        }

        /// <summary>
        /// get file path
        /// </summary>
        /// <param name="filePath">full path</param>
        /// <param name="mode">
        /// 0.path.GetFullPath ;將相對路徑轉換絕對路徑 
        /// 1.path.GetPathRoot ;驅動器代號 
        /// 2.path.GetDirectoryName ;包含檔名的目錄名稱 (此方法為截斷式返回結果，故在路徑結尾如果為\時，會返回\字符串以前的內容。例:c:\\tmp\\ 返回c:\\tmp，但c:\\tmp\\r則返回c:\\tmp\\。) 
        /// 3.path.GetFileName ;檔名和副檔名 
        /// 4.path.GetFileNameWithoutExtension ;檔名，不包含副檔名 
        /// 5.path.GetExtension ;副檔名 
        /// 6.path.ChangeExtension ; 改變副檔名 如需變為檔名請使用 System.IO.File.Move(路徑+舊名,目

        /// 錄+新檔名) 。
        /// 7.path.Combine ; 將兩個字串結合成一個路徑。 
        /// 8.path.GetTempPath ;暫存檔路徑 
        /// 9.path.GetTempFileName ;暫存產生的隨機檔名路徑 
        /// 10.path.GetRandomFileName ;只有隨機檔名，沒有路徑 
        /// </param>
        /// <returns>string</returns>
        public static string getFilePath(string filePath, int mode)
        {

            // Applies the System.IO.Path call selected by mode and returns the result; any mode
            // outside 0 to 10 returns filePath unchanged. Example for mode 2: "C:\a\b.txt" becomes
            // "C:\a".
            switch (mode)
            {
                case 0:
                    filePath = System.IO.Path.GetFullPath(filePath);
                    break;
                case 1:
                    filePath = System.IO.Path.GetPathRoot(filePath);
                    break;
                case 2:
                    filePath = System.IO.Path.GetDirectoryName(filePath);
                    break;
                case 3:
                    filePath = System.IO.Path.GetFileName(filePath);
                    break;
                case 4:
                    filePath = System.IO.Path.GetFileNameWithoutExtension(filePath);
                    break;
                case 5:
                    filePath = System.IO.Path.GetExtension(filePath);
                    break;
                // The new extension is always "txt", whatever the old one was.
                case 6:
                    filePath = System.IO.Path.ChangeExtension(filePath, "txt"); //如需改變 系統位置需改用 系統移動 System.IO.File.Move(入口+檔名, 出口+新檔名);
                    break;
                case 7:
                    // Always appends the same two fixed relative folder names to filePath.
                    filePath = System.IO.Path.Combine(filePath, @"path1\path2"); //注意使用雙\\，𨤳不小心變更換其他通行碼。舉例 \n 如果不使用\\而是使用\則\n會當成換行 
                    break;
                case 8:
                    filePath = System.IO.Path.GetTempPath();
                    break;
                case 9:
                    filePath = System.IO.Path.GetTempFileName();
                    break;
                case 10:
                    System.IO.Path.GetRandomFileName();
                    break;

            }
            return filePath;
        }//getFilePath()

        /// <summary>
        /// Turns a hex string into six bytes, two characters per byte: "0A1B2C3D4E5F" gives 0x0A,
        /// 0x1B, 0x2C, 0x3D, 0x4E, 0x5F. An odd length makes Substring throw, more than twelve
        /// digits overruns the six-element arrays, and fewer than twelve leaves the remaining bytes
        /// at zero.
        /// </summary>
        private byte[] stringHextoByte(string Hex)
        {
            byte[] result = new byte[6];
            string[] hexParts = new string[6];
            int index = 0;
            for (int i = 0; i < Hex.Length; i += 2)
            {
                hexParts[index] = "0x" + Hex.Substring(i, 2);
                result[index] = (byte)Convert.ToInt32(hexParts[index], 16);
                index++;
            }
            return result;
        }



        /// <summary>
        /// Only builds the controls; settings are loaded later by the Load handler.
        /// </summary>
        public frmUploadZAC()
        {
            InitializeComponent();
        }




        private void gbxCommunication_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enables the COM list only when the check box is ticked. Under Bluetooth Master, ticking
        /// it hides the device MAC and PIN fields and rebuilds the port list without AUTO;
        /// unticking restores them with AUTO. The current settings are then saved, though nothing
        /// is written while started is still true during loading.
        /// </summary>
        private void chkOtherConnect_CheckedChanged(object sender, EventArgs e)
        {
            cbxComport.Enabled = chkOtherConnect.Checked;
            switch (cbxDownload.SelectedIndex)
            {
                case 0://RS232/USB VCOM          
                    ReflashCommInfo(true);//IncludeAUTO    
                    txtPCPin.Visible = false;
                    break;
                case 1://Bluetooth Master        
                    cbxDevicesMac.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    lblDeviceMac.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    txtDevicesPIN.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    lblDevicePIN.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    txtPCPin.Visible = false;
                    ReflashCommInfo(chkOtherConnect.Checked == false);//no include AUTO 
                    break;
            }
            // ReflashCommInfo can leave the text empty; selecting index 0 then needs at least one
            // entry in the list, or it throws.
            if (cbxComport.Text == "")
            {
                cbxComport.SelectedIndex = 0;
            }
            UpdateCommSettings();
        }

        /// <summary>
        /// Runs once after construction. Initialize restores the saved settings while started is
        /// still true, then started is cleared so later edits are saved.
        /// </summary>
        private void frmUploadAGX_Load(object sender, EventArgs e)
        {
            List<string> PortNames = new List<string>();
            // Each pair shares one spot because only one of them is shown at a time: txtPCPin over
            // txtDevicesPIN, lblPCMac over cbxDevicesMac, and btnCancel over btnSend, where
            // ControlStatus shows btnCancel during a transfer.
            txtPCPin.Location = txtDevicesPIN.Location;
            lblPCMac.Location = cbxDevicesMac.Location;
            btnCancel.Location = btnSend.Location;

            GetSerialPortNames(ref PortNames);   ///* Get COM ports 

            errorProvider1.Clear();
            Initialize();
            started = false;
            Show();
            txtPassword.Focus();

            try
            {
                if (Convert.ToString(cbxDevicesMac.GetType()) == Convert.ToString(typeof(ComboBox)))
                {
                    ComboBox mycontrol = cbxDevicesMac;
                    // GotFocus strips the separators so the 12-digit form can be edited; LostFocus
                    // runs ADD_MAC to validate, reformat and store the entry.
                    mycontrol.LostFocus += MacCbx_LostFocus;
                    mycontrol.GotFocus += MacCbx_GotFocus;
                }
            }
            catch
            {
            }
        }

        private void MacCbx_LostFocus(object sender, EventArgs e)
        {
            // ADD_MAC shows a message box for a malformed MAC or short PIN, so leaving the field
            // with bad text pops up that message.
            ADD_MAC();
        }
        private void MacCbx_GotFocus(object sender, EventArgs e)
        {
            // "AA : BB : CC : DD : EE : FF" becomes "AABBCCDDEEFF", which fits the 12-character
            // MaxLength set by the key handler.
            cbxDevicesMac.Text = cbxDevicesMac.Text.Replace(" : ", "").Trim().ToUpper();
        }



        /// <summary>
        /// Shows the controls for the chosen interface. Index 0 hides every Bluetooth field and
        /// offers AUTO; index 1 shows the MAC and PIN fields unless Other Connect is ticked. Both
        /// cases set MasterExit so a pending SeachMaster wait stops. The handler then records
        /// Download_Mode, makes sure a MAC slot is selected, and saves.
        /// </summary>
        private void cbxDownload_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbxDownload.SelectedIndex)
            {
                case 0://RS232/USB VCOM            
                    cbxDownload.Enabled = false;
                    ReflashCommInfo(true);//IncludeAUTO 
                    MasterExit = true;
                    onMasterRun = false;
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
                case 1://Bluetooth Master           
                    cbxDownload.Enabled = (chkOtherConnect.Checked == true) ? true : false;
                    ReflashCommInfo(chkOtherConnect.Checked == false);//no include AUTO 
                    // Lets any SeachMaster wait that is still running return; onMasterRun is also
                    // cleared further down.
                    MasterExit = true;

                    lblDeviceMac.Text = "Device Mac :";


                    if (cbxComport.Text == "")
                    {
                        cbxComport.SelectedIndex = 0;
                    }

                    cbxComport.Enabled = chkOtherConnect.Checked;
                    lblPCMac.Visible = false;
                    cbxDevicesMac.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    lblDeviceMac.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    txtDevicesPIN.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    lblDevicePIN.Visible = (chkOtherConnect.Checked == true) ? false : true;
                    txtPCPin.Visible = false;
                    chkOtherConnect.Visible = true;
                    onMasterRun = false;
                    cbxDownload.Enabled = true;
                    lblMsg.Text = "";
                    btnSend.Visible = true;
                    break;
                default:

                    break;
            }
            // The worker reads Download_Mode rather than the combo box, so this copy must be
            // updated on every change.
            Download_Mode = cbxDownload.SelectedIndex;
            DeviceMacControl();
            UpdateCommSettings();
            cbxDownload.Enabled = true;
        }

        /// <summary>
        /// Sets exitDownload because the worker's packet loop watches that flag; CancelAsync only
        /// sets CancellationPending. The port is closed and the settings saved last.
        /// </summary>
        private void frmUploadZAC_FormClosing(object sender, FormClosingEventArgs e) {
            exitDownload = true;
            onMasterRun = false;
            if (bgwRemote.IsBusy) {
                bgwRemote.CancelAsync();
            }
            PortClose();
            UpdateCommSettings();
        }

        /// <summary>
        /// Rebuilds the port list each time the drop-down is pressed, so ports plugged in since the
        /// form opened show up. AUTO is offered for the serial interface, or for Bluetooth Master
        /// when Other Connect is not ticked.
        /// </summary>
        private void cbxComport_MouseDown(object sender, MouseEventArgs e) {
            if (cbxDownload.SelectedIndex == 0) {
                ReflashCommInfo(true);
            } else {
                ReflashCommInfo(chkOtherConnect.Checked == false);
            }
        }
        private void btnFile_Directory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FolderChoiceDialog = new System.Windows.Forms.FolderBrowserDialog();
            ReleaseFocus();
            // Any result other than Cancel stores the chosen folder and saves; on Cancel the
            // previous path stays.
            if (FolderChoiceDialog.ShowDialog() != DialogResult.Cancel)
            {
                txtFile_Directory.Text = FolderChoiceDialog.SelectedPath;
                UpdateCommSettings();
            }

            FolderChoiceDialog.Dispose();
            FolderChoiceDialog = null;
        }

        private void txtFile_FileName_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke saves the settings, which opens the database four times: once in each
            // of the three list writers and once for the main record.
            UpdateCommSettings();
        }

        private void chkPassword_CheckedChanged(object sender, EventArgs e) {
            ReleaseFocus();
            // Character 42 is '*', which masks the input; character 0 turns masking off.
            txtPassword.PasswordChar = (chkPassword.Checked) ? ((char)42) : ((char)0);
        }

        /// <summary>
        /// Opens fn through the Jet 4.0 OLE DB provider into cnn. Failures are rethrown, so callers
        /// see the open error; every caller follows with dbRelease.
        /// </summary>
        private void dbinit(string fn)
        {
            try
            {
                cnn = new System.Data.OleDb.OleDbConnection("provider=microsoft.jet.oledb.4.0;data source=" + fn);
                cnn.Open();
            }
            catch
            {
                throw;
            }
        }

        private void dbRelease()
        {
            // Throws if cnn is already null, which is why ReadComSetting checks for null before
            // calling this.
            cnn.Close();
            cnn = null;
        }

        /// <summary>
        /// length is used as the end index, not a count: memset(ref d, 0, 2, 5) clears indexes 2, 3
        /// and 4. The callers here pass offset 0, where both readings agree.
        /// </summary>
        private void memset(ref byte[] data, byte value, int offset, int length)
        {
            for (int i = offset; i < length; i++)
            {
                data[i] = value;
            }
        }

        /// <summary>
        /// Returns true when length bytes match from the given offsets, stopping at the first
        /// difference. Either array shorter than its offset plus length throws
        /// IndexOutOfRangeException, so callers check the received length first, e.g. a 5-byte
        /// reply against a 5-byte reference.
        /// </summary>
        private bool memcmp(byte[] source, int source_offset, byte[] target, int target_offset, int length)
        {
            bool b = true;

            for (int i = 0; i < length; i++)
            {
                if (source[source_offset + i] != target[target_offset + i])
                {
                    b = false;
                }
                if (b == false) break;
            }
            return b;
        }

        private string ArrayToPrompting(byte[] data, int offset, int length)
        {
            // The whole array is converted from the system default code page to UTF-8 and decoded,
            // whatever offset and length say; this mirrors PromptingToArray, which encodes in the
            // default code page.
            byte[] data1 = Encoding.Convert(Encoding.Default, Encoding.UTF8, data);
            string s = Encoding.UTF8.GetString(data1);
            // Text stops at the first NUL, so zero padding after a stored value is dropped.
            int iTemp = s.IndexOf("\0");

            if (iTemp >= 0)
            {
                s = s.Substring(0, iTemp);
            }

            return s;
        }

        private void PromptingToArray(string str, ref byte[] data, bool reset)
        {
            // The string is encoded in the system default code page. With reset the array is
            // reallocated to the exact size; without it the caller's array is zeroed and the bytes
            // copied to its start. Example: "12345" into the 6-byte Password leaves byte 5 free.
            // Bytes beyond the array length make Array.Copy throw.
            byte[] bStr = Encoding.Unicode.GetBytes(str);
            byte[] bStr1 = Encoding.Convert(Encoding.Unicode, Encoding.Default, bStr);

            if (reset)
            {
                data = new byte[bStr1.Length];
            }

            memset(ref data, 0x00, 0, data.Length);
            Array.Copy(bStr1, 0, data, 0, bStr1.Length);
        }

        private void Initialize()
        {
            // Defaults are set before ReadComSetting so that a missing or short settings record
            // still leaves 115200 baud and the first interface selected. Setting cbxDownload here
            // fires its handler, whose save is blocked by started.
            frmMain.LanguageSetting(this);
            cbxBaudrate.SelectedIndex = 0;
            cbxDownload.SelectedIndex = 0;
            ReflashCommInfo();
            ReadComSetting();
        }

        private void ReleaseFocus()
        {
            lblComport.Focus();
        }

        /// <summary>
        /// Rebuilds the port list with AUTO always first. The previous choice is kept if that port
        /// is still listed; otherwise AUTO is selected, so an unplugged COM7 falls back to AUTO.
        /// </summary>
        private void ReflashCommInfo()
        {
            List<string> myComPorts = new List<string>();
            string cbxPortName = cbxComport.Text;
            GetSerialPortNames(ref myComPorts);
            cbxComport.Items.Clear();
            cbxComport.Text = "";

            for (int i = 0; i < myComPorts.Count; i++)
            {
                cbxComport.Items.Add(myComPorts[i]);
            }
            cbxComport.Items.Insert(0, "AUTO");

            if (cbxComport.Items.Count > 0)
            {
                if (cbxComport.Items.IndexOf(cbxPortName) >= 0)
                {
                    cbxComport.Text = cbxPortName;
                }
                else
                {
                    cbxComport.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Loads the 'Upload ZAC' record written by UpdateCommSettings: a string split on \x03 into
        /// COM, baud rate, interface index, output folder, file name, MAC slot, Other Connect flag,
        /// and COM again. At least five fields are needed; anything less, a missing row, or a
        /// failure while loading the lists sends control to the defaults branch. Non-numeric text
        /// in the third field throws out of this method, because those parses are outside the try.
        /// </summary>
        private void ReadComSetting()
        {
            System.Data.OleDb.OleDbCommand cm;
            string[] cmdStrAry = new string[] { };
            bool isFind = false;
            string Content = "";

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Upload ZAC';";
            dbReader = cm.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] bTemp = (byte[])dbReader["Content"];
                Content = this.ArrayToPrompting(bTemp, 0, bTemp.Length);
                // StringSplitOptions.None keeps empty fields, so an empty folder or file name
                // still holds its position.
                cmdStrAry = Content.Split(new string[] { "\x03" }, StringSplitOptions.None);
                cm = null;

                dbRelease();

                if (cmdStrAry.Length >= 5)
                {
                    cbxComport.Text = cmdStrAry[0];
                    cbxBaudrate.Text = cmdStrAry[1];
                    // Stored values of 2 or more become 1, and only 1 up to Items.Count - 1 is
                    // accepted; so "3" becomes "1", and with a single interface item even 1 falls
                    // back to index 0.
                    if (int.Parse(cmdStrAry[2]) >= 2)//目前最大為 1 超過改為1
                    {
                        cmdStrAry[2] = "1";
                    }

                    if (int.Parse(cmdStrAry[2]) > 0 && int.Parse(cmdStrAry[2]) < cbxDownload.Items.Count)
                    {
                        cbxDownload.SelectedIndex = int.Parse(cmdStrAry[2]);
                    }
                    else if (cbxDownload.Items.Count > 0)
                    {
                        cbxDownload.SelectedIndex = 0;
                    }

                    txtFile_Directory.Text = cmdStrAry[3];
                    txtFile_FileName.Text = cmdStrAry[4];
                    // An empty stored name is replaced by the project-specific default, the same
                    // one the defaults branch uses.
                    if (txtFile_FileName.Text.Trim() == "")
                    {
                        if (frmMain.proj_alias == ZAC.PROJ_NAME.PRIRIRO)
                        {
                            txtFile_FileName.Text = "UploadGAB";
                        }
                        else
                        {
                            txtFile_FileName.Text = "UploadZAC";
                        }
                    }

                    // Ticking the box fires its CheckedChanged handler, which rebuilds the port
                    // list; field 7 is applied afterwards, so it takes precedence over the port
                    // that handler chose.
                    if (cmdStrAry.Length >= 7)
                    {
                        if (cmdStrAry[6] == "1")
                        {
                            chkOtherConnect.Checked = true;
                            if (cmdStrAry.Length >= 8)
                            {
                                cbxComport.Text = cmdStrAry[7];
                            }
                        }
                    }
                    try
                    {

                        // Selecting the MAC slot below reads PIN_Code_Record, so the PIN list must
                        // already be loaded; an index outside either list throws and falls through
                        // to the defaults branch.
                        ReadBTMAC();
                        ReadBTPIN();
                        ReadBTCOM();

                        // Setting the index fires SelectedIndexChanged. An index beyond either
                        // list throws and sends everything to the defaults below.
                        cbxDevicesMac.SelectedIndex = int.Parse(cmdStrAry[5]);
                        txtDevicesPIN.Text = PIN_Code_Record[int.Parse(cmdStrAry[5])];
                        isFind = true;

                    }
                    catch
                    {
                        isFind = false;
                    }
                }
            }
            // Reached with no row, with fewer than five fields, or after any exception in the list
            // loading above. cnn is still open only when no row was found, hence the null check.
            if (isFind == false)
            {
                cbxComport.SelectedIndex = 0;
                cbxBaudrate.SelectedIndex = 0;
                cbxDownload.SelectedIndex = 0;
                txtFile_Directory.Text = "";
                if (frmMain.proj_alias == ZAC.PROJ_NAME.PRIRIRO)
                {
                    txtFile_FileName.Text = "UploadGAB";
                }
                else
                {
                    txtFile_FileName.Text = "UploadZAC";
                }
                // The lists are loaded here too; PIN and COM first, because selecting the first
                // MAC reads both.
                if (cnn != null)
                {
                    dbRelease();
                }
                ReadBTPIN();
                ReadBTCOM();
                ReadBTMAC();
            }
        }

        /// <summary>
        /// Fills cbxDevicesMac from the 'BT MAC' record, where up to five \x03-separated entries
        /// are accepted. A missing row or more than five entries gives five placeholders, e.g. "A2
        /// : B2 : C2 : D2 : E2 : F2" for i = 2, and selects the first. An empty stored blob splits
        /// into one empty entry.
        /// </summary>
        private void ReadBTMAC()
        {
            System.Data.OleDb.OleDbCommand cm;
            string[] cmdStrAry = new string[] { };
            bool isFind = false;
            string Content = "";
            string item = "BT MAC";

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + item + "';";
            dbReader = cm.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] bTemp = (byte[])dbReader["Content"];
                Content = this.ArrayToPrompting(bTemp, 0, bTemp.Length);
                cmdStrAry = Content.Split(new string[] { "\x03" }, StringSplitOptions.None);

                if (cmdStrAry.Length <= 5)
                {
                    try
                    {
                        cbxDevicesMac.Items.Clear();
                        for (int i = 0; i < cmdStrAry.Length; i++)
                        {
                            cbxDevicesMac.Items.Add(cmdStrAry[i]);
                        }
                        isFind = true;
                    }
                    catch
                    {
                        isFind = false;
                    }
                }
                else
                {
                    isFind = false;
                }
            }
            if (isFind == false)
            {
                cbxDevicesMac.Items.Clear();
                for (int i = 1; i < 6; i++)
                {
                    // Selecting index 0 fires cbxDevicesMac_SelectedIndexChanged, which reads
                    // PIN_Code_Record, so the PIN list must already hold at least one entry.
                    cbxDevicesMac.Items.Add("A" + i.ToString() + " : B" + i.ToString() + " : C" + i.ToString() + " : D" + i.ToString() + " : E" + i.ToString() + " : F" + i.ToString());
                    cbxDevicesMac.SelectedIndex = 0;
                }
            }
            cm = null;
            dbRelease();
        }

        /// <summary>
        /// Up to 6 fields are accepted: one PIN per address, then the PC PIN. Otherwise default
        /// PINs are appended.
        /// </summary>
        private void ReadBTPIN()
        {
            // A stored record with more than six fields, or no record, appends five default PINs
            // stepping by 11111111: 12345678, 23456789, 34567900, 45679011, 56790122.
            // txtDevicesPIN then shows the first one and the PC PIN is set to 12345678.
            System.Data.OleDb.OleDbCommand cm;
            string[] cmdStrAry = new string[] { };
            bool isFind = false;
            string Content = "";
            string item = "BT PIN";

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + item + "';";
            dbReader = cm.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] bTemp = (byte[])dbReader["Content"];
                Content = this.ArrayToPrompting(bTemp, 0, bTemp.Length);
                cmdStrAry = Content.Split(new string[] { "\x03" }, StringSplitOptions.None);

                if (cmdStrAry.Length <= 6)
                {
                    try
                    {
                        PIN_Code_Record.Clear();
                        for (int i = 0; i < cmdStrAry.Length; i++)
                        {
                            PIN_Code_Record.Add(cmdStrAry[i]);
                        }
                        // With exactly six fields the last one is the PC PIN written by
                        // UpdateBTPIN; it also remains in PIN_Code_Record at index 5.
                        if(cmdStrAry.Length == 6)
                        {
                            txtPCPin.Text = cmdStrAry[5];
                        }
                        isFind = true;
                    }
                    catch
                    {
                        isFind = false;
                    }
                }
                else
                {
                    isFind = false;
                }
            }
            if (isFind == false)
            {
                int init = 12345678;
                for (int i = 1; i < 6; i++)
                {
                    PIN_Code_Record.Add(init.ToString());
                    init += 11111111;
                }

                txtDevicesPIN.Text = PIN_Code_Record[0];
                txtPCPin.Text = "12345678";
            }
            cm = null;
            dbRelease();
        }

        /// <summary>
        /// Replaces RecordBTComPort with the up to five \x03-separated entries of the 'BT COM'
        /// record. With no row or too many fields, five "COM" placeholders are appended to whatever
        /// the list already holds.
        /// </summary>
        private void ReadBTCOM()
        {
            System.Data.OleDb.OleDbCommand cm;
            string[] cmdStrAry = new string[] { };
            bool isFind = false;
            string Content = "";
            string item = "BT COM";

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + item + "';";
            dbReader = cm.ExecuteReader();

            if (dbReader.Read())
            {
                byte[] bTemp = (byte[])dbReader["Content"];
                Content = this.ArrayToPrompting(bTemp, 0, bTemp.Length);
                cmdStrAry = Content.Split(new string[] { "\x03" }, StringSplitOptions.None);

                if (cmdStrAry.Length <= 5)
                {
                    try
                    {
                        RecordBTComPort.Clear();
                        for (int i = 0; i < cmdStrAry.Length; i++)
                        {
                            RecordBTComPort.Add(cmdStrAry[i]);
                        }
                        isFind = true;
                    }
                    catch
                    {
                        isFind = false;
                    }
                }
                else
                {
                    isFind = false;
                }
            }
            if (isFind == false)
            {
                for (int i = 1; i < 6; i++)
                {
                    RecordBTComPort.Add("COM");


                }

            }
            cm = null;
            dbRelease();
        }

        /// <summary>
        /// Saves the main record and the three slot lists, doing nothing while started is true. The
        /// main record always starts with five fields; the MAC slot, Other Connect flag and COM are
        /// appended inside the try, e.g.
        /// "COM3\x03115200\x030\x03C:\out\x03UploadZAC\x032\x030\x03COM3". Each record is written
        /// as an upsert: a SELECT decides between INSERT and UPDATE.
        /// </summary>
        private void UpdateCommSettings()
        {
            if (started == true)
            {
                return;
            }

            System.Data.OleDb.OleDbCommand cm;
            byte[] bTemp = new byte[] { };
            bool isFind = false;
            string Content = "";

         

            Content = 
                cbxComport.Text + "\x03"
                + cbxBaudrate.Text + "\x03"
                + cbxDownload.SelectedIndex.ToString() + "\x03"
                + txtFile_Directory.Text + "\x03"
                + txtFile_FileName.Text + "\x03";

            try
            {
                // If anything in this block throws, the record written below keeps only the five
                // leading fields, and ReadComSetting then falls back to default MAC handling.
                Content = Content + cbxDevicesMac.SelectedIndex.ToString() + "\x03";
                if (chkOtherConnect.Checked)
                {
                    Content = Content + "1";
                }
                else
                {
                    Content = Content + "0";
                }

                Content = Content + "\x03" + cbxComport.Text;

                // The list writers run before this method opens its own connection, because each
                // of them opens and releases cnn.
                UpdateBTMAC();
                UpdateBTPIN();
                UpdateBTCOM();
            }
            catch
            {

            }

            // Encoded with the default code page into a fresh array, so ArrayToPrompting can
            // decode it when the record is read back.
            PromptingToArray(Content, ref bTemp, true);

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = 'Upload ZAC';";
            dbReader = cm.ExecuteReader();
            isFind = dbReader.Read();

            cm = null;
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;

            if (!isFind)
            {
                cm.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('Upload ZAC',@btyContent);";
            }
            else
            {
                cm.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = 'Upload ZAC';";
            }

            // OLE DB binds parameters by position, so the name only labels the single placeholder
            // in either statement.
            cm.Parameters.Add("@btyContent", System.Data.OleDb.OleDbType.Binary).Value = bTemp;
            cm.ExecuteNonQuery();
            cm = null;
            dbRelease();
            // A successful save clears the highlight that the key handlers put on the MAC and PIN
            // fields.
            txtDevicesPIN.BackColor = SetColorEnd;
            cbxDevicesMac.BackColor = SetColorEnd;

        }

        /// <summary>
        /// Joins every cbxDevicesMac item in upper case with \x03 between them and no trailing
        /// separator: two items give "AA : ...\x03CC : ...". With no items, the final indexer
        /// throws, the exception is caught, and an empty blob is stored.
        /// </summary>
        private void UpdateBTMAC()
        {
            System.Data.OleDb.OleDbCommand cm;
            bool isFind = false;
            byte[] bTemp = new byte[] { };
            string Contenmac = "";
            string item = "BT MAC";
          
            try{
                
                for (int i = 0; i < cbxDevicesMac.Items.Count - 1; i++){
                    Contenmac = Contenmac + cbxDevicesMac.Items[i].ToString().ToUpper() + "\x03";
                }
                Contenmac += cbxDevicesMac.Items[cbxDevicesMac.Items.Count - 1].ToString().ToUpper();

            }catch{
            }

            PromptingToArray(Contenmac, ref bTemp, true);

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + item + "';";
            dbReader = cm.ExecuteReader();
            isFind = dbReader.Read();

            cm = null;
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;

            if (!isFind)
            {
                cm.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + item + "',@btyContent);";
            }
            else
            {
                cm.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + item + "';";
            }

            cm.Parameters.Add("@btyContent", System.Data.OleDb.OleDbType.Binary).Value = bTemp;
            cm.ExecuteNonQuery();
            cm = null;
            dbRelease();

            
            
        }
        private void UpdateBTPIN()
        {
            System.Data.OleDb.OleDbCommand cm;
            bool isFind = false;
            byte[] bTemp = new byte[] { };
            string ContenPin = "";
            string item = "BT PIN";
            try{
                // One PIN per MAC item, each followed by \x03, then the PC PIN last; five items
                // therefore give the six-field record that ReadBTPIN reads back. If
                // PIN_Code_Record is shorter than the item list, the indexer throws and the
                // partial string is stored.
                for (int i = 0; i < cbxDevicesMac.Items.Count; i++){
                    ContenPin = ContenPin + PIN_Code_Record[i].ToUpper() + "\x03";
                }
                ContenPin += txtPCPin.Text.ToUpper().Trim();
            }
            catch{

            }

            PromptingToArray(ContenPin, ref bTemp, true);

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + item + "';";
            dbReader = cm.ExecuteReader();
            isFind = dbReader.Read();

            cm = null;
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;

            if (!isFind)
            {
                cm.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + item + "',@btyContent);";
            }
            else
            {
                cm.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + item + "';";
            }

            cm.Parameters.Add("@btyContent", System.Data.OleDb.OleDbType.Binary).Value = bTemp;
            cm.ExecuteNonQuery();
            cm = null;
            dbRelease();

        }
        /// <summary>
        /// Same layout as UpdateBTMAC, taking the first Items.Count entries of RecordBTComPort so
        /// the COM list stays aligned with the MAC list.
        /// </summary>
        private void UpdateBTCOM()
        {
            System.Data.OleDb.OleDbCommand cm;
            bool isFind = false;
            byte[] bTemp = new byte[] { };
            string ContenCom = "";
            string item = "BT COM";
            try{
                for (int i = 0; i < cbxDevicesMac.Items.Count - 1; i++){

                    ContenCom = ContenCom + RecordBTComPort[i].ToUpper() + "\x03";

                }
                ContenCom += RecordBTComPort[cbxDevicesMac.Items.Count - 1].ToUpper();
            }
            catch
            {
            }

            PromptingToArray(ContenCom, ref bTemp, true);

            dbinit(m_DevFile);
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;
            cm.CommandText = "SELECT * FROM SETTINGS WHERE Name = '" + item + "';";
            dbReader = cm.ExecuteReader();
            isFind = dbReader.Read();

            cm = null;
            cm = new System.Data.OleDb.OleDbCommand();
            cm.Connection = cnn;
            cm.CommandType = CommandType.Text;

            if (!isFind)
            {
                cm.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES ('" + item + "',@btyContent);";
            }
            else
            {
                cm.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = '" + item + "';";
            }

            cm.Parameters.Add("@btyContent", System.Data.OleDb.OleDbType.Binary).Value = bTemp;
            cm.ExecuteNonQuery();
            cm = null;
            dbRelease();

        }

        private delegate void MACandPIN();
        /// <summary>
        /// Formats MAC_code into the list style, e.g. "001122AABBCC" becomes "00 : 11 : 22 : AA :
        /// BB : CC". If the entry is already listed it returns with the text unchanged. Otherwise
        /// the last item is dropped, the new one inserted at the top and shown, the settings saved,
        /// and PIN_code reset to 12345678.
        /// </summary>
        private void MAC_PIN()
        {
            // Called from background code, so it re-enters itself on the UI thread through a
            // synchronous Invoke.
            if (cbxDevicesMac.InvokeRequired)
            {
                this.Invoke(new MACandPIN(MAC_PIN));
            }
            else
            {
                string Mac = "";
                try
                {
                    for (int i = 0; i < MAC_code.Length - 2; i += 2)
                    {
                        Mac = Mac + MAC_code.Substring(i, 2) + " : ";

                    }
                    Mac = Mac + MAC_code.Substring(MAC_code.Length - 2, 2);
                    for (int i = 0; i < cbxDevicesMac.Items.Count; i++)
                    {
                        if (cbxDevicesMac.Items[i].ToString() == Mac.ToUpper())
                        {
                            return;
                        }
                    }
                    // An empty MAC_code makes the Substring above throw; the catch then leaves Mac
                    // empty, and the text is cleared.
                    cbxDevicesMac.Items.RemoveAt(cbxDevicesMac.Items.Count - 1);
                    cbxDevicesMac.Items.Insert(0, Mac.ToUpper());
                }
                catch
                {
                }
                cbxDevicesMac.Text = Mac.ToUpper();
    
                this.UpdateCommSettings();
                PIN_code = "12345678";
            }
        }






        private delegate void InvokeMessage(string message);
        /// <summary>
        /// Invoke is synchronous, so a worker calling this waits until lblMsg shows the text.
        /// </summary>
        private void viewMessage(string message) {
            if (this.InvokeRequired) {
                this.Invoke(new InvokeMessage(viewMessage), new object[] { message });
            } else {
                this.lblMsg.Text = message;
            }
        }
        /// <summary>
        /// Like the parameterless overload, but AUTO is optional and the previous text is restored
        /// whenever it was non-empty, even if that port is no longer listed. With addAuto false and
        /// no serial ports the list stays empty and the selection is not touched.
        /// </summary>
        private void ReflashCommInfo( bool addAuto)
        {
            List<string> myComPorts = new List<string>();
            string cbxPortName = cbxComport.Text;
            GetSerialPortNames(ref myComPorts);

            cbxComport.Items.Clear();
            cbxComport.Text = "";

            for (int i = 0; i < myComPorts.Count; i++)
            {
                cbxComport.Items.Add(myComPorts[i]);
            }

            if (addAuto)
            {
                cbxComport.Items.Insert(0, "AUTO");
            }

            if (cbxComport.Items.Count > 0)
            {
                if (cbxPortName != "")
                {
                    cbxComport.Text = cbxPortName;
                }
                else
                {
                    cbxComport.SelectedIndex = 0;
                }
            }
        }

        private delegate void InvokeControlStatus(bool status);
        /// <summary>
        /// Lets DoWork re-enable the controls on success; the call blocks until the UI thread has
        /// run ControlStatus.
        /// </summary>
        private void ControlStatus_thread(bool status) {
            if (btnCancel.InvokeRequired) {
                this.Invoke(new InvokeControlStatus(ControlStatus_thread), new object[] { status });
            } else {
                ControlStatus(status);
            }
        }
        /// <summary>
        /// status false locks the form for a transfer: the folder button is hidden, the connection
        /// group disabled, and btnCancel (placed over btnSend in Load) shown; true reverses this.
        /// </summary>
        private void ControlStatus(bool status)
        {
            btnFile_Directory.Visible = status;
            gbxCommunication.Enabled = status;
            btnCancel.Visible = !status;

          

        }

        /// <summary>
        /// Reads the port names through Microsoft.VisualBasic's Computer.Ports and sorts them as
        /// strings, so "COM10" comes before "COM2". A null list is replaced, and any existing list
        /// is emptied first.
        /// </summary>
        public void GetSerialPortNames(ref List<string> PortNames)
        {
            if (PortNames == null)
            {
                PortNames = new List<string>();
            }
            PortNames.Clear();

            Computer myComputer = new Computer(); ;
            foreach (string s in myComputer.Ports.SerialPortNames)
            {
                PortNames.Add(s);
            }// Sort the Port Names (normally done by Serial Port)
            PortNames.Sort();

        }

        /// <summary>
        /// Applies the settings and opens hComm, returning and storing the open state in IsOpen. If
        /// hComm is already open, assigning PortName throws and the remaining settings are skipped,
        /// yet the second block still returns true, so the port keeps its old settings.
        /// </summary>
        public bool PortOpen(string Port, int BaudRate, System.IO.Ports.Parity Parity, int DataBits, System.IO.Ports.StopBits StopBits, bool RtsEnable, bool DtrEnable)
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
                // An already open port is not reopened; it still counts as success.
                if (!hComm.IsOpen)
                {
                    hComm.Open();
                }
                IsOpen = true;
                System.Threading.Thread.Sleep(1);
            }
            catch
            {
                IsOpen = false;
            }

            return IsOpen;
        }

        /// <summary>
        /// Does nothing when the port is closed, so calling it twice, or after a failed open, is
        /// harmless.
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

        /// <summary>
        /// Reports the last state recorded by PortOpen or PortClose rather than querying hComm.
        /// </summary>
        public bool PortStatus
        {
            get
            {
                return IsOpen;
            }
        }

        /// <summary>
        /// Returns false if the port is closed or the write throws; most callers here ignore the
        /// result and rely on the following read timing out instead.
        /// </summary>
        public bool WritePort(byte[] SendArray, int Offset, int Count)
        {
            if (!hComm.IsOpen)
            {
                return (false);
            }

            bool b;

            try
            {
                // Both buffers are emptied before every request, so stray bytes from an earlier
                // reply cannot be mistaken for the answer to this one.
                hComm.DiscardInBuffer();
                hComm.DiscardOutBuffer();
                hComm.WriteTimeout = 3000;
                hComm.Write(SendArray, Offset, Count);
                b = true;
            }
            catch
            {
                b = false;
            }

            return b;
        }

        /// <summary>
        /// Polls without pausing until exactly Count bytes have arrived or recTimeOut milliseconds
        /// pass, and returns only what arrived. Count 0 returns an empty array after one pass.
        /// label2 is cleared on the UI thread first, which lets the worker call this too.
        /// </summary>
        public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count)//根據資料長度接收
        {
            if (this.InvokeRequired) {
                this.Invoke(new InvokeMessage(s => label2.Text = s), new object[] { "" });
            } else {
                label2.Text = "";
            }
            if (!hComm.IsOpen)
            {
                return;
            }

            List<byte> byList = new List<byte>();
            int iRecvCount = Count;

            Stopwatch runtimer = new Stopwatch();

            runtimer.Reset();
            runtimer.Start();

            do
            {
                if (runtimer.ElapsedMilliseconds > recTimeOut)
                {
                    break;
                }

                if (hComm.BytesToRead > 0)
                {
                    byList.Add((byte)hComm.ReadByte());
                }
            } while (byList.Count != iRecvCount);
            runtimer.Stop();

            RecvBty = byList.ToArray();
        }


        /// <summary>
        /// With DataType false it reads until Count bytes arrive or the time runs out, ignoring
        /// read exceptions; every call in this form passes false. With DataType true the total
        /// length comes from the first byte plus 2, so a first byte of 0x10 means 18 bytes.
        /// </summary>
        public void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count, bool DataType)//根據資料長度接收
        {
            if (!hComm.IsOpen)
            {
                return;
            }

            List<byte> byList = new List<byte>();
            Stopwatch runtimer = new Stopwatch();

            runtimer.Reset();
            runtimer.Start();

            int iReadLength = (DataType == true) ? -1 : Count;

            do
            {
                if (runtimer.ElapsedMilliseconds > recTimeOut)
                {
                    break;
                }

                try
                {
                    if (hComm.BytesToRead > 0)
                    {
                        hComm.ReadTimeout = 3000;
                        byList.Add((byte)hComm.ReadByte());
                        if (DataType == true && iReadLength == -1)
                        {
                            iReadLength = byList[0] + 0x02;
                        }
                    }

                }
                catch
                {
                }
            } while (byList.Count < iReadLength);
            RecvBty = byList.ToArray();
        }

        /// <summary>
        /// Waits up to recTimeOut for data, then drains everything buffered. The stopwatch is not
        /// restarted, so once data arrives after the first 5 ms the loop ends on the next pass; the
        /// result is what was buffered at that moment. The worker uses this for the password reply.
        /// </summary>
        public void ReadPort(ref byte[] RecvBty, int recTimeOut)//接收到沒有資料為止
        {
            if (!hComm.IsOpen)
            {
                return;
            }

            List<byte> byList = new List<byte>();

            bool thisread = false;

            Stopwatch runtimer = new Stopwatch();

            runtimer.Reset();
            runtimer.Start();

            while (true)
            {

                if (!thisread)
                {

                    if (runtimer.ElapsedMilliseconds > recTimeOut)
                    {
                        break;
                    }
                }
                else
                {
                    // Elapsed time is measured from the start of the call, not from the first
                    // byte.
                    if (runtimer.ElapsedMilliseconds > 5)//讀取時間 ，提升速度
                    {
                        break;
                    }
                }
                if (hComm.BytesToRead > 0)
                {

                    if (!thisread)
                    {
                        thisread = true;
                    }

                    while (hComm.BytesToRead > 0)
                    {
                        byList.Add((byte)hComm.ReadByte());
                    }
                }

            }
            runtimer.Stop();

            RecvBty = byList.ToArray();
        }



        /// <summary>
        /// Vendor and product IDs that SearchDevice_VCOM formats as four hex digits and looks for
        /// in a USB device ID.
        /// </summary>
        private struct _HIDD
        {
            public UInt32 PID;
            public UInt32 VID;
        }


        /// <summary>
        /// Enumerates WMI USB controller associations, looks up each dependent PnP entity, and
        /// keeps those whose DeviceID has three backslash-separated parts starting with USB and
        /// whose middle part contains both IDs from the table. From such a device's Caption the
        /// text inside the first parentheses becomes COM, e.g. "USB Serial Device (COM5)" gives
        /// "COM5". It returns false and leaves COM unchanged when nothing matches.
        /// </summary>
        private bool SearchDevice_VCOM(_HIDD[] ID, ref string COM) {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");

            bool ret = false;

            foreach (ManagementObject result in searcher.Get()) {
                string dp = result["Dependent"].ToString();
                // The part after '=' is the quoted device ID; double quotes become single quotes
                // so it can be placed in the WQL WHERE clause.
                string ss = dp.Split('=')[1];
                ss = ss.Replace('\"', '\'');

                ManagementObjectSearcher s_sub = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity Where DeviceID = " + ss);
                if (ss.IndexOf("PID") > 0 && ss.IndexOf("VID") > 0) {
                    foreach (ManagementObject result_sub in s_sub.Get()) {
                        string[] sResult_sub = result_sub["DeviceID"].ToString().Split('\\', '\\');
                        if (sResult_sub.Length == 3 && (sResult_sub[0].ToUpper() == "USB" && sResult_sub[1].ToUpper().IndexOf("PID") >= 0 && sResult_sub[1].ToUpper().IndexOf("VID") >= 0)) {

                            bool isFind = false;
                            for (int i = 0; i < ID.Length; i++) {
                                // ToString("x4") pads to four digits, so 0x300 is looked for as
                                // "0300", after both sides are upper-cased.
                                if (sResult_sub[1].ToUpper().IndexOf(ID[i].PID.ToString("x4").ToUpper()) >= 0 && sResult_sub[1].ToUpper().IndexOf(ID[i].VID.ToString("x4").ToUpper()) >= 0) {
                                    isFind = true;
                                    break;
                                }
                            }
                            if (isFind) {

                                string s_com = result_sub["Caption"].ToString().Trim();
                                if (s_com.IndexOf("(COM") >= 0) {
                                    int start = s_com.IndexOf("(");
                                    int end = s_com.IndexOf(")");

                                    COM = s_com.Substring(start + 1, end - start - 1);

                                    ret = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                s_sub.Dispose();
                if (ret) {
                    break;
                }

            }
            searcher.Dispose();
            searcher = null;

            return ret;
        }

        /// <summary>
        /// Builds the per-packet acknowledgement from "AGXTRAN#", the zero-based index and a
        /// carriage return; index 5 gives the 10 bytes of "AGXTRAN#5\r".
        /// </summary>
        private byte[] AgxTranPackage(int index) {
            string s = "AGXTRAN#" + index.ToString() + "\r";
            byte[] bty = new byte[] { };
            PromptingToArray(s, ref bty, true);

            return bty;
        }


        /// <summary>
        /// Returns an empty string when the output can be written, message 7 for an empty folder or
        /// empty file name, and message 52 for a folder that does not exist. The file name is
        /// checked only once the folder exists.
        /// </summary>
        private string CheckOutputFile()
        {
            string s = "";

            if (txtFile_Directory.Text.Trim() == "")
            {
                s = frmMain.Message[7];
            }
            else
            {
                if (Directory.Exists(txtFile_Directory.Text))
                {
                    if (txtFile_FileName.Text.Trim() == "")
                    {
                        s = frmMain.Message[7];
                    }
                }
                else
                {
                    s = frmMain.Message[52];
                }
            }

            return s;
        }

 

        private void btnCancel_Click(object sender, EventArgs e) {
            // The packet loop checks exitDownload only between reads, so cancelling takes effect
            // after the current read returns, which may take up to 5 s.
            exitDownload = true;
            BT.Error_exit = true;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Checks run in this order, each returning early: output location (computed first,
            // reported later), MAC entry for Bluetooth Master, Bluetooth radio, PIN length, MAC
            // length. Only then are the baud rate and password prepared, the form locked, and the
            // worker started.
            string upload_OutFile_Result = CheckOutputFile();
            MasterGetMAC = "";
            lblMsg.Text = "";

            ReleaseFocus();
            if (cbxDownload.SelectedIndex == 1)
            {
                startMaster = true;
                // Stores the typed MAC and PIN as the top slot; invalid input has already shown a
                // message box, so the click just stops.
                if (ADD_MAC() == false)
                {
                    return;
                }
            }
            if (chkOtherConnect.Checked == false)
            {
                if (cbxDownload.SelectedIndex == 1 || cbxDownload.SelectedIndex == 2)
                {
                    // The radio check applies only when Other Connect is not ticked and a
                    // Bluetooth interface is selected.
                    if (BluetoothRadio.IsSupported == false)
                    {
                        lblMsg.Text = frmMain.Message[62];
                        return;
                    }
                }
            }
            if (upload_OutFile_Result != "")
            {
                System.Windows.Forms.MessageBox.Show(upload_OutFile_Result, frmMain.Message[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            upload_result = true;

            COM = cbxComport.Text;
            // Required for every interface, not only Bluetooth; the default text "12345678"
            // satisfies it, and SendBT_settings relies on devicePIN having 8 characters.
            if (this.txtDevicesPIN.Text.Length == 8)
            {
                devicePIN = txtDevicesPIN.Text;
            }
            else
            {
                lblMsg.Text = frmMain.Message[63];
                return;
            }
            // "AA : BB : CC : DD : EE : FF" reduces to 12 characters and is accepted; "AABBCC" is
            // rejected with message 64.
            if (cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim().Length == 12)
            {
                deviceMAC = cbxDevicesMac.Text.Replace(" : ", "").ToUpper().Trim();
            }
            else
            {
                lblMsg.Text = frmMain.Message[64];
                return;
            }
            if (cbxDownload.SelectedIndex == 1)
            {
                startMaster = true;
            }

            // cbxBaudrate is a drop-down list of numeric entries, so the parse only fails if
            // nothing is selected.
            BaudRate = int.Parse(cbxBaudrate.Text);

            // The buffer is zeroed and refilled without reallocation, so it stays 6 bytes: up to 5
            // password bytes, then the carriage return in byte 5.
            memset(ref Password, 0, 0, Password.Length);
            this.PromptingToArray(txtPassword.Text, ref Password, false);
            Password[5] = 0x0D;

            lblMsg.Text = "";
            // The progress bar switches to marquee style while connecting; RunWorkerCompleted
            // restores block style and a zero value.
            ControlStatus(false);
            tsbMain.Style = ProgressBarStyle.Marquee;
            tsbMain.MarqueeAnimationSpeed = 70;
            bgwRemote.RunWorkerAsync();

        }

        /// <summary>
        /// Receive the application packages from the device
        /// </summary>
        private void bgwRemote_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. It resolves the port (AUTO search or Bluetooth connect),
            // opens it at 9600, optionally probes the cradle, switches to the chosen baud rate,
            // checks the device version, sends the upload command and password, then receives
            // packets until the end marker. _Result is 0 while all goes well and each later phase
            // runs only then; negative values travel through ReportProgress as the percentage,
            // which turns the message red.
            byte[] tssAGXUP = { 0x41, 0x53, 0x4B, 0x50, 0x41, 0x53, 0x53, 0x57, 0x4F, 0x52, 0x44, 0x0D };
            byte[] tssVERSION = { 0x56, 0x45, 0x52, 0x53, 0x49, 0x4F, 0x4E, 0x0D };
            byte[] tssVerACK = { 0x56, 0x65, 0x72, 0x41, 0x43, 0x4B, 0x0D };
            byte[] tssAGX = { 0x41, 0x47, 0x58, 0x55, 0x50, 0x23, 0x0D };
            int[] BaudRateAry = { 115200, 57600, 38400, 19200, 9600 };
            byte[] tssv800 = { 0x76, 0x38, 0x30, 0x30, 0x30, 0x0D };
            byte[] tssV106 = { 0x56, 0x31, 0x30, 0x36, 0x0D };
            byte[] tssVZ9K = { 0x56, 0x5A, 0x39, 0x4B, 0x0D };
            byte[] tssOVER = { 0x4F, 0x56, 0x45, 0x52, 0x0D };//結束Upload命令過程
            byte[] OVERreplace = { 0x0F, 0x07, 0x33, 0x51 };
            int iProcessing = 0;
            int _Result = 0;

            _HIDD[] HIDD_Device = new _HIDD[1];
            HIDD_Device[0].VID = 0x24EA;
            HIDD_Device[0].PID = 0x300;


            // Connection messages from BtEvent reach lblMsg through Bt_Message.
            BT BtEvent = new BT();
            BtEvent.Message += new BT.btMessage(Bt_Message);//Debug message
            BT.Error_exit = false;
            Boolean isMaster = false;
            byte[] tssBuf;
            byte[] tssSendBuf;

            agx.Clear();
            exitDownload = false;

            switch (Download_Mode)
            {
                case 0://RS232/USB VCOM                  

                    // Only the literal AUTO, in any case and ignoring spaces, triggers the USB
                    // search; a failed search reports -1, and every later step is skipped.
                    if (COM.Trim().ToUpper() == "AUTO")
                    {
                        bgwRemote.ReportProgress(_Result = 0, frmMain.Message[8]);

                        if (SearchDevice_VCOM(HIDD_Device, ref COM) == false)
                        {
                            bgwRemote.ReportProgress(_Result = -1, frmMain.Message[9]);
                        }
                    }
                    break;
                case 1://Bluetooth Master
                    bgwRemote.ReportProgress(0, frmMain.Message[8]);
                    isMaster = true;//master search
                    if (isMaster)
                    {
                        bgwRemote.ReportProgress(0, frmMain.Message[72]);
                        // On success hComm is replaced by the port BtEvent opened, so PortOpen
                        // below finds it open and keeps its settings.
                        _Result = BtEvent.Connect(2, deviceMAC, devicePIN);
                        if (_Result == 0)
                        {
                            this.hComm = BtEvent.BTport;
                        }

                        if (deviceMAC != MAC_code)
                        {
                            COM = BT.deviceCom;
                        }
                    }
                    break;
                default:
                    break;
            }
            System.Threading.Thread.Sleep(500);
            if (_Result == 0)//find the device !!
            {
                // The port always starts at 9600; BaudRate is applied only after the cradle step.
                if (PortOpen(COM, 9600, Parity.None, 8, StopBits.One, false, false))
                {
                    #region 無線充電器連線 Equipped With Cradle IR

                    // OVERreplace[2] is set from the chosen baud rate, e.g. 38400 gives 0x34. The
                    // first byte of OVERreplace is then sent at each rate in BaudRateAry until a
                    // one-byte reply arrives within 300 ms. A reply equal to that byte counts as
                    // detected and the other three bytes are sent; any other byte gives -2;
                    // silence at every rate leaves -3.
                    if (useCradleIR == 1)
                    {
                        switch (BaudRate)
                        {
                            case 115200:
                                OVERreplace[2] = 0x36;
                                break;
                            case 57600:
                                OVERreplace[2] = 0x35;
                                break;
                            case 38400:
                                OVERreplace[2] = 0x34;
                                break;
                            case 19200:
                                OVERreplace[2] = 0x33;//default:0x32
                                break;
                            default:
                                OVERreplace[2] = 0x32;
                                break;
                        }

                        _Result = -3;
                        for (int i = 0; i < BaudRateAry.Length; i++)
                        {
                            hComm.BaudRate = BaudRateAry[i];
                            WritePort(OVERreplace, 0, 1);
                            ReadPort(ref g_cReceBuf, 300, 1, false);
                            if (g_cReceBuf.Length > 0)
                            {
                                if (g_cReceBuf[0] == 0x0F)
                                {
                                    _Result = 0;//Detect IR Cradle		                    
                                    WritePort(OVERreplace, 1, 3);
                                    System.Threading.Thread.Sleep(5);
                                    break;
                                }
                                else
                                {
                                    bgwRemote.ReportProgress(_Result = -2, frmMain.Message[10]);//開啟無線充電器失敗
                                    break;
                                }
                            }
                        }
                        if (_Result == -3)
                        {
                            bgwRemote.ReportProgress(_Result, frmMain.Message[11]);//Equipped With Cradle Fail
                        }
                    }
                    #endregion

                    if (_Result == 0)
                    {
                        // The transfer rate and RTS/DTR lines are set only now, after the port and
                        // any cradle are ready.
                        hComm.BaudRate = BaudRate;
                        hComm.RtsEnable = true;
                        hComm.DtrEnable = true;
                        System.Threading.Thread.Sleep(5);
                        bgwRemote.ReportProgress(_Result, frmMain.Message[56]);
                        #region _VERSION

                        bgwRemote.ReportProgress(0, "send version");
                        WritePort(tssVERSION, 0, tssVERSION.Length);
                        bgwRemote.ReportProgress(0, "Read version");
                        // Waits up to 10 s for 5 bytes, which must start with tssVZ9K or tssV106:
                        // a mismatch on both gives -2, fewer than 5 bytes gives -3.
                        ReadPort(ref g_cReceBuf, 10000, 5, false);
                        if (g_cReceBuf.Length >= 5)
                        {
                            if (!memcmp(tssVZ9K, 0, g_cReceBuf, 0, tssVZ9K.Length) && !memcmp(tssV106, 0, g_cReceBuf, 0, tssV106.Length))
                            {
                                bgwRemote.ReportProgress(_Result = -2, frmMain.Message[57]);//Device not correct or Communication Fail                   
                            }
                        }
                        else
                        {
                            bgwRemote.ReportProgress(_Result = -3, frmMain.Message[11]);
                        }

                        #endregion VERSION
                        if (_Result == 0)  //Upload Password
                        {
                            #region Upload agxup

                            bgwRemote.ReportProgress(0, "send agxup");
                            // The reply must be 12 bytes matching tssAGXUP within 1 s; only then,
                            // after a 100 ms pause, is the 6-byte password sent.
                            WritePort(tssAGX, 0, tssAGX.Length);
                            ReadPort(ref g_cReceBuf, 1000, 12, false);
                            bgwRemote.ReportProgress(0, " Read agxup");
                            if (g_cReceBuf.Length >= 12)
                            {
                                if (memcmp(tssAGXUP, 0, g_cReceBuf, 0, tssAGXUP.Length))
                                {
                                    System.Threading.Thread.Sleep(100);
                                    bgwRemote.ReportProgress(0, "send Password");
                                    WritePort(Password, 0, Password.Length);
                                    bgwRemote.ReportProgress(0, " Read Password");
                                    // The drain read returns what was buffered when data first
                                    // appeared; at least 6 bytes starting with tssv800 are
                                    // required, otherwise -2 with message 37.
                                    ReadPort(ref g_cReceBuf, 3000);


                                    if (g_cReceBuf.Length >= 6)
                                    {
                                        if (!memcmp(tssv800, 0, g_cReceBuf, 0, tssv800.Length))
                                        {
                                            bgwRemote.ReportProgress(_Result = -2, frmMain.Message[37]); //Upload Failed!     
                                        }
                                    }
                                    else
                                    {
                                        bgwRemote.ReportProgress(_Result = -2, frmMain.Message[37]); //Upload Failed!  
                                    }
                                }
                                else
                                {
                                    bgwRemote.ReportProgress(_Result = -2, frmMain.Message[57]);//Device not correct or Communication Fail                   
                                }
                            }
                            else
                            {
                                bgwRemote.ReportProgress(_Result = -3, frmMain.Message[11]);
                            }

                            #endregion
                        }
                    }
                    if (_Result == 0)
                    {
                        #region Padding

                        // After tssVerACK, each pass waits up to 5 s for a 103-byte packet, stores
                        // a copy, reports the running count and acknowledges it with
                        // AgxTranPackage(index). On the pass where iProcessing is 327 only 5 bytes
                        // are read, so at most 327 packets are taken before tssOVER must arrive.
                        // Any other size ends the loop with -3.
                        iProcessing = 0;
                        bgwRemote.ReportProgress(0, "send VerACK");
                        WritePort(tssVerACK, 0, tssVerACK.Length);//The ACK of Upload AGX command
                        do
                        {
                            if (exitDownload)
                            {
                                _Result = -1;
                                break;
                            }

                            if (iProcessing == 327)
                            {
                                ReadPort(ref g_cReceBuf, 5000, 5);
                            }
                            else
                            {
                                ReadPort(ref g_cReceBuf, 5000, 103);
                            }

                            if (g_cReceBuf.Length == 103)
                            {
                                tssBuf = new byte[g_cReceBuf.Length];
                                Array.Copy(g_cReceBuf, 0, tssBuf, 0, tssBuf.Length);
                                agx.Add(tssBuf);
                                // The progress value is the packet count; ProgressChanged moves
                                // the bar only while the count is within tsbMain.Maximum.
                                bgwRemote.ReportProgress(iProcessing + 1, frmMain.Message[43] + " " + (iProcessing + 1));
                                tssSendBuf = new byte[] { };
                                tssSendBuf = AgxTranPackage(iProcessing);
                                WritePort(tssSendBuf, 0, tssSendBuf.Length);
                                iProcessing++;
                            }
                            else
                            {
                                // An early tssOVER in reply to a 103-byte read is still accepted,
                                // after the read has waited out its 5 s timeout.
                                if (g_cReceBuf.Length == 5 && memcmp(tssOVER, 0, g_cReceBuf, 0, tssOVER.Length))
                                {
                                    break;//OVER 結束
                                }
                                else
                                {
                                    bgwRemote.ReportProgress(_Result = -3, frmMain.Message[57]);
                                    //Device not correct or Communication Fail      
                                }
                            }
                        } while (_Result == 0);

                        #endregion                            
                    }

                    // The cancel message replaces any earlier result, and _Result becomes -3, so
                    // nothing is saved.
                    if (exitDownload)
                    {
                        bgwRemote.ReportProgress(_Result = -3, frmMain.Message[53]);//"Cancel receive successfully!"
                    }
                    else
                        if (_Result == 0)
                        {
                            ControlStatus_thread(true);
                            bgwRemote.ReportProgress(0, frmMain.Message[54]);
                        }
                }
                else
                {
                    bgwRemote.ReportProgress(_Result = -3, frmMain.Message[18]);//Open COM Port Fail!
                }

                PortClose();
            }
            // This assignment is the only hand-off to RunWorkerCompleted, which reads
            // upload_result to decide whether to save agx.
            if (_Result == 0)
            {
                upload_result = true;
            }
            else
            {
                upload_result = false;
            }
        }

        private void bgwRemote_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Every ReportProgress call in this form passes a string, so UserState is never null
            // here.
            string message = e.UserState.ToString();

            // Zero and negative values leave the bar alone; a negative value is an error code and
            // only turns the message red.
            if (e.ProgressPercentage > 0 && e.ProgressPercentage <= this.tsbMain.Maximum)
            {
                this.tsbMain.Value = e.ProgressPercentage;
            }

            if (e.ProgressPercentage >= 0)
            {
                lblMsg.ForeColor = Color.Blue;
            }
            else
            {
                lblMsg.ForeColor = Color.Red;
            }
            lblMsg.Text = message;
        }

        private void bgwRemote_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Restores the bar and the controls, then on success joins the first 100 bytes of each
            // stored packet into one buffer and saves it. Fewer than 300 packets counts as a
            // failed receive and shows message 55 in red.
            bool download_AgxResult = false;
            this.tsbMain.Style = ProgressBarStyle.Blocks;
            try
            {
                this.tsbMain.MarqueeAnimationSpeed = 0;
            }
            catch
            {
            }
            this.tsbMain.Value = 0;
            ControlStatus(true);
            ReleaseFocus();
            if (upload_result)
            {
                if (agx.Count >= 300)
                {
                    // 327 packets give a 32,700-byte buffer; each packet's last 3 bytes are not
                    // copied.
                    byte[] bty = new byte[agx.Count * 100];
                    memset(ref bty, 0x00, 0, bty.Length);

                    for (int i = 0; i < agx.Count; i++)
                    {
                        Array.Copy(agx[i], 0, bty, i * 100, 100);
                    }

                         if (!download_AgxResult)
                        {
                            if (frmMain.proj_alias == ZAC.PROJ_NAME.PRIRIRO)
                            {
                                // The file is named from the chosen folder and file name, with
                                // .GAB for PRIRIRO and .ZAC otherwise.
                                zac.SaveUploadPackage_ToFile(txtFile_Directory.Text + "\\" + txtFile_FileName.Text + ".GAB", bty);
                            }
                            else
                            {
                                // The path is the folder, a backslash, the file name and the fixed
                                // extension, with no check here for an existing file.
                                zac.SaveUploadPackage_ToFile(txtFile_Directory.Text + "\\" + txtFile_FileName.Text + ".ZAC", bty);
                            }
                        }
                    
                    else
                    {
                        System.IO.FileStream fs = new System.IO.FileStream(Application.StartupPath + "\\1.dat", System.IO.FileMode.CreateNew);
                        fs.Write(bty, 0, bty.Length);
                        fs.Close();
                        fs = null;
                    }
                }
                else
                {
                    lblMsg.ForeColor = Color.Red;
                    lblMsg.Text = frmMain.Message[55];
                    /* Receive file failed!" */
                }
            }
        }



        public string MAC
        {
            get { return MAC_code; }
            set { MAC_code = value; }
        }
        public string PIN
        {
            get { return PIN_code; }
            set { PIN_code = value; }
        }


        private void cbxDevicesMac_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Limits typed input to the 12-digit form that GotFocus produces; only digits, control
            // keys and a to f in either case get through, and any accepted key highlights the
            // field. The tooltip is placed about 8 pixels per character along the text.
            cbxDevicesMac.MaxLength = 12;
            if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar == exMac_str[0] || e.KeyChar == exMac_str[1] || e.KeyChar == exMac_str[2] || e.KeyChar == exMac_str[3] || e.KeyChar == exMac_str[4] ||
                 e.KeyChar == exMac_str[5] || e.KeyChar == exMac_str[6] || e.KeyChar == exMac_str[7] || e.KeyChar == exMac_str[8] || e.KeyChar == exMac_str[9] || e.KeyChar == exMac_str[10] || e.KeyChar == exMac_str[11])
            {
                e.Handled = false;
                toolTip1.Hide(cbxDevicesMac);
                cbxDevicesMac.BackColor = SetColor;
                return;
            }
            e.Handled = true;
            toolTip1.Show("Plase enter [ 0 ~ 9 ] or [ A ~ F ]", this.cbxDevicesMac, cbxDevicesMac.Text.Length * 8, 23);
        }

        /// <summary>
        /// Loads the PIN stored for the chosen slot; its COM entry stays in the same slot.
        /// PIN_Code_Record must be longer than SelectedIndex.
        /// </summary>
        private void cbxDevicesMac_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxDevicesMac.SelectedIndex < 0) return;   // Mono raises this when the chosen item is removed
            // txtDevicesPIN follows the selected slot; the save is skipped while started is true
            // during loading.
            txtDevicesPIN.Text = PIN_Code_Record[cbxDevicesMac.SelectedIndex];
            UpdateCommSettings();
        }

        private void txtDevicesPIN_TextChanged(object sender, EventArgs e)
        {
            // Under 8 characters the field is flagged and highlighted; at 8 errorProvider1.Clear
            // removes the error from every control it covers, txtPCPin included.
            if (txtDevicesPIN.Text.Length < 8)
            {
                errorProvider1.SetError(txtDevicesPIN, "Please enter 8 character Length !!");
                txtDevicesPIN.BackColor = SetColor;
                return;
            }
            errorProvider1.Clear();
        }

        private void txtDevicesPIN_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace are let through; anything else is
            // swallowed and a tooltip shown.
            if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar))
            {
                if (txtDevicesPIN.Text.Length < 8)
                {
                    txtDevicesPIN.BackColor = SetColor;
                }
                e.Handled = false;
                toolTip1.Hide(txtDevicesPIN);
                return;
            }
            e.Handled = true;
            toolTip1.Show("Plase enter [ 0 ~ 9 ]", this.txtDevicesPIN, txtDevicesPIN.Text.Length * 8, 23);
        }

        private void txtDevicesPIN_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown fires before the key changes the text, so the length tested is the one
            // before the keystroke.
            if (txtDevicesPIN.Text.Length < 8)
            {
                txtDevicesPIN.BackColor = SetColor;
            }
        }

        /// <summary>
        /// Mac adrees view
        /// </summary>
        /// 

        private delegate void InvokeADD_MAC_View(string MAC);
        /// <summary>
        /// Builds the list entry from the first ten hex digits of MAC plus the last two digits of
        /// the current combo text: MAC "001122334455" with "AA : BB : CC : DD : EE : FF" showing
        /// gives "00 : 11 : 22 : 33 : 44 : FF". A matching item is removed, the last item is
        /// dropped when five are listed, and the new entry goes to the top and is saved.
        /// </summary>
        private void ADD_MAC_View(string MAC)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokeADD_MAC_View(ADD_MAC_View), new object[] { MAC });
            }
            else
            {
                string Mac = "";

                for (int i = 0; i < 9; i += 2)
                {
                    Mac = Mac + MAC.Substring(i, 2) + " : ";
                }
                Mac = Mac + cbxDevicesMac.Text.Replace(" : ", "").Substring(10, 2);
                int allItem = 0;
                for (int i = 0; i < cbxDevicesMac.Items.Count; i++)
                {

                    if (Mac == cbxDevicesMac.Items[i].ToString())
                    {
                        cbxDevicesMac.Items.RemoveAt(i);
                    }
                    else
                    {
                        allItem++;
                        if (allItem == cbxDevicesMac.Items.Count && cbxDevicesMac.Items.Count == 5)
                        {
                            cbxDevicesMac.Items.RemoveAt(cbxDevicesMac.Items.Count - 1);
                        }
                    }
                }
                cbxDevicesMac.Items.Insert(0, Mac);
                cbxDevicesMac.Text = Mac;
                this.UpdateCommSettings();
            }
        }

        /// <summary>
        /// Add the entered MAC address and PIN to the recent device list
        /// </summary>
        private bool ADD_MAC()
        {
            // Normalizes the typed MAC and checks it has 12 characters and that the PIN has at
            // least 4. The entry becomes slot 0 in all three parallel lists; an existing slot with
            // the same MAC is removed first, its COM carried over, otherwise the fifth slot is
            // dropped when the list is full. Returns false after showing a message box on invalid
            // input.
            bool isOkey = false;
            string TypeMac = "";
            string Mac = "";
            string COM = "";
            // Only " : " separators are removed; "AA:BB:CC:DD:EE:FF" keeps its colons, fails the
            // 12-character check and shows the MAC error.
            if (cbxDevicesMac.Text.ToUpper().IndexOf(':') > -1)
            {
                TypeMac = cbxDevicesMac.Text.Replace(" : ", "");
            }
            else
            {
                TypeMac = cbxDevicesMac.Text.ToUpper();
            }

            int allItem = 0;

            if (TypeMac.Length != 12)
            {
                MessageBox.Show(" Mac code  enter errors !");
            }
           
            else if (txtDevicesPIN.Text.Length < 4)
            {
                MessageBox.Show(" Pin code  enter errors !");
            }
          
            else
            {
                // Typed "aabbccddeeff" becomes "AA : BB : CC : DD : EE : FF": five pairs from
                // TypeMac, then the last pair from the combo text.
                for (int i = 0; i < (TypeMac.Length - 3); i += 2)
                {
                    Mac = Mac + TypeMac.Substring(i, 2) + " : ";
                }
                Mac = Mac + cbxDevicesMac.Text.Replace(" : ", "").Substring(10, 2).ToUpper();
                for (int i = 0; i < cbxDevicesMac.Items.Count; i++)
                {

                    if (Mac == cbxDevicesMac.Items[i].ToString())
                    {
                        cbxDevicesMac.Items.RemoveAt(i);
                        PIN_Code_Record.RemoveAt(i);
                        COM = RecordBTComPort[i];
                        RecordBTComPort.RemoveAt(i);

                    }
                    else
                    {
                        allItem++;
                    }
                }
                // allItem counts items that did not match; when no slot matched and five are
                // listed, the last slot is removed from all three lists, keeping their indexes
                // aligned.
                if (allItem == cbxDevicesMac.Items.Count && cbxDevicesMac.Items.Count == 5)
                {
                    cbxDevicesMac.Items.RemoveAt(cbxDevicesMac.Items.Count - 1);
                    PIN_Code_Record.RemoveAt(cbxDevicesMac.Items.Count);
                    RecordBTComPort.RemoveAt(cbxDevicesMac.Items.Count);
                }

                cbxDevicesMac.Items.Insert(0, Mac);
                PIN_Code_Record.Insert(0, txtDevicesPIN.Text);

                // A new MAC gets an empty COM entry; a MAC already listed keeps the port recorded
                // for it.
                RecordBTComPort.Insert(0, COM);
                cbxDevicesMac.Text = Mac;

                UpdateCommSettings();
                isOkey = true;
            }
            return isOkey;
        }

        private delegate void InvokebtCOM();

        /// <summary>
        /// Copies between recrodCom and the selected slot of RecordBTComPort, in whichever
        /// direction recrodCom's content calls for. With no slot selected the index -1 throws.
        /// </summary>
        private void getBTCOM()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokebtCOM(getBTCOM));
            }
            else
            {
                switch (recrodCom)
                {
                    case null:
                    case "":
                        recrodCom = RecordBTComPort[cbxDevicesMac.SelectedIndex].ToString();
                        break;
                    default:
                        RecordBTComPort[cbxDevicesMac.SelectedIndex] = recrodCom;
                        break;
                }
            }
        }

        private delegate void InvokeSendbutton();
        private void onSendbuootn()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokeSendbutton(onSendbuootn));
            }
            else
            {
                // PerformClick has no effect on a disabled button, so Send is enabled just for the
                // call. SeachMaster uses this to start the transfer once a port is found.
                btnSend.Enabled = true;
                btnSend.PerformClick();
                btnSend.Enabled = false;
            }
        }
        /// <summary>
        /// Pair an in-range device with the PC PIN code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyBTWin32Events_InRange(object sender, BluetoothWin32RadioInRangeEventArgs e)
        {
            // Off the UI thread it re-posts itself with BeginInvoke and clears OnMaster. On the UI
            // thread, with Bluetooth Master selected and onMasterRun set, it pairs an
            // unauthenticated device once, using the PC PIN (12345678 when empty), and enables its
            // serial port service.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<BluetoothWin32RadioInRangeEventArgs>(MyBTWin32Events_InRange), sender, e);
                OnMaster = false;
            }
            else
            {
                MasterGetMAC = e.Device.DeviceAddress.ToString();
                if (cbxDownload.SelectedIndex == 1 && onMasterRun == true)
                {
                    if (e.Device.Authenticated == true)
                    {
                        spaired = false;
                    }
                    else
                    {
                        if (txtPCPin.Text == "")
                            txtPCPin.Text = "12345678";

                        if (spaired == false)
                        {
                            if (BluetoothSecurity.SetPin(e.Device.DeviceAddress, txtPCPin.Text) == true)
                            {
                                Guid serialPortService = BluetoothService.SerialPort;
                                e.Device.SetServiceState(serialPortService, true);
                                Thread.Sleep(20);

                                spaired = true;
                            }
                        }
                    }
                }
            }
        }

        private void AuthHandler(object sender, BluetoothWin32AuthenticationEventArgs e)
        {
            // Same pairing logic as MyBTWin32Events_InRange, for authentication requests; unlike
            // that handler it never touches OnMaster.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<BluetoothWin32AuthenticationEventArgs>(AuthHandler), sender, e);
            }
            else
            {
                MasterGetMAC = e.Device.DeviceAddress.ToString();
                if (cbxDownload.SelectedIndex == 1 && onMasterRun == true)
                {
                    if (e.Device.Authenticated == true)
                    {
                        spaired = false;
                    }
                    else
                    {
                        if (txtPCPin.Text == "")
                            txtPCPin.Text = "12345678";

                        if (spaired == false)
                        {
                            if (BluetoothSecurity.SetPin(e.Device.DeviceAddress, txtPCPin.Text) == true)
                            {
                                Guid serialPortService = BluetoothService.SerialPort;
                                e.Device.SetServiceState(serialPortService, true);
                                Thread.Sleep(20);

                                spaired = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Master 搜尋計時器
        /// </summary>
        private void SeachMaster()
        {
            // Spins until OnMaster or MasterExit, showing the elapsed seconds, and returns on
            // MasterExit. If a master address is known and paired, it reuses the COM recorded in
            // the log file or searches WMI for up to 60 s; if unpaired, it pairs with PIN 12345678
            // through connectMaster. The first port found is logged and Send is clicked.
            string FilePath = "C:\\RecordMacCOM.log";
            string StrChars = "";
            int recTimeOut = 60000;
            List<string> ComNum = new List<string>();
            bool connectNotOk = false;
            ZAC.Rec_MAC_COM record = new ZAC.Rec_MAC_COM();

            #region 等待主機

            Stopwatch runtimer = new Stopwatch();

            runtimer.Reset();
            runtimer.Start();
            while (!OnMaster)
            {
                // viewMessage blocks until the UI thread has updated the label, so this loop runs
                // at the pace of the UI thread.
                viewMessage(frmMain.Message[78] + " " + (runtimer.ElapsedMilliseconds / 1000).ToString() + " sec");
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
            runtimer.Stop();

            #endregion

            #region connect BT

            string PIN = "12345678";

            if (MasterMAC != "")//MasterMAC不等於""是主機
            {
                BluetoothDeviceInfo bdi = new BluetoothDeviceInfo(BluetoothAddress.Parse(MasterMAC));

                if (bdi.Authenticated)
                {
                    #region 讀取上次主機COM
                    if (MasterExit) return;
                 
                    if (File.Exists(FilePath))
                    {
            
                        if (MasterExit) return;
                        // Reads the COM key from the section named by the MAC, with "COM" as the
                        // default; both "COM" and an empty value mean no port is recorded yet.
                        StrChars = Config.ContentReader(MasterMAC, "COM", "COM", FilePath).Trim();

                        try
                        {
                            switch (StrChars)
                            {
                                case "COM":
                                case "":
                                    viewMessage(frmMain.Message[68]);
                                    ComNum = searchComport(MasterMAC, recTimeOut);
                                    if (ComNum.Count <= 0)
                                    {
                                        connectNotOk = true;//連接不成功
                                    }
                                    if( MasterExit)
                                    {
                                        return;
                                    }
                                    break;
                                default:
                                    viewMessage(" Open last BT com : [" + StrChars + "]");
                                    // A port that opens at 115200 is taken as still valid; it is
                                    // closed again at once so the transfer can reopen it.
                                    if (!PortOpen(StrChars, 115200, Parity.None, 8, StopBits.One, false, false))
                                    {
                                        if(MasterExit) return;
                                        viewMessage("  Open last BT com  : [" + StrChars + "] fail");
                                        ComNum = searchComport(MasterMAC, recTimeOut);
                                        if (ComNum.Count <= 0)
                                        {
                                            connectNotOk = true;//連接不成功
                                        }
                                    }
                                    else
                                    {
                                        ComNum.Add(StrChars);
                                        PortClose();
                                        connectNotOk = false;
                                        if (MasterExit)  return;
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                            connectNotOk = true;
                        }

                    }
                    else
                    {
                        // No port recorded yet: search as for "COM" above.
                        ComNum = searchComport(MasterMAC, recTimeOut);
                        if (ComNum.Count <= 0)
                        {
                            connectNotOk = true;
                        }
                    }
                    #endregion

                }
                else
                {
                    connectNotOk = true;//連接不成功 未配對
                }

                // connectNotOk covers an unpaired device, an empty search result, and an exception
                // while reading or opening the recorded port.
                if (connectNotOk)//沒有讀到上次記錄用pin 配對 並重新產生紀錄
                {
            
                    ComNum = connectMaster(MasterMAC, PIN);
                }

                if (ComNum.Count > 0)//配對成功
                {
                    // Only the first matching port is used, and it is written to the log together
                    // with the MAC and the fixed PIN.
                    COM = ComNum[0];//取第一個BT com
                    viewMessage(frmMain.Message[69] + "[ " + COM + " ]");
                    record.MAC = MasterMAC;
                    record.COM = COM;
                    record.PIN = "12345678";
                    Recordmac(record, FilePath);
                    onSendbuootn();

                    connectNotOk = false;
                }
               
            }
            #endregion
            viewMessage(" ");
        }

        /// <summary>
        /// 輸入 com ，mac，pin，寫入到檔案
        /// </summary>
        /// <param name="RMC">struct Rec_MAC_COM</param>
        /// <param name="filepath">檔案路徑</param>
        private void Recordmac(ZAC.Rec_MAC_COM RMC, string filepath)
        {

            // Writes three entries (MAC, COM, PIN) under a section named by the MAC, so a later
            // SeachMaster run can read back the COM for the same device.
            Config.ContentWrite(RMC.MAC, "MAC", RMC.MAC, filepath);
            Config.ContentWrite(RMC.MAC, "COM", RMC.COM, filepath);
            Config.ContentWrite(RMC.MAC, "PIN", RMC.PIN, filepath);

        }

        private void DeviceMacControl()
        {
            // Selecting slot 0 fires cbxDevicesMac_SelectedIndexChanged, which loads that slot's
            // PIN and saves; with no items the assignment throws.
            if (cbxDevicesMac.Text == "")
            {
                cbxDevicesMac.SelectedIndex = 0;
            }
        }

    }
}
