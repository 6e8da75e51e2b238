/*
 * Builds a settings package by copying the fields of selsavoFile into two byte arrays at fixed
 * positions, then passes both arrays to PackageRawdata. The large array is the SELSAVO_Package.agx
 * array itself and is written in place, so any byte this method does not touch keeps its earlier
 * contents. The small array, SELSAVO_Package.newSetting, goes through memset with 0x00 first and
 * is then filled. Single settings are assigned as whole bytes, text and codes are copied at fixed
 * lengths with Array.Copy, flags go through Change_Bit, and multi-bit values are shifted and OR-ed
 * into bytes they share with flags. Menu, lookup and form records are written in loops, each at a
 * start address plus a per-record stride. A source array shorter than its copy count makes
 * Array.Copy throw before PackageRawdata is reached.
 */
using System;
using System.Data;


namespace BrivaLor
{
    public partial class Control
    {
        /// <summary>
        /// Takes no input and returns nothing: it reads the selsavoFile field and writes into the
        /// two arrays held by SELSAVO_Package. An exception from a bad index or a short source
        /// array stops the method partway, so those arrays are left partly updated and
        /// PackageRawdata is not called.
        /// </summary>
        private void MakePackage()
        {
            // ctrlAGX refers to the same array object as SELSAVO_Package.newSetting, because
            // arrays are reference types, so every write to ctrlAGX lands in that shared array.
            // Its layout is separate from buffer, and the offsets used here run from 2 to 320.
            byte[] ctrlAGX = SELSAVO_Package.newSetting;
            // The package buffer is not cleared. Every byte not written below keeps its value from
            // SELSAVO_Package.agx, and the |= writes into it combine with the bits already there.
            byte[] buffer = SELSAVO_Package.agx;
            // bytes holds each BitConverter.GetBytes result in the lookup and form loops.
            byte[] bytes = new byte[0];
            // offset is a base added to ctrlAGX indexes. It is 0 everywhere except the code length
            // table, where it starts at 111 and moves forward with each byte written.
            int offset = 0;
            // addr is the start of the current menu, lookup or form record in buffer. It is a
            // uint, so each record start plus field offset is computed in uint arithmetic.
            uint addr;
            // value holds shifted multi-bit fields before they are OR-ed in, and it also holds the
            // scan mode code that selects the scan count case.
            byte value = 0x00;

            // clear ctrl array
            memset(ref ctrlAGX, 0x00, 0, ctrlAGX.Length);

            // startup
            buffer[18575] = selsavoFile.startup.start_form;
            buffer[18642] = selsavoFile.startup.prompt_fontSize;
            // data_delimiter is read at index 0 and index 1, so it needs at least two elements.
            // The pair goes to adjacent bytes 18576 and 18577, right after start_form at 18575.
            buffer[18576] = selsavoFile.startup.data_delimiter[0];
            buffer[18577] = selsavoFile.startup.data_delimiter[1];
            buffer[18832] = selsavoFile.startup.browse_fontSize;

            // Each prompt line is copied at a fixed length, 16 bytes in some groups and 21 in
            // others. Lines of one group are usually packed back to back at that stride, here
            // 16115, 16131 and 16147. Each data[] source must hold at least that many bytes or
            // Array.Copy throws ArgumentException, so shorter text has to arrive already padded to
            // full length.
            Array.Copy(selsavoFile.startup.prompt[0].data[0], 0, buffer, 16115, 16);
            Array.Copy(selsavoFile.startup.prompt[0].data[1], 0, buffer, 16131, 16);
            Array.Copy(selsavoFile.startup.prompt[0].data[2], 0, buffer, 16147, 16);

            Array.Copy(selsavoFile.startup.prompt[1].data[0], 0, buffer, 18328, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[1], 0, buffer, 18344, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[2], 0, buffer, 18360, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[3], 0, buffer, 18376, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[4], 0, buffer, 18392, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[5], 0, buffer, 18408, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[6], 0, buffer, 18424, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[7], 0, buffer, 18440, 16);
            // Entries data[8] to data[11] leave the run and go to 25736 onward. They do not
            // continue after 18440 + 16 = 18456, which is where prompt[29].data[0] begins.
            Array.Copy(selsavoFile.startup.prompt[1].data[8], 0, buffer, 25736, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[9], 0, buffer, 25752, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[10], 0, buffer, 25768, 16);
            Array.Copy(selsavoFile.startup.prompt[1].data[11], 0, buffer, 25784, 16);

            Array.Copy(selsavoFile.startup.prompt[2].data[0], 0, buffer, 17686, 16);
            Array.Copy(selsavoFile.startup.prompt[2].data[1], 0, buffer, 17702, 16);
            Array.Copy(selsavoFile.startup.prompt[2].data[2], 0, buffer, 17718, 16);
            Array.Copy(selsavoFile.startup.prompt[2].data[3], 0, buffer, 17734, 16);
            Array.Copy(selsavoFile.startup.prompt[2].data[4], 0, buffer, 17750, 16);

            // From prompt[3] the lines are 21 bytes long, so positions step by 21: 16179, 16200,
            // 16221 and on to 16326. That last copy ends at 16346, just before prompt[5] starts at
            // 16347.
            Array.Copy(selsavoFile.startup.prompt[3].data[0], 0, buffer, 16179, 21);
            Array.Copy(selsavoFile.startup.prompt[3].data[1], 0, buffer, 16200, 21);
            Array.Copy(selsavoFile.startup.prompt[3].data[2], 0, buffer, 16221, 21);
            Array.Copy(selsavoFile.startup.prompt[3].data[3], 0, buffer, 16242, 21);
            Array.Copy(selsavoFile.startup.prompt[3].data[4], 0, buffer, 16263, 21);
            Array.Copy(selsavoFile.startup.prompt[3].data[5], 0, buffer, 16284, 21);
            Array.Copy(selsavoFile.startup.prompt[3].data[6], 0, buffer, 16305, 21);
            Array.Copy(selsavoFile.startup.prompt[3].data[7], 0, buffer, 16326, 21);

            Array.Copy(selsavoFile.startup.prompt[4].data[0], 0, buffer, 16672, 21);
            Array.Copy(selsavoFile.startup.prompt[4].data[1], 0, buffer, 16693, 21);
            Array.Copy(selsavoFile.startup.prompt[4].data[2], 0, buffer, 16714, 21);
            Array.Copy(selsavoFile.startup.prompt[4].data[3], 0, buffer, 16735, 21);
            Array.Copy(selsavoFile.startup.prompt[4].data[4], 0, buffer, 16756, 21);
            Array.Copy(selsavoFile.startup.prompt[4].data[5], 0, buffer, 16777, 21);
            // data[6] is placed out of sequence at 18745, while data[7] continues the run at
            // 16798, directly after data[5] (16777 + 21).
            Array.Copy(selsavoFile.startup.prompt[4].data[6], 0, buffer, 18745, 21);
            Array.Copy(selsavoFile.startup.prompt[4].data[7], 0, buffer, 16798, 21);
            // data[8] is the only line of this group that goes to ctrlAGX, at 250–270. After it
            // come prompt[30]'s three 16-byte lines at 271–318, then Corsor_Mode at 319 and
            // CodeID_Enable at 320, so these ctrlAGX bytes form one packed run.
            Array.Copy(selsavoFile.startup.prompt[4].data[8], 0, ctrlAGX, 250, 21);

            Array.Copy(selsavoFile.startup.prompt[5].data[0], 0, buffer, 16347, 16);
            Array.Copy(selsavoFile.startup.prompt[5].data[1], 0, buffer, 16363, 16);
            Array.Copy(selsavoFile.startup.prompt[5].data[2], 0, buffer, 16379, 16);
            Array.Copy(selsavoFile.startup.prompt[5].data[3], 0, buffer, 16395, 16);

            Array.Copy(selsavoFile.startup.prompt[6].data[0], 0, buffer, 16475, 16);
            Array.Copy(selsavoFile.startup.prompt[6].data[1], 0, buffer, 16491, 16);
            Array.Copy(selsavoFile.startup.prompt[6].data[2], 0, buffer, 16507, 16);
            Array.Copy(selsavoFile.startup.prompt[6].data[3], 0, buffer, 16523, 16);

            Array.Copy(selsavoFile.startup.prompt[7].data[0], 0, buffer, 16539, 16);
            Array.Copy(selsavoFile.startup.prompt[7].data[1], 0, buffer, 16555, 16);
            Array.Copy(selsavoFile.startup.prompt[7].data[2], 0, buffer, 16571, 16);
            Array.Copy(selsavoFile.startup.prompt[7].data[3], 0, buffer, 16587, 16);
            Array.Copy(selsavoFile.startup.prompt[7].data[4], 0, buffer, 16603, 16);
            Array.Copy(selsavoFile.startup.prompt[7].data[5], 0, buffer, 16619, 16);
            Array.Copy(selsavoFile.startup.prompt[7].data[6], 0, buffer, 16635, 16);

            Array.Copy(selsavoFile.startup.prompt[8].data[0], 0, buffer, 16819, 21);
            Array.Copy(selsavoFile.startup.prompt[8].data[1], 0, buffer, 16840, 21);
            Array.Copy(selsavoFile.startup.prompt[8].data[2], 0, buffer, 16861, 21);
            Array.Copy(selsavoFile.startup.prompt[8].data[3], 0, buffer, 16882, 21);
            Array.Copy(selsavoFile.startup.prompt[8].data[4], 0, buffer, 16903, 21);
            Array.Copy(selsavoFile.startup.prompt[8].data[5], 0, buffer, 16924, 21);

            Array.Copy(selsavoFile.startup.prompt[9].data[0], 0, buffer, 16945, 21);
            Array.Copy(selsavoFile.startup.prompt[9].data[1], 0, buffer, 16966, 21);
            Array.Copy(selsavoFile.startup.prompt[9].data[2], 0, buffer, 16987, 21);
            Array.Copy(selsavoFile.startup.prompt[9].data[3], 0, buffer, 17008, 21);
            Array.Copy(selsavoFile.startup.prompt[9].data[4], 0, buffer, 17029, 21);
            Array.Copy(selsavoFile.startup.prompt[9].data[5], 0, buffer, 17050, 21);

            Array.Copy(selsavoFile.startup.prompt[10].data[0], 0, buffer, 17071, 21);
            Array.Copy(selsavoFile.startup.prompt[10].data[1], 0, buffer, 17092, 21);
            Array.Copy(selsavoFile.startup.prompt[10].data[2], 0, buffer, 17113, 21);
            Array.Copy(selsavoFile.startup.prompt[10].data[3], 0, buffer, 17134, 21);
            Array.Copy(selsavoFile.startup.prompt[10].data[4], 0, buffer, 17155, 21);

            Array.Copy(selsavoFile.startup.prompt[11].data[0], 0, buffer, 17176, 21);
            Array.Copy(selsavoFile.startup.prompt[11].data[1], 0, buffer, 17197, 21);
            Array.Copy(selsavoFile.startup.prompt[11].data[2], 0, buffer, 17218, 21);
            Array.Copy(selsavoFile.startup.prompt[11].data[3], 0, buffer, 17239, 21);

            Array.Copy(selsavoFile.startup.prompt[12].data[0], 0, buffer, 17260, 21);
            Array.Copy(selsavoFile.startup.prompt[12].data[1], 0, buffer, 17281, 21);
            Array.Copy(selsavoFile.startup.prompt[12].data[2], 0, buffer, 17302, 21);
            Array.Copy(selsavoFile.startup.prompt[12].data[3], 0, buffer, 17323, 21);
            // data[4] of this group goes to 18842, apart from data[0] to data[3] at 17260–17343.
            // The next byte after that run, 17344, is where prompt[13] starts.
            Array.Copy(selsavoFile.startup.prompt[12].data[4], 0, buffer, 18842, 21);

            Array.Copy(selsavoFile.startup.prompt[13].data[0], 0, buffer, 17344, 21);
            Array.Copy(selsavoFile.startup.prompt[13].data[1], 0, buffer, 17365, 21);
            Array.Copy(selsavoFile.startup.prompt[13].data[2], 0, buffer, 17386, 21);
            Array.Copy(selsavoFile.startup.prompt[13].data[3], 0, buffer, 17407, 21);
            Array.Copy(selsavoFile.startup.prompt[13].data[4], 0, buffer, 17428, 21);
            Array.Copy(selsavoFile.startup.prompt[13].data[5], 0, buffer, 17449, 21);

            Array.Copy(selsavoFile.startup.prompt[14].data[0], 0, buffer, 17470, 21);
            Array.Copy(selsavoFile.startup.prompt[14].data[1], 0, buffer, 17491, 21);
            Array.Copy(selsavoFile.startup.prompt[14].data[2], 0, buffer, 17512, 21);
            Array.Copy(selsavoFile.startup.prompt[14].data[3], 0, buffer, 17533, 21);
            Array.Copy(selsavoFile.startup.prompt[14].data[4], 0, buffer, 17554, 21);
            Array.Copy(selsavoFile.startup.prompt[14].data[5], 0, buffer, 17575, 21);
            Array.Copy(selsavoFile.startup.prompt[14].data[6], 0, buffer, 17596, 21);
            Array.Copy(selsavoFile.startup.prompt[14].data[7], 0, buffer, 17617, 21);

            // prompt[15] sits in the upper area at 25673–25735 and ends just before
            // prompt[1].data[8] at 25736.
            Array.Copy(selsavoFile.startup.prompt[15].data[0], 0, buffer, 25673, 21);
            Array.Copy(selsavoFile.startup.prompt[15].data[1], 0, buffer, 25694, 21);
            Array.Copy(selsavoFile.startup.prompt[15].data[2], 0, buffer, 25715, 21);

            Array.Copy(selsavoFile.startup.prompt[16].data[0], 0, buffer, 17766, 21);
            Array.Copy(selsavoFile.startup.prompt[16].data[1], 0, buffer, 17787, 21);
            Array.Copy(selsavoFile.startup.prompt[16].data[2], 0, buffer, 17808, 21);
            Array.Copy(selsavoFile.startup.prompt[16].data[3], 0, buffer, 17829, 21);

            Array.Copy(selsavoFile.startup.prompt[17].data[0], 0, buffer, 16411, 16);
            Array.Copy(selsavoFile.startup.prompt[17].data[1], 0, buffer, 16427, 16);
            Array.Copy(selsavoFile.startup.prompt[17].data[2], 0, buffer, 16443, 16);
            Array.Copy(selsavoFile.startup.prompt[17].data[3], 0, buffer, 16459, 16);

            Array.Copy(selsavoFile.startup.prompt[18].data[0], 0, buffer, 17638, 16);
            Array.Copy(selsavoFile.startup.prompt[18].data[1], 0, buffer, 17654, 16);
            Array.Copy(selsavoFile.startup.prompt[18].data[2], 0, buffer, 17670, 16);

            Array.Copy(selsavoFile.startup.prompt[19].data[0], 0, buffer, 17850, 16);
            Array.Copy(selsavoFile.startup.prompt[19].data[1], 0, buffer, 17866, 16);
            Array.Copy(selsavoFile.startup.prompt[19].data[2], 0, buffer, 17882, 16);
            Array.Copy(selsavoFile.startup.prompt[19].data[3], 0, buffer, 17898, 16);
            Array.Copy(selsavoFile.startup.prompt[19].data[4], 0, buffer, 17914, 16);

            Array.Copy(selsavoFile.startup.prompt[20].data[0], 0, buffer, 17930, 16);
            Array.Copy(selsavoFile.startup.prompt[20].data[1], 0, buffer, 17946, 16);
            Array.Copy(selsavoFile.startup.prompt[20].data[2], 0, buffer, 17962, 16);
            Array.Copy(selsavoFile.startup.prompt[20].data[3], 0, buffer, 17978, 16);
            Array.Copy(selsavoFile.startup.prompt[20].data[4], 0, buffer, 17994, 16);

            Array.Copy(selsavoFile.startup.prompt[21].data[0], 0, buffer, 18010, 16);
            Array.Copy(selsavoFile.startup.prompt[21].data[1], 0, buffer, 18026, 16);
            Array.Copy(selsavoFile.startup.prompt[21].data[2], 0, buffer, 18042, 16);

            Array.Copy(selsavoFile.startup.prompt[22].data[0], 0, buffer, 18058, 16);
            Array.Copy(selsavoFile.startup.prompt[22].data[1], 0, buffer, 18074, 16);

            Array.Copy(selsavoFile.startup.prompt[23].data[0], 0, buffer, 18090, 16);
            Array.Copy(selsavoFile.startup.prompt[23].data[1], 0, buffer, 18106, 16);
            Array.Copy(selsavoFile.startup.prompt[23].data[2], 0, buffer, 18122, 16);
            Array.Copy(selsavoFile.startup.prompt[23].data[3], 0, buffer, 18138, 16);

            Array.Copy(selsavoFile.startup.prompt[24].data[0], 0, buffer, 18154, 16);
            Array.Copy(selsavoFile.startup.prompt[24].data[1], 0, buffer, 18170, 16);
            Array.Copy(selsavoFile.startup.prompt[24].data[2], 0, buffer, 18186, 16);

            Array.Copy(selsavoFile.startup.prompt[25].data[0], 0, buffer, 25159, 21);
            Array.Copy(selsavoFile.startup.prompt[25].data[1], 0, buffer, 25180, 21);
            Array.Copy(selsavoFile.startup.prompt[25].data[2], 0, buffer, 25201, 21);
            Array.Copy(selsavoFile.startup.prompt[25].data[3], 0, buffer, 25222, 21);

            Array.Copy(selsavoFile.startup.prompt[26].data[0], 0, buffer, 18202, 21);
            Array.Copy(selsavoFile.startup.prompt[26].data[1], 0, buffer, 18223, 21);
            Array.Copy(selsavoFile.startup.prompt[26].data[2], 0, buffer, 18244, 21);
            Array.Copy(selsavoFile.startup.prompt[26].data[3], 0, buffer, 18265, 21);
            Array.Copy(selsavoFile.startup.prompt[26].data[4], 0, buffer, 18286, 21);
            Array.Copy(selsavoFile.startup.prompt[26].data[5], 0, buffer, 18307, 21);

            Array.Copy(selsavoFile.startup.prompt[27].data[0], 0, buffer, 25600, 21);
            Array.Copy(selsavoFile.startup.prompt[27].data[1], 0, buffer, 25621, 21);

            // prompt[28] has eleven 21-byte lines in one unbroken run from 18863 to 19093.
            Array.Copy(selsavoFile.startup.prompt[28].data[0], 0, buffer, 18863, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[1], 0, buffer, 18884, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[2], 0, buffer, 18905, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[3], 0, buffer, 18926, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[4], 0, buffer, 18947, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[5], 0, buffer, 18968, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[6], 0, buffer, 18989, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[7], 0, buffer, 19010, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[8], 0, buffer, 19031, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[9], 0, buffer, 19052, 21);
            Array.Copy(selsavoFile.startup.prompt[28].data[10], 0, buffer, 19073, 21);

            // Only data[0] to data[2] of prompt[29] run together, at 18456–18518. data[3] to
            // data[6] go to 18724, 18766, 18787 and 18808, and data[7] goes to 16051. The gap
            // between 18745 and 18765 is filled by prompt[4].data[6].
            Array.Copy(selsavoFile.startup.prompt[29].data[0], 0, buffer, 18456, 21);
            Array.Copy(selsavoFile.startup.prompt[29].data[1], 0, buffer, 18477, 21);
            Array.Copy(selsavoFile.startup.prompt[29].data[2], 0, buffer, 18498, 21);
            Array.Copy(selsavoFile.startup.prompt[29].data[3], 0, buffer, 18724, 21);
            Array.Copy(selsavoFile.startup.prompt[29].data[4], 0, buffer, 18766, 21);
            Array.Copy(selsavoFile.startup.prompt[29].data[5], 0, buffer, 18787, 21);
            Array.Copy(selsavoFile.startup.prompt[29].data[6], 0, buffer, 18808, 21);
            Array.Copy(selsavoFile.startup.prompt[29].data[7], 0, buffer, 16051, 21);

            // prompt[30] is written to ctrlAGX at 271 + i * 16. For i = 0, 1 and 2 that gives 271,
            // 287 and 303, so the last line ends at 318.
            for (int i = 0; i < 3; i++)
                Array.Copy(selsavoFile.startup.prompt[30].data[i], 0, ctrlAGX, 271 + i * 16, 16);

            // initial
            buffer[18605] = selsavoFile.initial.Data_Deletion;
            buffer[18606] = selsavoFile.initial.Entry_Options;
            buffer[18607] = selsavoFile.initial.Stay_LCD_ms;
            buffer[18711] = selsavoFile.initial.Key_Click;
            buffer[18603] = selsavoFile.initial.Backlight;
            buffer[18604] = selsavoFile.initial.Backlight_Idle;
            buffer[18713] = selsavoFile.initial.Warning_Beep;
            buffer[18712] = selsavoFile.initial.Good_Read;
            buffer[18579] = selsavoFile.initial.Upload_Interface;
            // Upload_DialNumber is copied as 20 bytes to 18580–18599 and Download_DialNumber as 20
            // bytes to 18690–18709. Each source needs at least 20 elements.
            Array.Copy(selsavoFile.initial.Upload_DialNumber, 0, buffer, 18580, 20);
            buffer[18601] = selsavoFile.initial.Download_Interface;
            Array.Copy(selsavoFile.initial.Download_DialNumber, 0, buffer, 18690, 20);
            buffer[18602] = selsavoFile.initial.Baudrate;
            buffer[18689] = selsavoFile.initial.Modem_Speed;
            // Corsor_Mode is the only initial setting that goes to ctrlAGX, at 319, between the
            // prompt[30] lines and CodeID_Enable.
            ctrlAGX[319] = selsavoFile.initial.Corsor_Mode;

            // function key
            buffer[18656] = selsavoFile.function_key.enable;
            // fn is copied one byte per entry starting at 18632, so 10 entries end at 18641. An
            // 11th entry would land on 18642, which already holds prompt_fontSize from the startup
            // section, and because this loop runs later it would replace that value.
            for (int i = 0; i < selsavoFile.function_key.fn.Length; i++)
                buffer[18632 + i] = selsavoFile.function_key.fn[i];

            // security
            Array.Copy(selsavoFile.security.Password10, 0, buffer, 18620, 10);
            // Password10 has just filled 18620–18629. The permission bytes that follow sit mostly
            // at 18608–18619, with a few at 18714–18722 and 18834, and Password5 takes
            // 18835–18839.
            buffer[18608] = selsavoFile.security.Settings;
            buffer[18609] = selsavoFile.security.EditData;
            buffer[18610] = selsavoFile.security.DeleteData;
            buffer[18611] = selsavoFile.security.SetDateTime;
            buffer[18612] = selsavoFile.security.LoadApplication;
            buffer[18613] = selsavoFile.security.LoadLookupFile;
            buffer[18714] = selsavoFile.security.KeyClick;
            buffer[18715] = selsavoFile.security.BarcodeGoodRead;
            buffer[18722] = selsavoFile.security.MobileLink;
            buffer[18614] = selsavoFile.security.UploadPort;
            buffer[18615] = selsavoFile.security.DownloadPort;
            buffer[18616] = selsavoFile.security.Baudrate;
            buffer[18617] = selsavoFile.security.Backlight;
            buffer[18618] = selsavoFile.security.DataDeletion;
            buffer[18619] = selsavoFile.security.EntryOptions;
            buffer[18716] = selsavoFile.security.WarningBeep;
            buffer[18834] = selsavoFile.security.AllowUploadAGX;
            Array.Copy(selsavoFile.security.Password5, 0, buffer, 18835, 5);

            // save_collect_data is a single byte at 18578, between the delimiter pair at
            // 18576–18577 and Upload_Interface at 18579.
            buffer[18578] = selsavoFile.save_collect_data;

            // data file
            buffer[4570] = selsavoFile.data_file[0].enable;
            // Data file entries are 1215 bytes apart. File n has its enable byte at 4570 + n *
            // 1215 and its 16-byte name right after. For n = 3 that is 4570 + 3645 = 8215 for the
            // enable byte and 8216–8231 for the name. data_file needs at least ten entries.
            buffer[5785] = selsavoFile.data_file[1].enable;
            buffer[7000] = selsavoFile.data_file[2].enable;
            buffer[8215] = selsavoFile.data_file[3].enable;
            buffer[9430] = selsavoFile.data_file[4].enable;
            buffer[10645] = selsavoFile.data_file[5].enable;
            buffer[11860] = selsavoFile.data_file[6].enable;
            buffer[13075] = selsavoFile.data_file[7].enable;
            buffer[14290] = selsavoFile.data_file[8].enable;
            buffer[15505] = selsavoFile.data_file[9].enable;
            Array.Copy(selsavoFile.data_file[0].filename, 0, buffer, 4571, 16);
            Array.Copy(selsavoFile.data_file[1].filename, 0, buffer, 5786, 16);
            Array.Copy(selsavoFile.data_file[2].filename, 0, buffer, 7001, 16);
            Array.Copy(selsavoFile.data_file[3].filename, 0, buffer, 8216, 16);
            Array.Copy(selsavoFile.data_file[4].filename, 0, buffer, 9431, 16);
            Array.Copy(selsavoFile.data_file[5].filename, 0, buffer, 10646, 16);
            Array.Copy(selsavoFile.data_file[6].filename, 0, buffer, 11861, 16);
            Array.Copy(selsavoFile.data_file[7].filename, 0, buffer, 13076, 16);
            Array.Copy(selsavoFile.data_file[8].filename, 0, buffer, 14291, 16);
            Array.Copy(selsavoFile.data_file[9].filename, 0, buffer, 15506, 16);

            // barcode
            byte[] scanMode = new byte[] { 1, 3, 4, 5, 6, 7 };
            // Scan_Mode is an index into scanMode, not the stored code: indexes 0 to 5 map to 1,
            // 3, 4, 5, 6 and 7, and any other index throws IndexOutOfRangeException. The code goes
            // into the high four bits of byte 32, so for Scan_Mode 2 the code 4 becomes 0x40.
            value = scanMode[selsavoFile.barcode.Scan_Mode];
            // Masking with 0x0f first empties the high four bits, so the new code replaces
            // whatever code agx held there, while the low four bits keep their old value.
            buffer[32] &= 0x0f;
            // (value << 4) is an int, and the byte cast keeps its low eight bits. These are
            // exactly the shifted code, since every scanMode entry is below 16.
            buffer[32] |= (byte)(value << 4);

            // value <<= 2 on a byte truncates back to a byte, so any bits shifted past position 7
            // are lost. A Read_Redundancy of 3 becomes 0x0C and is OR-ed into byte 23 without
            // clearing first. The same byte later gets flags at positions 1, 4, 5 and 7 from
            // Change_Bit calls.
            value = selsavoFile.barcode.Read_Redundancy;
            value <<= 2;
            buffer[23] |= value;

            // TimeOut and Aiming_Duration are assigned as whole bytes and replace the earlier
            // contents at 33 and 25810.
            buffer[33] = selsavoFile.barcode.TimeOut;

            buffer[25810] = selsavoFile.barcode.Aiming_Duration;

            // codeid
            buffer[18658] = selsavoFile.symbology.CodeID_Enable;
            // Fifteen two-byte IDs go to 18659–18688, ending just before Modem_Speed at 18689. For
            // example, entry 4 takes 18667 and 18668. codeid needs at least 15 entries, and each
            // ID needs at least two bytes.
            for (int i = 0; i < 15; i++)
            {
                buffer[18659 + i * 2] = selsavoFile.symbology.codeid[i].ID[0];
                buffer[18659 + i * 2 + 1] = selsavoFile.symbology.codeid[i].ID[1];
            }

            // code39
            Change_Bit(ref buffer, 12, 7, selsavoFile.symbology.Code39.Enable);
            // Symbology flags in buffer are given as a byte index and a position from 0 to 7. Byte
            // 12 collects the enable flags of Code39, Italian, French, Industry25, Interleave25,
            // Matrix25, Codabar and Code93 at positions 7 down to 0. Byte 17 holds the option
            // flags of Code39, Italian, French and Interleave25.
            Change_Bit(ref buffer, 17, 7, selsavoFile.symbology.Code39.STSP);
            Change_Bit(ref buffer, 17, 6, selsavoFile.symbology.Code39.VCD);
            Change_Bit(ref buffer, 17, 5, selsavoFile.symbology.Code39.TCD);
            Change_Bit(ref buffer, 17, 4, selsavoFile.symbology.Code39.FullASCII);

            // code39 italian
            Change_Bit(ref buffer, 12, 6, selsavoFile.symbology.Italian.Enable);
            Change_Bit(ref buffer, 17, 3, selsavoFile.symbology.Italian.TCD);

            // code39 french
            Change_Bit(ref buffer, 12, 5, selsavoFile.symbology.French.Enable);
            Change_Bit(ref buffer, 17, 2, selsavoFile.symbology.French.TCD);

            // industry25
            Change_Bit(ref buffer, 12, 4, selsavoFile.symbology.Ind25.Enable);
            Change_Bit(ref buffer, 18, 7, selsavoFile.symbology.Ind25.VCD);
            Change_Bit(ref buffer, 18, 6, selsavoFile.symbology.Ind25.TCD);
            // Ind25.STSP is OR-ed in without a shift, so it lands in the low positions of byte 18.
            // Inter25.STSP joins the same byte shifted left by 2, and positions 7 to 4 take the
            // VCD and TCD flags of Industry25 and Matrix25. The OR writes merge with each other
            // and with the bits agx already held.
            buffer[18] |= selsavoFile.symbology.Ind25.STSP;
            Change_Bit(ref buffer, 24, 7, selsavoFile.symbology.Ind25.Qualification);
            // Max is OR-ed into byte 24, whose position 7 holds Qualification, so a Max above 0x7F
            // would also set that position. Min, by contrast, is assigned to byte 25 outright. The
            // same Qualification, Max and Min pattern repeats for Interleave25 at 26–27, Matrix25
            // at 28–29 and MSI at 30–31.
            buffer[24] |= selsavoFile.symbology.Ind25.Max;
            buffer[25] = selsavoFile.symbology.Ind25.Min;

            // interleave25
            Change_Bit(ref buffer, 12, 3, selsavoFile.symbology.Inter25.Enable);
            Change_Bit(ref buffer, 17, 1, selsavoFile.symbology.Inter25.VCD);
            Change_Bit(ref buffer, 17, 0, selsavoFile.symbology.Inter25.TCD);
            // The byte cast keeps only the low eight bits of STSP << 2. For STSP = 3, the OR adds
            // 0x0C to byte 18.
            value = (byte)(selsavoFile.symbology.Inter25.STSP << 2);
            buffer[18] |= value;
            Change_Bit(ref buffer, 26, 7, selsavoFile.symbology.Inter25.Qualification);
            buffer[26] |= selsavoFile.symbology.Inter25.Max;
            buffer[27] = selsavoFile.symbology.Inter25.Min;

            // matrix25
            Change_Bit(ref buffer, 12, 2, selsavoFile.symbology.Matrix25.Enable);
            Change_Bit(ref buffer, 18, 5, selsavoFile.symbology.Matrix25.VCD);
            Change_Bit(ref buffer, 18, 4, selsavoFile.symbology.Matrix25.TCD);
            // Matrix25.STSP goes to the top two positions of byte 19, so a value of 1 gives 0x40.
            // It shares that byte with the Codabar code below, which starts at position 3.
            buffer[19] |= (byte)(selsavoFile.symbology.Matrix25.STSP << 6);
            Change_Bit(ref buffer, 28, 7, selsavoFile.symbology.Matrix25.Qualification);
            buffer[28] |= selsavoFile.symbology.Matrix25.Max;
            buffer[29] = selsavoFile.symbology.Matrix25.Min;

            // codabar
            byte[] sts = new byte[] { 0x00, 0x01, 0x03, 0x05, 0x07 };
            // Codabar.STSP is an index into sts: 0 to 4 select 0x00, 0x01, 0x03, 0x05 or 0x07, and
            // the selected code is shifted to position 3 of byte 19. For STSP = 2 that is 0x03 <<
            // 3 = 0x18. An index of 5 or more throws IndexOutOfRangeException.
            Change_Bit(ref buffer, 12, 1, selsavoFile.symbology.Codabar.Enable);
            buffer[19] |= (byte)(sts[selsavoFile.symbology.Codabar.STSP] << 3);

            // msi
            Change_Bit(ref buffer, 14, 5, selsavoFile.symbology.Msi.Enable);
            // MSI VCD and TCD are both OR-ed into byte 21, at position 6 and position 4. VCD = 2
            // gives 0x80 and TCD = 2 gives 0x20. Byte 21 also gets single flags at positions 0 to
            // 3 from the Plessey, UPC-E and EAN-13 settings.
            buffer[21] |= (byte)(selsavoFile.symbology.Msi.VCD << 6);
            buffer[21] |= (byte)(selsavoFile.symbology.Msi.TCD << 4);
            Change_Bit(ref buffer, 30, 7, selsavoFile.symbology.Msi.Qualification);
            buffer[30] |= selsavoFile.symbology.Msi.Max;
            buffer[31] |= selsavoFile.symbology.Msi.Min;

            // plessey
            Change_Bit(ref buffer, 14, 4, selsavoFile.symbology.Plessey.Enable);
            Change_Bit(ref buffer, 21, 2, selsavoFile.symbology.Plessey.ConvertUK);
            Change_Bit(ref buffer, 21, 3, selsavoFile.symbology.Plessey.TCD);

            // code93
            Change_Bit(ref buffer, 12, 0, selsavoFile.symbology.Code93.Enable);

            // upce
            Change_Bit(ref buffer, 13, 6, selsavoFile.symbology.Upce.Enable);
            // UPC-E settings are spread over bytes 13, 16, 21, 22 and 23. Byte 13 holds the UPC-E,
            // EAN-8 and EAN-13 enable and add-on flags at positions 6 down to 0.
            Change_Bit(ref buffer, 13, 5, selsavoFile.symbology.Upce.Addon2);
            Change_Bit(ref buffer, 13, 4, selsavoFile.symbology.Upce.Addon5);
            Change_Bit(ref buffer, 21, 1, selsavoFile.symbology.Upce.Convert_UPCA);
            Change_Bit(ref buffer, 22, 1, selsavoFile.symbology.Upce.System_Number);
            Change_Bit(ref buffer, 22, 5, selsavoFile.symbology.Upce.TCD);
            Change_Bit(ref buffer, 16, 6, selsavoFile.symbology.Upce.UPC_E1_Enable);
            Change_Bit(ref buffer, 23, 1, selsavoFile.symbology.Upce.UPC_E1_Triple_Check);

            // ean8
            Change_Bit(ref buffer, 13, 3, selsavoFile.symbology.Ean8.Enable);
            Change_Bit(ref buffer, 13, 2, selsavoFile.symbology.Ean8.Addon2);
            Change_Bit(ref buffer, 13, 1, selsavoFile.symbology.Ean8.Addon5);
            Change_Bit(ref buffer, 23, 7, selsavoFile.symbology.Ean8.ConvertEAN13);
            Change_Bit(ref buffer, 22, 3, selsavoFile.symbology.Ean8.TCD);

            // ean13
            Change_Bit(ref buffer, 13, 0, selsavoFile.symbology.Ean13a.Enable);
            // EAN-13 uses byte 14 positions 7 and 6 for its add-ons, and byte 22 positions 0, 2,
            // 4, 6 and 7. Positions 1, 3 and 5 of byte 22 come from UPC-E and EAN-8, so all eight
            // positions of byte 22 are set across these three groups.
            Change_Bit(ref buffer, 14, 7, selsavoFile.symbology.Ean13a.Addon2);
            Change_Bit(ref buffer, 14, 6, selsavoFile.symbology.Ean13a.Addon5);
            Change_Bit(ref buffer, 22, 7, selsavoFile.symbology.Ean13a.ISBN);
            Change_Bit(ref buffer, 22, 6, selsavoFile.symbology.Ean13a.ISSN);
            Change_Bit(ref buffer, 22, 2, selsavoFile.symbology.Ean13a.TCD);
            Change_Bit(ref buffer, 22, 0, selsavoFile.symbology.Ean13a.System_Number);
            Change_Bit(ref buffer, 22, 4, selsavoFile.symbology.Ean13a.UPCA_TCD);
            Change_Bit(ref buffer, 21, 0, selsavoFile.symbology.Ean13a.Convert_UPCA_E13);
            Change_Bit(ref buffer, 23, 5, selsavoFile.symbology.Ean13a.GTIN);

            // telepen
            Change_Bit(ref buffer, 14, 2, selsavoFile.symbology.Telepen.Enable);
            Change_Bit(ref buffer, 14, 1, selsavoFile.symbology.Telepen.Orignal);

            // gs1 expanded
            Change_Bit(ref buffer, 15, 6, selsavoFile.symbology.Gs1_Expand.Enable);
            // GS1 Expanded and Limited fill byte 15 from position 6 down to 0. Expanded's ECID
            // goes to byte 16 position 7, and the Limited enable goes to byte 14 position 0.
            Change_Bit(ref buffer, 15, 5, selsavoFile.symbology.Gs1_Expand.CID);
            Change_Bit(ref buffer, 15, 4, selsavoFile.symbology.Gs1_Expand.AID);
            Change_Bit(ref buffer, 15, 3, selsavoFile.symbology.Gs1_Expand.TCD);
            Change_Bit(ref buffer, 16, 7, selsavoFile.symbology.Gs1_Expand.ECID);

            // gs1 limited
            Change_Bit(ref buffer, 14, 0, selsavoFile.symbology.Gs1_Limit.Enable);
            Change_Bit(ref buffer, 15, 2, selsavoFile.symbology.Gs1_Limit.CID);
            Change_Bit(ref buffer, 15, 1, selsavoFile.symbology.Gs1_Limit.AID);
            Change_Bit(ref buffer, 15, 0, selsavoFile.symbology.Gs1_Limit.TCD);

            // code128
            Change_Bit(ref buffer, 34, 7, selsavoFile.symbology.Code128.Enable);

            // ean128
            Change_Bit(ref buffer, 34, 6, selsavoFile.symbology.Ean128.Enable);
            Change_Bit(ref buffer, 34, 5, selsavoFile.symbology.Ean128.CID);
            // Separate is the one flag in this block that goes to the upper area, at 18830,
            // instead of to the low symbology bytes.
            Change_Bit(ref buffer, 18830, 0, selsavoFile.symbology.Ean128.Separate);

            // isbt128
            Change_Bit(ref buffer, 34, 4, selsavoFile.symbology.Isbt128.Enable);

            // coop25
            Change_Bit(ref buffer, 14, 3, selsavoFile.symbology.Coop25.Enable);
            // Coop25 VCD and TCD take byte 16 positions 1 and 0, so byte 16 now holds flags at
            // positions 0, 1, 6 and 7.
            Change_Bit(ref buffer, 16, 1, selsavoFile.symbology.Coop25.VCD);
            Change_Bit(ref buffer, 16, 0, selsavoFile.symbology.Coop25.TCD);

            // misc
            Change_Bit(ref buffer, 23, 4, selsavoFile.symbology.Negative_Barcode);

            // From here on the writes go to ctrlAGX. Byte 110 is set to 0x01 and CodeID_Enable is
            // stored at 320.
            offset = 0;
            ctrlAGX[offset + 110] = 0x01;
            ctrlAGX[offset + 320] = selsavoFile.barcode.CodeID_Enable;

            // 2/3 Scan Pattern(Scan Count)
            short c_front = 0;
            short c_end = 0;
            short a_front = 0;
            short a_end = 0;
            // The scan mode code is looked up again from Scan_Mode, so the same 1, 3, 4, 5, 6 or 7
            // that went into byte 32 selects one case below. scanMode holds no other values, so
            // one case always runs and all four locals are always reassigned.
            value = scanMode[selsavoFile.barcode.Scan_Mode];
            switch (value)
            {
                case 1: // 1 Read
                    c_front = 0;
                    c_end = 1;
                    a_front = 4;
                    a_end = 0x14;
                    break;

                case 3: // 3 Read
                    c_front = 0;
                    c_end = 2;
                    a_front = 4;
                    a_end = 0x18;
                    break;

                case 4: // Hand Free
                    c_front = 0;
                    c_end = 0;
                    a_front = 0x44;
                    a_end = 0x18;
                    break;

                case 5: // Multi-Line
                    // A c_front of 128 in the Multi-Line case still fits in a byte, so the byte
                    // casts below store it as 0x80.
                    c_front = 128;
                    c_end = 1;
                    a_front = 4;
                    a_end = 0x18;
                    break;

                case 6: // Forever
                    c_front = 0;
                    c_end = 0;
                    a_front = 4;
                    a_end = 0x18;
                    break;

                case 7: // C/C_DL
                    c_front = 0;
                    c_end = 1;
                    a_front = 4;
                    a_end = 0;
                    break;
            }
            // The four values go to ctrlAGX 180 and 187–189; for the 3 Read case that is 0, 2, 4
            // and 0x18. Bytes 181–186 are not written here and keep whatever memset left, unless
            // the code length table below grows far enough to reach them.
            ctrlAGX[offset + 180] = (byte)c_front;
            ctrlAGX[offset + 187] = (byte)c_end;
            ctrlAGX[offset + 188] = (byte)a_front;
            ctrlAGX[offset + 189] = (byte)a_end;

            // classify barcode id to length
            offset += 111;
            for (int i = 0; i < selsavoFile.barcode.codeid.Length; i++)
            {
                ctrlAGX[offset++] = selsavoFile.barcode.codeid[i].length;
                ctrlAGX[offset++] = selsavoFile.barcode.codeid[i].ID[0];
                ctrlAGX[offset++] = selsavoFile.barcode.codeid[i].ID[1];
            }

            // UPC/EAN/JAN
            offset = 0;
            Change_Bit(ref ctrlAGX, offset + 2, 0, selsavoFile.barcode.ean.EAN13_Enable);
            Change_Bit(ref ctrlAGX, offset + 2, 1, selsavoFile.barcode.ean.EAN8_Enable);
            Change_Bit(ref ctrlAGX, offset + 2, 5, selsavoFile.barcode.ean.EAN13_SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 2, 7, selsavoFile.barcode.ean.EAN8_SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 3, 0, selsavoFile.barcode.upc.UPCA_Enable);
            Change_Bit(ref ctrlAGX, offset + 3, 1, selsavoFile.barcode.upc.UPCE_Enable);
            Change_Bit(ref ctrlAGX, offset + 3, 4, selsavoFile.barcode.upc.UPCA_LeadingZero);
            Change_Bit(ref ctrlAGX, offset + 3, 5, selsavoFile.barcode.upc.UPCA_SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 3, 6, selsavoFile.barcode.upc.UPCE_LeadingZero);
            Change_Bit(ref ctrlAGX, offset + 3, 7, selsavoFile.barcode.upc.UPCE_SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 4, 0, selsavoFile.barcode.ue.UPCE2A_Enable);
            Change_Bit(ref ctrlAGX, offset + 4, 1, selsavoFile.barcode.ue.UPCA2E13_Enable);
            Change_Bit(ref ctrlAGX, offset + 4, 2, selsavoFile.barcode.ue.ISBN_ISSNConversion);
            // The two add-on flags of the ue group go back to byte 2, at positions 2 and 3, beside
            // the EAN enable and check digit flags at positions 0, 1, 5 and 7.
            Change_Bit(ref ctrlAGX, offset + 2, 2, selsavoFile.barcode.ue.AddOn2);
            Change_Bit(ref ctrlAGX, offset + 2, 3, selsavoFile.barcode.ue.AddOn5);

            // code39
            Change_Bit(ref ctrlAGX, offset + 5, 0, selsavoFile.barcode.code39.Enable);
            Change_Bit(ref ctrlAGX, offset + 5, 1, selsavoFile.barcode.code39.SendStartStopChar);
            Change_Bit(ref ctrlAGX, offset + 5, 2, selsavoFile.barcode.code39.CheckDigitVerification);
            Change_Bit(ref ctrlAGX, offset + 5, 3, selsavoFile.barcode.code39.SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 5, 4, selsavoFile.barcode.code39.FullCode39_Enable);
            Change_Bit(ref ctrlAGX, offset + 5, 5, selsavoFile.barcode.code39.ITPRConversion);
            Change_Bit(ref ctrlAGX, offset + 5, 6, selsavoFile.barcode.code39.ITPR_TransmitAChar);
            Change_Bit(ref ctrlAGX, offset + 5, 7, selsavoFile.barcode.code39.ConcatenationEnable);
            // Min and Max lengths are whole bytes assigned outright. Each symbology here follows
            // the pattern of a flag byte followed by its Min and Max; for Code39 that is bytes 5,
            // 6 and 7.
            ctrlAGX[offset + 6] = selsavoFile.barcode.code39.Min;
            ctrlAGX[offset + 7] = selsavoFile.barcode.code39.Max;

            // codabar
            Change_Bit(ref ctrlAGX, offset + 8, 0, selsavoFile.barcode.codabar.Enable);
            Change_Bit(ref ctrlAGX, offset + 8, 1, selsavoFile.barcode.codabar.SendStartStopChar);
            Change_Bit(ref ctrlAGX, offset + 8, 2, selsavoFile.barcode.codabar.SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 8, 3, selsavoFile.barcode.codabar.CheckDigitVerification);
            // Codabar STSP is shifted into the high half of byte 8 and OR-ed with the four flags
            // at positions 0 to 3, so STSP = 3 adds 0x30. Here the raw value is used, not a table
            // lookup as for the Codabar setting in buffer.
            value = (byte)(selsavoFile.barcode.codabar.STSP << 4);
            ctrlAGX[offset + 8] |= value;
            ctrlAGX[offset + 9] = selsavoFile.barcode.codabar.Min;
            ctrlAGX[offset + 10] = selsavoFile.barcode.codabar.Max;

            // interleave25
            Change_Bit(ref ctrlAGX, offset + 11, 0, selsavoFile.barcode.interleave25.Enable);
            Change_Bit(ref ctrlAGX, offset + 11, 6, selsavoFile.barcode.interleave25.SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 11, 7, selsavoFile.barcode.interleave25.CheckDigitVerification);
            ctrlAGX[offset + 12] = selsavoFile.barcode.interleave25.Min;
            ctrlAGX[offset + 13] = selsavoFile.barcode.interleave25.Max;
            // Fix1 and Fix2 are two more whole bytes after Interleave25's Min and Max, at 14 and
            // 15.
            ctrlAGX[offset + 14] = selsavoFile.barcode.interleave25.Fix1;
            ctrlAGX[offset + 15] = selsavoFile.barcode.interleave25.Fix2;

            // code128
            Change_Bit(ref ctrlAGX, offset + 16, 0, selsavoFile.barcode.code128.Enable);
            Change_Bit(ref ctrlAGX, offset + 16, 4, selsavoFile.barcode.code128.FNC2_Enable);
            Change_Bit(ref ctrlAGX, offset + 16, 6, selsavoFile.barcode.code128.CheckDigitEnable);
            Change_Bit(ref ctrlAGX, offset + 16, 7, selsavoFile.barcode.code128.SendCheckDigit);
            ctrlAGX[offset + 17] = selsavoFile.barcode.code128.Min;
            ctrlAGX[offset + 18] = selsavoFile.barcode.code128.Max;

            // code93
            Change_Bit(ref ctrlAGX, offset + 19, 0, selsavoFile.barcode.code93.Enable);
            Change_Bit(ref ctrlAGX, offset + 19, 2, selsavoFile.barcode.code93.CheckDigitEnable);
            Change_Bit(ref ctrlAGX, offset + 19, 3, selsavoFile.barcode.code93.SendCheckDigit);
            ctrlAGX[offset + 20] = selsavoFile.barcode.code93.Min;
            ctrlAGX[offset + 21] = selsavoFile.barcode.code93.Max;

            // chinapost
            Change_Bit(ref ctrlAGX, offset + 22, 0, selsavoFile.barcode.chinapost.Enable);
            ctrlAGX[offset + 23] = selsavoFile.barcode.chinapost.Min;
            ctrlAGX[offset + 24] = selsavoFile.barcode.chinapost.Max;

            // msi
            ctrlAGX[offset + 25] = selsavoFile.barcode.msi.MSI_Flag;
            ctrlAGX[offset + 26] = selsavoFile.barcode.msi.Min;
            ctrlAGX[offset + 27] = selsavoFile.barcode.msi.Max;

            // standard25
            Change_Bit(ref ctrlAGX, offset + 29, 0, selsavoFile.barcode.standard25.ReadIATAEnable);
            Change_Bit(ref ctrlAGX, offset + 29, 1, selsavoFile.barcode.standard25.Enable);
            Change_Bit(ref ctrlAGX, offset + 29, 6, selsavoFile.barcode.standard25.SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 29, 7, selsavoFile.barcode.standard25.CheckDigitVerification);
            ctrlAGX[offset + 30] = selsavoFile.barcode.standard25.Min;
            ctrlAGX[offset + 31] = selsavoFile.barcode.standard25.Max;

            // industry25
            Change_Bit(ref ctrlAGX, offset + 32, 0, selsavoFile.barcode.industry25.Enable);
            Change_Bit(ref ctrlAGX, offset + 32, 6, selsavoFile.barcode.industry25.SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 32, 7, selsavoFile.barcode.industry25.CheckDigitVerification);
            ctrlAGX[offset + 33] = selsavoFile.barcode.industry25.Min;
            ctrlAGX[offset + 34] = selsavoFile.barcode.industry25.Max;

            // RSS14
            Change_Bit(ref ctrlAGX, offset + 35, 0, selsavoFile.barcode.rss14.Enable);
            Change_Bit(ref ctrlAGX, offset + 35, 1, selsavoFile.barcode.rss14.Limited_Enable);
            Change_Bit(ref ctrlAGX, offset + 35, 2, selsavoFile.barcode.rss14.Expanded_Enable);
            // RSS14 writes flags at 35 and lengths at 37 and 38, leaving 36 untouched. Bytes 39 to
            // 41 are also skipped before Code11 at 42.
            ctrlAGX[offset + 37] = selsavoFile.barcode.rss14.RSS14E_Min;
            ctrlAGX[offset + 38] = selsavoFile.barcode.rss14.RSS14E_Max;

            // code11
            Change_Bit(ref ctrlAGX, offset + 42, 0, selsavoFile.barcode.code11.Enable);
            Change_Bit(ref ctrlAGX, offset + 42, 1, selsavoFile.barcode.code11.SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 42, 4, selsavoFile.barcode.code11.CheckDigitVerification);
            // OneTwoCheckDigit is shifted to position 2 of byte 42 only when
            // CheckDigitVerification is true. Otherwise value is 0 and the OR changes nothing.
            // OneTwoCheckDigit = 2 gives 0x08, next to the flags at positions 0, 1 and 4.
            if (selsavoFile.barcode.code11.CheckDigitVerification == false)
                value = 0x00;
            else
                value = (byte)(selsavoFile.barcode.code11.OneTwoCheckDigit << 2);
            ctrlAGX[offset + 42] |= value;
            ctrlAGX[offset + 43] = selsavoFile.barcode.code11.Min;
            ctrlAGX[offset + 44] = selsavoFile.barcode.code11.Max;

            // matrix25
            Change_Bit(ref ctrlAGX, offset + 45, 0, selsavoFile.barcode.matrix25.Enable);
            Change_Bit(ref ctrlAGX, offset + 45, 6, selsavoFile.barcode.matrix25.SendCheckDigit);
            Change_Bit(ref ctrlAGX, offset + 45, 7, selsavoFile.barcode.matrix25.CheckDigitVerification);
            ctrlAGX[offset + 46] = selsavoFile.barcode.matrix25.Min;
            ctrlAGX[offset + 47] = selsavoFile.barcode.matrix25.Max;

            // telepen
            Change_Bit(ref ctrlAGX, offset + 48, 0, selsavoFile.barcode.telepen.Enable);
            Change_Bit(ref ctrlAGX, offset + 48, 1, selsavoFile.barcode.telepen.Mode);
            ctrlAGX[offset + 49] = selsavoFile.barcode.telepen.Min;
            ctrlAGX[offset + 50] = selsavoFile.barcode.telepen.Max;

            // Byte 51 gets three more conversion flags from the ue group, at positions 1 to 3.
            Change_Bit(ref ctrlAGX, offset + 51, 1, selsavoFile.barcode.ue.EAN8_To_EAN13);
            Change_Bit(ref ctrlAGX, offset + 51, 2, selsavoFile.barcode.ue.EAN13WithFirst0IDCode);
            Change_Bit(ref ctrlAGX, offset + 51, 3, selsavoFile.barcode.ue.EAN13First0CantTransmitted);

            // Each text is a fixed 10-byte copy at 201 and 213, so the sources need at least 10
            // bytes.
            ctrlAGX[offset + 200] = selsavoFile.barcode.text[0].length;
            Array.Copy(selsavoFile.barcode.text[0].text, 0, ctrlAGX, offset + 201, 10);
            // text[1]'s length goes to 212, after text[0]'s bytes at 201–210, which leaves 211
            // untouched. The text block ends at 222.
            ctrlAGX[offset + 212] = selsavoFile.barcode.text[1].length;
            Array.Copy(selsavoFile.barcode.text[1].text, 0, ctrlAGX, offset + 213, 10);

            // menu
            // Menu record i starts at Cipler8K_MenuStart + i * Cipler8K_MenuLength. The highest
            // offset written is +246, so the record length must be at least 247, or records
            // overlap.
            for (uint i = 0; i < selsavoFile.menu.Length; i++)
            {
                // data
                addr = Cipler8K_MenuStart + i * Cipler8K_MenuLength;
                buffer[addr] = selsavoFile.menu[i].font_size;
                buffer[addr + 1] = selsavoFile.menu[i].caption_enable;
                Array.Copy(selsavoFile.menu[i].caption, 0, buffer, addr + 2, 21);
                // Ten 21-byte item prompts fill addr + 23 to addr + 232, and each item's next byte
                // sits at addr + 234 + k. Item 4, for example, uses addr + 107 to addr + 127 and
                // addr + 238. The caption takes 21 bytes at addr + 2 to addr + 22, and item must
                // have at least ten entries.
                for (uint k = 0; k < 10; k++)
                {
                    Array.Copy(selsavoFile.menu[i].item[k].prompt, 0, buffer, addr + 23 + k * 21, 21);
                    buffer[addr + 234 + k] = selsavoFile.menu[i].item[k].next;
                }
                // esc at addr + 233 falls between the last prompt and the first next byte. The
                // loop never writes 233, so placing this write after the loop changes nothing.
                buffer[addr + 233] = selsavoFile.menu[i].esc;
                buffer[addr + 244] = selsavoFile.menu[i].save_caption;
                buffer[addr + 245] = selsavoFile.menu[i].save_selected_item;
                buffer[addr + 246] = selsavoFile.menu[i].pass_down;
            }

            // lookup
            // Lookup record i starts at Cipler8K_LookupStart + i * Cipler8K_LookupLength. The
            // highest offset written is +121, so the record length must be at least 122.
            for (uint i = 0; i < selsavoFile.lookup.Length; i++)
            {
                bytes = new byte[0];
                addr = Cipler8K_LookupStart + i * Cipler8K_LookupLength;
                // BitConverter.GetBytes returns bytes in the host's byte order, so bytes[0] is the
                // low byte on a little-endian machine. total_length is split across two places:
                // bytes[0] at addr and bytes[1] at addr + 120. For 300 (0x012C) on little-endian
                // that is 0x2C and 0x01. Any bytes beyond the second are dropped.
                bytes = BitConverter.GetBytes(selsavoFile.lookup[i].total_length);
                buffer[addr] = bytes[0];
                buffer[addr + 120] = bytes[1];
                buffer[addr + 1] = selsavoFile.lookup[i].number_of_field;
                buffer[addr + 2] = selsavoFile.lookup[i].key_field;
                // Each of the eight fields has its offset split the same way: the first byte at
                // addr + 3 + k, the second at addr + 112 + k, and a length at addr + 11 + k. For
                // field 2 with offset 0x0105 on little-endian, that puts 0x05 at addr + 5 and 0x01
                // at addr + 114. item needs at least eight entries.
                for (int k = 0; k < 8; k++)
                {
                    bytes = BitConverter.GetBytes(selsavoFile.lookup[i].item[k].offset);
                    buffer[addr + 3 + k] = bytes[0];
                    buffer[addr + 112 + k] = bytes[1];
                    buffer[addr + 11 + k] = selsavoFile.lookup[i].item[k].length;
                }
                // The flag bytes run from addr + 19 to addr + 23. addr + 24 to addr + 111 is not
                // written here, and trim_space goes to addr + 121, after the second byte of
                // total_length.
                buffer[addr + 19] = selsavoFile.lookup[i].delimiter;
                buffer[addr + 20] = selsavoFile.lookup[i].can_be_uploaded;
                buffer[addr + 21] = selsavoFile.lookup[i].input_no_match;
                buffer[addr + 22] = selsavoFile.lookup[i].record_wrong;
                buffer[addr + 23] = selsavoFile.lookup[i].only_read_data_once;
                buffer[addr + 121] = selsavoFile.lookup[i].trim_space;
            }

            // form
            // Form record i starts at Cipler8K_FormStart + i * Cipler8K_FormLength. The highest
            // offset written is +1171 (acc_save_field of item 7), so the record length must be at
            // least 1172.
            for (uint i = 0; i < selsavoFile.form.Length; i++)
            {
                // data
                addr = Cipler8K_FormStart + i * Cipler8K_FormLength;
                // The record header uses addr + 0 to addr + 20, but the stamp fields skip addr +
                // 11 and addr + 18. fn takes four bytes at addr + 1023 to addr + 1026, so it needs
                // at least four entries, and dt_separate sits apart at addr + 1059.
                buffer[addr] = selsavoFile.form[i].font_size;
                buffer[addr + 1] = selsavoFile.form[i].esc;
                buffer[addr + 2] = selsavoFile.form[i].next;
                buffer[addr + 19] = selsavoFile.form[i].record;
                buffer[addr + 20] = selsavoFile.form[i].lookup;
                buffer[addr + 3] = selsavoFile.form[i].stamp_index;
                for (uint k = 0; k < 4; k++)
                    buffer[addr + 1023 + k] = selsavoFile.form[i].fn[k];
                buffer[addr + 4] = selsavoFile.form[i].stamp.dt_separate_enable;
                buffer[addr + 1059] = selsavoFile.form[i].stamp.dt_separate;
                buffer[addr + 5] = selsavoFile.form[i].stamp.year_enable;
                buffer[addr + 6] = selsavoFile.form[i].stamp.year_format;
                buffer[addr + 7] = selsavoFile.form[i].stamp.month_enable;
                buffer[addr + 8] = selsavoFile.form[i].stamp.day_enable;
                buffer[addr + 9] = selsavoFile.form[i].stamp.date_separator_enable;
                buffer[addr + 10] = selsavoFile.form[i].stamp.date_separator;
                buffer[addr + 12] = selsavoFile.form[i].stamp.date_style;
                buffer[addr + 13] = selsavoFile.form[i].stamp.hour_enable;
                buffer[addr + 14] = selsavoFile.form[i].stamp.minute_enable;
                buffer[addr + 15] = selsavoFile.form[i].stamp.second_enable;
                buffer[addr + 16] = selsavoFile.form[i].stamp.time_separator_enable;
                buffer[addr + 17] = selsavoFile.form[i].stamp.time_separator;
                // Item fields are stored as parallel arrays rather than one record per item. A
                // one-byte field has eight slots at its base + k, so variable uses addr + 21 to 28
                // and data_type addr + 29 to 36. Wider fields use base + k * width; prompts at
                // addr + 37 + k * 21 end at addr + 204, right before input_type at addr + 205.
                for (uint k = 0; k < 8; k++)
                {
                    buffer[addr + 21 + k] = selsavoFile.form[i].item[k].variable;
                    buffer[addr + 29 + k] = selsavoFile.form[i].item[k].data_type;
                    Array.Copy(selsavoFile.form[i].item[k].prompt, 0, buffer, addr + 37 + k * 21, 21);
                    buffer[addr + 205 + k] = selsavoFile.form[i].item[k].input_type;
                    buffer[addr + 213 + k] = selsavoFile.form[i].item[k].min;
                    buffer[addr + 221 + k] = selsavoFile.form[i].item[k].max;
                    buffer[addr + 229 + k] = selsavoFile.form[i].item[k].fix_data_enable;
                    buffer[addr + 245 + k] = selsavoFile.form[i].item[k].fix_data_length;
                    buffer[addr + 237 + k] = selsavoFile.form[i].item[k].aligns;
                    buffer[addr + 253 + k] = selsavoFile.form[i].item[k].init_value_enable;
                    // Initial values, prefix codes and suffix codes each take eight 10-byte slots,
                    // starting at addr + 261, 349 and 437. Item 3's init_value lands at addr + 291
                    // to addr + 300. Each of these source arrays needs at least ten bytes.
                    Array.Copy(selsavoFile.form[i].item[k].init_value, 0, buffer, addr + 261 + k * 10, 10);
                    buffer[addr + 341 + k] = selsavoFile.form[i].item[k].add_prefix_enable;
                    Array.Copy(selsavoFile.form[i].item[k].add_prefix_code, 0, buffer, addr + 349 + k * 10, 10);
                    buffer[addr + 429 + k] = selsavoFile.form[i].item[k].add_suffix_enable;
                    Array.Copy(selsavoFile.form[i].item[k].add_suffix_code, 0, buffer, addr + 437 + k * 10, 10);
                    // input_mask at addr + 605 is written before the fields at 517 to 597, so the
                    // write order here does not follow address order. Each field still has its own
                    // slots, and no two fields overlap.
                    buffer[addr + 605 + k] = selsavoFile.form[i].item[k].input_mask;
                    buffer[addr + 517 + k] = selsavoFile.form[i].item[k].read_partial_barcode;
                    buffer[addr + 525 + k] = selsavoFile.form[i].item[k].start_position;
                    buffer[addr + 533 + k] = selsavoFile.form[i].item[k].max_length;
                    buffer[addr + 541 + k] = selsavoFile.form[i].item[k].check_leading_enable;
                    // check_leading_code takes six bytes per item at addr + 549 + k * 6, ending at
                    // addr + 596 for item 7, just before auto_enter at addr + 597.
                    Array.Copy(selsavoFile.form[i].item[k].check_leading_code, 0, buffer, addr + 549 + k * 6, 6);
                    buffer[addr + 1015 + k] = selsavoFile.form[i].item[k].cdv;
                    buffer[addr + 597 + k] = selsavoFile.form[i].item[k].auto_enter;
                    buffer[addr + 1085 + k] = selsavoFile.form[i].item[k].show_time_on_display;
                    // acc_base and acc_number are each copied as the first four bytes of
                    // BitConverter.GetBytes, in host byte order, to addr + 1100 + k * 4 and addr +
                    // 1132 + k * 4. The source type must yield at least four bytes. For item 3
                    // that is addr + 1112 to 1115 and addr + 1144 to 1147.
                    bytes = BitConverter.GetBytes(selsavoFile.form[i].item[k].acc_base);
                    Array.Copy(bytes, 0, buffer, addr + 1100 + k * 4, 4);
                    bytes = BitConverter.GetBytes(selsavoFile.form[i].item[k].acc_number);
                    Array.Copy(bytes, 0, buffer, addr + 1132 + k * 4, 4);
                    buffer[addr + 1164 + k] = selsavoFile.form[i].item[k].acc_save_field;
                }
            }
            // Both arrays are passed on only after every section has been written. buffer is the
            // SELSAVO_Package.agx array itself, so that static array already holds the new
            // settings here. A later call starts from what this call left, and its OR writes
            // combine with bits set now.
            PackageRawdata(buffer, ctrlAGX);
        }
    }
}
