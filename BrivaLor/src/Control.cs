/*
 * Drives a device over one serial port and builds the data that is sent to it. SerialPortSetting
 * stores port parameters, PortOpen applies them to the shared SerialPort and opens it, and
 * WritePort discards pending input and then writes. The three ReadPort overloads collect a reply
 * by a fixed count, by a leading length byte, or until the line goes quiet, each with an idle
 * timeout in milliseconds. Loader methods unpack fixed-offset menu, lookup and form records from a
 * raw byte image into a SELSAVOFile, and QueryData_ToZAC reads stored packages from an OLE DB
 * database. Helper routines copy, compare and set bits in byte arrays and convert text between
 * strings and byte buffers.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Globalization;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;


using System.Text;
using System.Threading;

namespace BrivaLor
{
    public partial class Control
    {
        /// <summary>
        /// Start and record size pairs for the byte image. The loaders compute a record's offset as
        /// start + index * length - substract; for example, menu index 2 with substract 0 begins at
        /// 35 + 2 * 350 = 735. The Form pair follows the same start and length pattern.
        /// </summary>
        private const uint Cipler8K_MenuStart = 35;
        private const uint Cipler8K_MenuLength = 350;
        private const uint Cipler8K_LookupStart = 15685;
        private const uint Cipler8K_LookupLength = 122;
        private const uint Cipler8K_FormStart = 3535;
        private const uint Cipler8K_FormLength = 1215;

        /// <summary>
        /// The file object that the Load methods fill. Their ref parameter lets callers pass this
        /// or another SELSAVOFile.
        /// </summary>
        private SELSAVOFile selsavoFile = new SELSAVOFile();

        /// <summary>
        /// Cached open state that PortOpen and PortClose maintain and PortStatus reports. It is not
        /// read back from hComm, so it can differ from hComm.IsOpen.
        /// </summary>
        private bool IsOpen = false;

        /// <summary>
        /// The single port object that every open, close, read and write in this class works
        /// through. PortOpen reconfigures it and Dispose releases it.
        /// </summary>
        private System.IO.Ports.SerialPort hComm = new System.IO.Ports.SerialPort();

        /// <summary>
        /// Holds the parameters recorded by SerialPortSetting. They only reach hComm on the next
        /// PortOpen.
        /// </summary>
        __PortSetting PortSetting = new __PortSetting();

        private byte[] g_cReceBuf = new byte[0];

        // 發送APP給裝置
        private BackgroundWorker bgwSendApp = new BackgroundWorker();
        /// <summary>
        /// Raised for listeners of the send-app work. Its handler signature comes from
        /// SendAPP_EventHandler.
        /// </summary>
        public event SendAPP_EventHandler SendAPP_Event;
        /// <summary>
        /// A preallocated buffer of 32700 bytes kept for the send-app work.
        /// </summary>
        private byte[] package = new byte[32700];

        private int BaudRate = 115200;
        /// <summary>
        /// Cancel sets this to true.
        /// </summary>
        private bool exitDownload = false;

        // 上傳APP
        private BackgroundWorker bgwUploadApp = new BackgroundWorker();

        List<byte[]> agx = new List<byte[]>();

        private byte[] upload_pwd = new byte[6];
        private string upload_file = "";
        private bool upload_result = false;

        // 發送Lookup給裝置
        private BackgroundWorker bgwSendLookup = new BackgroundWorker();
        private List<byte[]> lookUpTable = new List<byte[]>();

        // 接收裝置收集到的資料
        private BackgroundWorker bgwReceiveData = new BackgroundWorker();
        private TRANS_INFO trans_info = new TRANS_INFO();

        public Control()
        {
        }

        /// <summary>
        /// The finalizer calls the same Dispose as callers do, so the port is released even if
        /// Dispose is never called explicitly.
        /// </summary>
        ~Control()
        {
            Dispose();
        }

        /// <summary>
        /// Disposes the serial port and then removes the object from the finalization queue. This
        /// means an explicit call keeps the finalizer from running Dispose again.
        /// </summary>
        public void Dispose()
        {
            hComm.Dispose();
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Returns true when the text form of Expression parses as a double under NumberStyles.Any
        /// with invariant culture. For example, "1,234.5" and " -3e2 " both pass. A null argument
        /// becomes an empty string through Convert.ToString, so it returns false.
        /// </summary>
        private bool IsNumeric(object Expression)
        {
            // Variable to collect the Return value of the TryParse method.
            bool isNum;

            // Define variable to collect out parameter of the TryParse method. If the conversion fails, the out parameter is zero.
            double retNum;

            // The TryParse method converts a string into a number of a specified style and culture-specific format. The method does not generate an exception if the conversion fails. If the conversion passes, True is returned. If it does not, False is returned.
            isNum = double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        // 寫入位元
        private void Set_Bit(ref byte val, byte bit)
        {
            // Ors in a single-bit mask. For example, val 0x01 with bit 3 becomes 0x09. Bit should
            // be 0 to 7, because higher masks are lost in the byte cast.
            val = (byte)(val | (1 << bit));
        }

        private void Clear_bit(ref byte val, byte bit)
        {
            // Ands with the inverted mask, so only the chosen bit is cleared. For example, 0x09
            // with bit 0 becomes 0x08.
            val = (byte)(val & ~(1 << bit));
        }

        // 檢查指定位元
        private bool Try_Bit(byte value, byte n)
        {
            // True only when the bit is set in value; for example, value 0x08 with n 3 gives true,
            // and with n 2 gives false.
            if ((value & (1 << n)) != (1 << n)) {
                return false;
            } else {
                return true;
            }
        }

        // 指定某個位元Bit清除或設定
        private void Change_Bit(ref byte[] rawdata, int nByte, byte nBit, bool status)
        {
            // Edits rawdata[nByte] in place through the ref forwarding to Set_Bit or Clear_bit.
            // nByte must be a valid index.
            if (status) {
                Set_Bit(ref rawdata[nByte], nBit);
            } else {
                Clear_bit(ref rawdata[nByte], nBit);
            }
        }

        /// <summary>
        /// Byte-flag form of Change_Bit. Only a status of exactly 1 sets the bit; 0, 2 or any other
        /// value clears it.
        /// </summary>
        private void Change_Bit(ref byte[] rawdata, int nByte, byte nBit, byte status)
        {
            if (status == 1) {
                Set_Bit(ref rawdata[nByte], nBit);
            } else {
                Clear_bit(ref rawdata[nByte], nBit);
            }
        }

        // C 語言 memset 函式
        private void memset(ref byte[] data, byte value, int offset, int length)
        {
            // The loop runs from offset up to length, not offset + length. Every call in this file
            // passes offset 0, so it fills the first length bytes.
            for (int i = offset; i < length; i++) {
                data[i] = value;
            }
        }

        // C 語言 memcmp 函式
        private bool memcmp(byte[] source, int source_offset, byte[] target, int target_offset, int length)
        {
            // Unlike C's memcmp, this returns true when the ranges are equal and false at the
            // first differing byte. A length of 0 gives true, and both ranges must lie within
            // their arrays.
            bool rc = true;

            for (int i = 0; i < length; ++i) {
                if (source[source_offset + i] != target[target_offset + i])
                {
                    rc = false;
                }

                if (!rc) {
                    break;
                }
            }

            return rc;
        }

        /// <summary>
        /// Returns a new array holding length bytes copied from offset. Array.Copy throws if the
        /// range runs past the end of data.
        /// </summary>
        private byte[] GetFragmentArray(byte[] data, uint offset, uint length)
        {
            byte[] arr = new byte[length];

            Array.Copy(data, offset, arr, 0, length);

            return arr;
        }
		
		// 將APP提示內容資料區轉指定陣列類型
        private string ArrayToPrompting(byte[] data, int offset, int length)
        {
            string str;
            int n;

            // Converts the slice from Encoding.Default to UTF-8 bytes, then decodes those bytes as
            // a string.
            byte[] arrMSj = Encoding.Convert(Encoding.Default, Encoding.UTF8, data, offset, length);
            str = Encoding.UTF8.GetString(arrMSj);

            // 可能有"NULL"字元的話做擷取
            n = str.IndexOf('\0');
            // Cuts at the first NUL, so a zero-padded field such as "AB\0\0" comes back as "AB".
            // If there is no NUL, the whole decoded text is kept.
            if (n >= 0) {
                str = str.Substring(0, n);
            }

            return str;
        }
		
		// 將指定字串轉指定數量陣列內容
        private byte[] PromptingToArray(string str, uint length)
        {
            byte[] arr;

            // Encodes the string as UTF-16 and converts it to Encoding.Default bytes. This is the
            // reverse of ArrayToPrompting.
            byte[] arr1 = Encoding.Unicode.GetBytes(str);
            byte[] arr2 = Encoding.Convert(Encoding.Unicode, Encoding.Default, arr1);

            // Builds a zero-filled buffer of exactly length bytes and copies the encoded text to
            // its start. Text shorter than length is NUL-padded, and text whose encoding exceeds
            // length makes Array.Copy throw.
            arr = new byte[length];
            memset(ref arr, 0, 0, arr.Length);

            Array.Copy(arr2, 0, arr, 0, arr2.Length);

            return arr;
        }
        /// <summary>
        /// With reset false, data keeps its current size and must be at least as long as the
        /// encoded text. Bytes past the text are zeroed. With reset true, data is replaced by an
        /// array of exactly the encoded length.
        /// </summary>
        private void PromptingToArray(string str, ref byte[] data, bool reset)
        {
            byte[] arr1 = Encoding.Unicode.GetBytes(str);
            byte[] arr2 = Encoding.Convert(Encoding.Unicode, Encoding.Default, arr1);

            if (reset)
                data = new byte[arr2.Length];

            memset(ref data, 0, 0, data.Length);
            Array.Copy(arr2, 0, data, 0, arr2.Length);
        }
        /// <summary>
        /// Always replaces data with an array of exactly the encoded length, so no trailing NUL is
        /// added.
        /// </summary>
        private void PromptingToArray(string str, ref byte[] data)
        {
            byte[] arr1 = Encoding.Unicode.GetBytes(str);
            byte[] arr2 = Encoding.Convert(Encoding.Unicode, Encoding.Default, arr1);

            data = new byte[arr2.Length];
            memset(ref data, 0, 0, data.Length);
            Array.Copy(arr2, 0, data, 0, arr2.Length);
        }

        // 由原始封包取出指定長度封包
        private byte[] ExtractByteArray(byte[] rawdata, int offset, int length)
        {
            // Same copy as GetFragmentArray but with int arguments. It throws if offset plus
            // length exceeds rawdata.
            byte[] arr = new byte[length];
            Array.Copy(rawdata, offset, arr, 0, length);
            return arr;
        }
		
		// 將指定字串轉位元組陣列
        private void StrToByteArray(string str, ref byte[] data)
        {
            // Encodes with ASCII, so characters outside ASCII become '?'. data is zeroed first and
            // must be at least as long as the string.
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            byte[] byteArray = asciiEncoding.GetBytes(str);

            memset(ref data, 0, 0, data.Length);
            Array.Copy(byteArray, 0, data, 0, byteArray.Length);
        }
		
        // 將指定陣列轉換成字串
        private string ByteArrayToString(byte[] data, int offset, int length)
        {
            byte[] Big5Code = new byte[length];
            byte[] UTF8Code = new byte[0];
            string str = "";
            int n = -1;

            // Works on a copy, so the caller's array is not changed by the NUL replacement below.
            Array.Copy(data, offset, Big5Code, 0, length);

            // 將 \0 轉換成 空白
            for (int i = 0; i < length; ++i) {
                // Each NUL becomes a space before conversion. A field such as "AB\0\0" therefore
                // comes back as "AB" followed by two spaces, and the later cut at NUL does not
                // trim that padding.
                if (Big5Code[i] == '\0') {
                    Big5Code[i] = 32;
                }
            }

            // Converts from Encoding.Default to UTF-8 and then decodes, as in ArrayToPrompting.
            UTF8Code = Encoding.Convert(Encoding.Default, Encoding.UTF8, Big5Code);
            str = Encoding.UTF8.GetString(UTF8Code);

            // 可能有"NULL"字元的話做擷取
            n = str.IndexOf('\0');
            if (n >= 0)
            {
                str = str.Substring(0, n);
            }

            return str;
        }

        // 取得系統COM port名稱
        public void GetSerialPortNames(ref List<string> PortNames)
        {
            string[] ports = new string[0];

            // Accepts a null list and creates one. The ref parameter returns the new list to the
            // caller.
            if (PortNames == null)
            {
                PortNames = new List<string>();
            }

            PortNames.Clear();

            // The list reflects the ports present at the time of this call, and any previous
            // contents were cleared above.
            ports = SerialPort.GetPortNames();

            for (int i = 0; i < ports.Length; ++i)
            {
                PortNames.Add(ports[i]);
            }

            // Sorts as text with the default comparer, so "COM10" comes before "COM2".
            PortNames.Sort();
        }

        // 設定COM port參數
        public void SerialPortSetting(string COM, int Baudrate, Parity Parity, int DataBits, StopBits StopBits)
        {
            // Only records the values. An already open port keeps its old settings until PortOpen
            // runs again.
            PortSetting.COM = COM;
            PortSetting.Baudrate = Baudrate;
            PortSetting.Parity = Parity;
            PortSetting.DataBits = DataBits;
            PortSetting.StopBits = StopBits;
        }

        // 開啟COM i
        private bool PortOpen(bool RtsEnable, bool DtrEnable)
        {
            List<string> PortNames = new List<string>();

            // Closes any earlier session first, because the port name and line settings cannot be
            // changed on an open SerialPort.
            if (hComm.IsOpen) {
                hComm.Close();
            }

            try {
                hComm.PortName = PortSetting.COM;
                hComm.BaudRate = PortSetting.Baudrate;
                hComm.Parity = PortSetting.Parity;
                hComm.DataBits = PortSetting.DataBits;
                hComm.StopBits = PortSetting.StopBits;

                hComm.RtsEnable = RtsEnable;
                hComm.DtrEnable = DtrEnable;
                // RTS and DTR come from the caller, and no flow control is used.
                hComm.Handshake = Handshake.None;

                // 一接收到資料則呼叫觸發事件副程式
                hComm.ReceivedBytesThreshold = 1;
            } catch {
                // If a setting is rejected, the flag is cleared, but the Open attempt below still
                // runs with whatever settings were applied.
                IsOpen = false;
            }

            try {
                // The return value depends only on whether Open succeeds. A 1 ms pause follows a
                // successful open.
                hComm.Open();
                IsOpen = true;
                Thread.Sleep(1);
            } catch {
                IsOpen = false;
            }

            return IsOpen;
        }

        // 關閉COM i
        private void PortClose()
        {
            // Closing a port that is not open does nothing and leaves IsOpen unchanged.
            if (!hComm.IsOpen) {
                return;
            }

            try {
                hComm.Close();
                IsOpen = false;
            } catch {
                IsOpen = false;
            }
        }

        // IsOpen status
        private bool PortStatus
        {
            // Reports the cached flag from the last open or close attempt.
            get { return IsOpen; }
        }

        // 寫 COM port
        private bool WritePort(byte[] SendArray, int Offset, int Count)
        {
            // Returns false without writing when the port is closed. Exceptions from the driver
            // also give false.
            if (!hComm.IsOpen) {
                return false;
            }

            bool rc = false;

            try {
                // Unread input is thrown away before sending, so a ReadPort that follows sees only
                // bytes that arrive after this write.
                hComm.DiscardInBuffer();
                hComm.Write(SendArray, Offset, Count);
                rc = true;
            } catch {
                rc = false;
            }

            return rc;
        }

        // stream data read from COM port
        private void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count)
        {
            // When the port is closed, RecvBty is left as it was.
            if (!hComm.IsOpen) {
                return;
            }

            List<byte> buffers = new List<byte>();
            long dt = DateTime.Now.Ticks;
            int cnt = Count;

            do {
                // 是否逾時 受測試機器速度影響
                if (DateTime.Now.Ticks - dt > (recTimeOut * (long)10000))
                {
                    break;
                }

                if (hComm.BytesToRead > 0) {
                    buffers.Add((byte)hComm.ReadByte());
                    dt = DateTime.Now.Ticks;
                }
            }
            while (buffers.Count != cnt);

            // Holds exactly Count bytes on success, or fewer if the line went idle first.
            RecvBty = buffers.ToArray();
        }

        // 讀到SYNC結束
        private void ReadPort(ref byte[] RecvBty, int recTimeOut, int Count, bool DataType)
        {
            if (!hComm.IsOpen) {
                return;
            }

            List<byte> buffers = new List<byte>();
            long dt = DateTime.Now.Ticks;
            // When DataType is true, the count is unknown until the first byte arrives; -1 keeps
            // the loop running until then. Otherwise Count is used as in the fixed-count overload.
            int nCnt = (DataType == true) ? -1 : Count;

            do {
                // 是否逾時 受測試機器速度影響
                if (DateTime.Now.Ticks - dt > (recTimeOut * (long)10000))
                {
                    break;
                }

                if (hComm.BytesToRead > 0) {
                    buffers.Add((byte)hComm.ReadByte());
                    if (DataType && nCnt == -1) {
                        // The first byte gives the length of the rest, and 2 is added to it. For
                        // example, a first byte of 5 means 7 bytes are read in total, including
                        // that first byte.
                        nCnt = buffers[buffers.Count - 1] + 2;
                    }
                    dt = DateTime.Now.Ticks;
                }
            }
            while (buffers.Count < nCnt);

            RecvBty = buffers.ToArray();
        }

        // 暫時用,每次傳送完資料用來清除接收緩衝區內的內容
        private void ReadPort(ref byte[] RecvBty, int recTimeOut)
        {
            if (!hComm.IsOpen) {
                return;
            }
            
            List<byte> buffers = new List<byte>();
            long tick = System.DateTime.Now.Ticks;
            bool flag = false;

            for (;;)
            {
                // Before any byte arrives, the wait is recTimeOut milliseconds. After the first
                // byte, it ends after 5 ms with no new input.
                if (!flag) {
                    // 沒讀到Sync代碼,計算逾時
                    if (System.DateTime.Now.Ticks - tick > recTimeOut * (long)10000)
                    {
                        break;
                    }
                }
                else
                {
                    if (System.DateTime.Now.Ticks - tick > 5 * (long)10000)
                    {
                        break;
                    }
                }

                if (hComm.BytesToRead > 0)
                {
                    if (!flag)
                    {
                        flag = true;        // Sync code found
                    }

                    // Drains everything the driver has buffered in one pass, then restarts the
                    // silence clock.
                    while (hComm.BytesToRead > 0)
                    {
                        buffers.Add((byte)hComm.ReadByte());
                    }
                    tick = DateTime.Now.Ticks;
                }
            }

            // May be empty if nothing arrived within recTimeOut.
            RecvBty = buffers.ToArray();
        }

        /*
         * 解除讀取中斷偵測
         */
        public void Cancel() { exitDownload = true; }

        private OleDbConnection cnn;
        private OleDbDataReader dbReader;

        private void dbinit(string fn)
        {
            try {
                // Opens the file fn through the Jet 4.0 OLE DB provider. Exceptions are swallowed,
                // so cnn may exist but be closed, or may be null.
                cnn = new OleDbConnection("provider=microsoft.jet.oledb.4.0;data source=" + fn);
                cnn.Open();
            } catch {
            }
        }

        private void dbRelease()
        {
            // Closes and drops the connection opened by dbinit, so the next dbinit creates a new
            // one.
            cnn.Close();
            cnn = null;
        }

        /// <summary>
        /// 讀取解密密碼中的Caption, Menu, Lookup, Form資訊
        /// </summary>
        private void LoadCipher8000_MenuInfo(ref SELSAVOFile zacFile, uint index, byte[] rawdata, uint substract)
        {
            // substract is taken off the computed offset so that rawdata can begin substract bytes
            // into the layout. For example, index 1 with substract 35 gives 35 + 350 - 35 = 350.
            // Within each record, byte +1 is the caption flag and +2 starts a 21-byte caption. Ten
            // 21-byte prompts start at +23, esc is at +233, the ten next bytes are at +234 to
            // +243, and three flags are at +244 to +246.
            uint nMenuStart = Cipler8K_MenuStart + (index * Cipler8K_MenuLength) - substract;

            zacFile.menu[index].font_size = 0;
            zacFile.menu[index].caption_enable = rawdata[nMenuStart + 1];
            memset(ref zacFile.menu[index].caption, 0, 0, zacFile.menu[index].caption.Length);
            // Replaces caption with a new 21-byte array taken from the record.
            zacFile.menu[index].caption = GetFragmentArray(rawdata, nMenuStart + 2, 21);

            for (uint j = 0; j < 10; ++j) {
                zacFile.menu[index].item[j].prompt = GetFragmentArray(rawdata, nMenuStart + 23 + (j * 21), 21);
                zacFile.menu[index].item[j].next = rawdata[nMenuStart + 234 + j];
            }

            zacFile.menu[index].esc = rawdata[nMenuStart + 233];
            zacFile.menu[index].save_caption = rawdata[nMenuStart + 244];
            zacFile.menu[index].save_selected_item = rawdata[nMenuStart + 245];
            zacFile.menu[index].pass_down = rawdata[nMenuStart + 246];
        }

        private void LoadCipher8000_LookupInfo(ref SELSAVOFile zacFile, uint index, byte[] rawdata, uint substract)
        {
            // For example, index 1 with substract 0 starts at 15685 + 122 = 15807.
            uint nLookupStart = Cipler8K_LookupStart + (index * Cipler8K_LookupLength) - substract;
            byte[] arr = new byte[2];

            memset(ref arr, 0, 0, arr.Length);
            // The 16-bit total length is assembled from a low byte at +0 and a high byte at +120.
            // BitConverter reads it this way on a little-endian machine.
            arr[0] = rawdata[nLookupStart + 0];
            arr[1] = rawdata[nLookupStart + 120];
            zacFile.lookup[index].total_length = BitConverter.ToUInt16(arr, 0);
            zacFile.lookup[index].number_of_field = rawdata[nLookupStart + 1];
            zacFile.lookup[index].key_field = rawdata[nLookupStart + 2];
            for (int j = 0; j < 8; ++j)
            {
                memset(ref arr, 0, 0, arr.Length);
                // Each field offset is split the same way, with the low bytes at +3 to +10 and the
                // high bytes at +112 to +119. The one-byte field lengths are at +11 to +18.
                arr[0] = rawdata[nLookupStart + 3 + j];
                arr[1] = rawdata[nLookupStart + 112 + j];
                zacFile.lookup[index].item[j].offset = BitConverter.ToUInt16(arr, 0);
                zacFile.lookup[index].item[j].length = rawdata[nLookupStart + 11 + j];
            }

            zacFile.lookup[index].delimiter = rawdata[nLookupStart + 19];
            zacFile.lookup[index].can_be_uploaded = rawdata[nLookupStart + 20];
            zacFile.lookup[index].input_no_match = rawdata[nLookupStart + 21];
            zacFile.lookup[index].record_wrong = rawdata[nLookupStart + 22];
            zacFile.lookup[index].only_read_data_once = rawdata[nLookupStart + 23];
            // The last byte of the 122-byte record.
            zacFile.lookup[index].trim_space = rawdata[nLookupStart + 121];
        }

        private void LoadCipher8000_FormInfo(ref SELSAVOFile zacFile, uint index, byte[] rawdata, uint substract, uint start, uint package_length)
        {
            // Unlike the other loaders, start and package_length come from the caller, so the same
            // code can read forms from a layout the caller chooses.
            uint nFormStart = start + (index * package_length) - substract;

            zacFile.form[index].font_size = 0;
            zacFile.form[index].esc = rawdata[nFormStart + 1];
            zacFile.form[index].next = rawdata[nFormStart + 2];
            zacFile.form[index].record = rawdata[nFormStart + 19];
            zacFile.form[index].lookup = rawdata[nFormStart + 20];
            zacFile.form[index].stamp_index = rawdata[nFormStart + 3];

            for (uint j = 0; j < 4; ++j)
            {
                // Four consecutive bytes starting at +1023.
                zacFile.form[index].fn[j] = rawdata[nFormStart + 1023 + j];
            }

            zacFile.form[index].stamp.dt_separate_enable = rawdata[nFormStart + 4];
            zacFile.form[index].stamp.dt_separate = rawdata[nFormStart + 1059];
            zacFile.form[index].stamp.year_enable = rawdata[nFormStart + 5];
            zacFile.form[index].stamp.year_format = rawdata[nFormStart + 6];
            zacFile.form[index].stamp.month_enable = rawdata[nFormStart + 7];
            zacFile.form[index].stamp.day_enable = rawdata[nFormStart + 8];
            zacFile.form[index].stamp.date_separator_enable = rawdata[nFormStart + 9];
            zacFile.form[index].stamp.date_separator = rawdata[nFormStart + 10];
            zacFile.form[index].stamp.date_style = rawdata[nFormStart + 12];
            zacFile.form[index].stamp.hour_enable = rawdata[nFormStart + 13];
            zacFile.form[index].stamp.minute_enable = rawdata[nFormStart + 14];
            zacFile.form[index].stamp.second_enable = rawdata[nFormStart + 15];
            zacFile.form[index].stamp.time_separator_enable = rawdata[nFormStart + 16];
            zacFile.form[index].stamp.time_separator = rawdata[nFormStart + 17];
            zacFile.form[index].MSQI = 0;

            for (uint j = 0; j < 8; ++j)
            {
                zacFile.form[index].item[j].variable = rawdata[nFormStart + 21 + j];
                zacFile.form[index].item[j].data_type = rawdata[nFormStart + 29 + j];
                // A stored data type of 15 is loaded as 1.
                if (zacFile.form[index].item[j].data_type == 15) { 
                    zacFile.form[index].item[j].data_type = 1;
                }
                zacFile.form[index].item[j].prompt = GetFragmentArray(rawdata, nFormStart + 37 + (j * 21), 21);
                zacFile.form[index].item[j].input_type = rawdata[nFormStart + 205 + j];
                // Input types above 2 are capped at 2.
                if (zacFile.form[index].item[j].input_type > 2) {
                    zacFile.form[index].item[j].input_type = 2;
                }
                zacFile.form[index].item[j].min = rawdata[nFormStart + 213 + j];
                zacFile.form[index].item[j].max = rawdata[nFormStart + 221 + j];
                // The maximum is capped at 80, so a stored 120 loads as 80.
                if (zacFile.form[index].item[j].max > 80) {
                    zacFile.form[index].item[j].max = 80;
                }
                zacFile.form[index].item[j].fix_data_enable = rawdata[nFormStart + 229 + j];
                zacFile.form[index].item[j].fix_data_length = rawdata[nFormStart + 245 + j];
                zacFile.form[index].item[j].aligns = rawdata[nFormStart + 237 + j];
                zacFile.form[index].item[j].init_value_enable = rawdata[nFormStart + 253 + j];
                // The initial value, prefix and suffix are 10-byte blocks per item, and the
                // leading check code is a 6-byte block. Each block is laid out item after item, so
                // item j's block starts at base + j * size.
                zacFile.form[index].item[j].init_value = GetFragmentArray(rawdata, nFormStart + 261 + (j * 10), 10);
                zacFile.form[index].item[j].add_prefix_enable = rawdata[nFormStart + 341 + j];
                zacFile.form[index].item[j].add_prefix_code = GetFragmentArray(rawdata, nFormStart + 349 + (j * 10), 10);
                zacFile.form[index].item[j].add_suffix_enable = rawdata[nFormStart + 429 + j];
                zacFile.form[index].item[j].add_suffix_code = GetFragmentArray(rawdata, nFormStart + 437 + (j * 10), 10);
                zacFile.form[index].item[j].input_mask = rawdata[nFormStart + 605 + j];
                zacFile.form[index].item[j].read_partial_barcode = rawdata[nFormStart + 517 + j];
                zacFile.form[index].item[j].start_position = rawdata[nFormStart + 525 + j];
                zacFile.form[index].item[j].max_length = rawdata[nFormStart + 533 + j];
                zacFile.form[index].item[j].check_leading_enable = rawdata[nFormStart + 541 + j];
                zacFile.form[index].item[j].check_leading_code = GetFragmentArray(rawdata, nFormStart + 549 + (j * 6), 6);
                zacFile.form[index].item[j].cdv = rawdata[nFormStart + 1015 + j];
                zacFile.form[index].item[j].auto_enter = rawdata[nFormStart + 597 + j];
                zacFile.form[index].item[j].show_time_on_display = rawdata[nFormStart + 1085 + j];
                // Reads 4-byte integers from two 32-byte tables, one per item, at +1100 and +1132.
                // For item 2, these start at +1108 and +1140.
                zacFile.form[index].item[j].acc_base = BitConverter.ToInt32(rawdata, (int)(nFormStart + 1100 + j * 4));
                zacFile.form[index].item[j].acc_number = BitConverter.ToInt32(rawdata, (int)(nFormStart + 1132 + j * 4));
                // Any nonzero stored byte becomes 1, so the field always holds 0 or 1.
                if (rawdata[nFormStart + 1164 + j] != 0) {
                    zacFile.form[index].item[j].acc_save_field = 1;
                } else {
                    zacFile.form[index].item[j].acc_save_field = 0;
                }
            }
        }

        /// <summary>
        /// 查詢所有App至ZAC主機
        /// </summary>
        /// <param name="fn">資料庫/ZAC檔路徑</param>
        /// <param name="rawdata">資料庫內所有ZAC檔內容</param>
        private bool QueryData_ToZAC(string fn, ref List<SELSAVO_PACKAGE> rawdata)
        {
            OleDbCommand sqlDatabaseCommand;
            bool rc = true;

            // The list is cleared first, so on failure it keeps only the rows read before the
            // error.
            rawdata.Clear();

            // dbinit does not report failure. An unopened connection shows up as an exception
            // below, which makes the method return false.
            this.dbinit(fn);

            try {
                sqlDatabaseCommand = new OleDbCommand();
                sqlDatabaseCommand.Connection = cnn;
                sqlDatabaseCommand.CommandType = CommandType.Text;
                sqlDatabaseCommand.CommandText = "SELECT * FROM ZAC;";

                dbReader = sqlDatabaseCommand.ExecuteReader();

                // Each row's Name and Content columns go into a new package via Initialize, and
                // packages are added in reader order. Content is cast directly to byte[].
                while (dbReader.Read()) {
                    SELSAVO_PACKAGE _zacFile = new SELSAVO_PACKAGE();

                    string name = dbReader["Name"].ToString();
                    byte[] content = (byte[])dbReader["Content"];
                    _zacFile.Initialize(name, content);

                    rawdata.Add(_zacFile);
                }

                sqlDatabaseCommand = null;
            } catch {
                // Any exception from the query or a row conversion ends the read and gives false.
                rc = false;
            }

            // Runs after both success and failure, so the connection is closed before the result
            // is returned.
            this.dbRelease();

            return rc;
        }
    }
}
