/*
 * Packs a ZACFile settings object into named binary blocks and writes them into a database file
 * through OleDb. SaveZAC_ToFile first creates the file from an embedded template if it is missing.
 * It then packs each settings area into a byte list in a fixed field order, wraps each list in a
 * ZAC_PACKAGE under a name, and collects the packages in a list. AddData_ToZAC then updates the
 * Content of the ZAC row whose Name matches each package, so the file must already hold rows with
 * those names. Get_CodeID_Size supplies the length byte stored with each code ID in the CCD/Laser
 * block.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Collections.Generic;
using System.IO;

namespace RenraTro
{
    public partial class ZAC
    {
        #region Data Convert of SendLookUp
        /// <summary>
        /// Returns how many of the two code ID bytes are in use, judged by the last nonzero one. A
        /// nonzero ID_2 gives 2 even when ID_1 is 0, so (0x00, 0x41) gives 2. ID_1 alone gives 1,
        /// so (0x5A, 0x00) gives 1. Two zero bytes give 0.
        /// </summary>
        private byte Get_CodeID_Size(byte ID_1, byte ID_2)
        {
            byte temp = 0;
            if (ID_2 != 0)
            {
                temp = 2;
            }
            else if (ID_1 != 0)
            {
                temp = 1;
            }
            else
            {
                temp = 0;
            }
            return temp;
        }

        /// <summary>
        /// Writes each package's data into the Content column of the ZAC row whose Name equals the
        /// package name, one UPDATE per package in list order, all through the cnn connection used
        /// between dbinit and dbRelease. Because this is an UPDATE, a package whose name has no row
        /// changes nothing and raises no error. result is never changed, so the method returns true
        /// once every command has run.
        /// </summary>
        private bool AddData_ToZAC(string fn, List<ZAC_PACKAGE> rawdata)
        {
            bool result = true;
            dbinit(fn);
            for (int i = 0; i < rawdata.Count; i++)
            {
                // A new command is built for each package, each bound to the same cnn connection.
                OleDbCommand insCommand =
                    new OleDbCommand();
                insCommand.Connection = cnn;
                insCommand.CommandType =
                    CommandType.Text;
                insCommand.CommandText =
                    "UPDATE ZAC SET Content = @btyContent WHERE Name = @name;";
                // OleDb text commands bind parameters by position, not by name, so these two
                // parameters must be added in the order @btyContent and @name appear in the SQL.
                // Content is bound as Binary so the byte array is passed as raw bytes.
                insCommand.Parameters.Add("@btyContent",
                    OleDbType.Binary).Value = rawdata[i].data;
                insCommand.Parameters.AddWithValue("@name", rawdata[i].name);
                insCommand.ExecuteNonQuery();
                insCommand = null;
            }
            dbRelease();
            return result;
        }


        /// <summary>
        /// Each block's layout is purely positional, so adding, removing or reordering a pData.Add
        /// shifts every later byte in that block. The method returns whatever AddData_ToZAC
        /// returns.
        /// </summary>
        public bool SaveZAC_ToFile(ZACFile zacFile)
        {
            List<ZAC_PACKAGE> rawdata = new List<ZAC_PACKAGE>();
   
            // The same pzac variable is re-initialized with a new name and array before each
            // rawdata.Add.
            ZAC_PACKAGE pzac = new ZAC_PACKAGE();
            List<byte> pData = new List<byte>();
            // dbuf receives the bytes from BitConverter for the multi-byte lookup fields.
            byte[] dbuf = new byte[0];
            bool result = true;
            // saveOffset is the running write position for the code ID entries in the CCD/Laser
            // buffer.
            int saveOffset = 0;

            //Check file exist
            if (!File.Exists(zacFile.fullname))
            {
                // When the target file does not exist, it is created from the embedded zacfile
                // resource so that the later UPDATE statements have a table with named rows to
                // change. FileMode.Create would truncate an existing file, but the File.Exists
                // check means this runs only for a new path.
                byte[] buf = new byte[0];
                buf = Properties.Resources.zacfile;
                FileStream fs = new FileStream(zacFile.fullname, FileMode.Create);
                fs.Write(buf, 0, buf.Length);
                fs.Close();
            }

            if(!result)
            {
                return false;
            }

		    // StartUp
            rawdata.Clear();
            pData.Clear();
            // StartUp is five bytes: start form, prompt font size, the first two delimiter bytes
            // and browse font size. data_delimiter must hold at least two bytes or indexing throws
            // IndexOutOfRangeException.
            pData.Add(zacFile.startup.start_form);
            pData.Add(zacFile.startup.prompt_fontSize);
            pData.Add(zacFile.startup.data_delimiter[0]);
            pData.Add(zacFile.startup.data_delimiter[1]);
            pData.Add(zacFile.startup.browse_fontSize);
            pzac.Initialize("StartUp", pData.ToArray());
            rawdata.Add(pzac);

		    // Prompt
            pData.Clear();
            // Prompt bytes are concatenated across all prompts and all their data arrays with no
            // count or separator written, so the boundaries are set only by the array lengths held
            // in memory.
            for(int i=0; i<zacFile.startup.prompt.Length; i++)
            {
                for(int j=0; j<zacFile.startup.prompt[i].data.Count; j++)
                {
                    for(int k=0; k<zacFile.startup.prompt[i].data[j].Length; k++)
                    {
                        pData.Add(zacFile.startup.prompt[i].data[j][k]);
                    }
                }
            }
            pzac.Initialize("Prompt", pData.ToArray());
            rawdata.Add(pzac);

		    // Initial
            pData.Clear();
            // Initial holds nine single-byte settings, the upload dial number bytes, the download
            // interface, the download dial number bytes, then baud rate, modem speed and cursor
            // mode. The dial arrays are written at their full held length, so their sizes decide
            // where the later bytes land.
            pData.Add(zacFile.initial.Data_Deletion);
            pData.Add(zacFile.initial.Entry_Options);
            pData.Add(zacFile.initial.Stay_LCD_ms);
            pData.Add(zacFile.initial.Key_Click);
            pData.Add(zacFile.initial.Backlight);
            pData.Add(zacFile.initial.Backlight_Idle);
            pData.Add(zacFile.initial.Warning_Beep);
            pData.Add(zacFile.initial.Good_Read);
            pData.Add(zacFile.initial.Upload_Interface);
            for (int i = 0; i < zacFile.initial.Upload_DialNumber.Length; i++)
            {
                pData.Add(zacFile.initial.Upload_DialNumber[i]);
            }
            pData.Add(zacFile.initial.Download_Interface);
            for (int i = 0; i < zacFile.initial.Download_DialNumber.Length; i++)
            {
                pData.Add(zacFile.initial.Download_DialNumber[i]);
            }
            pData.Add(zacFile.initial.Baudrate);
            pData.Add(zacFile.initial.Modem_Speed);
            pData.Add(zacFile.initial.Corsor_Mode);
            pzac.Initialize("Initial", pData.ToArray());
            rawdata.Add(pzac);

		    // FunctionKey
            pData.Clear();
            // Function_Key is the enable byte followed by every fn byte.
            pData.Add(zacFile.function_key.enable);
            for(int i=0; i<zacFile.function_key.fn.Length; i++)
            {
                pData.Add(zacFile.function_key.fn[i]);
            }
            pzac.Initialize("Function_Key", pData.ToArray());
            rawdata.Add(pzac);

		    // Security
            pData.Clear();
            // Security holds the Password10 bytes, then seventeen permission bytes in the order
            // below, then the Password5 bytes.
            for (int i = 0; i < zacFile.security.Password10.Length; i++)
            {
                pData.Add(zacFile.security.Password10[i]);
            }
            pData.Add(zacFile.security.Settings);
            pData.Add(zacFile.security.EditData);
            pData.Add(zacFile.security.DeleteData);
            pData.Add(zacFile.security.SetDateTime);
            pData.Add(zacFile.security.LoadApplication);
            pData.Add(zacFile.security.LoadLookupFile);
            pData.Add(zacFile.security.KeyClick);
            pData.Add(zacFile.security.BarcodeGoodRead);
            pData.Add(zacFile.security.MobileLink);
            pData.Add(zacFile.security.UploadPort);
            pData.Add(zacFile.security.DownloadPort);
            pData.Add(zacFile.security.Baudrate);
            pData.Add(zacFile.security.Backlight);
            pData.Add(zacFile.security.DataDeletion);
            pData.Add(zacFile.security.EntryOptions);
            pData.Add(zacFile.security.WarningBeep);
            pData.Add(zacFile.security.AllowUploadAGX);
            for (int i = 0; i < zacFile.security.Password5.Length; i++)
            {
                pData.Add(zacFile.security.Password5[i]);
            }
            pzac.Initialize("Security", pData.ToArray());
            rawdata.Add(pzac);

		    // Save Collecte Data	
            pData.Clear();
            // DataFile begins with the save_collect_data flag. Then, for each data file, it holds
            // the enable byte followed by the filename bytes.
            pData.Add(zacFile.save_collect_data);
            for (int j = 0; j < zacFile.data_file.Length; j++)
            {
                pData.Add(zacFile.data_file[j].enable);
                for (int k = 0; k < zacFile.data_file[j].filename.Length; k++)
                {
                    pData.Add(zacFile.data_file[j].filename[k]);
                }
            }
            pzac.Initialize("DataFile", pData.ToArray());
            rawdata.Add(pzac);

		    // Symbology
            pData.Clear();
            // Symbology lists each symbology's option bytes in a fixed order. After them come the
            // negative-barcode flag, four CCD reader values and the code ID settings.
            pData.Add(zacFile.symbology.Code39.Enable);
            pData.Add(zacFile.symbology.Code39.STSP);
            pData.Add(zacFile.symbology.Code39.VCD);
            pData.Add(zacFile.symbology.Code39.TCD);
            pData.Add(zacFile.symbology.Code39.FullASCII);
            pData.Add(zacFile.symbology.Italian.Enable);
            pData.Add(zacFile.symbology.Italian.TCD);
            pData.Add(zacFile.symbology.French.Enable);
            pData.Add(zacFile.symbology.French.TCD);
            pData.Add(zacFile.symbology.Ind25.Enable);
            pData.Add(zacFile.symbology.Ind25.VCD);
            pData.Add(zacFile.symbology.Ind25.TCD);
            pData.Add(zacFile.symbology.Ind25.STSP);
            pData.Add(zacFile.symbology.Ind25.Qualification);
            pData.Add(zacFile.symbology.Ind25.Max);
            pData.Add(zacFile.symbology.Ind25.Min);
            pData.Add(zacFile.symbology.Inter25.Enable);
            pData.Add(zacFile.symbology.Inter25.VCD);
            pData.Add(zacFile.symbology.Inter25.TCD);
            pData.Add(zacFile.symbology.Inter25.STSP);
            pData.Add(zacFile.symbology.Inter25.Qualification);
            pData.Add(zacFile.symbology.Inter25.Max);
            pData.Add(zacFile.symbology.Inter25.Min);
            pData.Add(zacFile.symbology.Matrix25.Enable);
            pData.Add(zacFile.symbology.Matrix25.VCD);
            pData.Add(zacFile.symbology.Matrix25.TCD);
            pData.Add(zacFile.symbology.Matrix25.STSP);
            pData.Add(zacFile.symbology.Matrix25.Qualification);
            pData.Add(zacFile.symbology.Matrix25.Max);
            pData.Add(zacFile.symbology.Matrix25.Min);
            pData.Add(zacFile.symbology.Codabar.Enable);
            pData.Add(zacFile.symbology.Codabar.STSP);
            pData.Add(zacFile.symbology.Msi.Enable);
            pData.Add(zacFile.symbology.Msi.VCD);
            pData.Add(zacFile.symbology.Msi.TCD);
            pData.Add(zacFile.symbology.Msi.Qualification);
            pData.Add(zacFile.symbology.Msi.Max);
            pData.Add(zacFile.symbology.Msi.Min);
            pData.Add(zacFile.symbology.Plessey.Enable);
            pData.Add(zacFile.symbology.Plessey.ConvertUK);
            pData.Add(zacFile.symbology.Plessey.TCD);
            pData.Add(zacFile.symbology.Code93.Enable);
            pData.Add(zacFile.symbology.Upce.Enable);
            pData.Add(zacFile.symbology.Upce.Addon2);
            pData.Add(zacFile.symbology.Upce.Addon5);
            pData.Add(zacFile.symbology.Upce.Convert_UPCA);
            pData.Add(zacFile.symbology.Upce.System_Number);
            pData.Add(zacFile.symbology.Upce.TCD);
            pData.Add(zacFile.symbology.Upce.UPC_E1_Enable);
            pData.Add(zacFile.symbology.Upce.UPC_E1_Triple_Check);
            pData.Add(zacFile.symbology.Ean8.Enable);
            pData.Add(zacFile.symbology.Ean8.Addon2);
            pData.Add(zacFile.symbology.Ean8.Addon5);
            pData.Add(zacFile.symbology.Ean8.ConvertEAN13);
            pData.Add(zacFile.symbology.Ean8.TCD);
            pData.Add(zacFile.symbology.Ean13a.Enable);
            pData.Add(zacFile.symbology.Ean13a.Addon2);
            pData.Add(zacFile.symbology.Ean13a.Addon5);
            pData.Add(zacFile.symbology.Ean13a.ISBN);
            pData.Add(zacFile.symbology.Ean13a.ISSN);
            pData.Add(zacFile.symbology.Ean13a.TCD);
            pData.Add(zacFile.symbology.Ean13a.System_Number);
            pData.Add(zacFile.symbology.Ean13a.UPCA_TCD);
            pData.Add(zacFile.symbology.Ean13a.Convert_UPCA_E13);
            pData.Add(zacFile.symbology.Ean13a.GTIN);
            pData.Add(zacFile.symbology.Telepen.Enable);
            pData.Add(zacFile.symbology.Telepen.Orignal);
            pData.Add(zacFile.symbology.Gs1_Expand.Enable);
            pData.Add(zacFile.symbology.Gs1_Expand.CID);
            pData.Add(zacFile.symbology.Gs1_Expand.AID);
            pData.Add(zacFile.symbology.Gs1_Expand.TCD);
            pData.Add(zacFile.symbology.Gs1_Expand.ECID);
            pData.Add(zacFile.symbology.Gs1_Limit.Enable);
            pData.Add(zacFile.symbology.Gs1_Limit.CID);
            pData.Add(zacFile.symbology.Gs1_Limit.AID);
            pData.Add(zacFile.symbology.Gs1_Limit.TCD);
            pData.Add(zacFile.symbology.Code128.Enable);
            pData.Add(zacFile.symbology.Ean128.Enable);
            pData.Add(zacFile.symbology.Ean128.CID);
            pData.Add(zacFile.symbology.Ean128.Separate);
            pData.Add(zacFile.symbology.Isbt128.Enable);
            pData.Add(zacFile.symbology.Coop25.Enable);
            pData.Add(zacFile.symbology.Coop25.VCD);
            pData.Add(zacFile.symbology.Coop25.TCD);
            // scanMode maps the Scan_Mode index to the byte that is stored: index 0 writes 1,
            // index 1 writes 3 and index 5 writes 7. A Scan_Mode of 6 or more throws
            // IndexOutOfRangeException.
            byte[] scanMode = { 1, 3, 4, 5, 6, 7 };
            pData.Add(zacFile.symbology.Negative_Barcode);
            pData.Add(scanMode[zacFile.ccd.Scan_Mode]);
            pData.Add(zacFile.ccd.Read_Redundancy);
            pData.Add(zacFile.ccd.TimeOut);
            pData.Add(zacFile.ccd.Aiming_Duration);
            pData.Add(zacFile.symbology.CodeID_Enable);
            // Only the two ID bytes of each code ID are written here, with no length byte, unlike
            // in the CCD/Laser block.
            for (int j = 0; j < zacFile.symbology.codeid.Length; j++)
            {
                pData.Add(zacFile.symbology.codeid[j].ID[0]);
                pData.Add(zacFile.symbology.codeid[j].ID[1]);
            }
            pzac.Initialize("Symbology", pData.ToArray());
            rawdata.Add(pzac);

            /* new Setting */
            byte[] tby = Properties.Resources.newSetting;
            // CCD/Laser is a fixed 250-byte block that starts as a copy of the newSetting
            // resource. Any byte not assigned below keeps its template value, such as bytes 28, 36
            // and 39 to 41. Array.Copy throws if the resource is shorter than 250 bytes.
            byte[] tbyte = new byte[250];
            memset(ref tbyte, 0, 0, tbyte.Length);
            Array.Copy(tby, 0, tbyte, 0, tbyte.Length);

            // In each Change_Bit call the second argument indexes tbyte and the third runs from 0
            // to 7 in every call here. Several options share one byte, for example bits 0, 1, 5
            // and 7 of byte 2 here, and bits 2 and 3 of byte 2 further down.
            Change_Bit(ref tbyte, 2, 0, zacFile.ccd.ean.EAN13_Enable);
            Change_Bit(ref tbyte, 2, 1, zacFile.ccd.ean.EAN8_Enable);
            Change_Bit(ref tbyte, 2, 5, zacFile.ccd.ean.EAN13_SendCheckDigit);
            Change_Bit(ref tbyte, 2, 7, zacFile.ccd.ean.EAN8_SendCheckDigit);
            Change_Bit(ref tbyte, 3, 0, zacFile.ccd.upc.UPCA_Enable);
            Change_Bit(ref tbyte, 3, 1, zacFile.ccd.upc.UPCE_Enable);
            Change_Bit(ref tbyte, 3, 4, zacFile.ccd.upc.UPCA_LeadingZero);
            Change_Bit(ref tbyte, 3, 5, zacFile.ccd.upc.UPCA_SendCheckDigit);
            Change_Bit(ref tbyte, 3, 6, zacFile.ccd.upc.UPCE_LeadingZero);
            Change_Bit(ref tbyte, 3, 7, zacFile.ccd.upc.UPCE_SendCheckDigit);
            Change_Bit(ref tbyte, 4, 0, zacFile.ccd.ue.UPCE2A_Enable);
            Change_Bit(ref tbyte, 4, 1, zacFile.ccd.ue.UPCA2E13_Enable);
            Change_Bit(ref tbyte, 4, 2, zacFile.ccd.ue.ISBN_ISSNConversion);
            // The add-on options go into bits 2 and 3 of byte 2, beside the EAN settings written
            // above, not into byte 4 with the other ue options.
            Change_Bit(ref tbyte, 2, 2, zacFile.ccd.ue.AddOn2);
            Change_Bit(ref tbyte, 2, 3, zacFile.ccd.ue.AddOn5);
            Change_Bit(ref tbyte, 5, 0, zacFile.ccd.code39.Enable);
            Change_Bit(ref tbyte, 5, 1, zacFile.ccd.code39.SendStartStopChar);
            Change_Bit(ref tbyte, 5, 2, zacFile.ccd.code39.CheckDigitVerification);
            Change_Bit(ref tbyte, 5, 3, zacFile.ccd.code39.SendCheckDigit);
            Change_Bit(ref tbyte, 5, 4, zacFile.ccd.code39.FullCode39_Enable);
            Change_Bit(ref tbyte, 5, 5, zacFile.ccd.code39.ITPRConversion);
            Change_Bit(ref tbyte, 5, 6, zacFile.ccd.code39.ITPR_TransmitAChar);
            Change_Bit(ref tbyte, 5, 7, zacFile.ccd.code39.ConcatenationEnable);
            // Min and Max lengths take whole bytes, so they are copied straight in rather than set
            // through Change_Bit.
            tbyte[6] = zacFile.ccd.code39.Min;
            tbyte[7] = zacFile.ccd.code39.Max;
            Change_Bit(ref tbyte, 8, 0, zacFile.ccd.codabar.Enable);
            Change_Bit(ref tbyte, 8, 1, zacFile.ccd.codabar.SendStartStopChar);
            Change_Bit(ref tbyte, 8, 2, zacFile.ccd.codabar.SendCheckDigit);
            Change_Bit(ref tbyte, 8, 3, zacFile.ccd.codabar.CheckDigitVerification);
            // The Codabar start/stop value goes in the upper four bits of byte 8. Masking with
            // 0x0f keeps bits 0 to 3 set just above, and the shifted value is ORed in: STSP 2 with
            // low bits 0x0B gives 0x2B. tby[0] serves only as scratch space, and any STSP bits
            // above the fourth are lost in the byte cast.
            tby[0] = (byte)(zacFile.ccd.codabar.STSP << 4);
            tbyte[8] = (byte)(tbyte[8] & 0x0f);
            tbyte[8] = (byte)(tbyte[8] | tby[0]);
            tbyte[9] = zacFile.ccd.codabar.Min;
            tbyte[10] = zacFile.ccd.codabar.Max;
            // Interleaved 2 of 5 uses bits 0, 6 and 7 of byte 11, so bits 1 to 5 keep their
            // template values.
            Change_Bit(ref tbyte, 11, 0, zacFile.ccd.interleave25.Enable);
            Change_Bit(ref tbyte, 11, 6, zacFile.ccd.interleave25.SendCheckDigit);
            Change_Bit(ref tbyte, 11, 7, zacFile.ccd.interleave25.CheckDigitVerification);
            tbyte[12] = zacFile.ccd.interleave25.Min;
            tbyte[13] = zacFile.ccd.interleave25.Max;
            tbyte[14] = zacFile.ccd.interleave25.Fix1;
            tbyte[15] = zacFile.ccd.interleave25.Fix2;
            Change_Bit(ref tbyte, 16, 0, zacFile.ccd.code128.Enable);
            Change_Bit(ref tbyte, 16, 4, zacFile.ccd.code128.FNC2_Enable);
            Change_Bit(ref tbyte, 16, 6, zacFile.ccd.code128.CheckDigitEnable);
            Change_Bit(ref tbyte, 16, 7, zacFile.ccd.code128.SendCheckDigit);
            tbyte[17] = zacFile.ccd.code128.Min;
            tbyte[18] = zacFile.ccd.code128.Max;
            Change_Bit(ref tbyte, 19, 0, zacFile.ccd.code93.Enable);
            Change_Bit(ref tbyte, 19, 2, zacFile.ccd.code93.CheckDigitEnable);
            Change_Bit(ref tbyte, 19, 3, zacFile.ccd.code93.SendCheckDigit);
            tbyte[20] = zacFile.ccd.code93.Min;
            tbyte[21] = zacFile.ccd.code93.Max;
            Change_Bit(ref tbyte, 22, 0, zacFile.ccd.chinapost.Enable);
            tbyte[23] = zacFile.ccd.chinapost.Min;
            tbyte[24] = zacFile.ccd.chinapost.Max;
            // MSI options are written as the whole MSI_Flag byte rather than bit by bit.
            tbyte[25] = zacFile.ccd.msi.MSI_Flag;
            tbyte[26] = zacFile.ccd.msi.Min;
            tbyte[27] = zacFile.ccd.msi.Max;
            // In byte 29, bit 0 is the IATA read option and bit 1 is the enable, unlike the other
            // symbologies, which put their enable in bit 0.
            Change_Bit(ref tbyte, 29, 0, zacFile.ccd.standard25.ReadIATAEnable);
            Change_Bit(ref tbyte, 29, 1, zacFile.ccd.standard25.Enable);
            Change_Bit(ref tbyte, 29, 6, zacFile.ccd.standard25.SendCheckDigit);
            Change_Bit(ref tbyte, 29, 7, zacFile.ccd.standard25.CheckDigitVerification);
            tbyte[30] = zacFile.ccd.standard25.Min;
            tbyte[31] = zacFile.ccd.standard25.Max;
            Change_Bit(ref tbyte, 32, 0, zacFile.ccd.industry25.Enable);
            Change_Bit(ref tbyte, 32, 6, zacFile.ccd.industry25.SendCheckDigit);
            Change_Bit(ref tbyte, 32, 7, zacFile.ccd.industry25.CheckDigitVerification);
            tbyte[33] = zacFile.ccd.industry25.Min;
            tbyte[34] = zacFile.ccd.industry25.Max;
            Change_Bit(ref tbyte, 35, 0, zacFile.ccd.rss14.Enable);
            Change_Bit(ref tbyte, 35, 1, zacFile.ccd.rss14.Limited_Enable);
            Change_Bit(ref tbyte, 35, 2, zacFile.ccd.rss14.Expanded_Enable);
            // Byte 36 is skipped, so it keeps the template value; the expanded min and max go to
            // bytes 37 and 38.
            tbyte[37] = zacFile.ccd.rss14.RSS14E_Min;
            tbyte[38] = zacFile.ccd.rss14.RSS14E_Max;

            Change_Bit(ref tbyte, 42, 0, zacFile.ccd.code11.Enable);
            Change_Bit(ref tbyte, 42, 1, zacFile.ccd.code11.SendCheckDigit);
            Change_Bit(ref tbyte, 42, 4, zacFile.ccd.code11.CheckDigitVerification);
            // The one-or-two check digit value is shifted up to start at bit 2 and ORed into byte
            // 42 without a mask, so it can set bits there but never clear them. A value of 1 gives
            // 0x04 and 2 gives 0x08. A value of 4 or more would reach bit 4, the verification bit
            // set just above.
            tby[0] = (byte)(zacFile.ccd.code11.OneTwoCheckDigit << 2);
            tbyte[42] = (byte)(tbyte[42] | tby[0]);
            tbyte[43] = zacFile.ccd.code11.Min;
            tbyte[44] = zacFile.ccd.code11.Max;
            Change_Bit(ref tbyte, 45, 0, zacFile.ccd.matrix25.Enable);
            Change_Bit(ref tbyte, 45, 6, zacFile.ccd.matrix25.SendCheckDigit);
            Change_Bit(ref tbyte, 45, 7, zacFile.ccd.matrix25.CheckDigitVerification);
            tbyte[46] = zacFile.ccd.matrix25.Min;
            tbyte[47] = zacFile.ccd.matrix25.Max;
            Change_Bit(ref tbyte, 48, 0, zacFile.ccd.telepen.Enable);
            Change_Bit(ref tbyte, 48, 1, zacFile.ccd.telepen.Mode);
            tbyte[49] = zacFile.ccd.telepen.Min;
            tbyte[50] = zacFile.ccd.telepen.Max;
            // These conversion options use bits 1 to 3 of byte 51, and bit 0 is left as the
            // template has it.
            Change_Bit(ref tbyte, 51, 1, zacFile.ccd.ue.EAN8_To_EAN13);
            Change_Bit(ref tbyte, 51, 2, zacFile.ccd.ue.EAN13WithFirst0IDCode);
            Change_Bit(ref tbyte, 51, 3, zacFile.ccd.ue.EAN13First0CantTransmitted);
            // Each text setting is a length byte followed by exactly ten text bytes: the first at
            // 200 and 201 to 210, the second at 212 and 213 to 222. Byte 211 is left untouched. A
            // text array shorter than ten bytes makes Array.Copy throw.
            tbyte[200] = zacFile.ccd.text[0].length;
            Array.Copy(zacFile.ccd.text[0].text, 0, tbyte, 201, 10);
            tbyte[212] = zacFile.ccd.text[1].length;
            Array.Copy(zacFile.ccd.text[1].text, 0, tbyte, 213, 10);
            // Byte 110 holds the code ID enable flag, and the entries start right after it.
            tbyte[110] = zacFile.ccd.CodeID_Enable;
            saveOffset = 111;
            for (int j = 0; j < zacFile.ccd.codeid.Length; j++)
            {
                // The length is recomputed from the two ID bytes and stored back into the caller's
                // codeid entry before it is written, so saving also changes the zacFile object.
                zacFile.ccd.codeid[j].length = Get_CodeID_Size(zacFile.ccd.codeid[j].ID[0], zacFile.ccd.codeid[j].ID[1]);
                // Each entry takes three bytes (length, ID[0], ID[1]) starting at offset 111, so
                // entry j starts at 111 + 3*j. Twenty-nine entries end at byte 197. A thirtieth
                // would overwrite byte 200, the first text length, and a write past index 249
                // throws.
                tbyte[saveOffset++] = zacFile.ccd.codeid[j].length;
                tbyte[saveOffset++] = zacFile.ccd.codeid[j].ID[0];
                tbyte[saveOffset++] = zacFile.ccd.codeid[j].ID[1];
            }
            pzac.Initialize("CCD/Laser", tbyte);
            rawdata.Add(pzac);

            
            #region Save Menu
            // Each menu becomes its own package named Menu plus a two-digit index counted from 1,
            // so menu[0] is Menu01 and menu[11] is Menu12.
            for (int i = 0; i < zacFile.menu.Length; i++)
            {
                pData.Clear();
                // A menu holds its caption enable, font size, caption bytes and four option bytes.
                // Then, for each item, it holds the prompt bytes followed by the next byte.
                pData.Add(zacFile.menu[i].caption_enable);
                pData.Add(zacFile.menu[i].font_size);
                for (int j = 0; j < zacFile.menu[i].caption.Length; j++)
                {
                    pData.Add(zacFile.menu[i].caption[j]);
                }
                pData.Add(zacFile.menu[i].esc);
                pData.Add(zacFile.menu[i].save_caption);
                pData.Add(zacFile.menu[i].save_selected_item);
                pData.Add(zacFile.menu[i].pass_down);
                for (int j = 0; j < zacFile.menu[i].item.Length; j++)
                {
                    for (int k = 0; k < zacFile.menu[i].item[j].prompt.Length; k++)
                    {
                        pData.Add(zacFile.menu[i].item[j].prompt[k]);
                    }
                    pData.Add(zacFile.menu[i].item[j].next);
                }
                pzac.Initialize("Menu" + (i + 1).ToString("00"), pData.ToArray());
                rawdata.Add(pzac);

            }
            #endregion 

		    #region Save LookUp
            // Each lookup becomes a LookUpNN package, numbered from 01 the same way as the menus.
            for (int i = 0; i < zacFile.lookup.Length; i++)
            {
                pData.Clear();
                pData.Add(zacFile.lookup[i].number_of_field);
                pData.Add(zacFile.lookup[i].delimiter);
                pData.Add(zacFile.lookup[i].can_be_uploaded);
                pData.Add(zacFile.lookup[i].input_no_match);
                pData.Add(zacFile.lookup[i].record_wrong);
                pData.Add(zacFile.lookup[i].only_read_data_once);
                pData.Add(zacFile.lookup[i].trim_space);
                // length and each item offset are written through BitConverter. They take as many
                // bytes as their declared type has, in the machine's byte order, which is low byte
                // first on little-endian systems.
                dbuf = BitConverter.GetBytes(zacFile.lookup[i].length);
                for (int j = 0; j < dbuf.Length; j++)
                {
                    pData.Add(dbuf[j]);
                }
                pData.Add(zacFile.lookup[i].key_field);
                for (int j = 0; j < zacFile.lookup[i].item.Length; j++)
                {
                    dbuf = BitConverter.GetBytes(zacFile.lookup[i].item[j].offset);
                    for (int k = 0; k < dbuf.Length; k++)
                    {
                        pData.Add(dbuf[k]);
                    }
                    // Item length, by contrast, is added as a single byte.
                    pData.Add(zacFile.lookup[i].item[j].length);
                }
                pzac.Initialize("LookUp" + (i + 1).ToString("00"), pData.ToArray());
                rawdata.Add(pzac);
            }
            #endregion 
	
        #region Save Form
            // Each form becomes a FormNN package. It holds six header bytes, the fn bytes,
            // fourteen date and time stamp bytes, each item's main layout and then the extra
            // settings for each item.
            for (int i = 0; i < zacFile.form.Length; i++)
            {
                pData.Clear();
                pData.Add(zacFile.form[i].font_size);
                pData.Add(zacFile.form[i].esc);
                pData.Add(zacFile.form[i].next);
                pData.Add(zacFile.form[i].record);
                pData.Add(zacFile.form[i].lookup);
                pData.Add(zacFile.form[i].stamp_index);
                for (int k = 0; k < zacFile.form[i].fn.Length; k++)
                {
                    pData.Add(zacFile.form[i].fn[k]);
                }

                pData.Add(zacFile.form[i].stamp.dt_separate_enable);
                pData.Add(zacFile.form[i].stamp.dt_separate);
                pData.Add(zacFile.form[i].stamp.year_enable);
                pData.Add(zacFile.form[i].stamp.year_format);
                pData.Add(zacFile.form[i].stamp.month_enable);
                pData.Add(zacFile.form[i].stamp.day_enable);
                pData.Add(zacFile.form[i].stamp.date_separator_enable);
                pData.Add(zacFile.form[i].stamp.date_separator);
                pData.Add(zacFile.form[i].stamp.date_style);
                pData.Add(zacFile.form[i].stamp.hour_enable);
                pData.Add(zacFile.form[i].stamp.minute_enable);
                pData.Add(zacFile.form[i].stamp.second_enable);
                pData.Add(zacFile.form[i].stamp.time_separator_enable);
                pData.Add(zacFile.form[i].stamp.time_separator);
                for (int j = 0; j < zacFile.form[i].item.Length; j++)
                {
                    // Item fields follow a fixed order, with the prompt, initial value, prefix,
                    // suffix and leading-check arrays written at their full held length between
                    // the single-byte settings.
                    pData.Add(zacFile.form[i].item[j].variable);
                    pData.Add(zacFile.form[i].item[j].data_type);
                    for (int k = 0; k < zacFile.form[i].item[j].prompt.Length; k++)
                    {
                        pData.Add(zacFile.form[i].item[j].prompt[k]);
                    }
                    pData.Add(zacFile.form[i].item[j].input_type);
                    pData.Add(zacFile.form[i].item[j].min);
                    pData.Add(zacFile.form[i].item[j].max);
                    pData.Add(zacFile.form[i].item[j].fix_data_enable);
                    pData.Add(zacFile.form[i].item[j].fix_data_length);
                    pData.Add(zacFile.form[i].item[j].aligns);
                    pData.Add(zacFile.form[i].item[j].init_value_enable);
                    for (int k = 0; k < zacFile.form[i].item[j].init_value.Length; k++)
                    {
                        pData.Add(zacFile.form[i].item[j].init_value[k]);
                    }
                    pData.Add(zacFile.form[i].item[j].add_prefix_enable);
                    for (int k = 0; k < zacFile.form[i].item[j].add_prefix_code.Length; k++)
                    {
                        pData.Add(zacFile.form[i].item[j].add_prefix_code[k]);
                    }
                    pData.Add(zacFile.form[i].item[j].add_suffix_enable);
                    for (int k = 0; k < zacFile.form[i].item[j].add_suffix_code.Length; k++)
                    {
                        pData.Add(zacFile.form[i].item[j].add_suffix_code[k]);
                    }
                    pData.Add(zacFile.form[i].item[j].input_mask);
                    pData.Add(zacFile.form[i].item[j].read_partial_barcode);
                    pData.Add(zacFile.form[i].item[j].start_position);
                    pData.Add(zacFile.form[i].item[j].max_length);
                    pData.Add(zacFile.form[i].item[j].check_leading_enable);
                    for (int k = 0; k < zacFile.form[i].item[j].check_leading_code.Length; k++)
                    {
                        pData.Add(zacFile.form[i].item[j].check_leading_code[k]);
                    }
                    pData.Add(zacFile.form[i].item[j].cdv);
                    pData.Add(zacFile.form[i].item[j].auto_enter);
		        }
                // The compare, accumulator and time settings of the eight items follow the items,
                // so the 75-byte item layout above stays as it was.
                for (int j = 0; j < zacFile.form[i].item.Length; j++)
                {
                    pData.Add(zacFile.form[i].item[j].Compare);
                    pData.Add(zacFile.form[i].item[j].CompareMatchMessage);
                    pData.Add(zacFile.form[i].item[j].CompareOperators);
                    // CompareMin and CompareMax are added whole, and acc_base and acc_number go
                    // through BitConverter, so their sizes depend on the held array lengths and
                    // the declared types.
                    pData.AddRange(zacFile.form[i].item[j].CompareMin);
                    pData.AddRange(zacFile.form[i].item[j].CompareMax);
                    pData.AddRange(BitConverter.GetBytes(zacFile.form[i].item[j].acc_base));
                    pData.AddRange(BitConverter.GetBytes(zacFile.form[i].item[j].acc_number));
                    pData.Add(zacFile.form[i].item[j].acc_save_field);
                    pData.Add(zacFile.form[i].item[j].show_time_on_display);
                }
                // Forms are numbered from 01 the same way as menus and lookups.
                pzac.Initialize("Form" + (i + 1).ToString("00"), pData.ToArray());
                rawdata.Add(pzac);
            }
            #endregion 

            // Coding language
            pzac.Initialize("Lang", Encoding.UTF8.GetBytes(zacFile.lang));
            rawdata.Add(pzac);

            // 2-D reader: 4 bytes addr and 1 byte value for each parameter
            pData.Clear();
            // Each parameter adds the BitConverter bytes of addr and then its value byte. With a
            // four-byte addr on a little-endian machine, addr 0x20 with value 1 becomes 20 00 00
            // 00 01. An empty collection gives an empty 2D block.
            foreach (_2D_PARAM param in zacFile._2d.ToArray())
            {
                pData.AddRange(BitConverter.GetBytes(param.addr));
                pData.Add(param.value);
            }
            pzac.Initialize("2D", pData.ToArray());
            rawdata.Add(pzac);

            // Nothing is written to the database before this call, so an exception while building
            // any block leaves the file's rows as they were, apart from a template file created
            // above.
            return AddData_ToZAC(zacFile.fullname, rawdata);

        }
        #endregion
    }
}
