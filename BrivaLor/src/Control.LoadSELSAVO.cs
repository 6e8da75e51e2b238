/*
 * Decodes a list of named byte packages into the shared selsavoFile object. It first resets
 * selsavoFile for fn, then asks QueryData_ToZAC for the packages, then walks them in list order
 * and dispatches on each package name. Sections such as StartUp, Initial, Security, DataFile and
 * Symbology are read with a running offset, so each field's position depends on every field before
 * it. CCD/Laser reads bytes at fixed positions, some of them as single bits. Other names are split
 * into a prefix and a two-digit number that picks which Menu, LookUp or Form entry to fill;
 * Text2Package is a separate helper that copies a byte range and overwrites everything from the
 * first marker byte on.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Collections.Generic;

namespace BrivaLor
{
    public partial class Control
    {        
        /// <summary>
        /// Fills selsavoFile from the packages stored in file fn. Each package is decoded by its
        /// name and laid out by byte position, so every field here must keep the same order and
        /// width as the writer uses. A short package throws (IndexOutOfRangeException or
        /// ArgumentException) rather than returning false.
        /// </summary>
        private bool LoadSELSAVO(string fn)
        {
            // Width in bytes of each prompt entry, indexed by prompt group j; it has 31 elements,
            // so selsavoFile.startup.prompt.Length must not exceed 31 or the Prompt loop throws.
            byte[] PROMPT_DATA = new byte[] {16, 16, 16, 21, 21, 16, 16, 16, 21, 21, 21, 21, 21, 21, 21,
                                            21, 21, 16, 16, 16, 16, 16, 16, 16, 16, 21, 21, 21, 21, 21, 16 };

            // Number of entries in each prompt group j, paired with PROMPT_DATA by index; for
            // example, group 1 holds 12 entries of 16 bytes, so it takes 192 bytes of the Prompt
            // package.
            byte[] PROMPT_DEFAULT = new byte[] {   3, 12,  5,  8,  9,  4,  4,  7,  6,  6,  5,  4,  5,  6,  8,  3,  4,  4,  3,  5,  5,
                                                3,  2,  4,  3,  4,  6,  2, 11,  8,  3};

            // Filled by QueryData_ToZAC; each element carries a name that selects a decoder below
            // and a data array that the decoder indexes directly.
            System.Collections.Generic.List<SELSAVO_PACKAGE> selsavo_pkg = new System.Collections.Generic.List<SELSAVO_PACKAGE>();

            // Only a placeholder; the Prompt case replaces it with a new array for every entry it
            // reads.
            byte[] textarray = new byte[] { };
            String data_filename = "";
            bool rvalue = true;
            // Shared by every case and reset by each case that uses it, so no case depends on
            // where the previous package stopped.
            int offset = 0;
            int itemno = 0;

            // Runs before the query, so a failed query still leaves selsavoFile as Initialize left
            // it.
            selsavoFile.Initialize(fn);

            // A false result ends the load before any package is decoded, so selsavoFile keeps
            // only what Initialize set.
            if(QueryData_ToZAC(fn, ref selsavo_pkg) == false)
            {
                return false;
            }

            #region Unpackage Process

            // Packages are applied in list order, so a later package with the same name overwrites
            // the scalar fields set by an earlier one.
            for (int i = 0; i < selsavo_pkg.Count; i++)
            {
                int j, k;

                // Names are matched exactly and case-sensitively; a name that matches no case
                // falls to default, where only suffixed Menu, LookUp and Form names do anything.
                switch (selsavo_pkg[i].name)
                {
                    #region StartUp

                    // The package is 5 bytes: start_form at 0, prompt_fontSize at 1, the two
                    // delimiter bytes at 2 and 3, and browse_fontSize at 4.
                    case "StartUp":
                        offset = 0;
                        selsavoFile.startup.start_form = selsavo_pkg[i].data[offset++];
                        selsavoFile.startup.prompt_fontSize = selsavo_pkg[i].data[offset++];
                        selsavoFile.startup.data_delimiter[0] = selsavo_pkg[i].data[offset++];
                        selsavoFile.startup.data_delimiter[1] = selsavo_pkg[i].data[offset++];
                        selsavoFile.startup.browse_fontSize = selsavo_pkg[i].data[offset++];
                        break;
                    #endregion

                    #region Prompt
                    // Entries are appended to each prompt[j].data list rather than replacing it,
                    // so a second Prompt package adds more entries after the first one's.
                    case "Prompt":
                        offset = 0;
                        // Groups are read back to back: group j starts after the sum of
                        // PROMPT_DEFAULT[n] * PROMPT_DATA[n] over all earlier groups n; for
                        // example, group 2 starts at 3*16 + 12*16 = 240.
                        for (j = 0; j < selsavoFile.startup.prompt.Length; j++)
                        {
                            // Reads PROMPT_DEFAULT[j] entries for group j, each exactly
                            // PROMPT_DATA[j] bytes wide, with no length prefix or terminator in
                            // the package.
                            for (k = 0; k < PROMPT_DEFAULT[j]; k++)
                            {
                                // A fresh array is needed for each entry because the list keeps
                                // the reference; reusing one buffer would make every stored entry
                                // show the last bytes copied.
                                textarray = new byte[PROMPT_DATA[j]];
                                Array.Copy(selsavo_pkg[i].data, offset, textarray, 0, textarray.Length);
                                selsavoFile.startup.prompt[j].data.Add(textarray);
                                offset += textarray.Length;
                            }
                        }
                        break;
                    #endregion

                    #region Initial
                    // The package is 53 bytes: nine single bytes at 0 to 8, Upload_DialNumber at 9
                    // to 28, Download_Interface at 29, Download_DialNumber at 30 to 49, then
                    // Baudrate, Modem_Speed and Corsor_Mode at 50, 51 and 52.
                    case "Initial":
                        offset = 0;
                        selsavoFile.initial.Data_Deletion = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Entry_Options = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Stay_LCD_ms = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Key_Click = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Backlight = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Backlight_Idle = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Warning_Beep = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Good_Read = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Upload_Interface = selsavo_pkg[i].data[offset++];
                        // Copies into the existing Upload_DialNumber array, which must already
                        // hold at least 20 bytes; offset is then moved by hand because Array.Copy
                        // does not advance it.
                        Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.initial.Upload_DialNumber, 0, 20);
                        offset += 20;
                        selsavoFile.initial.Download_Interface = selsavo_pkg[i].data[offset++];
                        // Same fixed 20-byte copy as the upload number, starting one byte after it
                        // at position 30.
                        Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.initial.Download_DialNumber, 0, 20);
                        offset += 20;
                        selsavoFile.initial.Baudrate = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Modem_Speed = selsavo_pkg[i].data[offset++];
                        selsavoFile.initial.Corsor_Mode = selsavo_pkg[i].data[offset++];
                        break;
                    #endregion

                    #region Function Key
                    // The package is one enable byte followed by one byte per element of
                    // function_key.fn, so its length is 1 + fn.Length.
                    case "Function_Key":
                        offset = 0;
                        selsavoFile.function_key.enable = selsavo_pkg[i].data[offset++];
                        for (int t = 0; t < selsavoFile.function_key.fn.Length; t++)
                        {
                            selsavoFile.function_key.fn[t] = selsavo_pkg[i].data[offset++];
                        }
                        break;
                    #endregion

                    #region Seuity
                    // The package is 32 bytes: Password10 at 0 to 9, seventeen single bytes at 10
                    // to 26 from Settings through AllowUploadAGX, then Password5 at 27 to 31.
                    case "Security":
                        offset = 0;
                        // Copies exactly 10 bytes, with no terminator handling, into the existing
                        // Password10 array.
                        Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.security.Password10, 0, 10);
                        offset += 10;
                        selsavoFile.security.Settings = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.EditData = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.DeleteData = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.SetDateTime = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.LoadApplication = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.LoadLookupFile = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.KeyClick = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.BarcodeGoodRead = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.MobileLink = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.UploadPort = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.DownloadPort = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.Baudrate = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.Backlight = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.DataDeletion = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.EntryOptions = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.WarningBeep = selsavo_pkg[i].data[offset++];
                        selsavoFile.security.AllowUploadAGX = selsavo_pkg[i].data[offset++];
                        // The 5-byte Password5 block follows the last flag byte; moving any flag
                        // shifts it.
                        Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.security.Password5, 0, 5);
                        offset += 5;
                        break;
                    #endregion

                    #region Data File
                    // The layout is one save_collect_data byte, then for each data_file entry an
                    // enable byte followed by a filename block whose width is that entry's own
                    // filename array length.
                    case "DataFile":
                        offset = 0;
                        selsavoFile.save_collect_data = selsavo_pkg[i].data[offset++];
                        for (int t = 0; t < selsavoFile.data_file.Length; t++)
                        {
                            selsavoFile.data_file[t].enable = selsavo_pkg[i].data[offset++];
                            // The width comes from the destination array, so the package must use
                            // the same filename sizes as selsavoFile; for example, with 8-byte
                            // filenames entry 1 starts at 1 + 9 = 10.
                            Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.data_file[t].filename, 0, selsavoFile.data_file[t].filename.Length);
                            offset += selsavoFile.data_file[t].filename.Length;
                        }
                        break;
                    #endregion

                    #region Symobilogies
                    // Each field is one byte read in order: the 84 symbology settings take
                    // positions 0 to 83, Negative_Barcode is at 84, Scan_Mode at 85, the next
                    // three barcode values at 86 to 88, CodeID_Enable at 89, and the codeid pairs
                    // start at 90.
                    case "Symbology":
                        offset = 0;
                        selsavoFile.symbology.Code39.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Code39.STSP = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Code39.VCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Code39.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Code39.FullASCII = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Italian.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Italian.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.French.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.French.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ind25.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ind25.VCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ind25.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ind25.STSP = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ind25.Qualification = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ind25.Max = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ind25.Min = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Inter25.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Inter25.VCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Inter25.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Inter25.STSP = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Inter25.Qualification = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Inter25.Max = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Inter25.Min = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Matrix25.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Matrix25.VCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Matrix25.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Matrix25.STSP = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Matrix25.Qualification = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Matrix25.Max = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Matrix25.Min = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Codabar.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Codabar.STSP = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Msi.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Msi.VCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Msi.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Msi.Qualification = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Msi.Max = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Msi.Min = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Plessey.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Plessey.ConvertUK = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Plessey.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Code93.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.Addon2 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.Addon5 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.Convert_UPCA = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.System_Number = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.UPC_E1_Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Upce.UPC_E1_Triple_Check = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean8.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean8.Addon2 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean8.Addon5 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean8.ConvertEAN13 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean8.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.Addon2 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.Addon5 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.ISBN = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.ISSN = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.System_Number = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.UPCA_TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.Convert_UPCA_E13 = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean13a.GTIN = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Telepen.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Telepen.Orignal = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Expand.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Expand.CID = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Expand.AID = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Expand.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Expand.ECID = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Limit.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Limit.CID = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Limit.AID = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Gs1_Limit.TCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Code128.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean128.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean128.CID = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Ean128.Separate = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Isbt128.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Coop25.Enable = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Coop25.VCD = selsavo_pkg[i].data[offset++];
                        selsavoFile.symbology.Coop25.TCD = selsavo_pkg[i].data[offset++];

                        // Maps the stored scan mode byte to the value kept in barcode.Scan_Mode;
                        // for example, a stored 3 becomes scan_table[3] = 0x01, and a stored value
                        // of 9 or more throws IndexOutOfRangeException.
                        byte[] scan_table = new byte[] { 0x04, 0x00, 0x04, 0x01, 0x02, 0x03, 0x04, 0x05, 0x04 };
                        // Read before the scan table lookup so that Scan_Mode's byte sits at
                        // position 84 + 1 = 85.
                        selsavoFile.symbology.Negative_Barcode = selsavo_pkg[i].data[offset++];

                        // The raw byte is held in Scan_Mode only long enough to be used as the
                        // table index on the next line.
                        selsavoFile.barcode.Scan_Mode = selsavo_pkg[i].data[offset++];
                        selsavoFile.barcode.Scan_Mode = scan_table[selsavoFile.barcode.Scan_Mode];

                        selsavoFile.barcode.Read_Redundancy = selsavo_pkg[i].data[offset++];
                        selsavoFile.barcode.TimeOut = selsavo_pkg[i].data[offset++];
                        selsavoFile.barcode.Aiming_Duration = selsavo_pkg[i].data[offset++];

                        // After CodeID_Enable, each codeid entry takes two bytes, so entry j's
                        // pair is at 90 + 2j; for example, entry 3 is read from 96 and 97.
                        selsavoFile.symbology.CodeID_Enable = selsavo_pkg[i].data[offset++];
                        for (j = 0; j < selsavoFile.symbology.codeid.Length; j++)
                        {
                            selsavoFile.symbology.codeid[j].ID[0] = selsavo_pkg[i].data[offset++];
                            selsavoFile.symbology.codeid[j].ID[1] = selsavo_pkg[i].data[offset++];
                        }
                        break;
                    #endregion

                    #region CCD/Laser

                    // Unlike the other sections, this one reads fixed byte positions instead of
                    // advancing offset, and offset is not reset first; positions not read here,
                    // such as 0, 1, 28 and 36, are skipped, and the package must be at least 223
                    // bytes long for the cursor text copy.
                    case "CCD/Laser":
                        #region EAN
                        // Each flag passes Try_Bit a package byte and a bit position; byte 2 is
                        // shared with the UEAN AddOn2 and AddOn5 flags read further down at bits 2
                        // and 3.
                        selsavoFile.barcode.ean.EAN13_Enable = Try_Bit(selsavo_pkg[i].data[2], 0);
                        selsavoFile.barcode.ean.EAN8_Enable = Try_Bit(selsavo_pkg[i].data[2], 1);
                        selsavoFile.barcode.ean.EAN13_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[2], 5);
                        selsavoFile.barcode.ean.EAN8_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[2], 7);
                        #endregion

                        #region UPCA & UPCE
                        selsavoFile.barcode.upc.UPCA_Enable = Try_Bit(selsavo_pkg[i].data[3], 0);
                        selsavoFile.barcode.upc.UPCE_Enable = Try_Bit(selsavo_pkg[i].data[3], 1);
                        selsavoFile.barcode.upc.UPCA_LeadingZero = Try_Bit(selsavo_pkg[i].data[3], 4);
                        selsavoFile.barcode.upc.UPCA_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[3], 5);
                        selsavoFile.barcode.upc.UPCE_LeadingZero = Try_Bit(selsavo_pkg[i].data[3], 6);
                        selsavoFile.barcode.upc.UPCE_SendCheckDigit = Try_Bit(selsavo_pkg[i].data[3], 7);
                        #endregion

                        #region UEAN
                        selsavoFile.barcode.ue.AddOn2 = Try_Bit(selsavo_pkg[i].data[2], 2);
                        selsavoFile.barcode.ue.AddOn5 = Try_Bit(selsavo_pkg[i].data[2], 3);
                        selsavoFile.barcode.ue.UPCE2A_Enable = Try_Bit(selsavo_pkg[i].data[4], 0);
                        selsavoFile.barcode.ue.UPCA2E13_Enable = Try_Bit(selsavo_pkg[i].data[4], 1);
                        selsavoFile.barcode.ue.ISBN_ISSNConversion = Try_Bit(selsavo_pkg[i].data[4], 2);
                        #endregion

                        #region Code 39
                        selsavoFile.barcode.code39.Enable = Try_Bit(selsavo_pkg[i].data[5], 0);
                        selsavoFile.barcode.code39.SendStartStopChar = Try_Bit(selsavo_pkg[i].data[5], 1);
                        selsavoFile.barcode.code39.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[5], 2);
                        selsavoFile.barcode.code39.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[5], 3);
                        selsavoFile.barcode.code39.FullCode39_Enable = Try_Bit(selsavo_pkg[i].data[5], 4);
                        selsavoFile.barcode.code39.ITPRConversion = Try_Bit(selsavo_pkg[i].data[5], 5);
                        selsavoFile.barcode.code39.ITPR_TransmitAChar = Try_Bit(selsavo_pkg[i].data[5], 6);
                        selsavoFile.barcode.code39.ConcatenationEnable = Try_Bit(selsavo_pkg[i].data[5], 7);
                        // Min and Max are whole bytes taken from the two positions that follow the
                        // Code 39 flag byte.
                        selsavoFile.barcode.code39.Min = selsavo_pkg[i].data[6];
                        selsavoFile.barcode.code39.Max = selsavo_pkg[i].data[7];
                        #endregion

                        #region Codabar
                        selsavoFile.barcode.codabar.Enable = Try_Bit(selsavo_pkg[i].data[8], 0);
                        selsavoFile.barcode.codabar.SendStartStopChar = Try_Bit(selsavo_pkg[i].data[8], 1);
                        selsavoFile.barcode.codabar.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[8], 2);
                        selsavoFile.barcode.codabar.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[8], 3);
                        // STSP is built from the same byte 8 whose bits 0 to 3 were read as flags
                        // above; the next line keeps only its upper four bits.
                        selsavoFile.barcode.codabar.STSP = selsavo_pkg[i].data[8];
                        // Shifting right by 4 leaves the high nibble as a value from 0 to 15; for
                        // example, a byte 0xA5 gives STSP 0x0A, which is 10.
                        selsavoFile.barcode.codabar.STSP = (byte)(selsavoFile.barcode.codabar.STSP >> 4);
                        selsavoFile.barcode.codabar.Min = selsavo_pkg[i].data[9];
                        selsavoFile.barcode.codabar.Max = selsavo_pkg[i].data[10];
                        #endregion

                        #region Interleave 2 of 5
                        selsavoFile.barcode.interleave25.Enable = Try_Bit(selsavo_pkg[i].data[11], 0);
                        selsavoFile.barcode.interleave25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[11], 6);
                        selsavoFile.barcode.interleave25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[11], 7);
                        selsavoFile.barcode.interleave25.Min = selsavo_pkg[i].data[12];
                        selsavoFile.barcode.interleave25.Max = selsavo_pkg[i].data[13];
                        selsavoFile.barcode.interleave25.Fix1 = selsavo_pkg[i].data[14];
                        selsavoFile.barcode.interleave25.Fix2 = selsavo_pkg[i].data[15];
                        #endregion

                        #region Code 128
                        selsavoFile.barcode.code128.Enable = Try_Bit(selsavo_pkg[i].data[16], 0);
                        selsavoFile.barcode.code128.FNC2_Enable = Try_Bit(selsavo_pkg[i].data[16], 4);
                        selsavoFile.barcode.code128.CheckDigitEnable = Try_Bit(selsavo_pkg[i].data[16], 6);
                        selsavoFile.barcode.code128.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[16], 7);
                        selsavoFile.barcode.code128.Min = selsavo_pkg[i].data[17];
                        selsavoFile.barcode.code128.Max = selsavo_pkg[i].data[18];
                        #endregion

                        #region Code 93
                        selsavoFile.barcode.code93.Enable = Try_Bit(selsavo_pkg[i].data[19], 0);
                        selsavoFile.barcode.code93.CheckDigitEnable = Try_Bit(selsavo_pkg[i].data[19], 2);
                        selsavoFile.barcode.code93.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[19], 3);
                        selsavoFile.barcode.code93.Min = selsavo_pkg[i].data[20];
                        selsavoFile.barcode.code93.Max = selsavo_pkg[i].data[21];
                        #endregion

                        #region Chinapost
                        selsavoFile.barcode.chinapost.Enable = Try_Bit(selsavo_pkg[i].data[22], 0);
                        selsavoFile.barcode.chinapost.Min = selsavo_pkg[i].data[23];
                        selsavoFile.barcode.chinapost.Max = selsavo_pkg[i].data[24];
                        #endregion

                        #region MSI
                        selsavoFile.barcode.msi.Enable = Try_Bit(selsavo_pkg[i].data[25], 0);
                        // MSI_Flag keeps the whole byte 25, including bit 0 that was just read as
                        // Enable.
                        selsavoFile.barcode.msi.MSI_Flag = selsavo_pkg[i].data[25];
                        selsavoFile.barcode.msi.Min = selsavo_pkg[i].data[26];
                        selsavoFile.barcode.msi.Max = selsavo_pkg[i].data[27];
                        #endregion

                        #region Standard 25 & IATA 25
                        // Byte 28 is not read; Standard 25 flags come from byte 29, with Min and
                        // Max at 30 and 31.
                        selsavoFile.barcode.standard25.ReadIATAEnable = Try_Bit(selsavo_pkg[i].data[29], 0);
                        selsavoFile.barcode.standard25.Enable = Try_Bit(selsavo_pkg[i].data[29], 1);
                        selsavoFile.barcode.standard25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[29], 6);
                        selsavoFile.barcode.standard25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[29], 7);
                        selsavoFile.barcode.standard25.Min = selsavo_pkg[i].data[30];
                        selsavoFile.barcode.standard25.Max = selsavo_pkg[i].data[31];
                        #endregion

                        #region Industry 25
                        selsavoFile.barcode.industry25.Enable = Try_Bit(selsavo_pkg[i].data[32], 0);
                        selsavoFile.barcode.industry25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[32], 6);
                        selsavoFile.barcode.industry25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[32], 7);
                        selsavoFile.barcode.industry25.Min = selsavo_pkg[i].data[33];
                        selsavoFile.barcode.industry25.Max = selsavo_pkg[i].data[34];
                        #endregion

                        #region RSS 14
                        // Only bits 0 to 2 of byte 35 are read as flags; byte 36 is skipped and
                        // the expanded min and max are read from 37 and 38.
                        selsavoFile.barcode.rss14.Enable = Try_Bit(selsavo_pkg[i].data[35], 0);
                        selsavoFile.barcode.rss14.Limited_Enable = Try_Bit(selsavo_pkg[i].data[35], 1);
                        selsavoFile.barcode.rss14.Expanded_Enable = Try_Bit(selsavo_pkg[i].data[35], 2);
                        selsavoFile.barcode.rss14.RSS14E_Min = selsavo_pkg[i].data[37];
                        selsavoFile.barcode.rss14.RSS14E_Max = selsavo_pkg[i].data[38];
                        #endregion

                        #region Code 11
                        // Bytes 39 to 41 are not read; Code 11 uses byte 42 for its flags and
                        // bytes 43 and 44 for its length limits.
                        selsavoFile.barcode.code11.Enable = Try_Bit(selsavo_pkg[i].data[42], 0);
                        selsavoFile.barcode.code11.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[42], 1);
                        selsavoFile.barcode.code11.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[42], 4);
                        // Bits 2 and 3 of byte 42 give a value from 0 to 3 only when bit 4
                        // verification is on; for example, byte 0x1C gives (0x1C & 0x0C) >> 2 = 3,
                        // while with verification off the value is forced to 0.
                        if (selsavoFile.barcode.code11.CheckDigitVerification == true)
                        selsavoFile.barcode.code11.OneTwoCheckDigit = (byte)((selsavo_pkg[i].data[42] & 0x0C) >> 2);
                        else
                        selsavoFile.barcode.code11.OneTwoCheckDigit = 0;
                        selsavoFile.barcode.code11.Min = selsavo_pkg[i].data[43];
                        selsavoFile.barcode.code11.Max = selsavo_pkg[i].data[44];
                        #endregion

                        #region Matrix 25
                        selsavoFile.barcode.matrix25.Enable = Try_Bit(selsavo_pkg[i].data[45], 0);
                        selsavoFile.barcode.matrix25.SendCheckDigit = Try_Bit(selsavo_pkg[i].data[45], 6);
                        selsavoFile.barcode.matrix25.CheckDigitVerification = Try_Bit(selsavo_pkg[i].data[45], 7);
                        selsavoFile.barcode.matrix25.Min = selsavo_pkg[i].data[46];
                        selsavoFile.barcode.matrix25.Max = selsavo_pkg[i].data[47];
                        #endregion

                        #region Telepen
                        selsavoFile.barcode.telepen.Enable = Try_Bit(selsavo_pkg[i].data[48], 0);
                        selsavoFile.barcode.telepen.Mode = Try_Bit(selsavo_pkg[i].data[48], 1);
                        selsavoFile.barcode.telepen.Min = selsavo_pkg[i].data[49];
                        selsavoFile.barcode.telepen.Max = selsavo_pkg[i].data[50];
                        #endregion

                        #region UEAN
                        // Byte 51 adds three more UEAN flags after the Telepen block; bit 0 of
                        // this byte is not read.
                        selsavoFile.barcode.ue.EAN8_To_EAN13 = Try_Bit(selsavo_pkg[i].data[51], 1);
                        selsavoFile.barcode.ue.EAN13WithFirst0IDCode = Try_Bit(selsavo_pkg[i].data[51], 2);
                        selsavoFile.barcode.ue.EAN13First0CantTransmitted = Try_Bit(selsavo_pkg[i].data[51], 3);
                        #endregion

                        #region Cursor Text
                        // Two cursor text entries sit at fixed positions, each a length byte
                        // followed by 10 text bytes: entry 0 at 200 to 210 and entry 1 at 212 to
                        // 222.
                        selsavoFile.barcode.text[0].length = selsavo_pkg[i].data[200];
                        Array.Copy(selsavo_pkg[i].data, 201, selsavoFile.barcode.text[0].text, 0, 10);
                        selsavoFile.barcode.text[1].length = selsavo_pkg[i].data[212];
                        // This copy reaches byte 222, which sets the minimum package length for
                        // this section.
                        Array.Copy(selsavo_pkg[i].data, 213, selsavoFile.barcode.text[1].text, 0, 10);
                        #endregion

                        #region CodeID
                        // CodeID data starts at 110 with the enable byte, and the entries follow
                        // at 111.
                        selsavoFile.barcode.CodeID_Enable = selsavo_pkg[i].data[110];
                        offset = 111;
                        // Each codeid entry is three bytes (length, then two ID bytes), so entry t
                        // starts at 111 + 3t; for example, entry 2 starts at 117.
                        for (int t = 0; t < selsavoFile.barcode.codeid.Length; t++)
                        {
                            selsavoFile.barcode.codeid[t].length = selsavo_pkg[i].data[offset++];
                            selsavoFile.barcode.codeid[t].ID[0] = selsavo_pkg[i].data[offset++];
                            selsavoFile.barcode.codeid[t].ID[1] = selsavo_pkg[i].data[offset++];
                        }
                        #endregion
                        break;
                    #endregion

                    #region Sub Packages in a string
                    // Names here carry a numeric suffix, such as a Menu name ending in two digits,
                    // that selects which array entry is filled.
                    default:
                        // Names shorter than 6 characters cannot be a 4-letter prefix plus a
                        // two-digit suffix, so they are skipped; continue moves on to the next
                        // package in the for loop.
                        if (selsavo_pkg[i].name.Length < 6)
                        {
                            continue;
                        }
                        // Everything except the last two characters is used as the section name,
                        // so a suffixed name like Form07 gives the prefix Form.
                        data_filename = selsavo_pkg[i].name.Substring(0, selsavo_pkg[i].name.Length - 2);
                        // The two-digit suffix is 1-based and becomes a 0-based index; for
                        // example, 07 gives itemno 6. A suffix that is not a number makes
                        // int.Parse throw FormatException, and 00 gives -1, which throws when used
                        // as an index.
                        itemno = int.Parse(selsavo_pkg[i].name.Substring(selsavo_pkg[i].name.Length - 2, 2)) - 1;

                        // A prefix other than Menu, LookUp or Form matches no case, and the
                        // package is ignored.
                        switch (data_filename)
                        {
                            #region Menu
                            // The header is 27 bytes: caption_enable at 0, font_size at 1, caption
                            // at 2 to 22, then esc, save_caption, save_selected_item and pass_down
                            // at 23 to 26.
                            case "Menu":
                                #region Menu
                                offset = 0;
                                selsavoFile.menu[itemno].caption_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.menu[itemno].font_size = selsavo_pkg[i].data[offset++];
                                Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.menu[itemno].caption, 0, 21);
                                offset += 21;
                                selsavoFile.menu[itemno].esc = selsavo_pkg[i].data[offset++];
                                selsavoFile.menu[itemno].save_caption = selsavo_pkg[i].data[offset++];
                                selsavoFile.menu[itemno].save_selected_item = selsavo_pkg[i].data[offset++];
                                selsavoFile.menu[itemno].pass_down = selsavo_pkg[i].data[offset++];

                                // Each menu item is 22 bytes (a 21-byte prompt plus a next byte),
                                // so item t starts at 27 + 22t; for example, item 1 starts at 49.
                                for (int t = 0; t < selsavoFile.menu[itemno].item.Length; t++)
                                {
                                    Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.menu[itemno].item[t].prompt, 0, 21);
                                    offset += 21;
                                    selsavoFile.menu[itemno].item[t].next = selsavo_pkg[i].data[offset++];
                                }
                                #endregion
                                break;
                            #endregion

                            #region LookUp
                            // The header is 10 bytes: seven single-byte settings at 0 to 6,
                            // total_length at 7 and 8, and key_field at 9.
                            case "LookUp":
                                #region LookUp
                                offset = 0;
                                selsavoFile.lookup[itemno].number_of_field = selsavo_pkg[i].data[offset++];
                                selsavoFile.lookup[itemno].delimiter = selsavo_pkg[i].data[offset++];
                                selsavoFile.lookup[itemno].can_be_uploaded = selsavo_pkg[i].data[offset++];
                                selsavoFile.lookup[itemno].input_no_match = selsavo_pkg[i].data[offset++];
                                selsavoFile.lookup[itemno].record_wrong = selsavo_pkg[i].data[offset++];
                                selsavoFile.lookup[itemno].only_read_data_once = selsavo_pkg[i].data[offset++];
                                selsavoFile.lookup[itemno].trim_space = selsavo_pkg[i].data[offset++];
                                // BitConverter reads two bytes in the host's byte order, which is
                                // little-endian on the usual .NET platforms; for example, bytes
                                // 0x10 and 0x02 give 0x0210, which is 528.
                                selsavoFile.lookup[itemno].total_length = BitConverter.ToUInt16(selsavo_pkg[i].data, offset);
                                offset += 2;
                                selsavoFile.lookup[itemno].key_field = selsavo_pkg[i].data[offset++];
                                // Each lookup item is three bytes (a two-byte offset, then a
                                // length byte), so item t starts at 10 + 3t.
                                for (int t = 0; t < selsavoFile.lookup[itemno].item.Length; t++)
                                {
                                    selsavoFile.lookup[itemno].item[t].offset = BitConverter.ToUInt16(selsavo_pkg[i].data, offset);
                                    offset += 2;
                                    selsavoFile.lookup[itemno].item[t].length = selsavo_pkg[i].data[offset++];
                                }
                                #endregion
                                break;
                            #endregion

                            #region Form
                            // The header is six single bytes at 0 to 5, followed by one byte per
                            // element of fn.
                            case "Form":
                                #region form
                                offset = 0;
                                selsavoFile.form[itemno].font_size = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].esc = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].next = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].record = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].lookup = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp_index = selsavo_pkg[i].data[offset++];
                                // The fn array's length sets where everything after it starts, so
                                // the stamp block begins at 6 + fn.Length.
                                for (int t = 0; t < selsavoFile.form[itemno].fn.Length; t++)
                                {
                                    selsavoFile.form[itemno].fn[t] = selsavo_pkg[i].data[offset++];
                                }

                                // Fourteen stamp bytes follow the fn bytes, so form items start at
                                // 20 + fn.Length.
                                selsavoFile.form[itemno].stamp.dt_separate_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.dt_separate = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.year_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.year_format = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.month_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.day_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.date_separator_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.date_separator = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.date_style = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.hour_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.minute_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.second_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.time_separator_enable = selsavo_pkg[i].data[offset++];
                                selsavoFile.form[itemno].stamp.time_separator = selsavo_pkg[i].data[offset++];

                                // Each form item is 75 bytes: two single bytes, a 21-byte prompt,
                                // seven single bytes, three blocks of one enable byte plus 10
                                // bytes, five single bytes, a 6-byte leading code, and two final
                                // bytes.
                                for (int t = 0; t < selsavoFile.form[itemno].item.Length; t++)
                                {
                                    selsavoFile.form[itemno].item[t].variable = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].data_type = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.form[itemno].item[t].prompt, 0, 21);
                                    offset += 21;
                                    selsavoFile.form[itemno].item[t].input_type = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].min = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].max = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].fix_data_enable = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].fix_data_length = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].aligns = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].init_value_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.form[itemno].item[t].init_value, 0, 10);
                                    offset += 10;
                                    selsavoFile.form[itemno].item[t].add_prefix_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.form[itemno].item[t].add_prefix_code, 0, 10);
                                    offset += 10;
                                    selsavoFile.form[itemno].item[t].add_suffix_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.form[itemno].item[t].add_suffix_code, 0, 10);
                                    offset += 10;
                                    selsavoFile.form[itemno].item[t].input_mask = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].read_partial_barcode = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].start_position = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].max_length = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].check_leading_enable = selsavo_pkg[i].data[offset++];
                                    Array.Copy(selsavo_pkg[i].data, offset, selsavoFile.form[itemno].item[t].check_leading_code, 0, 6);
                                    offset += 6;
                                    selsavoFile.form[itemno].item[t].cdv = selsavo_pkg[i].data[offset++];
                                    selsavoFile.form[itemno].item[t].auto_enter = selsavo_pkg[i].data[offset++];
                                }
                                #endregion
                                break;
                                #endregion

                        }
                        // Leaves the outer switch after a suffixed package, whether or not its
                        // prefix matched.
                        break;

                    #endregion
                }
            }
            #endregion

            // rvalue is never changed after it is declared, so finishing the loop returns true; a
            // bad package ends with an exception rather than false.
            return rvalue;            
        }

        /// <summary>
        /// Copies length bytes from data[offset] into dest[start], then finds the first byte in
        /// that range equal to oldKey and overwrites it and every later byte in the range with
        /// newkey; bytes of dest outside the range are left alone.
        /// </summary>
        private void Text2Package(byte[] data, int offset, ref byte[] dest, int start, int length, byte oldKey, byte newkey)
        {
            // Array.Copy throws if either range runs past its array, and in that case the
            // replacement loop never runs.
            Array.Copy(data, offset, dest, start, length);

            // Only the copied range is searched; with no oldKey in it, the copy is left unchanged.
            for (int i = start; i < start + length; i ++)
            {
                if (dest[i] == oldKey)
                {
                    // Fills from the match to the end of the range; for example, copied bytes 1,
                    // 2, 9, 4, 5 with oldKey 9 and newkey 7 become 1, 2, 7, 7, 7.
                    for (int j = i; j < start + length; j++)
                    {
                        dest[j] = newkey;
                    }
                    // Stops after the first match, since every byte after it has already been
                    // overwritten.
                    break;
                }
            }
        }
    }
}
