/*
 * Rebuilds an in-memory ZACFile configuration from named binary packages that QueryData_ToZAC
 * pulls from a file. LoadZAC_ToZAC first resets the target through Initialize, then walks the
 * package list once and picks a decoder by each package's name. Fixed names such as StartUp,
 * Prompt, Initial or CCD/Laser each decode one settings block, while names ending in a two-digit
 * number go to one slot of the menu, lookup or form arrays. Most cases read forward through a
 * shared offset that each case resets to zero. The CCD/Laser case instead reads fixed byte
 * positions and splits single bits out with Try_Bit. The destination arrays inside zacFile must
 * already exist at their final sizes, since many loop counts and copy widths come from them rather
 * than from the package.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace RenraTro
{
    public partial class ZAC
    {        
        /// <summary>
        /// Fills zacFile from the packages stored in file fn (table ZAC, as SaveZAC_ToFile writes it). Each package is decoded by its
        /// name and laid out by byte position, so every field here must keep the same order and
        /// width as the writer uses. A short package throws (IndexOutOfRangeException or
        /// ArgumentException) rather than returning false.
        /// </summary>
        public bool LoadZAC_ToZAC(string fn, ref ZACFile zacFile)
        {
            // Byte width of one entry for prompt j. It runs in step with PROMPT_DEFAULT and has 41
            // slots, so startup.prompt must not be longer than 41.
            byte[] PROMPT_DATA = new byte[] {16, 16, 16, 21, 21, 16, 16, 16, 21, 21, 21, 21, 21, 21, 21,
                                            21, 21, 16, 16, 16, 16, 16, 16, 16, 16, 21, 21, 21, 21, 21, 16,
                                            16, 16, 16, 16, 16, 16, 16, 16, 16, 16 };

            // Number of entries read for each prompt j. Together with PROMPT_DATA it sets the
            // length of a Prompt package: the sum over the prompts present of PROMPT_DEFAULT[j]
            // times PROMPT_DATA[j] bytes.
            byte[] PROMPT_DEFAULT = new byte[] {   3, 12,  5,  8, 12,  4,  4,  7,  6,  6,  5,  4,  5,  6,  8,  3,  4,  4,  3,  5,  5,
                                                3,  2,  4,  3,  4,  6,  2, 11,  8,  3,  2,  7,  2,  3,  1,  3,  3,  2,  3,  9};

            // Filled by QueryData_ToZAC. Each element carries a name, used to pick the case below,
            // and a data byte array that the case decodes.
            System.Collections.Generic.List<ZAC_PACKAGE> selsavo_pkg = new System.Collections.Generic.List<ZAC_PACKAGE>();

            // Holds only an empty array until the Prompt case runs, which gives every prompt entry
            // an array of its own.
            byte[] textarray = new byte[] { };
            // Holds the name prefix of a numbered package, for example Form taken from Form01.
            String data_filename = "";
            // Starts true and is not changed below, so once the query succeeds the method returns
            // true unless a package throws.
            bool rvalue = true;
            // Read cursor shared by all cases. Each case that reads in sequence sets it back to
            // zero first, so a position left over from one package never carries into the next.
            int offset = 0;
            // Zero-based slot index, parsed from the last two characters of a numbered package
            // name.
            int itemno = 0;

            // Runs before the query, so a failed query still leaves zacFile as Initialize left
            // it.
            zacFile.Initialize(fn);

            // selsavo_pkg is passed by ref and is read only after the query reports success.
            if(QueryData_ToZAC(fn, ref selsavo_pkg) == false)
            {
                return false;
            }

            #region Unpackage Process

            // Packages are handled in list order. A field set by plain assignment keeps the value
            // from the last package with that name. The Prompt case appends instead, so a repeated
            // Prompt package adds its entries again after the first set.
            for (int i = 0; i < selsavo_pkg.Count; i++)
            {
                // j and k are reused by the Prompt, Symbology and 2D loops below.
                int j, k;

                // Names that match no fixed case fall to default, where numbered names are split
                // and parsed.
                switch (selsavo_pkg[i].name)
                {
                    #region StartUp

                    case "StartUp":
                        // StartUp layout: byte 0 is start_form, 1 is prompt_fontSize, 2 and 3 are
                        // the two data_delimiter bytes, and 4 is browse_fontSize, five bytes in
                        // all.
                        offset = 0;
                        zacFile.startup.start_form = selsavo_pkg[i].data[offset++];
                        zacFile.startup.prompt_fontSize = selsavo_pkg[i].data[offset++];
                        zacFile.startup.data_delimiter[0] = selsavo_pkg[i].data[offset++];
                        zacFile.startup.data_delimiter[1] = selsavo_pkg[i].data[offset++];
                        zacFile.startup.browse_fontSize = selsavo_pkg[i].data[offset++];
                        break;
                    #endregion

                    #region Prompt
                    case "Prompt":
                        // The prompt count comes from startup.prompt, not from the package. The
                        // StartUp case never touches that array, so StartUp and Prompt packages
                        // can come in either order.
                        offset = 0;
                        // For each prompt j, PROMPT_DEFAULT[j] entries of PROMPT_DATA[j] bytes are
                        // read back to back. Prompt 0 takes 3 × 16 = 48 bytes at 0-47 and prompt 1
                        // takes 12 × 16 = 192 bytes at 48-239. Prompt 2 takes 5 × 16 = 80 bytes,
                        // so prompt 3 starts at 320 and reads 8 entries of 21 bytes.
                        for (j = 0; j < zacFile.startup.prompt.Length; j++)
                        {
                            for (k = 0; k < PROMPT_DEFAULT[j]; k++)
                            {
                                // A new array is needed for each entry because the list keeps the
                                // reference. Reusing one buffer would make every entry show the
                                // last bytes copied.
                                textarray = new byte[PROMPT_DATA[j]];
                                // Array.Copy throws ArgumentException when fewer than
                                // PROMPT_DATA[j] bytes remain after offset.
                                Array.Copy(selsavo_pkg[i].data, offset, textarray, 0, textarray.Length);
                                zacFile.startup.prompt[j].data.Add(textarray);
                                offset += textarray.Length;
                            }
                        }
                        break;
                    #endregion

                    #region Initial
                    case "Initial":
                        // Initial layout: nine single bytes at 0-8, then Upload_DialNumber at 9-28
                        // and Download_Interface at 29. Download_DialNumber follows at 30-49, then
                        // Baudrate, Modem_Speed and Corsor_Mode at 50-52, 53 bytes in all.
                        offset = 0;
                        zacFile.initial.Data_Deletion = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Entry_Options = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Stay_LCD_ms = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Key_Click = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Backlight = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Backlight_Idle = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Warning_Beep = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Good_Read = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Upload_Interface = selsavo_pkg[i].data[offset++];
                        // Copies into the existing Upload_DialNumber array, so that array must
                        // hold at least 20 bytes. The same holds for Download_DialNumber below.
                        Array.Copy(selsavo_pkg[i].data, offset, zacFile.initial.Upload_DialNumber, 0, 20);
                        offset += 20;
                        zacFile.initial.Download_Interface = selsavo_pkg[i].data[offset++];
                        Array.Copy(selsavo_pkg[i].data, offset, zacFile.initial.Download_DialNumber, 0, 20);
                        offset += 20;
                        zacFile.initial.Baudrate = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Modem_Speed = selsavo_pkg[i].data[offset++];
                        zacFile.initial.Corsor_Mode = selsavo_pkg[i].data[offset++];
                        break;
                    #endregion

                    #region Function Key
                    case "Function_Key":
                        // One enable byte, then one byte for each slot of function_key.fn. The
                        // slot count comes from the existing array, so the package and the array
                        // length must agree.
                        offset = 0;
                        zacFile.function_key.enable = selsavo_pkg[i].data[offset++];
                        for (int t = 0; t < zacFile.function_key.fn.Length; t++)
                        {
                            zacFile.function_key.fn[t] = selsavo_pkg[i].data[offset++];
                        }
                        break;
                    #endregion

                    #region Seuity
                    case "Security":
                        // Security layout: Password10 at 0-9, seventeen single flag bytes at
                        // 10-26, then Password5 at 27-31, 32 bytes in all.
                        offset = 0;
                        Array.Copy(selsavo_pkg[i].data, offset, zacFile.security.Password10, 0, 10);
                        offset += 10;
                        zacFile.security.Settings = selsavo_pkg[i].data[offset++];
                        zacFile.security.EditData = selsavo_pkg[i].data[offset++];
                        zacFile.security.DeleteData = selsavo_pkg[i].data[offset++];
                        zacFile.security.SetDateTime = selsavo_pkg[i].data[offset++];
                        zacFile.security.LoadApplication = selsavo_pkg[i].data[offset++];
                        zacFile.security.LoadLookupFile = selsavo_pkg[i].data[offset++];
                        zacFile.security.KeyClick = selsavo_pkg[i].data[offset++];
                        zacFile.security.BarcodeGoodRead = selsavo_pkg[i].data[offset++];
                        zacFile.security.MobileLink = selsavo_pkg[i].data[offset++];
                        zacFile.security.UploadPort = selsavo_pkg[i].data[offset++];
                        zacFile.security.DownloadPort = selsavo_pkg[i].data[offset++];
                        zacFile.security.Baudrate = selsavo_pkg[i].data[offset++];
                        zacFile.security.Backlight = selsavo_pkg[i].data[offset++];
                        zacFile.security.DataDeletion = selsavo_pkg[i].data[offset++];
                        zacFile.security.EntryOptions = selsavo_pkg[i].data[offset++];
                        zacFile.security.WarningBeep = selsavo_pkg[i].data[offset++];
                        zacFile.security.AllowUploadAGX = selsavo_pkg[i].data[offset++];
                        Array.Copy(selsavo_pkg[i].data, offset, zacFile.security.Password5, 0, 5);
                        offset += 5;
                        break;
                    #endregion

                    #region Data File
                    case "DataFile":
                        // One save_collect_data byte comes first. Each data file then takes one
                        // enable byte followed by its filename bytes, with the width taken from
                        // that file's destination array. With 10-byte filenames, file 0 uses bytes
                        // 1-11 and file 1 starts at 12.
                        offset = 0;
                        zacFile.save_collect_data = selsavo_pkg[i].data[offset++];
                        for (int t = 0; t < zacFile.data_file.Length; t++)
                        {
                            zacFile.data_file[t].enable = selsavo_pkg[i].data[offset++];
                            Array.Copy(selsavo_pkg[i].data, offset, zacFile.data_file[t].filename, 0, zacFile.data_file[t].filename.Length);
                            offset += zacFile.data_file[t].filename.Length;
                        }
                        break;
                    #endregion

                    #region Symobilogies
                    case "Symbology":
                        // Symbology bytes are read strictly in sequence. Code39 is at 0-4, Italian
                        // 5-6, French 7-8, the Ind25, Inter25 and Matrix25 groups 9-15, 16-22 and
                        // 23-29, Codabar 30-31, Msi 32-37, Plessey 38-40 and Code93 41. Upce is at
                        // 42-49, Ean8 50-54, Ean13a 55-64, Telepen 65-66, Gs1_Expand 67-71,
                        // Gs1_Limit 72-75, Code128 76, Ean128 77-79, Isbt128 80 and Coop25 81-83.
                        offset = 0;
                        zacFile.symbology.Code39.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Code39.STSP = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Code39.VCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Code39.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Code39.FullASCII = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Italian.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Italian.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.French.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.French.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ind25.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ind25.VCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ind25.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ind25.STSP = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ind25.Qualification = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ind25.Max = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ind25.Min = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Inter25.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Inter25.VCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Inter25.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Inter25.STSP = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Inter25.Qualification = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Inter25.Max = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Inter25.Min = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Matrix25.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Matrix25.VCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Matrix25.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Matrix25.STSP = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Matrix25.Qualification = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Matrix25.Max = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Matrix25.Min = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Codabar.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Codabar.STSP = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Msi.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Msi.VCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Msi.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Msi.Qualification = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Msi.Max = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Msi.Min = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Plessey.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Plessey.ConvertUK = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Plessey.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Code93.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.Addon2 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.Addon5 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.Convert_UPCA = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.System_Number = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.UPC_E1_Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Upce.UPC_E1_Triple_Check = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean8.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean8.Addon2 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean8.Addon5 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean8.ConvertEAN13 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean8.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.Addon2 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.Addon5 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.ISBN = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.ISSN = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.System_Number = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.UPCA_TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.Convert_UPCA_E13 = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean13a.GTIN = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Telepen.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Telepen.Orignal = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Expand.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Expand.CID = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Expand.AID = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Expand.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Expand.ECID = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Limit.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Limit.CID = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Limit.AID = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Gs1_Limit.TCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Code128.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean128.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean128.CID = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Ean128.Separate = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Isbt128.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Coop25.Enable = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Coop25.VCD = selsavo_pkg[i].data[offset++];
                        zacFile.symbology.Coop25.TCD = selsavo_pkg[i].data[offset++];

                        // Maps the stored scan-mode byte to the value kept in ccd.Scan_Mode by
                        // index. Stored 0, 2, 6 and 8 all become 4, stored 1 becomes 0, stored 3
                        // becomes 1 and stored 7 becomes 5.
                        byte[] scan_table = new byte[] { 0x04, 0x00, 0x04, 0x01, 0x02, 0x03, 0x04, 0x05, 0x04 };
                        // Negative_Barcode sits at byte 84, right after the Coop25 group.
                        zacFile.symbology.Negative_Barcode = selsavo_pkg[i].data[offset++];

                        // The raw byte at 85 is stored first and then replaced by its table entry.
                        // A raw value of 9 or more falls outside the nine-entry table and throws
                        // IndexOutOfRangeException.
                        zacFile.ccd.Scan_Mode = selsavo_pkg[i].data[offset++];
                        zacFile.ccd.Scan_Mode = scan_table[zacFile.ccd.Scan_Mode];

                        // Bytes 86-88 fill ccd timing fields from inside the Symbology package.
                        // The CCD/Laser case below does not set these three fields.
                        zacFile.ccd.Read_Redundancy = selsavo_pkg[i].data[offset++];
                        zacFile.ccd.TimeOut = selsavo_pkg[i].data[offset++];
                        zacFile.ccd.Aiming_Duration = selsavo_pkg[i].data[offset++];

                        // CodeID_Enable is at byte 89. Two ID bytes per codeid entry follow from
                        // 90, so entry 3 sits at 96-97.
                        zacFile.symbology.CodeID_Enable = selsavo_pkg[i].data[offset++];
                        for (j = 0; j < zacFile.symbology.codeid.Length; j++)
                        {
                            zacFile.symbology.codeid[j].ID[0] = selsavo_pkg[i].data[offset++];
                            zacFile.symbology.codeid[j].ID[1] = selsavo_pkg[i].data[offset++];
                        }
                        break;
                    #endregion

                    #region CCD/Laser

                    case "CCD/Laser":
                        #region EAN
                        // Every field in this case comes from a fixed byte position rather than
                        // the running offset, so statements can be reordered without shifting
                        // anything. The package must reach at least byte 222, where the second
                        // cursor text ends. Byte 2 is shared: bits 0, 1, 5 and 7 go to ean here,
                        // and bits 2 and 3 go to the ue add-ons further down.
                        zacFile.ccd.ean.EAN13_Enable = Try_Bit(selsavo_pkg[i].data[2], 0);
                        zacFile.ccd.ean.EAN8_Enable = Try_Bit(selsavo_pkg[i].data[2], 1);
                        zacFile.ccd.ean.EAN13_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[2], 5);
                        zacFile.ccd.ean.EAN8_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[2], 7);
                        #endregion

                        #region UPCA & UPCE
                        // Byte 3 holds the UPC flags in bits 0, 1 and 4-7.
                        zacFile.ccd.upc.UPCA_Enable = Try_Bit(selsavo_pkg[i].data[3], 0);
                        zacFile.ccd.upc.UPCE_Enable = Try_Bit(selsavo_pkg[i].data[3], 1);
                        zacFile.ccd.upc.UPCA_LeadingZero = Try_Bit(selsavo_pkg[i].data[3], 4);
                        zacFile.ccd.upc.UPCA_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[3], 5);
                        zacFile.ccd.upc.UPCE_LeadingZero = Try_Bit(selsavo_pkg[i].data[3], 6);
                        zacFile.ccd.upc.UPCE_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[3], 7);
                        #endregion

                        #region UEAN
                        // The add-on flags come from bits 2 and 3 of byte 2, the same byte as the
                        // EAN flags. The conversion flags come from bits 0-2 of byte 4.
                        zacFile.ccd.ue.AddOn2 = Try_Bit(selsavo_pkg[i].data[2], 2);
                        zacFile.ccd.ue.AddOn5 = Try_Bit(selsavo_pkg[i].data[2], 3);
                        zacFile.ccd.ue.UPCE2A_Enable = Try_Bit(selsavo_pkg[i].data[4], 0);
                        zacFile.ccd.ue.UPCA2E13_Enable = Try_Bit(selsavo_pkg[i].data[4], 1);
                        zacFile.ccd.ue.ISBN_ISSNConversion = Try_Bit(selsavo_pkg[i].data[4], 2);
                        #endregion

                        #region Code 39
                        // Byte 5 packs all eight Code 39 flags, one per bit. Bytes 6 and 7 are
                        // whole-byte length limits, not bit fields.
                        zacFile.ccd.code39.Enable = Try_Bit(selsavo_pkg[i].data[5], 0);
                        zacFile.ccd.code39.SendStartStopChar = Try_Bit(selsavo_pkg[i].data[5], 1);
                        zacFile.ccd.code39.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[5], 2);
                        zacFile.ccd.code39.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[5], 3);
                        zacFile.ccd.code39.FullCode39_Enable = Try_Bit(selsavo_pkg[i].data[5], 4);
                        zacFile.ccd.code39.ITPRConversion = Try_Bit(selsavo_pkg[i].data[5], 5);
                        zacFile.ccd.code39.ITPR_TransmitAChar = Try_Bit(selsavo_pkg[i].data[5], 6);
                        zacFile.ccd.code39.ConcatenationEnable = Try_Bit(selsavo_pkg[i].data[5], 7);
                        zacFile.ccd.code39.Min = selsavo_pkg[i].data[6];
                        zacFile.ccd.code39.Max = selsavo_pkg[i].data[7];
                        #endregion

                        #region Codabar
                        // Byte 8 carries four flags in its low bits 0-3 and STSP in its upper
                        // half.
                        zacFile.ccd.codabar.Enable = Try_Bit(selsavo_pkg[i].data[8], 0);
                        zacFile.ccd.codabar.SendStartStopChar = Try_Bit(selsavo_pkg[i].data[8], 1);
                        zacFile.ccd.codabar.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[8], 2);
                        zacFile.ccd.codabar.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[8], 3);
                        // STSP is the upper nibble of byte 8, taken by shifting the whole byte
                        // right by four. For example, 0xA5 gives 0x0A, while bits 0-3 of the same
                        // byte are read as the flags above.
                        zacFile.ccd.codabar.STSP = selsavo_pkg[i].data[8];
                        zacFile.ccd.codabar.STSP = (byte)(zacFile.ccd.codabar.STSP >> 4);
                        zacFile.ccd.codabar.Min = selsavo_pkg[i].data[9];
                        zacFile.ccd.codabar.Max = selsavo_pkg[i].data[10];
                        #endregion

                        #region Interleave 2 of 5
                        // Interleave 2 of 5 uses bits 0, 6 and 7 of byte 11, then whole bytes
                        // 12-15.
                        zacFile.ccd.interleave25.Enable = Try_Bit(selsavo_pkg[i].data[11], 0);
                        zacFile.ccd.interleave25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[11], 6);
                        zacFile.ccd.interleave25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[11], 7);
                        zacFile.ccd.interleave25.Min = selsavo_pkg[i].data[12];
                        zacFile.ccd.interleave25.Max = selsavo_pkg[i].data[13];
                        zacFile.ccd.interleave25.Fix1 = selsavo_pkg[i].data[14];
                        zacFile.ccd.interleave25.Fix2 = selsavo_pkg[i].data[15];
                        #endregion

                        #region Code 128
                        // Code 128 takes its flags from bits 0, 4, 6 and 7 of byte 16 and its
                        // limits from bytes 17 and 18.
                        zacFile.ccd.code128.Enable = Try_Bit(selsavo_pkg[i].data[16], 0);
                        zacFile.ccd.code128.FNC2_Enable = Try_Bit(selsavo_pkg[i].data[16], 4);
                        zacFile.ccd.code128.CheckDigitEnable = Try_Bit(selsavo_pkg[i].data[16], 6);
                        zacFile.ccd.code128.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[16], 7);
                        zacFile.ccd.code128.Min = selsavo_pkg[i].data[17];
                        zacFile.ccd.code128.Max = selsavo_pkg[i].data[18];
                        #endregion

                        #region Code 93
                        // Code 93 takes its flags from bits 0, 2 and 3 of byte 19 and its limits
                        // from bytes 20 and 21.
                        zacFile.ccd.code93.Enable = Try_Bit(selsavo_pkg[i].data[19], 0);
                        zacFile.ccd.code93.CheckDigitEnable = Try_Bit(selsavo_pkg[i].data[19], 2);
                        zacFile.ccd.code93.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[19], 3);
                        zacFile.ccd.code93.Min = selsavo_pkg[i].data[20];
                        zacFile.ccd.code93.Max = selsavo_pkg[i].data[21];
                        #endregion

                        #region Chinapost
                        // Chinapost has its enable bit in byte 22 and its limits in bytes 23 and
                        // 24.
                        zacFile.ccd.chinapost.Enable = Try_Bit(selsavo_pkg[i].data[22], 0);
                        zacFile.ccd.chinapost.Min = selsavo_pkg[i].data[23];
                        zacFile.ccd.chinapost.Max = selsavo_pkg[i].data[24];
                        #endregion

                        #region MSI
                        zacFile.ccd.msi.Enable = Try_Bit(selsavo_pkg[i].data[25], 0);
                        // MSI_Flag keeps the whole of byte 25, so its bit 0 is the same bit that
                        // was just read as Enable.
                        zacFile.ccd.msi.MSI_Flag = selsavo_pkg[i].data[25];
                        zacFile.ccd.msi.Min = selsavo_pkg[i].data[26];
                        zacFile.ccd.msi.Max = selsavo_pkg[i].data[27];
                        #endregion

                        #region Standard 25 & IATA 25
                        // In byte 29, bit 0 is the IATA flag and bit 1 is Enable, the reverse of
                        // the other groups, where bit 0 is Enable. Bits 6 and 7 are the
                        // check-digit flags.
                        zacFile.ccd.standard25.ReadIATAEnable = Try_Bit(selsavo_pkg[i].data[29], 0);
                        zacFile.ccd.standard25.Enable = Try_Bit(selsavo_pkg[i].data[29], 1);
                        zacFile.ccd.standard25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[29], 6);
                        zacFile.ccd.standard25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[29], 7);
                        zacFile.ccd.standard25.Min = selsavo_pkg[i].data[30];
                        zacFile.ccd.standard25.Max = selsavo_pkg[i].data[31];
                        #endregion

                        #region Industry 25
                        zacFile.ccd.industry25.Enable = Try_Bit(selsavo_pkg[i].data[32], 0);
                        zacFile.ccd.industry25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[32], 6);
                        zacFile.ccd.industry25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[32], 7);
                        zacFile.ccd.industry25.Min = selsavo_pkg[i].data[33];
                        zacFile.ccd.industry25.Max = selsavo_pkg[i].data[34];
                        #endregion

                        #region RSS 14
                        // The three RSS enable flags are bits 0-2 of byte 35. The expanded-form
                        // limits come from bytes 37 and 38.
                        zacFile.ccd.rss14.Enable = Try_Bit(selsavo_pkg[i].data[35], 0);
                        zacFile.ccd.rss14.Limited_Enable = Try_Bit(selsavo_pkg[i].data[35], 1);
                        zacFile.ccd.rss14.Expanded_Enable = Try_Bit(selsavo_pkg[i].data[35], 2);
                        zacFile.ccd.rss14.RSS14E_Min = selsavo_pkg[i].data[37];
                        zacFile.ccd.rss14.RSS14E_Max = selsavo_pkg[i].data[38];
                        #endregion

                        #region Code 11
                        // Code 11 flags come from bits 0, 1 and 4 of byte 42, and its limits from
                        // bytes 43 and 44.
                        zacFile.ccd.code11.Enable = Try_Bit(selsavo_pkg[i].data[42], 0);
                        zacFile.ccd.code11.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[42], 1);
                        zacFile.ccd.code11.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[42], 4);
                        // The two-bit value in bits 2-3 counts only when bit 4 is set. For
                        // example, 0x1C gives (0x1C & 0x0C) >> 2 = 3, while 0x0C, with bit 4
                        // clear, gives 0.
                        if (zacFile.ccd.code11.CheckDigitVerification == true)
                        zacFile.ccd.code11.OneTwoCheckDigit = (byte)((selsavo_pkg[i].data[42] & 0x0C) >> 2);
                        else
                        zacFile.ccd.code11.OneTwoCheckDigit = 0;
                        zacFile.ccd.code11.Min = selsavo_pkg[i].data[43];
                        zacFile.ccd.code11.Max = selsavo_pkg[i].data[44];
                        #endregion

                        #region Matrix 25
                        // Matrix 25 uses bits 0, 6 and 7 of byte 45, then its limits at bytes 46
                        // and 47.
                        zacFile.ccd.matrix25.Enable = Try_Bit(selsavo_pkg[i].data[45], 0);
                        zacFile.ccd.matrix25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[45], 6);
                        zacFile.ccd.matrix25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[45], 7);
                        zacFile.ccd.matrix25.Min = selsavo_pkg[i].data[46];
                        zacFile.ccd.matrix25.Max = selsavo_pkg[i].data[47];
                        #endregion

                        #region Telepen
                        // Telepen Mode is a single flag taken from bit 1 of byte 48, next to the
                        // enable bit 0.
                        zacFile.ccd.telepen.Enable = Try_Bit(selsavo_pkg[i].data[48], 0);
                        zacFile.ccd.telepen.Mode = Try_Bit(selsavo_pkg[i].data[48], 1);
                        zacFile.ccd.telepen.Min = selsavo_pkg[i].data[49];
                        zacFile.ccd.telepen.Max = selsavo_pkg[i].data[50];
                        #endregion

                        #region UEAN
                        // Byte 51 bits 1-3 supply the last three UEAN flags; the other ue flags
                        // came from bytes 2 and 4 above.
                        zacFile.ccd.ue.EAN8_To_EAN13 = Try_Bit(selsavo_pkg[i].data[51], 1);
                        zacFile.ccd.ue.EAN13WithFirst0IDCode = Try_Bit(selsavo_pkg[i].data[51], 2);
                        zacFile.ccd.ue.EAN13First0CantTransmitted = Try_Bit(selsavo_pkg[i].data[51], 3);
                        #endregion

                        #region Cursor Text
                        // Each cursor text is a length byte followed by ten text bytes. Text 0
                        // uses 200 and 201-210, and text 1 uses 212 and 213-222.
                        zacFile.ccd.text[0].length = selsavo_pkg[i].data[200];
                        Array.Copy(selsavo_pkg[i].data, 201, zacFile.ccd.text[0].text, 0, 10);
                        zacFile.ccd.text[1].length = selsavo_pkg[i].data[212];
                        Array.Copy(selsavo_pkg[i].data, 213, zacFile.ccd.text[1].text, 0, 10);
                        #endregion

                        #region CodeID
                        // CodeID_Enable sits at byte 110. The entries follow from 111, three bytes
                        // each (length, then two ID bytes), so entry t starts at 111 + 3t; entry
                        // 2, for instance, starts at 117.
                        zacFile.ccd.CodeID_Enable = selsavo_pkg[i].data[110];
                        // The offset is set here rather than at the top of the case because only
                        // this block reads in sequence.
                        offset = 111;
                        for (int t = 0; t < zacFile.ccd.codeid.Length; t++)
                        {
                            zacFile.ccd.codeid[t].length = selsavo_pkg[i].data[offset++];
                            zacFile.ccd.codeid[t].ID[0] = selsavo_pkg[i].data[offset++];
                            zacFile.ccd.codeid[t].ID[1] = selsavo_pkg[i].data[offset++];
                        }
                        #endregion
                        break;
                    #endregion

                    case "Lang":
                        // The whole package is decoded as UTF-8 text, with no length prefix.
                        zacFile.lang = Encoding.UTF8.GetString(selsavo_pkg[i].data);
                        break;

                    // 5 bytes per 2-D parameter: a 4-byte addr, then the value.
                    case "2D":
                        // The parameter count comes from the existing _2d collection, not from the
                        // package length, so the package needs 5 bytes for each parameter. Entry j
                        // reads addr from bytes 5j to 5j+3 in BitConverter's machine byte order
                        // and value from 5j+4. Entry 2, for example, uses bytes 10-13 and 14.
                        _2D_PARAM[] param = zacFile._2d.ToArray();
                        for (j = 0; j < param.Length; j++)
                        {
                            param[j].addr = BitConverter.ToInt32(selsavo_pkg[i].data, j * 5);
                            param[j].value = selsavo_pkg[i].data[j * 5 + 4];
                        }
                        // The filled array is handed back through FromArray once every entry has
                        // been read.
                        zacFile._2d.FromArray(param);
                        break;

                    #region Sub Packages in a string
                    default:
                        // Numbered names need a prefix plus two digits. The shortest prefix
                        // handled, Menu, makes six characters, so shorter names cannot match and
                        // are skipped. The continue moves on to the next package of the outer for
                        // loop.
                        if (selsavo_pkg[i].name.Length < 6)
                        {
                            continue;
                        }
                        // The last two characters are a one-based slot number: Menu03 becomes
                        // prefix Menu with itemno 2, and Form01 becomes Form with itemno 0. Any
                        // other name of six or more characters also reaches the parse. int.Parse
                        // throws FormatException when those two characters are not a number.
                        data_filename = selsavo_pkg[i].name.Substring(0, selsavo_pkg[i].name.Length - 2);
                        itemno = int.Parse(selsavo_pkg[i].name.Substring(selsavo_pkg[i].name.Length - 2, 2)) - 1;

                        // A prefix other than Menu, LookUp or Form leaves this switch without
                        // changing zacFile.
                        switch (data_filename)
                        {
                            #region Menu
                            case "Menu":
                                #region Menu
                                // Menu layout: caption_enable at 0, font_size at 1, caption at
                                // 2-22, then esc, save_caption, save_selected_item and pass_down
                                // at 23-26.
                                offset = 0;
                                zacFile.menu[itemno].caption_enable = selsavo_pkg[i].data[offset++];
                                zacFile.menu[itemno].font_size = selsavo_pkg[i].data[offset++];
                                Array.Copy(selsavo_pkg[i].data, offset, zacFile.menu[itemno].caption, 0, 21);
                                offset += 21;
                                zacFile.menu[itemno].esc = selsavo_pkg[i].data[offset++];
                                zacFile.menu[itemno].save_caption = selsavo_pkg[i].data[offset++];
                                zacFile.menu[itemno].save_selected_item = selsavo_pkg[i].data[offset++];
                                zacFile.menu[itemno].pass_down = selsavo_pkg[i].data[offset++];

                                // Each menu item takes 22 bytes from byte 27: a 21-byte prompt and
                                // then its next byte. Item t therefore starts at 27 + 22t, so item
                                // 1 starts at 49.
                                for (int t = 0; t < zacFile.menu[itemno].item.Length; t++)
                                {
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.menu[itemno].item[t].prompt, 0, 21);
                                    offset += 21;
                                    zacFile.menu[itemno].item[t].next = selsavo_pkg[i].data[offset++];
                                }
                                #endregion
                                break;
                            #endregion

                            #region LookUp
                            case "LookUp":
                                #region LookUp
                                // LookUp layout: seven flag bytes at 0-6, a two-byte length at 7-8
                                // in BitConverter's machine byte order, and key_field at 9.
                                offset = 0;
                                zacFile.lookup[itemno].number_of_field = selsavo_pkg[i].data[offset++];
                                zacFile.lookup[itemno].delimiter = selsavo_pkg[i].data[offset++];
                                zacFile.lookup[itemno].can_be_uploaded = selsavo_pkg[i].data[offset++];
                                zacFile.lookup[itemno].input_no_match = selsavo_pkg[i].data[offset++];
                                zacFile.lookup[itemno].record_wrong = selsavo_pkg[i].data[offset++];
                                zacFile.lookup[itemno].only_read_data_once = selsavo_pkg[i].data[offset++];
                                zacFile.lookup[itemno].trim_space = selsavo_pkg[i].data[offset++];
                                zacFile.lookup[itemno].length = BitConverter.ToUInt16(selsavo_pkg[i].data, offset);
                                offset += 2;
                                zacFile.lookup[itemno].key_field = selsavo_pkg[i].data[offset++];
                                // Each lookup item is three bytes from byte 10: a two-byte offset
                                // and a one-byte length. Item t starts at 10 + 3t, so item 4
                                // starts at 22.
                                for (int t = 0; t < zacFile.lookup[itemno].item.Length; t++)
                                {
                                    zacFile.lookup[itemno].item[t].offset = BitConverter.ToUInt16(selsavo_pkg[i].data, offset);
                                    offset += 2;
                                    zacFile.lookup[itemno].item[t].length = selsavo_pkg[i].data[offset++];
                                }
                                #endregion
                                break;
                            #endregion

                            #region Form
                            case "Form":
                                #region form
                                // Form header: six single bytes at 0-5, one byte for each fn slot,
                                // then fourteen stamp bytes. The fn count comes from the existing
                                // array, so the start of the stamp bytes moves with it.
                                offset = 0;
                                zacFile.form[itemno].font_size = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].esc = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].next = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].record = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].lookup = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp_index = selsavo_pkg[i].data[offset++];
                                for (int t = 0; t < zacFile.form[itemno].fn.Length; t++)
                                {
                                    zacFile.form[itemno].fn[t] = selsavo_pkg[i].data[offset++];
                                }

                                // The fourteen stamp bytes are read in this fixed order. The items
                                // start right after time_separator.
                                zacFile.form[itemno].stamp.dt_separate_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.dt_separate = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.year_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.year_format = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.month_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.day_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.date_separator_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.date_separator = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.date_style = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.hour_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.minute_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.second_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.time_separator_enable = selsavo_pkg[i].data[offset++];
                                zacFile.form[itemno].stamp.time_separator = selsavo_pkg[i].data[offset++];

                                // The first pass reads 75 bytes per item. That is 2 single bytes,
                                // the 21-byte prompt and 7 single bytes up to init_value_enable.
                                // Then come the 10-byte init_value, the prefix and suffix enable
                                // bytes each followed by 10 code bytes, and 4 single bytes. The
                                // pass ends with the check_leading enable and its 6-byte code,
                                // then cdv and auto_enter. If item.Length is 8, this pass covers
                                // 600 bytes.
                                for (int t = 0; t < zacFile.form[itemno].item.Length; t++)
                                {
                                    zacFile.form[itemno].item[t].variable = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].data_type = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.form[itemno].item[t].prompt, 0, 21);
                                    offset += 21;
                                    zacFile.form[itemno].item[t].input_type = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].min = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].max = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].fix_data_enable = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].fix_data_length = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].aligns = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].init_value_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.form[itemno].item[t].init_value, 0, 10);
                                    offset += 10;
                                    zacFile.form[itemno].item[t].add_prefix_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.form[itemno].item[t].add_prefix_code, 0, 10);
                                    offset += 10;
                                    zacFile.form[itemno].item[t].add_suffix_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.form[itemno].item[t].add_suffix_code, 0, 10);
                                    offset += 10;
                                    zacFile.form[itemno].item[t].input_mask = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].read_partial_barcode = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].start_position = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].max_length = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].check_leading_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.form[itemno].item[t].check_leading_code, 0, 6);
                                    offset += 6;
                                    zacFile.form[itemno].item[t].cdv = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].auto_enter = selsavo_pkg[i].data[offset++];
                                }
                                // 17 bytes per item follow the eight items, as SaveZAC_ToFile
                                // writes them.
                                for (int t = 0; t < zacFile.form[itemno].item.Length; t++)
                                {
                                    // The compare block for item t starts at the end of the first
                                    // pass plus 17t. CompareMin and CompareMax are copied as two
                                    // raw bytes each. acc_base and acc_number are decoded as
                                    // four-byte integers in machine byte order.
                                    zacFile.form[itemno].item[t].Compare = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].CompareMatchMessage = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].CompareOperators = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.form[itemno].item[t].CompareMin, 0, 2);
                                    offset += 2;
                                    Array.Copy(selsavo_pkg[i].data, offset, zacFile.form[itemno].item[t].CompareMax, 0, 2);
                                    offset += 2;
                                    zacFile.form[itemno].item[t].acc_base = BitConverter.ToInt32(selsavo_pkg[i].data, offset);
                                    offset += 4;
                                    zacFile.form[itemno].item[t].acc_number = BitConverter.ToInt32(selsavo_pkg[i].data, offset);
                                    offset += 4;
                                    zacFile.form[itemno].item[t].acc_save_field = selsavo_pkg[i].data[offset++];
                                    zacFile.form[itemno].item[t].show_time_on_display = selsavo_pkg[i].data[offset++];
                                }
                                #endregion
                                break;
                                #endregion

                        }
                        // Ends the outer default case after the inner switch, whether or not a
                        // prefix matched.
                        break;

                    #endregion
                }
            }
            #endregion

            // Reaching this line means every package was decoded. zacFile then holds the
            // Initialize values overlaid with whatever the packages supplied.
            return rvalue;            
        }
    }
}
