/*
 * Low-level helpers the ZAC class uses to read device images: setting, clearing and testing single
 * bits, copying and zero-filling byte ranges, converting between fixed-width byte fields and
 * strings in the system's default code page, and reading a ZAC table through OLE DB. The
 * LoadCipher8000_* methods each decode one menu, lookup or form record at an offset computed from
 * start, index and record length, writing into the matching ZACFile array slot.
 * LoadZAC_FromResource and LoadAGX_ToZAC feed a whole image to LoadCipher8000_ToZACFile. dbinit
 * and dbRelease share the cnn field, so QueryData_ToZAC opens, reads and releases in that order.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace RenraTro
{
    public partial class ZAC
    {
        // 寫入位元
        private void Set_Bit(ref byte val, byte bit)
        {
            // Worked number: val 0x04 with bit 1 becomes 0x06. A bit above 7 sets a bit beyond the
            // byte, which the cast drops, so val stays unchanged.
            val = (byte)(val | (1 << bit));
        }

        private void Clear_bit(ref byte val, byte bit)
        {
            // Worked number: val 0x06 with bit 1 becomes 0x04; the int mask is applied before the
            // cast back to byte.
            val = (byte)(val & ~(1 << bit));
        }

        // 檢查指定位元
        private bool Try_Bit(byte value, byte n)
        {
            // True only when bit n is set; value 0x05 with n 2 gives 4 == 4, which is true.
            if ((value & (1 << n)) != (1 << n)) {
                return false;
            } else {
                return true;
            }
        }

        // 指定某個位元Bit清除或設定
        private void Change_Bit(ref byte[] rawdata, int nByte, byte nBit, bool status)
        {
            if (status) {
                Set_Bit(ref rawdata[nByte], nBit);
            } else {
                Clear_bit(ref rawdata[nByte], nBit);
            }
        }

        private void Change_Bit(ref byte[] rawdata, int nByte, byte nBit, byte status)
        {
            // Only a status of exactly 1 sets the bit; 2 or 255 clear it, as 0 does.
            if (status == 1) {
                Set_Bit(ref rawdata[nByte], nBit);
            } else {
                Clear_bit(ref rawdata[nByte], nBit);
            }
        }

        // C 語言 memset 函式
        private void memset(ref byte[] data, byte value, int offset, int length)
        {
            // Fills indexes offset through length - 1. Every call in this file passes offset 0 and
            // the array's Length, so the whole array is zeroed.
            for (int i = offset; i < length; i++) {
                data[i] = value;
            }
        }

        private byte[] GetFragmentArray(byte[] data, uint offset, uint length)
        {
            byte[] arr = new byte[length];

            // Array.Copy throws ArgumentException when offset + length runs past the end of data,
            // so a short image fails here.
            Array.Copy(data, offset, arr, 0, length);

            return arr;
        }
		
		// 將APP提示內容資料區轉指定陣列類型
        private string ArrayToPrompting(byte[] data, int offset, int length)
        {
            string str;
            int n;

            // Reads the bytes as the default ANSI code page and re-encodes them as UTF-8 only to
            // decode them again, so str holds the text of the whole buffer.
            byte[] arrMSj = Encoding.Convert(Encoding.Default, Encoding.UTF8, data);
            str = Encoding.UTF8.GetString(arrMSj);

            // 可能有"NULL"字元的話做擷取
            n = str.IndexOf('\0');
            // Fixed-width fields are zero-padded, so the text ends at the first NUL: "ABC\0\0"
            // gives "ABC". Text with no NUL is kept whole.
            if (n >= 0) {
                str = str.Substring(0, n);
            }

            return str;
        }
		
		// 將指定字串轉指定數量陣列內容
        private byte[] PromptingToArray(string str, uint length)
        {
            byte[] arr;

            byte[] arr1 = Encoding.Unicode.GetBytes(str);
            // Characters the default code page cannot represent are replaced by that encoding's
            // fallback, so they do not come back as the same text.
            byte[] arr2 = Encoding.Convert(Encoding.Unicode, Encoding.Default, arr1);

            arr = new byte[length];
            memset(ref arr, 0, 0, arr.Length);

            // Text that encodes to more bytes than length makes Array.Copy throw
            // ArgumentException. Text of exactly length bytes fills the field with no NUL left
            // after it.
            Array.Copy(arr2, 0, arr, 0, arr2.Length);

            return arr;
        }
        /// <summary>
        /// With reset the buffer is resized to the exact encoded length. Without it the existing
        /// buffer is zeroed and overwritten, and it must be at least that long or Array.Copy
        /// throws.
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
        private void PromptingToArray(string str, ref byte[] data)
        {
            byte[] arr1 = Encoding.Unicode.GetBytes(str);
            byte[] arr2 = Encoding.Convert(Encoding.Unicode, Encoding.Default, arr1);

            // Always reallocates to the exact encoded length, so the result has no trailing NUL.
            data = new byte[arr2.Length];
            memset(ref data, 0, 0, data.Length);
            Array.Copy(arr2, 0, data, 0, arr2.Length);
        }

        // 由原始封包取出指定長度封包
        private byte[] ExtractByteArray(byte[] rawdata, int offset, int length)
        {
            byte[] arr = new byte[length];
            Array.Copy(rawdata, offset, arr, 0, length);
            return arr;
        }

        /// <summary>
        /// Set by dbinit, closed and cleared by dbRelease; QueryData_ToZAC relies on it between
        /// those two calls.
        /// </summary>
        private OleDbConnection cnn;
        private OleDbDataReader dbReader;

        private void dbinit(string fn)
        {
            try {
                // Uses the Jet 4.0 OLE DB provider, which only 32-bit processes can load.
                cnn = new OleDbConnection("provider=microsoft.jet.oledb.4.0;data source=" + fn);
                // An Open failure is swallowed here. It shows up as an exception from
                // ExecuteReader inside QueryData_ToZAC's try, which then returns false.
                cnn.Open();
            } catch {
            }
        }

        private void dbRelease()
        {
            // Clears the field so the next dbinit starts with a new connection.
            cnn.Close();
            cnn = null;
        }

        /// <summary>
        /// 讀取解密密碼中的Caption, Menu, Lookup, Form資訊
        /// </summary>
        private void LoadCipher8000_MenuInfo(ref ZACFile zacFile, uint index, byte[] rawdata, uint substract, uint start, uint package_length)
        {
            // Start and record length come from the caller (35 and 350 from the image).
            // Worked number: index 2 with substract 0 gives 35 + 2*350 = 735. Offsets are uint, so
            // a substract larger than the sum wraps to a huge value and the reads throw
            // IndexOutOfRangeException.
            uint nMenuStart = start + (index * package_length) - substract;

            // The record holds no font size, so it is always reset to 0. Byte +0 of the record is
            // not read.
            zacFile.menu[index].font_size = 0;
            zacFile.menu[index].caption_enable = rawdata[nMenuStart + 1];
            memset(ref zacFile.menu[index].caption, 0, 0, zacFile.menu[index].caption.Length);
            // The caption fills bytes +2 to +22.
            zacFile.menu[index].caption = GetFragmentArray(rawdata, nMenuStart + 2, 21);

            for (uint j = 0; j < 10; ++j) {
                // Item prompts sit back to back from +23. Item 9 starts at 23 + 9*21 = 212 and
                // ends at +232.
                zacFile.menu[index].item[j].prompt = GetFragmentArray(rawdata, nMenuStart + 23 + (j * 21), 21);
                // The ten next bytes sit at +234 to +243, after esc at +233.
                zacFile.menu[index].item[j].next = rawdata[nMenuStart + 234 + j];
            }

            zacFile.menu[index].esc = rawdata[nMenuStart + 233];
            zacFile.menu[index].save_caption = rawdata[nMenuStart + 244];
            zacFile.menu[index].save_selected_item = rawdata[nMenuStart + 245];
            // The last byte read is +246, so a 350-byte record leaves everything after it unread.
            zacFile.menu[index].pass_down = rawdata[nMenuStart + 246];
        }

        private void LoadCipher8000_LookupInfo(ref ZACFile zacFile, uint index, byte[] rawdata, uint substract, uint start, uint package_length)
        {
            // Start and record length come from the caller (15685 and 122 from the image).
            // Worked number: index 1 gives 15685 + 122 = 15807 before substract. trim_space at
            // +121 is the last byte of the 122-byte record.
            uint nLookupStart = start + (index * package_length) - substract;
            byte[] arr = new byte[2];

            memset(ref arr, 0, 0, arr.Length);
            arr[0] = rawdata[nLookupStart + 0];
            arr[1] = rawdata[nLookupStart + 120];
            // The 16-bit length is split: low byte at +0 and high byte at +120, joined
            // little-endian. Bytes 0x2C and 0x01 give 0x012C = 300.
            zacFile.lookup[index].length = BitConverter.ToUInt16(arr, 0);
            zacFile.lookup[index].number_of_field = rawdata[nLookupStart + 1];
            zacFile.lookup[index].key_field = rawdata[nLookupStart + 2];
            for (int j = 0; j < 8; ++j)
            {
                memset(ref arr, 0, 0, arr.Length);
                arr[0] = rawdata[nLookupStart + 3 + j];
                arr[1] = rawdata[nLookupStart + 112 + j];
                // Each field offset is split the same way, low bytes at +3 to +10 and high bytes
                // at +112 to +119, while the field lengths at +11 to +18 are single bytes.
                zacFile.lookup[index].item[j].offset = BitConverter.ToUInt16(arr, 0);
                zacFile.lookup[index].item[j].length = rawdata[nLookupStart + 11 + j];
            }

            // The lookup flags follow the field lengths at +19 to +23.
            zacFile.lookup[index].delimiter = rawdata[nLookupStart + 19];
            zacFile.lookup[index].can_be_uploaded = rawdata[nLookupStart + 20];
            zacFile.lookup[index].input_no_match = rawdata[nLookupStart + 21];
            zacFile.lookup[index].record_wrong = rawdata[nLookupStart + 22];
            zacFile.lookup[index].only_read_data_once = rawdata[nLookupStart + 23];
            zacFile.lookup[index].trim_space = rawdata[nLookupStart + 121];
        }

        private void LoadCipher8000_FormInfo(ref ZACFile zacFile, uint index, byte[] rawdata, uint substract, uint start, uint package_length)
        {
            uint nFormStart = start + (index * package_length) - substract;

            // Neither the font size nor MSQI comes from the record; both are reset to 0.
            zacFile.form[index].font_size = 0;
            zacFile.form[index].esc = rawdata[nFormStart + 1];
            zacFile.form[index].next = rawdata[nFormStart + 2];
            zacFile.form[index].record = rawdata[nFormStart + 19];
            zacFile.form[index].lookup = rawdata[nFormStart + 20];
            zacFile.form[index].stamp_index = rawdata[nFormStart + 3];

            for (uint j = 0; j < 4; ++j)
            {
                // fn[0] to fn[3] come from +1023 to +1026, right after the cdv bytes.
                zacFile.form[index].fn[j] = rawdata[nFormStart + 1023 + j];
            }

            zacFile.form[index].stamp.dt_separate_enable = rawdata[nFormStart + 4];
            // The separator character lies far from its enable flag, at +1059 rather than next to
            // +4.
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
                // Data type 15 (MSQI in tCIB_TYPE) is loaded as 1 (TEXT).
                if (zacFile.form[index].item[j].data_type == 15) { 
                    zacFile.form[index].item[j].data_type = 1;
                }
                zacFile.form[index].item[j].prompt = GetFragmentArray(rawdata, nFormStart + 37 + (j * 21), 21);
                zacFile.form[index].item[j].input_type = rawdata[nFormStart + 205 + j];
                // Input types above 2 are clamped to 2.
                if (zacFile.form[index].item[j].input_type > 2) {
                    zacFile.form[index].item[j].input_type = 2;
                }
                zacFile.form[index].item[j].min = rawdata[nFormStart + 213 + j];
                zacFile.form[index].item[j].max = rawdata[nFormStart + 221 + j];
                // Maximum lengths above 80 are clamped: a stored 120 loads as 80.
                if (zacFile.form[index].item[j].max > 80) {
                    zacFile.form[index].item[j].max = 80;
                }
                zacFile.form[index].item[j].fix_data_enable = rawdata[nFormStart + 229 + j];
                // fix_data_length is read from +245 and aligns from +237, so the byte order
                // differs from the order of these lines.
                zacFile.form[index].item[j].fix_data_length = rawdata[nFormStart + 245 + j];
                zacFile.form[index].item[j].aligns = rawdata[nFormStart + 237 + j];
                zacFile.form[index].item[j].init_value_enable = rawdata[nFormStart + 253 + j];
                // Initial values take 10 bytes each from +261 to +340; the prefix and suffix codes
                // below use +349 to +428 and +437 to +516.
                zacFile.form[index].item[j].init_value = GetFragmentArray(rawdata, nFormStart + 261 + (j * 10), 10);
                zacFile.form[index].item[j].add_prefix_enable = rawdata[nFormStart + 341 + j];
                zacFile.form[index].item[j].add_prefix_code = GetFragmentArray(rawdata, nFormStart + 349 + (j * 10), 10);
                zacFile.form[index].item[j].add_suffix_enable = rawdata[nFormStart + 429 + j];
                zacFile.form[index].item[j].add_suffix_code = GetFragmentArray(rawdata, nFormStart + 437 + (j * 10), 10);
                zacFile.form[index].item[j].input_mask = rawdata[nFormStart + 605 + j];
                // Compare settings are kept for data_type 2 or 3 only, as
                // frmSendApplication.MakePackage writes them: with operator 6 both bounds,
                // otherwise the single value in the CompareMin slots, which is CompareMax.
                if (zacFile.form[index].item[j].data_type == 2 || zacFile.form[index].item[j].data_type == 3)
                {
                    zacFile.form[index].item[j].CompareMatchMessage = rawdata[nFormStart + 613 + j];
                    zacFile.form[index].item[j].Compare = rawdata[nFormStart + 621 + j];
                    zacFile.form[index].item[j].CompareOperators = rawdata[nFormStart + 629 + j];
                    if (zacFile.form[index].item[j].CompareOperators == 6)
                    {
                        zacFile.form[index].item[j].CompareMin[0] = rawdata[nFormStart + 637 + j];
                        zacFile.form[index].item[j].CompareMin[1] = rawdata[nFormStart + 653 + j];
                        zacFile.form[index].item[j].CompareMax[0] = rawdata[nFormStart + 645 + j];
                        zacFile.form[index].item[j].CompareMax[1] = rawdata[nFormStart + 661 + j];
                    }
                    else
                    {
                        zacFile.form[index].item[j].CompareMax[0] = rawdata[nFormStart + 637 + j];
                        zacFile.form[index].item[j].CompareMax[1] = rawdata[nFormStart + 653 + j];
                    }
                }
                // The partial-barcode settings take three rows of 8 bytes, +517 to +540.
                zacFile.form[index].item[j].read_partial_barcode = rawdata[nFormStart + 517 + j];
                zacFile.form[index].item[j].start_position = rawdata[nFormStart + 525 + j];
                zacFile.form[index].item[j].max_length = rawdata[nFormStart + 533 + j];
                zacFile.form[index].item[j].check_leading_enable = rawdata[nFormStart + 541 + j];
                // Leading codes take 6 bytes each: item 7 reads +591 to +596.
                zacFile.form[index].item[j].check_leading_code = GetFragmentArray(rawdata, nFormStart + 549 + (j * 6), 6);
                zacFile.form[index].item[j].cdv = rawdata[nFormStart + 1015 + j];
                zacFile.form[index].item[j].auto_enter = rawdata[nFormStart + 597 + j];
                zacFile.form[index].item[j].show_time_on_display = rawdata[nFormStart + 1085 + j];
                // Two tables of eight little-endian Int32 values: acc_base from +1100 and
                // acc_number from +1132, so item 2 reads +1108 and +1140. An image ending before
                // these 4 bytes makes ToInt32 throw ArgumentException.
                zacFile.form[index].item[j].acc_base = BitConverter.ToInt32(rawdata, (int)(nFormStart + 1100 + j * 4));
                zacFile.form[index].item[j].acc_number = BitConverter.ToInt32(rawdata, (int)(nFormStart + 1132 + j * 4));
                // Any nonzero byte loads as 1.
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
        private bool QueryData_ToZAC(string fn, ref List<ZAC_PACKAGE> rawdata)
        {
            OleDbCommand sqlDatabaseCommand;
            bool rc = true;

            // The list is cleared before the query, so a failed open returns an empty list. A
            // failure partway through keeps the rows read before it.
            rawdata.Clear();

            this.dbinit(fn);

            try {
                sqlDatabaseCommand = new OleDbCommand();
                sqlDatabaseCommand.Connection = cnn;
                sqlDatabaseCommand.CommandType = CommandType.Text;
                sqlDatabaseCommand.CommandText = "SELECT * FROM ZAC;";

                dbReader = sqlDatabaseCommand.ExecuteReader();

                while (dbReader.Read()) {
                    ZAC_PACKAGE _zacFile = new ZAC_PACKAGE();

                    string name = dbReader["Name"].ToString();
                    // A row with a null Content makes this cast throw InvalidCastException, which
                    // the catch turns into a false return.
                    byte[] content = (byte[])dbReader["Content"];
                    _zacFile.Initialize(name, content);

                    rawdata.Add(_zacFile);
                }

                sqlDatabaseCommand = null;
            } catch {
                // Any exception, from ExecuteReader on an unopened connection or from reading a
                // row, ends the loop and makes the method return false.
                rc = false;
            }

            // Runs on both the success and the failure path.
            this.dbRelease();

            return rc;
        }

        /// <summary>
        /// Language names stored in ZACFile.lang, indexed by ENCODE_TYPE, which is also the code
        /// frmSendApplication.language_id gives each name (ANSI is English, Greek has no code
        /// there, Thai has no ENCODE_TYPE).
        /// </summary>
        public static readonly string[] LANG_NAME = new string[] { "English", "עִבְרִית", "język polski", "Português", "русский",
                                                                   "Türk", "繁體中文", "日本語", "Español", "русский2", "Ελληνικά", "ไทย" };

        /// <summary>
        /// A new application: the template image read as on a first start (initial = true), then
        /// every start-up prompt set to EditPrompt's text, and the coding language of encode.
        /// fullname is left empty, so the first save asks for a file name.
        /// </summary>
        public void LoadZAC_FromResource(ref ZACFile zacFile, ENCODE_TYPE encode, string path, PROJ_NAME proj)
        {
            // PRIRIRO gives "New File.GAB" in path, and every other project gives "New File.ZAC".
            string fn = Path.Combine(path, "New File." + ((proj == PROJ_NAME.PRIRIRO) ? "GAB" : "ZAC"));

            // The image bytes come from the embedded agx resource rather than from fn, and the
            // result of the load is not checked.
            LoadCipher8000_ToZACFile(fn, Properties.Resources.agx, ref zacFile, true);
            for (int i = 0; i < zacFile.startup.prompt.Length; i++)
            {
                for (int j = 0; j < zacFile.startup.prompt[i].data.Count; j++)
                {
                    byte[] text = zacFile.startup.prompt[i].data[j];
                    // Each start-up prompt line is passed to EditPrompt with its prompt index i
                    // and line index j.
                    EditPrompt(ref text, i, j);
                }
            }
            // ENCODE_TYPE indexes LANG_NAME directly: Greek (10) stores "Ελληνικά". No enum value
            // reaches index 11, and a value cast from an int outside 0 to 11 throws
            // IndexOutOfRangeException.
            zacFile.lang = LANG_NAME[(int)encode];
            zacFile.fullname = "";
        }

        /// <summary>
        /// Reads an .AGX device image and builds the application from it. fullname is left
        /// empty, so a save asks for a new file name instead of writing over the image.
        /// </summary>
        public bool LoadAGX_ToZAC(string fn, ref ZACFile zacFile)
        {
            try
            {
                // Read errors and exceptions thrown while decoding both end in the catch and
                // return false.
                byte[] rawdata = File.ReadAllBytes(fn);
                // A decode that reports failure returns before fullname is touched.
                if (!LoadCipher8000_ToZACFile(fn, rawdata, ref zacFile, false))
                    return false;
            }
            catch
            {
                return false;
            }
            zacFile.fullname = "";
            return true;
        }
    }
}
