/*
 * Builds a ZACFile from a raw uploaded device package and hands it to SaveZAC_ToFile. The single
 * method initializes a fresh ZACFile and fills its startup prompt lists with 16- or 21-byte text
 * slices cut from fixed absolute positions. It then decodes settings, security flags, data file
 * names and barcode options from single bytes and bit fields, and lets the LoadCipher8000 helpers
 * add menu, lookup and form data before saving. Positions are fixed, so a wrong offset quietly
 * reads a neighbouring field's bytes instead of failing. Sections that only longer packages carry
 * fall back to built-in labels or option values.
 */
using System;
using System.IO;
using System.Linq;

namespace RenraTro
{
    public partial class ZAC
    {
        /// <summary>
        /// This builds a project file from an uploaded package by reading fields at fixed byte
        /// offsets. Offsets are written as a base plus a field offset; for example, 6855 + 11708 is
        /// 18563. Shorter packages are detected only through the length checks (30324, 30400, 32024,
        /// 32400, 32700), and the missing sections then get default values.
        /// </summary>
        public void SaveUploadPackage_ToFile(string fn, byte[] package)
        {
            // selsavo collects every decoded value and is passed on only at the very end. ptr is a
            // uint cursor that each section resets to an absolute position and then advances by
            // the slot width after each read.
            ZACFile selsavo = new ZACFile();
            // fragment is used only for the prompt[3] label swap and the EditPrompt defaults.
            // Every time it is added to a list it holds a newly created array, so no two list
            // entries share a buffer.
            byte[] fragment = new byte[0];
            string prompt = "";
            uint ptr = 0;

            // Initialize must run first, because the rest of the method indexes into
            // startup.prompt[i].data, startup.data_delimiter, data_file, symbology.codeid,
            // ccd.codeid and ccd.text without ever creating them. fn is used nowhere else in the
            // method.
            selsavo.Initialize(fn);

            // 6855 + 11708 = 18563, so the start form flag and the two delimiter bytes are 18563,
            // 18564 and 18565, read in that order through ptr++.
            ptr = 6855 + 11708;

            // The stored flag is inverted into an index: a raw 1 gives start_form 0, and any other
            // value, 0 or 2 alike, gives 1. The two font sizes are not read from the package at
            // all and are forced to 0.
            selsavo.startup.start_form = (byte)((package[ptr++] == 1) ? 0 : 1);  /* 1.7.3. start form index */
            selsavo.startup.prompt_fontSize = 0;                            /* 1.7.2. prompt font size */
            selsavo.startup.data_delimiter[0] = package[ptr++];                  /* 1.7.4. data deliminter */
            selsavo.startup.data_delimiter[1] = package[ptr++];                  /* 1.7.4. data deliminter */
            selsavo.startup.browse_fontSize = 0;                            /* 1.7.5. input/browse font size */

            //
            // 1.7.1. Product Info 
            //
            ptr = 6855 + 9248;
            // Each section appends one array per entry in package order, so an entry's index in
            // data is its position in the run. These three 16-byte slots cover 16103 to 16150.
            selsavo.startup.prompt[0].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[0].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[0].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // 1.7.6. Keyboard Customized 
            //
            ptr = 6855 + 11461;
            // The first eight entries of prompt[1] come from 18316 to 18443, and the run ends
            // exactly where prompt[29]'s slots begin at 18444.
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            // 6855 + 18869 = 25724 is the byte right after prompt[15]'s three 21-byte slots (25661
            // + 63). So prompt[1] entries 8 to 11 come from a second, separate area of the
            // package.
            ptr = 6855 + 18869;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[1].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // 1.7.7. Quick Transmission 
            //
            ptr = 6855 + 10819;
            // Five 16-byte slots from 17674 to 17753, and prompt[16] starts at the very next byte,
            // 17754.
            selsavo.startup.prompt[2].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[2].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[2].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[2].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[2].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // System User Option 
            //
            ptr = 6855 + 9312;
            // prompt[3] uses 21-byte slots. The five here cover 16167 to 16271, and the three
            // reads that follow continue the same run at 16272, 16293 and 16314, so all eight
            // entries are contiguous up to 16334.
            selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            // The sixth slot (16272) is decoded to text first, so that one known label can be
            // swapped out before the entry is stored.
            fragment = GetFragmentArray(package, 6855 + 9417, 21);
            prompt = ArrayToPrompting(fragment, 0, fragment.Length);

            // Only an exact match with "6.Load Program" is replaced. Any other text is stored
            // unchanged by the else branch, which reads the same 21 bytes from the package a
            // second time.
            if (prompt == "6.Load Program")
            {
                // The buffer is zeroed before the 16-character replacement is written, so its
                // bytes past position 16 stay 0. The filled buffer is then added in place of the
                // package slice.
                memset(ref fragment, 0, 0, fragment.Length);
                PromptingToArray("6.Load Applicati", ref fragment, false);
                selsavo.startup.prompt[3].data.Add(fragment);
            }
            else
                selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, 6855 + 9417, 21));

            // [button] System User Option 
            selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, 6855 + 9438, 21));
            // 16314 + 21 = 16335 is where prompt[5]'s 16-byte run starts, so there is no gap
            // between the prompt[3] and prompt[5] areas.
            selsavo.startup.prompt[3].data.Add(GetFragmentArray(package, 6855 + 9459, 21));

            //
            // 1.7.11. Operator Password 
            // 
            ptr = 9805 + 6855;
            // 9805 + 6855 = 16660. Six 21-byte slots are read here, 16660 to 16785. The seventh
            // entry is taken out of sequence from 18733, and the eighth resumes the run at 16786,
            // because ptr is advanced only by the reads that use it.
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, 6855 + 11878, 21));
            // After this eighth entry, the ninth depends on length. Packages under 30400 bytes get
            // the literal "Cursor Mode" padded to 21 bytes by PromptingToArray, while longer ones
            // read it from 30250 (6855 + 23395).
            selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // [button] System User Option for Extra
            // 
            if (package.Length < 30400)
                selsavo.startup.prompt[4].data.Add(PromptingToArray("Cursor Mode", 21));
            else
                selsavo.startup.prompt[4].data.Add(GetFragmentArray(package, 6855 + 23395, 21));

            //
            // 1.7.12. Serial Communication 
            // 
            ptr = 10196 + 6139;
            // 10196 + 6139 = 16335. Only the sum matters: the split into two addends differs
            // between sections, but each resolves to an absolute byte position. Four slots run to
            // 16398, and prompt[17] begins at 16399.
            selsavo.startup.prompt[5].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[5].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[5].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[5].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // 1.7.10. Main Menu 
            // 
            ptr = 6855 + 9608;
            // Four 16-byte slots from 16463 to 16526; prompt[17]'s area ends right before them,
            // and prompt[7] begins at the next byte.
            selsavo.startup.prompt[6].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[6].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[6].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[6].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // 1.7.9. Staff Rank 
            // 
            ptr = 6855 + 9672;
            // Seven 16-byte slots, 16527 to 16638.
            selsavo.startup.prompt[7].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[7].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[7].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[7].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[7].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[7].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[7].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // 1.7.8. System Configuration
            // 
            ptr = 6855 + 9952;
            // 16807 to 16932. prompt[9] starts at 16933, and the areas for prompt[9] to prompt[14]
            // follow back to back in 21-byte slots up to 17625.
            selsavo.startup.prompt[8].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[8].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[8].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[8].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[8].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[8].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // 1.7.14. For Barcode Reader 
            // 
            ptr = 6855 + 10078;
            selsavo.startup.prompt[9].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[9].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[9].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[9].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[9].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[9].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // Page 11
            // 
            ptr = 6855 + 10204;

            // Five slots, 17059 to 17163, directly after prompt[9].
            selsavo.startup.prompt[10].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[10].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[10].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[10].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[10].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            // 17164, directly after prompt[10]; four slots run to 17247.
            ptr = 6855 + 10309;

            selsavo.startup.prompt[11].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[11].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[11].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[11].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            ptr = 6855 + 10393;

            // Four contiguous slots from 17248. The fifth entry comes from 18830 (6855 + 11975),
            // away from the run, and ptr is not advanced for it.
            selsavo.startup.prompt[12].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[12].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[12].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[12].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[12].data.Add(GetFragmentArray(package, 6855 + 11975, 21));

            ptr = 6855 + 10477;

            // Six entries from 17332 to 17457. The last read does not advance ptr because ptr is
            // reassigned right after it.
            selsavo.startup.prompt[13].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[13].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[13].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[13].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[13].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[13].data.Add(GetFragmentArray(package, ptr, 21));

            ptr = 6855 + 10603;

            // Eight slots from 17458 to 17625; 17626 is where prompt[18]'s slots begin.
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[14].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            ptr = 6855 + 18806;

            // 6855 + 18806 = 25661, with three slots to 25723; the second part of prompt[1]
            // follows at 25724.
            selsavo.startup.prompt[15].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[15].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[15].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            ptr = 6855 + 10899;

            // 17754 to 17837, right after prompt[2]; prompt[19] starts at 17838.
            selsavo.startup.prompt[16].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[16].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[16].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[16].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // 1.7.9. Staff Rank  
            //  
            ptr = 6855 + 9544;

            // 6855 + 9544 = 16399, right after prompt[5]. Its four slots end at 16462, where
            // prompt[6] begins. The section label repeats the one used for prompt[7], but the two
            // are separate lists read from separate places.
            selsavo.startup.prompt[17].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[17].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[17].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[17].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // [button] Baud Rate Selections 
            // 
            ptr = 7196 + 10430;

            // 7196 + 10430 = 17626, the first byte after prompt[14]. Three slots reach 17673, and
            // prompt[2] starts at 17674.
            selsavo.startup.prompt[18].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[18].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[18].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // [button] Word Length Selections 
            // 
            ptr = 7120 + 10718;

            // 7120 + 10718 = 17838, right after prompt[16]; five slots run to 17917.
            selsavo.startup.prompt[19].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[19].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[19].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[19].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[19].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // [button] Parity Bit Selections 
            // 
            ptr = 6856 + 11062;

            // 6856 + 11062 = 17918, directly after prompt[19]; five slots run to 17997.
            selsavo.startup.prompt[20].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[20].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[20].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[20].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[20].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // [button] Stop Bit Selections 
            // 
            ptr = 6898 + 11100;

            // 6898 + 11100 = 17998, directly after prompt[20]; three slots run to 18045.
            selsavo.startup.prompt[21].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[21].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[21].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // [button] UploadInterface  
            // 
            ptr = 6855 + 11191;

            // The slots are 18046 and 18062. The second read leaves ptr alone, and prompt[23]
            // starts at 18078.
            selsavo.startup.prompt[22].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[22].data.Add(GetFragmentArray(package, ptr, 16));

            //
            // [button] System Configuratoin <More> 
            // 
            ptr = 6855 + 11223;

            // Four slots, 18078 to 18141; prompt[24] follows at 18142.
            selsavo.startup.prompt[23].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[23].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[23].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[23].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // [button] Backlight Mode  
            // 
            ptr = 6855 + 11287;

            // 18142 to 18189; prompt[26]'s 21-byte run starts at 18190.
            selsavo.startup.prompt[24].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[24].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            selsavo.startup.prompt[24].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;

            //
            // 1.7.13.2. Password Setting 
            // 
            ptr = 6855 + 18292;

            // 6855 + 18292 = 25147; four 21-byte slots run to 25230.
            selsavo.startup.prompt[25].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[25].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[25].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[25].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // 1.7.13.3. Reset Default 
            // 
            ptr = 6855 + 11335;

            // Six slots, 18190 to 18315, and prompt[1]'s first run begins at 18316. From 17626 up
            // to 18506 the prompt areas follow one another without gaps, even though they are read
            // out of order.
            selsavo.startup.prompt[26].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[26].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[26].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[26].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[26].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[26].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // 1.7.14. For Barcode Reader 
            // 
            ptr = 6855 + 18733;

            // 6855 + 18733 = 25588; two slots run to 25629. The field offset 18733 here equals the
            // absolute position of prompt[4]'s seventh entry, but these are different bytes
            // because this one adds the 6855 base.
            selsavo.startup.prompt[27].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[27].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // [button] Symbology Options  
            // 
            ptr = 11348 + 7503;

            // 11348 + 7503 = 18851; eleven 21-byte slots reach 19081.
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[28].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // [button] Choose Barcode Reader Model 
            // 
            ptr = 10505 + 7939;

            // 10505 + 7939 = 18444, right after prompt[1]'s first run; three slots run to 18506.
            selsavo.startup.prompt[29].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[29].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;
            selsavo.startup.prompt[29].data.Add(GetFragmentArray(package, ptr, 21)); ptr += 21;

            //
            // [Title] LED option 
            // 
            selsavo.startup.prompt[29].data.Add(GetFragmentArray(package, 6855 + 11857, 21));
            // With the read before it, four entries come from 18712, 18754, 18775 and 18796. The
            // 21 bytes at 18733, between the first and the second, are prompt[4]'s seventh entry,
            // so 18712 to 18816 is one contiguous run shared by two lists.
            selsavo.startup.prompt[29].data.Add(GetFragmentArray(package, 6855 + 11899, 21));
            selsavo.startup.prompt[29].data.Add(GetFragmentArray(package, 6855 + 11920, 21));
            selsavo.startup.prompt[29].data.Add(GetFragmentArray(package, 6855 + 11941, 21));

            // An all-zero 21-byte entry is appended, so prompt[29] ends with eight entries;
            // nothing from the package fills this one.
            selsavo.startup.prompt[29].data.Add(new byte[21]);

            // Only packages of 30400 bytes or more carry the cursor-mode prompts. The three
            // 16-byte entries run from 6855 + 23416 = 30271 to 30318, which stays inside that
            // length.
            if (package.Length >= 30400)
            {
                ptr = 6855 + 23400 + 16;

                selsavo.startup.prompt[30].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
                selsavo.startup.prompt[30].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
                selsavo.startup.prompt[30].data.Add(GetFragmentArray(package, ptr, 16)); ptr += 16;
            }
            else
            {
                // Each fallback label is exactly 16 characters, the slot width, and the spaces pad
                // the shorter words to that width.
                selsavo.startup.prompt[30].data.Add(PromptingToArray("1.Disable Cursor", 16));
                selsavo.startup.prompt[30].data.Add(PromptingToArray("2.Fixed   Cursor", 16));
                selsavo.startup.prompt[30].data.Add(PromptingToArray("3.Blink   Cursor", 16));
            }

            //
            // The last three entries of prompt[4] and prompts 31 to 40 start with EditPrompt's
            // texts; a full package (32700 bytes) holds them as 16-byte slots from 32100, in the
            // order frmSendApplication.PackageRawdata writes them (-1 is a slot left empty), and
            // prompt[40] entries 6 to 8 at 32032.
            //
            byte[] EXTRA_COUNT = new byte[] { 2, 7, 2, 3, 1, 3, 3, 2, 3, 9 };
            // prompt[4] already holds nine entries (0 to 8), so these three land at data[9] to
            // data[11], the indices the slot table below names. They are 21 bytes wide like the
            // rest of prompt[4], and the package copy replaces only their first 16 bytes.
            for (int i = 9; i < 12; i++)
            {
                fragment = new byte[21];
                EditPrompt(ref fragment, 4, i);
                selsavo.startup.prompt[4].data.Add(fragment);
            }
            // EXTRA_COUNT[i - 31] sets how many entries prompt[i] gets here, for example 7 for
            // prompt[32] and 9 for prompt[40], 35 in all. Each entry is a new 16-byte buffer that
            // EditPrompt fills for list i, position j. The slot table may only name indices below
            // these counts.
            for (int i = 31; i <= 40; i++)
            {
                for (int j = 0; j < EXTRA_COUNT[i - 31]; j++)
                {
                    fragment = new byte[16];
                    EditPrompt(ref fragment, i, j);
                    selsavo.startup.prompt[i].data.Add(fragment);
                }
            }
            // The defaults just created are what shorter packages keep. They must exist before
            // this copy, because Array.Copy writes into arrays already in the lists and creates
            // none.
            if (package.Length >= 32700)
            {
                // Pairs of list number and entry index, one pair per 16-byte slot: 37 pairs
                // covering 32100 to 32691. The 35 pairs that name a list, plus the three
                // prompt[40] entries read next, cover all 38 EditPrompt entries exactly once, so
                // each default is replaced.
                int[] slots = new int[] { 4, 9, 31, 0, 31, 1, 4, 10, 4, 11, 32, 0, -1, 0, 33, 0, 33, 1, -1, 0,
                                          32, 1, 32, 2, 32, 3, 32, 4, 32, 5, 32, 6, 34, 0, 34, 1, 34, 2, 35, 0,
                                          36, 0, 36, 1, 36, 2, 37, 0, 37, 1, 37, 2, 38, 0, 38, 1, 39, 0, 39, 1,
                                          39, 2, 40, 0, 40, 1, 40, 2, 40, 3, 40, 4, 40, 5 };
                ptr = 32100;
                // i steps by two, so slots[i] is the list and slots[i + 1] the entry. For example,
                // the first pair (4, 9) copies 32100 to 32115 into prompt[4].data[9].
                for (int i = 0; i < slots.Length; i += 2)
                {
                    if (slots[i] >= 0)
                        Array.Copy(package, ptr, selsavo.startup.prompt[slots[i]].data[slots[i + 1]], 0, 16);
                    // ptr advances for skipped slots too, which keeps each later pair aligned with
                    // its 16-byte position. The two -1 pairs pass over 32196 and 32244.
                    ptr += 16;
                }
                // prompt[40] entries 6, 7 and 8 come from 32032, 32048 and 32064, below the slot
                // table rather than from it.
                ptr = 32032;
                for (int i = 6; i < 9; i++)
                {
                    Array.Copy(package, ptr, selsavo.startup.prompt[40].data[i], 0, 16);
                    ptr += 16;
                }
            }

            //
            // Coding language: the code of frmSendApplication.language_id at 30322 (low byte
            // first), and the 2-D reader table of 1024 bytes at 31000.
            //
            selsavo.lang = LANG_NAME[0];
            // Both bytes at 30322 and 30323 must exist, hence the 30324 bound. A LANG_NAME entry
            // is picked only for a valid index: bytes 0x02, 0x00 give 2 and select LANG_NAME[2] if
            // there are at least three names, while any out-of-range code keeps LANG_NAME[0].
            if (package.Length >= 30324 && BitConverter.ToUInt16(package, 30322) < LANG_NAME.Length)
                selsavo.lang = LANG_NAME[BitConverter.ToUInt16(package, 30322)];
            if (package.Length >= 32024)
            {
                // Each _2D_PARAM carries its own addr into the 1024-byte table at 31000, so an
                // entry with addr 5 takes package[31005]. The edited array is passed back through
                // FromArray, which is how the new values reach selsavo._2d.
                _2D_PARAM[] param = selsavo._2d.ToArray();
                for (int i = 0; i < param.Length; i++)
                {
                    param[i].value = package[31000 + param[i].addr];
                }
                selsavo._2d.FromArray(param);
            }

            //
            // Initial
            // 
            selsavo.initial.Data_Deletion = (byte)(package[6855 + 11738] - 1);
            // Most of these settings are stored one higher than the value kept, so 1 becomes 0 and
            // 2 becomes 1. A stored 0 wraps to 255 under C#'s default unchecked conversion.
            // Stay_LCD_ms is copied as it is.
            selsavo.initial.Entry_Options = (byte)(package[6855 + 11739] - 1);
            selsavo.initial.Stay_LCD_ms = package[6855 + 11740];
            selsavo.initial.Key_Click = (byte)(package[6855 + 11844] - 1); ;
            selsavo.initial.Backlight = (byte)(package[6855 + 11736] - 1);
            // Subtracting 0x30, the ASCII code of '0', turns a stored digit character into its
            // number: '5' (0x35) gives 5.
            selsavo.initial.Backlight_Idle = (byte)(package[6855 + 11737] - 0x30);
            selsavo.initial.Warning_Beep = (byte)(package[6855 + 11846] - 1); ;
            selsavo.initial.Good_Read = (byte)(package[6855 + 11845] - 1); ;

            selsavo.initial.Upload_Interface = (byte)(package[6855 + 11712] - 1);
            // Neither dial number is read from the package; each gets a new 20-byte array of
            // zeros.
            selsavo.initial.Upload_DialNumber = new byte[20];

            selsavo.initial.Download_Interface = (byte)(package[6855 + 11734] - 1);
            selsavo.initial.Download_DialNumber = new byte[20];

            selsavo.initial.Baudrate = (byte)(package[6855 + 11735] - 1);
            // The interface, baud rate and modem bytes are 18567, 18589, 18590 and 18677, each
            // kept one lower than stored.
            selsavo.initial.Modem_Speed = (byte)(package[6855 + 11822] - 1);

            // The cursor mode byte is 30319, the first byte after prompt[30]'s three slots. It is
            // copied raw, unlike the minus-one fields above; without it the mode is 2.
            if (package.Length >= 30400)
                selsavo.initial.Corsor_Mode = package[6855 + 23400 + 64];
            else
                selsavo.initial.Corsor_Mode = 2;

            // The enable byte is 18644, and the seven function key codes are the consecutive bytes
            // 18620 to 18626, copied raw.
            selsavo.function_key.enable = package[6855 + 11789];
            ptr = 6855 + 11765;
            selsavo.function_key.fn[0] = package[ptr++];
            selsavo.function_key.fn[1] = package[ptr++];
            selsavo.function_key.fn[2] = package[ptr++];
            selsavo.function_key.fn[3] = package[ptr++];
            selsavo.function_key.fn[4] = package[ptr++];
            selsavo.function_key.fn[5] = package[ptr++];
            selsavo.function_key.fn[6] = package[ptr++];

            // Password10 is the ten bytes 18608 to 18617, which follow twelve single-byte flags at
            // 18596 to 18607 (Settings through EntryOptions). All security flags are copied raw,
            // with no minus one.
            selsavo.security.Password10 = ExtractByteArray(package, 6855 + 11753, 10);
            selsavo.security.Settings = package[6855 + 11741];
            selsavo.security.EditData = package[6855 + 11742];
            selsavo.security.DeleteData = package[6855 + 11743];
            selsavo.security.SetDateTime = package[6855 + 11744];
            selsavo.security.LoadApplication = package[6855 + 11745];
            selsavo.security.LoadLookupFile = package[6855 + 11746];
            // KeyClick, BarcodeGoodRead and WarningBeep are 18702, 18703 and 18704, right after
            // the three Initial bytes at 18699 to 18701.
            selsavo.security.KeyClick = package[6855 + 11847];
            selsavo.security.BarcodeGoodRead = package[6855 + 11848];

            selsavo.security.MobileLink = package[6855 + 11855];

            selsavo.security.UploadPort = package[6855 + 11747];
            selsavo.security.DownloadPort = package[6855 + 11748];
            selsavo.security.Baudrate = package[6855 + 11749];
            selsavo.security.Backlight = package[6855 + 11750];
            selsavo.security.DataDeletion = package[6855 + 11751];
            selsavo.security.EntryOptions = package[6855 + 11752];
            selsavo.security.WarningBeep = package[6855 + 11849];
            // AllowUploadAGX at 18822 is followed by the five bytes of Password5, 18823 to 18827.
            selsavo.security.AllowUploadAGX = package[6855 + 11967];
            selsavo.security.Password5 = ExtractByteArray(package, 6855 + 11968, 5);

            //
            // Save Collect 
            // 
            selsavo.save_collect_data = package[6855 + 11711];

            //
            // File Selection
            // 
            uint data_file_id = 4558;

            // Ten data file records lie 1215 bytes apart from 4558. Record k has its enable byte
            // at 4558 + 1215k and a 16-byte file name right after, so k = 9 uses 15493 and 15494
            // to 15509.
            for (int k = 0; k < 10; k++)
            {
                selsavo.data_file[k].enable = package[data_file_id + (k * 1215)];
                selsavo.data_file[k].filename = ExtractByteArray(package, (int)data_file_id + (k * 1215) + 1, 16);
            }

            // menuptr starts at 0, so the barcode fields below are read from the first bytes of
            // the package by plain index, unlike the 6855-based areas.
            UInt32 menuptr = 0;

            //
            // Barcode 
            //
            byte[] scan_table = new byte[] { 4, 0, 4, 1, 2, 3, 4, 5, 4 };

            // The scan mode is the upper nibble of byte 20, mapped through scan_table, whose
            // entries cover nibbles 0 to 8. For example, 0x35 masks to 0x30, shifts to 3 and
            // becomes scan_table[3] = 1.
            selsavo.ccd.Scan_Mode = package[20];


            selsavo.ccd.Scan_Mode &= 0xf0;
            selsavo.ccd.Scan_Mode = (byte)(selsavo.ccd.Scan_Mode >> 4);
            selsavo.ccd.Scan_Mode = scan_table[selsavo.ccd.Scan_Mode];

            //
            // byte ReadRendundancy
            //
            selsavo.ccd.Read_Redundancy = package[menuptr + 0x0B];
            // Read redundancy is bits 2 and 3 of byte 11: 0x0C masks and shifts to 3, and 0x04
            // gives 1.
            selsavo.ccd.Read_Redundancy &= 0x0C;
            selsavo.ccd.Read_Redundancy = (byte)(selsavo.ccd.Read_Redundancy >> 2);

            // TimeOut is byte 21 (0x15) and Aiming_Duration is byte 25798 (0x64C6), both raw.
            // 25798 is the farthest fixed position this method reads without a length check, so a
            // shorter package stops the method with IndexOutOfRangeException before anything is
            // saved.
            selsavo.ccd.TimeOut = package[menuptr + 0x15];
            selsavo.ccd.Aiming_Duration = package[menuptr + 0x64C6];

            //
            // Symbology 
            //
            selsavo.symbology.CodeID_Enable = package[6855 + 11791];

            // Fifteen two-byte code ID pairs fill 18647 to 18676, and their enable flag is the
            // byte just before them, 18646.
            for (int i = 0; i < 15; i++)
            {
                selsavo.symbology.codeid[i].ID[0] = package[6855 + 11792 + i * 2];
                selsavo.symbology.codeid[i].ID[1] = package[6855 + 11792 + i * 2 + 1];
            }

            // menuptr goes back to 0; these symbology bits come from bytes 0 to 22, with each
            // Try_Bit result turned into 0 or 1.
            menuptr = 0;

            // Byte 0 holds one enable bit per symbology in all eight positions: Code39 7, Italian
            // 6, French 5, Ind25 4, Inter25 3, Matrix25 2, Codabar 1 and Code93 0.
            selsavo.symbology.Code39.Enable = (byte)((Try_Bit(package[menuptr], 7) == false) ? 0 : 1);
            // Byte 5 is fully used as well: Code39 takes bits 7 to 4, Italian bit 3, French bit 2,
            // and Inter25 bits 1 and 0.
            selsavo.symbology.Code39.STSP = (byte)((Try_Bit(package[menuptr + 5], 7) == false) ? 0 : 1);
            selsavo.symbology.Code39.VCD = (byte)((Try_Bit(package[menuptr + 5], 6) == false) ? 0 : 1);
            selsavo.symbology.Code39.TCD = (byte)((Try_Bit(package[menuptr + 5], 5) == false) ? 0 : 1);
            selsavo.symbology.Code39.FullASCII = (byte)((Try_Bit(package[menuptr + 5], 4) == false) ? 0 : 1);

            selsavo.symbology.Italian.Enable = (byte)((Try_Bit(package[menuptr], 6) == false) ? 0 : 1);
            selsavo.symbology.Italian.TCD = (byte)((Try_Bit(package[menuptr + 5], 3) == false) ? 0 : 1);

            selsavo.symbology.French.Enable = (byte)((Try_Bit(package[menuptr], 5) == false) ? 0 : 1);
            selsavo.symbology.French.TCD = (byte)((Try_Bit(package[menuptr + 5], 2) == false) ? 0 : 1);

            selsavo.symbology.Ind25.Enable = (byte)((Try_Bit(package[menuptr], 4) == false) ? 0 : 1);
            selsavo.symbology.Ind25.VCD = (byte)((Try_Bit(package[menuptr + 6], 7) == false) ? 0 : 1);
            selsavo.symbology.Ind25.TCD = (byte)((Try_Bit(package[menuptr + 6], 6) == false) ? 0 : 1);
            // Byte 6 packs Ind25's VCD and TCD in bits 7 and 6 and Matrix25's in bits 5 and 4.
            // Inter25's start/stop field is in bits 2 and 3, and Ind25's own is in bits 0 and 1,
            // kept unshifted by the 0x03 mask.
            selsavo.symbology.Ind25.STSP = package[menuptr + 6];
            selsavo.symbology.Ind25.STSP &= 0x03;
            // Each length byte keeps the qualification flag in bit 7 and the maximum in the other
            // bits, which is why Max is the same byte with bit 7 cleared. The minimum is the next
            // byte.
            selsavo.symbology.Ind25.Qualification = (byte)((Try_Bit(package[menuptr + 12], 7) == false) ? 0 : 1);
            selsavo.symbology.Ind25.Max = package[menuptr + 12];
            Clear_bit(ref selsavo.symbology.Ind25.Max, 7);
            selsavo.symbology.Ind25.Min = package[menuptr + 13];

            selsavo.symbology.Inter25.Enable = (byte)((Try_Bit(package[menuptr], 3) == false) ? 0 : 1);
            selsavo.symbology.Inter25.VCD = (byte)((Try_Bit(package[menuptr + 5], 1) == false) ? 0 : 1);
            selsavo.symbology.Inter25.TCD = (byte)((Try_Bit(package[menuptr + 5], 0) == false) ? 0 : 1);
            selsavo.symbology.Inter25.STSP = package[menuptr + 6];
            // Inter25's start/stop field is bits 2 and 3 of byte 6: 0x0C gives 3, and 0x04 gives
            // 1.
            selsavo.symbology.Inter25.STSP &= 0x0C;
            selsavo.symbology.Inter25.STSP = (byte)(selsavo.symbology.Inter25.STSP >> 2);
            selsavo.symbology.Inter25.Qualification = (byte)((Try_Bit(package[menuptr + 14], 7) == false) ? 0 : 1);
            selsavo.symbology.Inter25.Max = package[menuptr + 14];
            Clear_bit(ref selsavo.symbology.Inter25.Max, 7);
            selsavo.symbology.Inter25.Min = package[menuptr + 15];

            selsavo.symbology.Matrix25.Enable = (byte)((Try_Bit(package[menuptr], 2) == false) ? 0 : 1);
            selsavo.symbology.Matrix25.VCD = (byte)((Try_Bit(package[menuptr + 6], 5) == false) ? 0 : 1);
            selsavo.symbology.Matrix25.TCD = (byte)((Try_Bit(package[menuptr + 6], 4) == false) ? 0 : 1);
            selsavo.symbology.Matrix25.STSP = package[menuptr + 7];
            // Matrix25's field is the top two bits of byte 7: 0xC0 gives 3, and 0x40 gives 1.
            selsavo.symbology.Matrix25.STSP &= 0xC0;
            selsavo.symbology.Matrix25.STSP = (byte)(selsavo.symbology.Matrix25.STSP >> 6);
            selsavo.symbology.Matrix25.Qualification = (byte)((Try_Bit(package[menuptr + 16], 7) == false) ? 0 : 1);
            selsavo.symbology.Matrix25.Max = package[menuptr + 16];
            Clear_bit(ref selsavo.symbology.Matrix25.Max, 7);
            selsavo.symbology.Matrix25.Min = package[menuptr + 17];

            // table_STSP maps the three-bit Codabar field (bits 3 to 5 of byte 7) to the stored
            // value. Odd fields 1, 3, 5 and 7 give 1, 2, 3 and 4, and any even field gives 0. For
            // example, 0x28 masks to 0x28, shifts to 5 and yields 3.
            byte[] table_STSP = new byte[] { 0, 1, 0, 2, 0, 3, 0, 4 };
            selsavo.symbology.Codabar.Enable = (byte)((Try_Bit(package[menuptr], 1) == false) ? 0 : 1);
            selsavo.symbology.Codabar.STSP = package[menuptr + 7];
            selsavo.symbology.Codabar.STSP &= 0x38;
            selsavo.symbology.Codabar.STSP = (byte)(selsavo.symbology.Codabar.STSP >> 3);
            selsavo.symbology.Codabar.STSP = table_STSP[selsavo.symbology.Codabar.STSP];

            // Byte 9 is shared bit by bit: MSI VCD uses bits 6 and 7, MSI TCD bits 4 and 5,
            // Plessey TCD bit 3 and ConvertUK bit 2, UPC-E conversion bit 1 and EAN-13 conversion
            // bit 0. With 0x90, VCD is 2 and TCD is 1.
            selsavo.symbology.Msi.Enable = (byte)((Try_Bit(package[menuptr + 2], 5) == false) ? 0 : 1);
            selsavo.symbology.Msi.VCD = package[menuptr + 9];
            selsavo.symbology.Msi.VCD &= 0xC0;
            selsavo.symbology.Msi.VCD = (byte)(selsavo.symbology.Msi.VCD >> 6);
            selsavo.symbology.Msi.TCD = package[menuptr + 9];
            selsavo.symbology.Msi.TCD &= 0x30;
            selsavo.symbology.Msi.TCD = (byte)(selsavo.symbology.Msi.TCD >> 4);
            selsavo.symbology.Msi.Qualification = (byte)((Try_Bit(package[menuptr + 18], 7) == false) ? 0 : 1);
            selsavo.symbology.Msi.Max = package[menuptr + 18];
            Clear_bit(ref selsavo.symbology.Msi.Max, 7);
            selsavo.symbology.Msi.Min = package[menuptr + 19];

            // Byte 2 carries MSI in bit 5, Plessey 4, Coop25 3, Telepen 2 and 1, and GS1 Limited
            // 0, next to the EAN-13 add-on bits 7 and 6.
            selsavo.symbology.Plessey.Enable = (byte)((Try_Bit(package[menuptr + 2], 4) == false) ? 0 : 1);
            selsavo.symbology.Plessey.ConvertUK = (byte)((Try_Bit(package[menuptr + 9], 2) == false) ? 0 : 1);
            selsavo.symbology.Plessey.TCD = (byte)((Try_Bit(package[menuptr + 9], 3) == false) ? 0 : 1);
            selsavo.symbology.Code93.Enable = (byte)((Try_Bit(package[menuptr], 0) == false) ? 0 : 1);
            selsavo.symbology.Upce.Enable = (byte)((Try_Bit(package[menuptr + 1], 6) == false) ? 0 : 1);
            selsavo.symbology.Upce.Addon2 = (byte)((Try_Bit(package[menuptr + 1], 5) == false) ? 0 : 1);
            selsavo.symbology.Upce.Addon5 = (byte)((Try_Bit(package[menuptr + 1], 4) == false) ? 0 : 1);
            selsavo.symbology.Upce.Convert_UPCA = (byte)((Try_Bit(package[menuptr + 9], 1) == false) ? 0 : 1);
            // Byte 10 is shared between the UPC and EAN fields. Bits 7 and 6 are ISBN and ISSN, 5
            // is UPC-E TCD, 4 UPC-A TCD, 3 EAN-8 TCD, 2 EAN-13 TCD, 1 the UPC-E system number and
            // 0 the EAN-13 system number.
            selsavo.symbology.Upce.System_Number = (byte)((Try_Bit(package[menuptr + 10], 1) == false) ? 0 : 1);
            selsavo.symbology.Upce.TCD = (byte)((Try_Bit(package[menuptr + 10], 5) == false) ? 0 : 1);

            // UPC-E1 uses bit 6 of byte 4 and bit 1 of byte 11. Byte 11 also holds EAN-8 to EAN-13
            // conversion (bit 7), GTIN (bit 5) and negative barcodes (bit 4), while its bits 2 and
            // 3 are the read redundancy taken earlier.
            selsavo.symbology.Upce.UPC_E1_Enable = (byte)((Try_Bit(package[menuptr + 4], 6) == false) ? 0 : 1);
            selsavo.symbology.Upce.UPC_E1_Triple_Check = (byte)((Try_Bit(package[menuptr + 11], 1) == false) ? 0 : 1);

            selsavo.symbology.Ean8.Enable = (byte)((Try_Bit(package[menuptr + 1], 3) == false) ? 0 : 1);
            selsavo.symbology.Ean8.Addon2 = (byte)((Try_Bit(package[menuptr + 1], 2) == false) ? 0 : 1);
            selsavo.symbology.Ean8.Addon5 = (byte)((Try_Bit(package[menuptr + 1], 1) == false) ? 0 : 1);
            selsavo.symbology.Ean8.ConvertEAN13 = (byte)((Try_Bit(package[menuptr + 11], 7) == false) ? 0 : 1);
            selsavo.symbology.Ean8.TCD = (byte)((Try_Bit(package[menuptr + 10], 3) == false) ? 0 : 1);

            selsavo.symbology.Ean13a.Enable = (byte)((Try_Bit(package[menuptr + 1], 0) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.Addon2 = (byte)((Try_Bit(package[menuptr + 2], 7) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.Addon5 = (byte)((Try_Bit(package[menuptr + 2], 6) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.ISBN = (byte)((Try_Bit(package[menuptr + 10], 7) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.ISSN = (byte)((Try_Bit(package[menuptr + 10], 6) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.TCD = (byte)((Try_Bit(package[menuptr + 10], 2) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.System_Number = (byte)((Try_Bit(package[menuptr + 10], 0) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.UPCA_TCD = (byte)((Try_Bit(package[menuptr + 10], 4) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.Convert_UPCA_E13 = (byte)((Try_Bit(package[menuptr + 9], 0) == false) ? 0 : 1);
            selsavo.symbology.Ean13a.GTIN = (byte)((Try_Bit(package[menuptr + 11], 5) == false) ? 0 : 1);
            selsavo.symbology.Telepen.Enable = (byte)((Try_Bit(package[menuptr + 2], 2) == false) ? 0 : 1);
            selsavo.symbology.Telepen.Orignal = (byte)((Try_Bit(package[menuptr + 2], 1) == false) ? 0 : 1);

            // GS1 Expanded takes bits 6 to 3 of byte 3 and bit 7 of byte 4. GS1 Limited takes bits
            // 2 to 0 of byte 3, with its enable bit in byte 2.
            selsavo.symbology.Gs1_Expand.Enable = (byte)((Try_Bit(package[menuptr + 3], 6) == false) ? 0 : 1);
            selsavo.symbology.Gs1_Expand.CID = (byte)((Try_Bit(package[menuptr + 3], 5) == false) ? 0 : 1);
            selsavo.symbology.Gs1_Expand.AID = (byte)((Try_Bit(package[menuptr + 3], 4) == false) ? 0 : 1);
            selsavo.symbology.Gs1_Expand.TCD = (byte)((Try_Bit(package[menuptr + 3], 3) == false) ? 0 : 1);
            selsavo.symbology.Gs1_Expand.ECID = (byte)((Try_Bit(package[menuptr + 4], 7) == false) ? 0 : 1);


            selsavo.symbology.Gs1_Limit.Enable = (byte)((Try_Bit(package[menuptr + 2], 0) == false) ? 0 : 1);
            selsavo.symbology.Gs1_Limit.CID = (byte)((Try_Bit(package[menuptr + 3], 2) == false) ? 0 : 1);
            selsavo.symbology.Gs1_Limit.AID = (byte)((Try_Bit(package[menuptr + 3], 1) == false) ? 0 : 1);
            selsavo.symbology.Gs1_Limit.TCD = (byte)((Try_Bit(package[menuptr + 3], 0) == false) ? 0 : 1);

            // Byte 22 holds Code128 (bit 7), EAN-128 enable and code ID (bits 6 and 5) and
            // ISBT-128 (bit 4). The EAN-128 separator is a whole byte elsewhere, at 18818.
            selsavo.symbology.Code128.Enable = (byte)((Try_Bit(package[menuptr + 22], 7) == false) ? 0 : 1);
            selsavo.symbology.Ean128.Enable = (byte)((Try_Bit(package[menuptr + 22], 6) == false) ? 0 : 1);
            selsavo.symbology.Ean128.CID = (byte)((Try_Bit(package[menuptr + 22], 5) == false) ? 0 : 1);
            selsavo.symbology.Ean128.Separate = package[6855 + 11963];

            selsavo.symbology.Isbt128.Enable = (byte)((Try_Bit(package[menuptr + 22], 4) == false) ? 0 : 1);
            // Coop25 keeps its VCD and TCD in bits 1 and 0 of byte 4, beside the UPC-E1 and GS1
            // bits of that byte.
            selsavo.symbology.Coop25.Enable = (byte)((Try_Bit(package[menuptr + 2], 3) == false) ? 0 : 1);
            selsavo.symbology.Coop25.VCD = (byte)((Try_Bit(package[menuptr + 4], 1) == false) ? 0 : 1);
            selsavo.symbology.Coop25.TCD = (byte)((Try_Bit(package[menuptr + 4], 0) == false) ? 0 : 1);
            selsavo.symbology.Negative_Barcode = (byte)((Try_Bit(package[menuptr + 11], 4) == false) ? 0 : 1); ;

            // The second barcode settings block is read only from packages of 32400 bytes or more.
            // Shorter ones get it from the first block's code IDs and fixed defaults in the else
            // branch.
            if (package.Length >= 32400)
            {
                // menuptr = 7192 + 22918 = 30110. The code ID enable byte is 6855 + 23465 = 30320,
                // the byte after the cursor mode at 30319.
                menuptr = 7192 + 22918;
                ptr = 6855 + 23400 + 65;
                selsavo.ccd.CodeID_Enable = package[ptr];

                // Code IDs start at 30111, one byte after menuptr. Each entry takes three bytes,
                // length first and then two ID bytes, so the 18 entries the else branch fills span
                // 30111 to 30164.
                ptr = menuptr + 1;
                 
            for (int i = 0; i < selsavo.ccd.codeid.Length; i++)
            {
                selsavo.ccd.codeid[i].length = package[ptr++];
                selsavo.ccd.codeid[i].ID[0] = package[ptr++];
                selsavo.ccd.codeid[i].ID[1] = package[ptr++];                
            }

            	// menuptr is reused as the base 30000 of a flags area from 30002 to 30051. Here
            	// Try_Bit's bool is stored directly, unlike the 0/1 bytes of the first block.
            	menuptr = 30000;
            	selsavo.ccd.ean.EAN13_Enable = Try_Bit(package[menuptr+2], 0);
            	selsavo.ccd.ean.EAN8_Enable = Try_Bit(package[menuptr+2], 1);
            	selsavo.ccd.ean.EAN13_SendCheckDigit = Try_Bit(package[menuptr+2], 5);
            	selsavo.ccd.ean.EAN8_SendCheckDigit = Try_Bit(package[menuptr+2], 7);
            	selsavo.ccd.upc.UPCA_Enable = Try_Bit(package[menuptr+3], 0);
            	selsavo.ccd.upc.UPCE_Enable = Try_Bit(package[menuptr+3], 1);
            	selsavo.ccd.upc.UPCA_LeadingZero = Try_Bit(package[menuptr+3], 4);
            	selsavo.ccd.upc.UPCA_SendCheckDigit = Try_Bit(package[menuptr+3], 5);
            	selsavo.ccd.upc.UPCE_LeadingZero = Try_Bit(package[menuptr+3], 6);
            	selsavo.ccd.upc.UPCE_SendCheckDigit = Try_Bit(package[menuptr+3], 7); 
            	selsavo.ccd.ue.UPCE2A_Enable = Try_Bit(package[menuptr+4], 0);
            	selsavo.ccd.ue.UPCA2E13_Enable = Try_Bit(package[menuptr+4], 1);
            	selsavo.ccd.ue.ISBN_ISSNConversion = Try_Bit(package[menuptr+4], 2);
            	// The two add-on flags are bits 2 and 3 of 30002, the byte that also holds the EAN
            	// enable and check digit bits, not of the conversion byte 30004.
            	selsavo.ccd.ue.AddOn2 = Try_Bit(package[menuptr+2], 2);
            	selsavo.ccd.ue.AddOn5 = Try_Bit(package[menuptr+2],  3); 
            	selsavo.ccd.code39.Enable = Try_Bit(package[menuptr+5], 0);
 	            selsavo.ccd.code39.SendStartStopChar = Try_Bit(package[menuptr+5], 1);
            	selsavo.ccd.code39.CheckDigitVerification = Try_Bit(package[menuptr+5], 2);
            	selsavo.ccd.code39.SendCheckDigit = Try_Bit(package[menuptr+5], 3);
            	selsavo.ccd.code39.FullCode39_Enable = Try_Bit(package[menuptr+5], 4);
            	selsavo.ccd.code39.ITPRConversion = Try_Bit(package[menuptr+5], 5); 
            	selsavo.ccd.code39.ITPR_TransmitAChar = Try_Bit(package[menuptr+5], 6);
            	selsavo.ccd.code39.ConcatenationEnable = Try_Bit(package[menuptr+5], 7);
            	selsavo.ccd.code39.Min = package[menuptr+6];
            	selsavo.ccd.code39.Max = package[menuptr+7];
            	selsavo.ccd.codabar.Enable = Try_Bit(package[menuptr+8], 0);
            	selsavo.ccd.codabar.SendStartStopChar = Try_Bit(package[menuptr+8], 1); 
            	selsavo.ccd.codabar.SendCheckDigit = Try_Bit(package[menuptr+8], 2); 
            	selsavo.ccd.codabar.CheckDigitVerification = Try_Bit(package[menuptr+8], 3); 
            	// The Codabar start/stop field is the upper nibble of 30008, so 0x6B gives 6,
            	// while the lower nibble holds the four flags above.
            	selsavo.ccd.codabar.STSP = (byte)((package[menuptr+8]&0xf0)>>4);
            	selsavo.ccd.codabar.Min = package[menuptr+9];
            	selsavo.ccd.codabar.Max = package[menuptr+10];
            	selsavo.ccd.interleave25.Enable = Try_Bit(package[menuptr+11], 0); 
            	selsavo.ccd.interleave25.SendCheckDigit = Try_Bit(package[menuptr+11], 6); 
            	selsavo.ccd.interleave25.CheckDigitVerification = Try_Bit(package[menuptr+11], 7); 
            	selsavo.ccd.interleave25.Min = package[menuptr+12];
            	selsavo.ccd.interleave25.Max = package[menuptr+13];
            	selsavo.ccd.interleave25.Fix1 = package[menuptr+14];
            	selsavo.ccd.interleave25.Fix2 = package[menuptr+15];
            	selsavo.ccd.code128.Enable = Try_Bit(package[menuptr+16], 0);
            	selsavo.ccd.code128.FNC2_Enable = Try_Bit(package[menuptr+16], 4); 
            	selsavo.ccd.code128.CheckDigitEnable = Try_Bit(package[menuptr+16], 6);  
            	selsavo.ccd.code128.SendCheckDigit = Try_Bit(package[menuptr+16], 7);
            	selsavo.ccd.code128.Min = package[menuptr+17];
            	selsavo.ccd.code128.Max = package[menuptr+18];
            	selsavo.ccd.code93.Enable = Try_Bit(package[menuptr+19], 0);
            	selsavo.ccd.code93.CheckDigitEnable = Try_Bit(package[menuptr+19], 2);
            	selsavo.ccd.code93.SendCheckDigit = Try_Bit(package[menuptr+19], 3);
            	selsavo.ccd.code93.Min = package[menuptr+20];
            	selsavo.ccd.code93.Max = package[menuptr+21];
            	selsavo.ccd.chinapost.Enable = Try_Bit(package[menuptr+22], 0);
            	selsavo.ccd.chinapost.Min = package[menuptr+23];
            	selsavo.ccd.chinapost.Max = package[menuptr+24];
            	selsavo.ccd.msi.Enable = Try_Bit(package[menuptr+25], 0);
            	selsavo.ccd.msi.MSI_Flag = package[menuptr+25];
            	selsavo.ccd.msi.Min = package[menuptr+26];
            	selsavo.ccd.msi.Max = package[menuptr+27]; 
            	// Standard25 at 30029 and Industry25 at 30032 share a layout: enable flags in the
            	// low bits, send and verify check digit in bits 6 and 7, then min and max bytes.
            	selsavo.ccd.standard25.ReadIATAEnable = Try_Bit(package[menuptr+29], 0);
            	selsavo.ccd.standard25.Enable = Try_Bit(package[menuptr+29], 1);
            	selsavo.ccd.standard25.SendCheckDigit = Try_Bit(package[menuptr+29], 6);
            	selsavo.ccd.standard25.CheckDigitVerification = Try_Bit(package[menuptr+29], 7);
            	selsavo.ccd.standard25.Min = package[menuptr+30];
            	selsavo.ccd.standard25.Max = package[menuptr+31];
            	selsavo.ccd.industry25.Enable = Try_Bit(package[menuptr+32], 0);
            	selsavo.ccd.industry25.SendCheckDigit = Try_Bit(package[menuptr+32], 6);
            	selsavo.ccd.industry25.CheckDigitVerification = Try_Bit(package[menuptr+32], 7);
            	selsavo.ccd.industry25.Min = package[menuptr+33];
            	selsavo.ccd.industry25.Max = package[menuptr+34];
	            selsavo.ccd.rss14.Enable = Try_Bit(package[menuptr+35], 0);
            	selsavo.ccd.rss14.Limited_Enable = Try_Bit(package[menuptr+35], 1);
            	selsavo.ccd.rss14.Expanded_Enable = Try_Bit(package[menuptr+35], 2);
            	selsavo.ccd.rss14.RSS14E_Min = package[menuptr+37];
            	selsavo.ccd.rss14.RSS14E_Max = package[menuptr+38]; 
               	selsavo.ccd.code11.Enable = Try_Bit(package[menuptr+42], 0); 
            	selsavo.ccd.code11.SendCheckDigit = Try_Bit(package[menuptr+42], 1); 
            	selsavo.ccd.code11.CheckDigitVerification = Try_Bit(package[menuptr+42], 4);
            	// Code11's one-or-two check digit choice is bits 2 and 3 of 30042, so 0x08 shifts
            	// to 2.
            	selsavo.ccd.code11.OneTwoCheckDigit = (byte)((package[menuptr+42]&0x0C)>>2); 
            	selsavo.ccd.code11.Min = package[menuptr+43];
            	selsavo.ccd.code11.Max = package[menuptr+44]; 
            	selsavo.ccd.matrix25.Enable = Try_Bit(package[menuptr+45], 0);
            	selsavo.ccd.matrix25.SendCheckDigit = Try_Bit(package[menuptr+45], 6);
            	selsavo.ccd.matrix25.CheckDigitVerification = Try_Bit(package[menuptr+45], 7);
            	selsavo.ccd.matrix25.Min = package[menuptr+46];
            	selsavo.ccd.matrix25.Max = package[menuptr+47];
            	selsavo.ccd.telepen.Enable = Try_Bit(package[menuptr+48], 0); 
            	selsavo.ccd.telepen.Mode = Try_Bit(package[menuptr+48], 1);
            	selsavo.ccd.telepen.Min = package[menuptr+49]; 
            	selsavo.ccd.telepen.Max = package[menuptr+50];
            	// These three conversion flags come from bits 1 to 3 of 30051, a byte separate
            	// from the other ue flags at 30002 and 30004.
            	selsavo.ccd.ue.EAN8_To_EAN13 = Try_Bit(package[menuptr+51], 1); 
            	selsavo.ccd.ue.EAN13WithFirst0IDCode = Try_Bit(package[menuptr+51], 2);
            	selsavo.ccd.ue.EAN13First0CantTransmitted = Try_Bit(package[menuptr+51],3);
	  
            	// Two text entries follow at 30200 and 30212. Each is a length byte plus ten text
            	// bytes copied straight into the existing text arrays, 30201 to 30210 and 30213 to
            	// 30222.
            	selsavo.ccd.text[0].length =  package[200+menuptr];
            	Array.Copy(package, 201 + menuptr, selsavo.ccd.text[0].text, 0, 10);
            	selsavo.ccd.text[1].length =  package[212+menuptr];
            	Array.Copy(package, 213 + menuptr, selsavo.ccd.text[1].text, 0, 10);
            }
            else
            {
                /* Copy CipherType1K to CipherType2K */ 
                selsavo.ccd.CodeID_Enable = selsavo.symbology.CodeID_Enable;
	
	        //
	        // Address Conversion 
                selsavo.ccd.codeid[0].ID[0] = selsavo.symbology.codeid[0].ID[0];
                // The second-block code IDs are rebuilt from the 15-entry first-block table in a
                // different order: entry 0 from 0, 1 from 4, 3 from 9, 4 from 12, 5 from 11, 6
                // from 10, 7 from 6, 8 from 8, 9 from 7, 10 from 13 and 12 from 3. ModifyLength
                // runs once both ID bytes are set, since no length byte is read here.
                selsavo.ccd.codeid[0].ID[1] = selsavo.symbology.codeid[0].ID[1];
                selsavo.ccd.codeid[0].ModifyLength();

                selsavo.ccd.codeid[1].ID[0] = selsavo.symbology.codeid[4].ID[0];
                selsavo.ccd.codeid[1].ID[1] = selsavo.symbology.codeid[4].ID[1];
                selsavo.ccd.codeid[1].ModifyLength();

                // Entries with no first-block counterpart get fixed letters: 2 is 'H', 11 'S', 13
                // 'O' and 17 'T', each with a zero second byte, while 14 to 16 get the two-letter
                // IDs RS, RL and RX. char.Parse of a one-character string yields that character.
                selsavo.ccd.codeid[2].ID[0] = ((byte)char.Parse("H"));
                selsavo.ccd.codeid[2].ID[1] = 0;
                selsavo.ccd.codeid[2].ModifyLength();

                selsavo.ccd.codeid[3].ID[0] = selsavo.symbology.codeid[9].ID[0];
                selsavo.ccd.codeid[3].ID[1] = selsavo.symbology.codeid[9].ID[1];
                selsavo.ccd.codeid[3].ModifyLength();

                selsavo.ccd.codeid[4].ID[0] = selsavo.symbology.codeid[12].ID[0];
                selsavo.ccd.codeid[4].ID[1] = selsavo.symbology.codeid[12].ID[1];
                selsavo.ccd.codeid[4].ModifyLength();

                selsavo.ccd.codeid[5].ID[0] = selsavo.symbology.codeid[11].ID[0];
                selsavo.ccd.codeid[5].ID[1] = selsavo.symbology.codeid[11].ID[1];
                selsavo.ccd.codeid[5].ModifyLength();

                selsavo.ccd.codeid[6].ID[0] = selsavo.symbology.codeid[10].ID[0];
                selsavo.ccd.codeid[6].ID[1] = selsavo.symbology.codeid[10].ID[1];
                selsavo.ccd.codeid[6].ModifyLength();

                selsavo.ccd.codeid[7].ID[0] = selsavo.symbology.codeid[6].ID[0];
                selsavo.ccd.codeid[7].ID[1] = selsavo.symbology.codeid[6].ID[1];
                selsavo.ccd.codeid[7].ModifyLength();

                selsavo.ccd.codeid[8].ID[0] = selsavo.symbology.codeid[8].ID[0];
                selsavo.ccd.codeid[8].ID[1] = selsavo.symbology.codeid[8].ID[1];
                selsavo.ccd.codeid[8].ModifyLength();

                selsavo.ccd.codeid[9].ID[0] = selsavo.symbology.codeid[7].ID[0];
                selsavo.ccd.codeid[9].ID[1] = selsavo.symbology.codeid[7].ID[1];
                selsavo.ccd.codeid[9].ModifyLength();

                selsavo.ccd.codeid[10].ID[0] = selsavo.symbology.codeid[13].ID[0];
                selsavo.ccd.codeid[10].ID[1] = selsavo.symbology.codeid[13].ID[1];
                selsavo.ccd.codeid[10].ModifyLength();

                selsavo.ccd.codeid[11].ID[0] = ((byte)char.Parse("S"));
                selsavo.ccd.codeid[11].ID[1] = 0;
                selsavo.ccd.codeid[11].ModifyLength();

                selsavo.ccd.codeid[12].ID[0] = selsavo.symbology.codeid[3].ID[0];
                selsavo.ccd.codeid[12].ID[1] = selsavo.symbology.codeid[3].ID[1];
                selsavo.ccd.codeid[12].ModifyLength();

                selsavo.ccd.codeid[13].ID[0] = ((byte)char.Parse("O"));
                selsavo.ccd.codeid[13].ID[1] = 0;
                selsavo.ccd.codeid[13].ModifyLength();
                
                selsavo.ccd.codeid[14].ID[0] = ((byte)char.Parse("R"));
                selsavo.ccd.codeid[14].ID[1] = ((byte)char.Parse("S"));
                selsavo.ccd.codeid[14].ModifyLength();

                selsavo.ccd.codeid[15].ID[0] = ((byte)char.Parse("R"));
                selsavo.ccd.codeid[15].ID[1] = ((byte)char.Parse("L"));
                selsavo.ccd.codeid[15].ModifyLength();

                selsavo.ccd.codeid[16].ID[0] = ((byte)char.Parse("R"));
                selsavo.ccd.codeid[16].ID[1] = ((byte)char.Parse("X"));
                selsavo.ccd.codeid[16].ModifyLength();

                selsavo.ccd.codeid[17].ID[0] = ((byte)char.Parse("T"));
                selsavo.ccd.codeid[17].ID[1] = 0;
                selsavo.ccd.codeid[17].ModifyLength();

            	// Without the second block, each option below is set to a fixed value rather than
            	// derived from the first-block symbology bits read above.
            	selsavo.ccd.ean.EAN13_Enable = true;
            	selsavo.ccd.ean.EAN8_Enable = true;
            	selsavo.ccd.ean.EAN13_SendCheckDigit = true;
            	selsavo.ccd.ean.EAN8_SendCheckDigit =  true;
            	selsavo.ccd.upc.UPCA_Enable = true;
            	selsavo.ccd.upc.UPCE_Enable = true;
            	selsavo.ccd.upc.UPCA_LeadingZero = true;
            	selsavo.ccd.upc.UPCA_SendCheckDigit = true;
            	selsavo.ccd.upc.UPCE_LeadingZero = true; 
            	selsavo.ccd.upc.UPCE_SendCheckDigit = true; 
            	selsavo.ccd.ue.UPCE2A_Enable = false; 
            	selsavo.ccd.ue.UPCA2E13_Enable = false; 
            	selsavo.ccd.ue.ISBN_ISSNConversion = false;
            	selsavo.ccd.ue.AddOn2 = false; 
            	selsavo.ccd.ue.AddOn5 = false; 
            	selsavo.ccd.code39.Enable = true;
            	selsavo.ccd.code39.SendStartStopChar = false; 
            	selsavo.ccd.code39.CheckDigitVerification = false; 
            	selsavo.ccd.code39.SendCheckDigit = false; 
            	selsavo.ccd.code39.FullCode39_Enable = false; 
            	selsavo.ccd.code39.ITPRConversion = false;
            	selsavo.ccd.code39.ITPR_TransmitAChar = false;
            	selsavo.ccd.code39.ConcatenationEnable = false;
            	selsavo.ccd.code39.Min = 3;
            	selsavo.ccd.code39.Max = 62;
            	selsavo.ccd.codabar.Enable = true;
            	selsavo.ccd.codabar.SendStartStopChar = true;
            	selsavo.ccd.codabar.SendCheckDigit = false; 
            	selsavo.ccd.codabar.CheckDigitVerification = false;
            	// Codabar STSP is set straight to 6 as a raw nibble value in the second-block
            	// encoding, not through table_STSP.
            	selsavo.ccd.codabar.STSP = 6;
            	selsavo.ccd.codabar.Min = 6;
            	selsavo.ccd.codabar.Max = 32;
            	selsavo.ccd.interleave25.Enable = true;
            	selsavo.ccd.interleave25.SendCheckDigit = false; 
            	selsavo.ccd.interleave25.CheckDigitVerification = false; 
            	selsavo.ccd.interleave25.Min = 4;
            	selsavo.ccd.interleave25.Max = 32;
            	selsavo.ccd.interleave25.Fix1 = 0;
            	selsavo.ccd.interleave25.Fix2 = 0;
            	selsavo.ccd.code128.Enable = true;
            	selsavo.ccd.code128.FNC2_Enable = false; 
            	selsavo.ccd.code128.CheckDigitEnable = true; 
            	selsavo.ccd.code128.SendCheckDigit = false; 
            	selsavo.ccd.code93.Enable = true; 
            	selsavo.ccd.code93.CheckDigitEnable = false; 
            	selsavo.ccd.code93.SendCheckDigit = true; 
            	selsavo.ccd.code93.Min = 3;
            	selsavo.ccd.code93.Max = 62; 
            	selsavo.ccd.chinapost.Enable = false;
            	selsavo.ccd.chinapost.Min = 10;
            	selsavo.ccd.chinapost.Max = 16;
            	selsavo.ccd.msi.Enable = false;
            	// MSI_Flag is a whole raw byte in this block, set here to 0x82 alongside the
            	// separate Enable flag.
            	selsavo.ccd.msi.MSI_Flag = 0x82;
            	selsavo.ccd.msi.Min = 4;
            	selsavo.ccd.msi.Max = 32; 
            	selsavo.ccd.standard25.Enable = false; 
            	selsavo.ccd.standard25.ReadIATAEnable = false; 
            	selsavo.ccd.standard25.SendCheckDigit = false; 
            	selsavo.ccd.standard25.CheckDigitVerification = false;
            	selsavo.ccd.standard25.Min = 6;
            	selsavo.ccd.standard25.Max = 32;
            	selsavo.ccd.industry25.Enable = false;
            	selsavo.ccd.industry25.SendCheckDigit = false;
            	selsavo.ccd.industry25.CheckDigitVerification = false;
            	selsavo.ccd.industry25.Min = 6;
            	selsavo.ccd.industry25.Max = 32;
            	selsavo.ccd.rss14.Enable = false;
            	selsavo.ccd.rss14.Limited_Enable = false;
            	selsavo.ccd.rss14.Expanded_Enable = false;
            	selsavo.ccd.rss14.RSS14E_Min = 6;
            	selsavo.ccd.rss14.RSS14E_Max = 48;
            	selsavo.ccd.code11.Enable = false;
            	selsavo.ccd.code11.SendCheckDigit = false;
            	selsavo.ccd.code11.OneTwoCheckDigit = 1;
            	selsavo.ccd.code11.Min = 6;
            	selsavo.ccd.code11.Max = 32;
            	selsavo.ccd.matrix25.Enable = false;
            	selsavo.ccd.matrix25.SendCheckDigit = false;
            	selsavo.ccd.matrix25.CheckDigitVerification = false;
            	selsavo.ccd.matrix25.Min = 6;
            	selsavo.ccd.matrix25.Max = 32;
            	selsavo.ccd.telepen.Enable = false;
            	selsavo.ccd.telepen.Mode = false;
            	selsavo.ccd.telepen.Min = 4;
            	selsavo.ccd.telepen.Max = 32;
            	selsavo.ccd.ue.EAN8_To_EAN13 = false;
            	selsavo.ccd.ue.EAN13WithFirst0IDCode = true;
            	selsavo.ccd.ue.EAN13First0CantTransmitted = false;
    
            	// Both text entries are cleared to ten zero bytes with length 0.
            	memset(ref selsavo.ccd.text[0].text, 0,  0, 10);
            	selsavo.ccd.text[0].length = 0;
            	memset(ref selsavo.ccd.text[1].text, 0,  0, 10);
            	selsavo.ccd.text[1].length = 0;
};
            
            //
            // 1.7.3. Start Prompt Form  2008/03/15 
            // 
            for (uint k = 0; k < 10; k++)
            {
                // For each k from 0 to 9, the three LoadCipher8000 helpers receive the same
                // selsavo by ref along with the raw package and fixed numeric arguments. Form info
                // is loaded for all ten values of k with 1215, the number also used above as the
                // data file record spacing. Lookup info is loaded only for k = 0, 1 and 2.
                LoadCipher8000_MenuInfo(ref selsavo, k/*available*/, package, 12 /*offset*/, 35, 350);

                if (k < 3)
                    LoadCipher8000_LookupInfo(ref selsavo, k, package, 12, 15685, 122);

                LoadCipher8000_FormInfo(ref selsavo, k, package, 12, 3535, 1215);
            }

            // Only now is the filled object handed to SaveZAC_ToFile. Any exception earlier in the
            // method means this call is never reached.
            SaveZAC_ToFile(selsavo);
        }
    }
}
