/*
 * Decodes one fixed-layout settings image, rawdata, into a ZACFile. Every value sits at a
 * hard-coded index and is read as a whole byte, a single bit, a masked bit field, or a run passed
 * to the fragment and extract helpers. Prompt text fills zacFile.startup.prompt one form at a
 * time, and a few lines are swapped for fixed text when they match an exact string. Startup,
 * initial, function-key, security, data-file and symbology fields come straight from the image.
 * The scanner settings in zacFile.ccd are then built either from those decoded symbology values
 * or, when initial is true, from constants, and three helpers read the menu, lookup and form
 * blocks last.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using AutoUpdate;

namespace RenraTro
{
    public partial class ZAC
    {
        /// <summary>
        /// Builds a ZACFile from a raw settings image. When initial is true, the scanner symbology
        /// blocks get fixed defaults instead of the values decoded from the image. The return value
        /// is always true, because succeeded is set once and never changed.
        /// </summary>
        public bool LoadCipher8000_ToZACFile(string fn, byte[] rawdata, ref ZACFile zacFile, bool initial)
        {
            // fragment starts empty and is only reassigned where a prompt line must be checked
            // before it is stored, in Forms 4, 5, 9 and 10. prompt holds the string decoded from
            // it for those exact comparisons.
            byte[] fragment = new byte[0];
            bool succeeded = true;
            String prompt = "";
            // j is used only by the final loop over the ten menu, lookup and form blocks.
            uint j;
            // Initialize runs before any field is set. Every prompt line below is appended with
            // Add, so each form's list order is exactly the order of the Add calls in this method.
            // changed is set as soon as the load begins.
            zacFile.Initialize(fn);
            zacFile.changed = true;

            // Startup
            zacFile.startup.start_form = rawdata[18575]; // 20579 Bytes - 2004
            // The startup bytes lie together: 18575 holds start_form, 18576 and 18577 the two
            // delimiter bytes, and 18578 and 18579 are read further down as save_collect_data and
            // Upload_Interface. Neither font size comes from the image; both are set to 0.
            zacFile.startup.prompt_fontSize = 0;
            zacFile.startup.data_delimiter[0] = rawdata[18576]; // 20580 Bytes - 2004
            zacFile.startup.data_delimiter[1] = rawdata[18577]; // 20581 Bytes - 2004
            zacFile.startup.browse_fontSize = 0;

            // formnum indexes zacFile.startup.prompt and is incremented after each form, so the
            // block headed Form N writes prompt[N-1]. Form 41 writes prompt[40] and has no
            // increment after it. Inserting or removing a form moves every later form to a
            // different slot.
            int formnum = 0;
            // Form 1
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16115, 16)); // 18153 Bytes - 2004

            // Form 1 reads three 16-byte lines at 16115, 16131 and 16147, and each offset is the
            // previous one plus the line width. That pattern holds throughout: the second number
            // is the width, 16 for the shorter menus and 21 for the longer ones.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16131, 16)); // 18169 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16147, 16)); // 18185 Bytes - 2004
            formnum++;

            // Form 2
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18328, 16)); // 20356 Bytes - 2004

            // Form 2 joins two separate runs. Eight lines come from 18328 to 18440 in steps of 16,
            // then four from 25736 to 25784. The first run ends at 18456, where Form 30's first
            // line begins.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18344, 16)); // 20372 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18360, 16)); // 20388 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18376, 16)); // 20404 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18392, 16)); // 20420 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18408, 16)); // 20436 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18424, 16)); // 20452 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18440, 16)); // 20468 Bytes - 2004

            // The last four Form 2 lines come from the upper area of the image. 25715, Form 16's
            // last line, plus 21 gives 25736, and after 25784 the next upper read is the aiming
            // duration at 25810.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25736, 16)); // 22690 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25752, 16)); // 22706 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25768, 16)); // 22722 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25784, 16)); // 22738 Bytes - 2004
            formnum++;

            // Form 3
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17686, 16)); // 19714 Bytes - 2004

            // Form 3 reads five 16-byte lines from 17686 to 17750. Its start is Form 19's end
            // (17670 plus 16), and its end, 17766, is where Form 17 starts. Most forms tile the
            // 16051 to 18519 area back to back like this, in an order that differs from their form
            // numbers.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17702, 16)); // 19730 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17718, 16)); // 19746 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17734, 16)); // 19762 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17750, 16)); // 19778 Bytes - 2004
            formnum++;

            // Form 4
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16179, 21)); // 18217 Bytes - 2004

            // Form 4 uses 21-byte lines from 16179 to 16326. Its sixth line, at 16284, is checked
            // for substitution below. The last line ends at 16347, where Form 6 starts.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16200, 21)); // 18238 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16221, 21)); // 18259 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16242, 21)); // 18280 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16263, 21)); // 18301 Bytes - 2004

            // This line is read through fragment so that its text can be compared before it is stored.
            // The fallback branch reads the same offset again rather than reusing fragment.
            uint offset = 16284;
            fragment = GetFragmentArray(rawdata, offset, 21);
            prompt = ArrayToPrompting(fragment, 0, fragment.Length);
            // Only an exact match on the decoded string triggers the swap. Any other text,
            // including none, takes the else branch and stores a fresh read of the same 21 bytes.
            if (prompt == "6.Load Program")
            {
                // Hack Patch
                memset(ref fragment, 0, 0, fragment.Length);
                PromptingToArray("6.Load Applicati", ref fragment, false);
                // The edited fragment array itself is stored here, so this form's sixth line is
                // the same array that memset and PromptingToArray just changed.
                zacFile.startup.prompt[formnum].data.Add(fragment); // 18322 Bytes - 2004
            }
            else
                zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, offset, 21)); // 18322 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16305, 21)); // 18343 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16326, 21)); // 18364 Bytes - 2004
            formnum++;

            // Form 5
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16672, 21)); // 18710 Bytes - 2004

            // Form 5 holds twelve lines. Six come from 16672 to 16777, then one from 18745, then
            // 16798, which continues the first run; 16798 plus 21 is 16819, where Form 9 begins.
            // After those come a checked line at 25642 and three lines of fixed text.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16693, 21)); // 18731 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16714, 21)); // 18751 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16735, 21)); // 18772 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16756, 21)); // 18793 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16777, 21)); // 18814 Bytes - 2004

            // 18745 lies between two of Form 30's lines, 18724 and 18766, on the same 21-byte
            // grid.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18745, 21)); // 20813 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16798, 21)); // 18835 Bytes - 2004

            offset = 25642;
            fragment = GetFragmentArray(rawdata, offset, 21);
            // If the line at 25642 reads exactly "1.MobileLink", it is replaced by "1.Cousor
            // Mode", which the two-argument PromptingToArray builds at width 21. Otherwise the
            // image bytes are read again and stored. Unlike Form 4, this block never stores
            // fragment itself.
            prompt = ArrayToPrompting(fragment, 0, 21);
            if (prompt == "1.MobileLink")
                zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1.Cousor Mode", 21));
            else
                zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, offset, 21)); // 22626 Bytes - 2004

            // Form 5's last three lines are always this fixed text, whatever the image holds; the
            // offsets in their trailing comments are not read.
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("2.Power on Mode", 21)); // 22648 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("3.Auto off time", 21)); // 22669 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("4.Bluetooth Meun", 21)); // 22690 Bytes - 2004
            formnum++;

            // Form 6
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16347, 16)); // 18385 Bytes - 2004

            // Form 6 reads four 16-byte lines from 16347, right after Form 4. Form 18 (16411 to
            // 16459), Form 7 (16475 to 16523) and Form 8 (16539 to 16635) continue the same
            // 16-byte run with no gaps, even though they are read in a different order.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16363, 16)); // 18401 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16379, 16)); // 18417 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16395, 16)); // 18433 Bytes - 2004
            formnum++;

            // Form 7
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16475, 16)); // 18513 Bytes - 2004

            // Form 7 starts at 16475, which is Form 18's last line, 16459, plus 16.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16491, 16)); // 18529 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16507, 16)); // 18545 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16523, 16)); // 18561 Bytes - 2004
            formnum++;

            // Form 8
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16539, 16)); // 18577 Bytes - 2004

            // Form 8 has seven lines, 16539 to 16635, ending at 16651.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16555, 16)); // 18593 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16571, 16)); // 18609 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16587, 16)); // 18625 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16603, 16)); // 18641 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16619, 16)); // 18657 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16635, 16)); // 18673 Bytes - 2004
            formnum++;

            // Form 9
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16819, 21)); // 18857 Bytes - 2004

            // Form 9 reads 21-byte lines from 16819 to 16924. Forms 10 to 15 continue one unbroken
            // 21-byte run up to 17617.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16840, 21)); // 18878 Bytes - 2004

            // Same exact-text substitution as in Form 4. Here fragment is zeroed right after the
            // comparison, and the fallback branch reads the image again, so the zeroed buffer is
            // never stored.
            offset = 16861;
            fragment = GetFragmentArray(rawdata, offset, 21);
            prompt = ArrayToPrompting(fragment, 0, fragment.Length);
            // fragment is cleared right after its text is decoded, and only prompt is used from
            // here on. The stored line comes either from PromptingToArray or from a fresh read of
            // the image, never from this buffer.
            memset(ref fragment, 0, 0, fragment.Length);
            // An exact "1. Cradle-IR" becomes "1. Cradle-USB" padded to 21. The same check repeats
            // for Form 10's fourth line at 17008.
            if (prompt == "1. Cradle-IR")
                zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1. Cradle-USB", 21));
            else
                zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, offset, 21)); // 18899 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16882, 21)); // 18920 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16903, 21)); // 18941 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16924, 21)); // 18962 Bytes - 2004
            formnum++;

            // Form 10
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16945, 21)); // 18983 Bytes - 2004

            // Form 10 reads six lines from 16945 to 17050. The fourth, at 17008 (16987 plus 21),
            // gets the same Cradle substitution as Form 9's third line.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16966, 21)); // 19004 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16987, 21)); // 19025 Bytes - 2004

            offset = 17008;
            fragment = GetFragmentArray(rawdata, offset, 21);
            prompt = ArrayToPrompting(fragment, 0, fragment.Length);
            memset(ref fragment, 0, 0, fragment.Length);
            if (prompt == "1. Cradle-IR")
                zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1. Cradle-USB", 21));
            else
                zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, offset, 21)); // 19046 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17029, 21)); // 19067 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17050, 21)); // 19088 Bytes - 2004
            formnum++;

            // Form 11
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17071, 21)); // 19109 Bytes - 2004

            // Forms 11 and 12 continue the run. Form 11 reads five lines from 17071 to 17155, and
            // Form 12 reads four from 17176 to 17239.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17092, 21)); // 19130 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17113, 21)); // 19151 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17134, 21)); // 19172 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17155, 21)); // 19193 Bytes - 2004
            formnum++;

            // Form 12
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17176, 21)); // 19214 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17197, 21)); // 19235 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17218, 21)); // 19256 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17239, 21)); // 19277 Bytes - 2004
            formnum++;

            // Form 13
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17260, 21)); // 19298 Bytes - 2004

            // Form 13 reads four lines from 17260 to 17323 and a fifth from 18842, outside that
            // run. 18842 plus 21 is 18863, where Form 29 begins.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17281, 21)); // 19319 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17302, 21)); // 19340 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17323, 21)); // 19361 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18842, 21)); // 20880 Bytes - 2004
            formnum++;

            // Form 14
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17344, 21)); // 19382 Bytes - 2004

            // Form 14 reads six lines, 17344 to 17449, and Form 15 reads eight, 17470 to 17617.
            // The run ends at 17638, where the 16-byte lines of Form 19 begin.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17365, 21)); // 19403 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17386, 21)); // 19424 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17407, 21)); // 19445 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17428, 21)); // 19466 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17449, 21)); // 19487 Bytes - 2004
            formnum++;

            // Form 15
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17470, 21)); // 19508 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17491, 21)); // 19529 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17512, 21)); // 19550 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17533, 21)); // 19571 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17554, 21)); // 19592 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17575, 21)); // 19613 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17596, 21)); // 19634 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17617, 21)); // 19655 Bytes - 2004
            formnum++;

            // Form 16
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25673, 21)); // 22657 Bytes - 2004

            // Form 16 reads three 21-byte lines from 25673, which is Form 5's checked line at
            // 25642 plus 21.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25694, 21)); // 22678 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25715, 21)); // 22699 Bytes - 2004

            formnum++;

            // Form 17
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17766, 21)); // 19804 Bytes - 2004

            // Form 17 reads four 21-byte lines from 17766, right after Form 3, and ends at 17850,
            // where Form 20 starts.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17787, 21)); // 19825 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17808, 21)); // 19846 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17829, 21)); // 19867 Bytes - 2004
            formnum++;

            // Form 18
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16411, 16)); // 18449 Bytes - 2004

            // Form 18 lies between Forms 6 and 7 in the image but is read later. Its slot,
            // prompt[17], is set by formnum, not by where its bytes lie.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16427, 16)); // 18465 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16443, 16)); // 18481 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16459, 16)); // 18497 Bytes - 2004
            formnum++;

            // Form 19
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17638, 16)); // 19676 Bytes - 2004

            // Form 19 reads three 16-byte lines from 17638 to 17670, continuing straight on from
            // Form 15's last 21-byte line.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17654, 16)); // 19692 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17670, 16)); // 19708 Bytes - 2004

            formnum++;

            // Form 20
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17850, 16)); // 19888 Bytes - 2004

            // Forms 20 to 25 form one 16-byte run from 17850 to 18186, holding five, five, three,
            // two, four and three lines. The run ends at 18202, where the 21-byte Form 27 begins.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17866, 16)); // 19904 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17882, 16)); // 19920 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17898, 16)); // 19936 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17914, 16)); // 19952 Bytes - 2004

            formnum++;

            // Form 21
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17930, 16)); // 19968 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17946, 16)); // 19984 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17962, 16)); // 20000 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17978, 16)); // 20016 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 17994, 16)); // 20032 Bytes - 2004

            formnum++;

            // Form 22
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18010, 16)); // 20048 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18026, 16)); // 20064 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18042, 16)); // 20080 Bytes - 2004

            formnum++;

            // Form 23
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18058, 16)); // 20096 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18074, 16)); // 20112 Bytes - 2004

            formnum++;

            // Form 24
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18090, 16)); // 20128 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18106, 16)); // 20144 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18122, 16)); // 20160 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18138, 16)); // 20176 Bytes - 2004

            formnum++;

            // Form 25
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18154, 16)); // 20192 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18170, 16)); // 20208 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18186, 16)); // 20224 Bytes - 2004

            formnum++;

            // Form 26
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25159, 21)); // 22147 Bytes - 2004

            // Form 26 reads four 21-byte lines from 25159 to 25222. These are the lowest offsets
            // read in the upper area.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25180, 21)); // 22168 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25201, 21)); // 22189 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25222, 21)); // 22210 Bytes - 2004

            formnum++;

            // Form 27
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18202, 21)); // 20240 Bytes - 2004

            // Form 27 reads six lines from 18202 to 18307 and ends at 18328, the start of Form 2's
            // first run.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18223, 21)); // 20261 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18244, 21)); // 20282 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18265, 21)); // 20303 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18286, 21)); // 20324 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18307, 21)); // 20345 Bytes - 2004

            formnum++;

            // Form 28
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25600, 21)); // 22588 Bytes - 2004

            // Form 28 reads two lines, at 25600 and 25621. The next 21-byte slot, 25642, is Form
            // 5's checked line.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 25621, 21)); // 22609 Bytes - 2004

            formnum++;

            // Form 29
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18863, 21)); // 20901 Bytes - 2004

            // Form 29 reads eleven 21-byte lines from 18863 to 19073. These are the highest
            // offsets in the lower prompt area.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18884, 21)); // 20922 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18905, 21)); // 20943 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18926, 21)); // 20964 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18947, 21)); // 20985 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18968, 21)); // 21006 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18989, 21)); // 21027 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 19010, 21)); // 21048 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 19031, 21)); // 21069 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 19052, 21)); // 21090 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 19073, 21)); // 21111 Bytes - 2004

            formnum++;

            // Form 30
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18456, 21)); // 20494 Bytes - 2004

            // Form 30 collects eight lines from four places: 18456 to 18498 right after Form 2's
            // first run, 18724, 18766 to 18808, and 16051. 16051 is where the three lookup blocks
            // read at the end stop, 15685 plus 3 times 122.
            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18477, 21)); // 20515 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18498, 21)); // 20536 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18724, 21)); // 20762 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18766, 21)); // 20804 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18787, 21)); // 20825 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 18808, 21)); // 20846 Bytes - 2004

            zacFile.startup.prompt[formnum].data.Add(GetFragmentArray(rawdata, 16051, 21)); // 18089 Bytes - 2004

            formnum++;

            // Form 31
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1.Disable Cursor", 16));

            // Forms 31 to 41 take nothing from the image. Each line is fixed text made 16 wide by
            // the two-argument PromptingToArray, so these forms are the same for every input.
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("2.Fixed   Cursor", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("3.Blink   Cursor", 16));

            formnum++;

            // Form 32
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1.Resume", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("2.Restart", 16));

            formnum++;

            // Form 33
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1.Informtion", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("2.RF Name", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("3.Pin code", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("4.Remove Pair", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("5.Disconnect", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("6.Connect MAC", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("7.RF Power", 16));

            formnum++;

            // Form 34
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Name:", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Information:", 16));

            formnum++;

            // Form 35
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("RF Device Name:", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Current:", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("New:", 16));

            formnum++;

            // Form 36
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("RF Pin code:", 16));

            formnum++;

            // Form 37
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Remove Pair", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1.One MAC", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("2.All", 16));

            formnum++;

            // Form 38
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Set Disconnected", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1.Yes", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("2.No", 16));

            formnum++;

            // Form 39
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Connect MAC", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Key in the MAC", 16));

            formnum++;

            // Form 40
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("RF Power", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("1.Turn RF ON", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("2.Turn RF OFF", 16));

            formnum++;

            // Form 41
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Length is wrong", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("The MAC is wrong", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("The MAC is null", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("Value is wrong", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("RF name is wrong", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("RF Not Connect", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("RF Not Initial", 16));

            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("RF Time Out", 16));

            // This is the last line of Form 41 in prompt[40]. No increment follows, so formnum
            // ends at 40.
            zacFile.startup.prompt[formnum].data.Add(PromptingToArray("NO RF Power", 16));

            // Initial
            zacFile.initial.Data_Deletion = rawdata[18605]; // 20609 Bytes - 2004
            // The Initial fields are single bytes copied as stored, spread over 18579 to 18607 and
            // 18711 to 18713. Only the two dial numbers span more than one byte.
            zacFile.initial.Entry_Options = rawdata[18606]; // 20610 Bytes - 2004
            zacFile.initial.Stay_LCD_ms = rawdata[18607]; // 20611 Bytes - 2004
            zacFile.initial.Key_Click = rawdata[18711]; // 20815 Bytes - 2004
            zacFile.initial.Backlight = rawdata[18603]; // 20607 Bytes - 2004
            zacFile.initial.Backlight_Idle = rawdata[18604]; // 20608 Bytes - 2004
            zacFile.initial.Warning_Beep = rawdata[18713]; // 20817 Bytes - 2004
            zacFile.initial.Good_Read = rawdata[18712]; // 20816 Bytes - 2004
            zacFile.initial.Upload_Interface = rawdata[18579]; // 20583 Bytes - 2004
            // The dial numbers are 20-byte runs, 18580 to 18599 for upload and 18690 to 18709 for
            // download. Modem_Speed at 18689 sits just before the second one.
            zacFile.initial.Upload_DialNumber = ExtractByteArray(rawdata, 18580, 20); // 20584 Bytes - 2004
            zacFile.initial.Download_Interface = rawdata[18601]; // 20605 Bytes - 2004
            zacFile.initial.Download_DialNumber = ExtractByteArray(rawdata, 18690, 20); // 20694 Bytes - 2004
            zacFile.initial.Baudrate = rawdata[18602]; // 20606 Bytes - 2004
            zacFile.initial.Modem_Speed = rawdata[18689]; // 20693 Bytes - 2004
            // Corsor_Mode is not read from the image; it is always set to 2.
            zacFile.initial.Corsor_Mode = 2;

            // function key
            zacFile.function_key.enable = rawdata[18656]; // 20660 Bytes - 2004
            // The function-key enable byte is at 18656, apart from the seven key bytes. fn[0] to
            // fn[6] come from the consecutive bytes 18632 to 18638.
            zacFile.function_key.fn[0] = rawdata[18632]; // 20636 Bytes - 2004
            zacFile.function_key.fn[1] = rawdata[18633]; // 20637 Bytes - 2004
            zacFile.function_key.fn[2] = rawdata[18634]; // 20638 Bytes - 2004
            zacFile.function_key.fn[3] = rawdata[18635]; // 20639 Bytes - 2004
            zacFile.function_key.fn[4] = rawdata[18636]; // 20640 Bytes - 2004
            zacFile.function_key.fn[5] = rawdata[18637]; // 20641 Bytes - 2004
            zacFile.function_key.fn[6] = rawdata[18638]; // 20642 Bytes - 2004

            // security
            zacFile.security.Password10 = ExtractByteArray(rawdata, 18620, 10); // 20624 Bytes - 2004
            // Password10 has already been copied from 18620 to 18629. This loop checks those bytes
            // in rawdata, not in the copy, and keeps the copy only if every byte is an ASCII digit
            // '0' to '9' or 0. Any other byte replaces the whole password with ten zero bytes and
            // ends the scan. Example: "1234" followed by six 0 bytes is kept, but "12A4" is
            // cleared at its third byte.
            for (int i = 0; i < 10; i++)
            {
                if ((rawdata[18620 + i] < '0') || (rawdata[18620 + i] > '9'))
                {
                    if (rawdata[18620 + i] != 0 /*empty*/)
                    {
                        zacFile.security.Password10 = new byte[10];
                        memset(ref zacFile.security.Password10, 0, 0, 10);
                        break;
                    }
                }
            }
            // The permission bytes are copied one to one. 18608 to 18619 form a contiguous block,
            // KeyClick to WarningBeep use 18714 to 18716, MobileLink uses 18722, and
            // AllowUploadAGX uses 18834.
            zacFile.security.Settings = rawdata[18608]; // 20612 Bytes - 2004
            zacFile.security.EditData = rawdata[18609]; // 20613 Bytes - 2004
            zacFile.security.DeleteData = rawdata[18610]; // 20614 Bytes - 2004
            zacFile.security.SetDateTime = rawdata[18611]; // 20615 Bytes - 2004
            zacFile.security.LoadApplication = rawdata[18612]; // 20616 Bytes - 2004
            zacFile.security.LoadLookupFile = rawdata[18613]; // 20617 Bytes - 2004
            zacFile.security.KeyClick = rawdata[18714]; // 20818 Bytes - 2004
            zacFile.security.BarcodeGoodRead = rawdata[18715]; // 20819 Bytes - 2004
            zacFile.security.MobileLink = rawdata[18722]; // 20826 Bytes - 2004
            zacFile.security.UploadPort = rawdata[18614]; // 20618 Bytes - 2004
            zacFile.security.DownloadPort = rawdata[18615]; // 20619 Bytes - 2004
            zacFile.security.Baudrate = rawdata[18616]; // 20620 Bytes - 2004
            zacFile.security.Backlight = rawdata[18617]; // 20621 Bytes - 2004
            zacFile.security.DataDeletion = rawdata[18618]; // 20622 Bytes - 2004
            zacFile.security.EntryOptions = rawdata[18619]; // 20623 Bytes - 2004
            zacFile.security.WarningBeep = rawdata[18716]; // 20820 Bytes - 2004
            zacFile.security.AllowUploadAGX = rawdata[18834]; // 20938 Bytes - 2004
            // Password5 uses the five bytes 18835 to 18839, right after AllowUploadAGX. The loop
            // below applies the same digit-or-zero rule and clears all five bytes on any other
            // value.
            zacFile.security.Password5 = ExtractByteArray(rawdata, 18835, 5); // 20939 Bytes - 2004
            for (int i = 0; i < 5; i++)
            {
                if ((rawdata[18835 + i] < '0') || (rawdata[18835 + i] > '9'))
                {
                    if (rawdata[18835 + i] != 0 /*empty*/)
                    {
                        zacFile.security.Password5 = new byte[5];
                        memset(ref zacFile.security.Password5, 0, 0, 5);
                        break;
                    }
                }
            }

            // Save Collect Data
            zacFile.save_collect_data = rawdata[18578]; // 20582 Bytes - 2004

            // data lookup file
            zacFile.data_file[0].enable = rawdata[4570]; // 06572 Bytes - 2000
            // Each data file's enable byte lies 1215 bytes after the previous one, from 4570 to
            // 15505. 1215 is also the stride passed to LoadCipher8000_FormInfo, and 4570 is 3535
            // plus 1035. So each enable byte sits at the same position inside one of the ten
            // 1215-byte blocks that start at 3535.
            zacFile.data_file[1].enable = rawdata[5785]; // 07787 Bytes - 2000
            zacFile.data_file[2].enable = rawdata[7000]; // 09002 Bytes - 2000
            zacFile.data_file[3].enable = rawdata[8215]; // 10217 Bytes - 2000
            zacFile.data_file[4].enable = rawdata[9430]; // 11432 Bytes - 2000
            zacFile.data_file[5].enable = rawdata[10645]; // 12647 Bytes - 2000
            zacFile.data_file[6].enable = rawdata[11860]; // 13862 Bytes - 2000
            zacFile.data_file[7].enable = rawdata[13075]; // 15077 Bytes - 2000
            zacFile.data_file[8].enable = rawdata[14290]; // 16292 Bytes - 2000
            zacFile.data_file[9].enable = rawdata[15505]; // 17507 Bytes - 2000
            // Each 16-byte filename starts right after its enable byte, at 4571 plus n times 1215.
            zacFile.data_file[0].filename = ExtractByteArray(rawdata, 4571, 16); // 06573 Bytes - 2000
            zacFile.data_file[1].filename = ExtractByteArray(rawdata, 5786, 16); // 07788 Bytes - 2000
            zacFile.data_file[2].filename = ExtractByteArray(rawdata, 7001, 16); // 09003 Bytes - 2000
            zacFile.data_file[3].filename = ExtractByteArray(rawdata, 8216, 16); // 10218 Bytes - 2000
            zacFile.data_file[4].filename = ExtractByteArray(rawdata, 9431, 16); // 11433 Bytes - 2000
            zacFile.data_file[5].filename = ExtractByteArray(rawdata, 10646, 16); // 12648 Bytes - 2000
            zacFile.data_file[6].filename = ExtractByteArray(rawdata, 11861, 16); // 13863 Bytes - 2000
            zacFile.data_file[7].filename = ExtractByteArray(rawdata, 13076, 16); // 15078 Bytes - 2000
            zacFile.data_file[8].filename = ExtractByteArray(rawdata, 14291, 16); // 16293 Bytes - 2000
            zacFile.data_file[9].filename = ExtractByteArray(rawdata, 15506, 16); // 17508 Bytes - 2000

            // CCD
            byte[] scan_table = new byte[] { 4, 0, 4, 1, 2, 3, 4, 5, 4 };
            // Scan_Mode is the high four bits of byte 32, mapped through scan_table, which has
            // nine entries for indices 0 to 8. Example: 0x35 masks to 0x30, shifts to 3, and
            // scan_table[3] gives 1.
            zacFile.ccd.Scan_Mode = rawdata[32]; // 2032 Bytes - 2000
            zacFile.ccd.Scan_Mode &= 0xF0;
            zacFile.ccd.Scan_Mode >>= 4;
            zacFile.ccd.Scan_Mode = scan_table[zacFile.ccd.Scan_Mode];
            // Read_Redundancy is bits 2 and 3 of byte 23: 0x0E masks to 0x0C and shifts to 3. Byte
            // 23 also supplies single-bit options below, at bits 1, 4, 5 and 7.
            zacFile.ccd.Read_Redundancy = rawdata[23]; // 2023 Bytes - 2000
            zacFile.ccd.Read_Redundancy &= 0x0C;
            zacFile.ccd.Read_Redundancy >>= 2;
            // TimeOut is all of byte 33. Aiming_Duration is the only CCD value taken from the
            // upper area, at 25810.
            zacFile.ccd.TimeOut = rawdata[33]; // 2033 Bytes - 2000
            zacFile.ccd.Aiming_Duration = rawdata[25810]; // 27818 Bytes - 2004

            // Symbology
            zacFile.symbology.CodeID_Enable = rawdata[18658]; // 20662 Bytes - 2004
            // CodeID_Enable sits at 18658, and the 15 two-byte IDs follow at 18659 plus 2i. Entry
            // 14 uses 18687 and 18688, so the table ends just before Modem_Speed at 18689.
            for (int i = 0; i < 15; i++)
            {
                zacFile.symbology.codeid[i].ID[0] = rawdata[18659 + i * 2];
                zacFile.symbology.codeid[i].ID[1] = rawdata[18659 + i * 2 + 1];
            }
            // Each single-bit option becomes 1 or 0 from Try_Bit on a byte and a bit number. Byte
            // 12 holds eight enable bits, from bit 7 down to bit 0: Code39, Italian, French,
            // Ind25, Inter25, Matrix25, Codabar and Code93. Byte 17 packs Code39's STSP, VCD, TCD
            // and FullASCII in bits 7 to 4, then Italian TCD, French TCD and Inter25's VCD and TCD
            // in bits 3 to 0.
            zacFile.symbology.Code39.Enable = (byte)((Try_Bit(rawdata[12], 7) == true) ? 1 : 0); // 02012 Bytes - 2000
            zacFile.symbology.Code39.STSP = (byte)((Try_Bit(rawdata[17], 7) == true) ? 1 : 0); // 02017 Bytes - 2000
            zacFile.symbology.Code39.VCD = (byte)((Try_Bit(rawdata[17], 6) == true) ? 1 : 0); // 02017 Bytes - 2000
            zacFile.symbology.Code39.TCD = (byte)((Try_Bit(rawdata[17], 5) == true) ? 1 : 0); // 02017 Bytes - 2000
            zacFile.symbology.Code39.FullASCII = (byte)((Try_Bit(rawdata[17], 4) == true) ? 1 : 0); // 02017 Bytes - 2000
            zacFile.symbology.Italian.Enable = (byte)((Try_Bit(rawdata[12], 6) == true) ? 1 : 0); // 02012 Bytes - 2000
            zacFile.symbology.Italian.TCD = (byte)((Try_Bit(rawdata[17], 3) == true) ? 1 : 0); // 02017 Bytes - 2000
            zacFile.symbology.French.Enable = (byte)((Try_Bit(rawdata[12], 5) == true) ? 1 : 0); // 02012 Bytes - 2000
            zacFile.symbology.French.TCD = (byte)((Try_Bit(rawdata[17], 2) == true) ? 1 : 0); // 02017 Bytes - 2000
            zacFile.symbology.Ind25.Enable = (byte)((Try_Bit(rawdata[12], 4) == true) ? 1 : 0); // 02012 Bytes - 2000
            zacFile.symbology.Ind25.VCD = (byte)((Try_Bit(rawdata[18], 7) == true) ? 1 : 0);// 02018 Bytes - 2000
            zacFile.symbology.Ind25.TCD = (byte)((Try_Bit(rawdata[18], 6) == true) ? 1 : 0);// 02018 Bytes - 2000
            // Ind25.STSP is the low two bits of byte 18, whose bits 7 and 6 are the Ind25 flags
            // just above. Example: 0xC2 masked with 0x03 gives 2.
            zacFile.symbology.Ind25.STSP = rawdata[18]; // 02018 Bytes - 2000
            zacFile.symbology.Ind25.STSP &= 0x03;
            // Byte 24 serves twice: bit 7 is the Qualification flag, and Max is the same byte
            // after Clear_bit removes bit 7. Min is all of byte 25. The same pattern repeats for
            // Inter25 (26 and 27), Matrix25 (28 and 29) and Msi (30 and 31).
            zacFile.symbology.Ind25.Qualification = (byte)((Try_Bit(rawdata[24], 7) == true) ? 1 : 0); // 02024 Bytes - 2000
            zacFile.symbology.Ind25.Max = rawdata[24]; // 02024 Bytes - 2000
            Clear_bit(ref zacFile.symbology.Ind25.Max, 7);
            zacFile.symbology.Ind25.Min = rawdata[25]; // 02025 Bytes - 2000
            zacFile.symbology.Inter25.Enable = (byte)((Try_Bit(rawdata[12], 3) == true) ? 1 : 0); // 02012 Bytes - 2000
            zacFile.symbology.Inter25.VCD = (byte)((Try_Bit(rawdata[17], 1) == true) ? 1 : 0); // 02017 Bytes - 2000
            zacFile.symbology.Inter25.TCD = (byte)((Try_Bit(rawdata[17], 0) == true) ? 1 : 0); // 02017 Bytes - 2000
            // Inter25.STSP is bits 2 and 3 of byte 18: 0x0C masks to itself and shifts to 3.
            zacFile.symbology.Inter25.STSP = rawdata[18]; // 02018 Bytes - 2000
            zacFile.symbology.Inter25.STSP &= 0x0C;
            zacFile.symbology.Inter25.STSP >>= 2;
            zacFile.symbology.Inter25.Qualification = (byte)((Try_Bit(rawdata[26], 7) == true) ? 1 : 0); // 02026 Bytes - 2000
            zacFile.symbology.Inter25.Max = rawdata[26]; // 02026 Bytes - 2000
            Clear_bit(ref zacFile.symbology.Inter25.Max, 7);
            zacFile.symbology.Inter25.Min = rawdata[27]; // 02027 Bytes - 2000
            zacFile.symbology.Matrix25.Enable = (byte)((Try_Bit(rawdata[12], 2) == true) ? 1 : 0); // 02012 Bytes - 2000
            zacFile.symbology.Matrix25.VCD = (byte)((Try_Bit(rawdata[18], 5) == true) ? 1 : 0); // 02018 Bytes - 2000
            zacFile.symbology.Matrix25.TCD = (byte)((Try_Bit(rawdata[18], 4) == true) ? 1 : 0); // 02018 Bytes - 2000
            // Matrix25.STSP is the top two bits of byte 19: 0x80 masks to 0x80 and shifts right by
            // 6 to 2. Bits 3 to 5 of the same byte hold Codabar's field below.
            zacFile.symbology.Matrix25.STSP = rawdata[19]; // 02019 Bytes - 2000
            zacFile.symbology.Matrix25.STSP &= 0xC0;
            zacFile.symbology.Matrix25.STSP >>= 6;
            zacFile.symbology.Matrix25.Qualification = (byte)((Try_Bit(rawdata[28], 7) == true) ? 1 : 0); // 02028 Bytes - 2000
            zacFile.symbology.Matrix25.Max = rawdata[28]; // 02028 Bytes - 2000
            Clear_bit(ref zacFile.symbology.Matrix25.Max, 7);
            zacFile.symbology.Matrix25.Min = rawdata[29]; // 02029 Bytes - 2000
            // Codabar_STSP_Flag translates the three-bit field in bits 3 to 5 of byte 19, and its
            // eight entries cover every value from 0 to 7. Example: 0x18 masked with 0x38 stays
            // 0x18, shifts to 3, and the table gives 2.
            byte[] Codabar_STSP_Flag = new byte[] { 0, 1, 0, 2, 0, 3, 0, 4 };
            zacFile.symbology.Codabar.Enable = (byte)((Try_Bit(rawdata[12], 1) == true) ? 1 : 0); // 02012 Bytes - 2000
            zacFile.symbology.Codabar.STSP = rawdata[19]; // 02019 Bytes - 2000
            zacFile.symbology.Codabar.STSP &= 0x38;
            zacFile.symbology.Codabar.STSP >>= 3;
            zacFile.symbology.Codabar.STSP = Codabar_STSP_Flag[zacFile.symbology.Codabar.STSP];
            zacFile.symbology.Msi.Enable = (byte)((Try_Bit(rawdata[14], 5) == true) ? 1 : 0); // 02014 Bytes - 2000
            // Byte 21 is split several ways: Msi VCD in bits 6 and 7, Msi TCD in bits 4 and 5,
            // then Plessey TCD, Plessey ConvertUK, UPC-E Convert_UPCA and EAN-13 Convert_UPCA_E13
            // as bits 3, 2, 1 and 0. Example: 0xD0 gives VCD 3 and TCD 1.
            zacFile.symbology.Msi.VCD = rawdata[21]; // 02021 Bytes - 2000
            zacFile.symbology.Msi.VCD &= 0xC0;
            zacFile.symbology.Msi.VCD >>= 6;
            zacFile.symbology.Msi.TCD = rawdata[21]; // 02021 Bytes - 2000
            zacFile.symbology.Msi.TCD &= 0x30;
            zacFile.symbology.Msi.TCD >>= 4;
            zacFile.symbology.Msi.Qualification = (byte)((Try_Bit(rawdata[30], 7) == true) ? 1 : 0); // 02030 Bytes - 2000
            zacFile.symbology.Msi.Max = rawdata[30]; // 02030 Bytes - 2000
            Clear_bit(ref zacFile.symbology.Msi.Max, 7);
            zacFile.symbology.Msi.Min = rawdata[31]; // 02031 Bytes - 2000
            zacFile.symbology.Plessey.Enable = (byte)((Try_Bit(rawdata[14], 4) == true) ? 1 : 0); // 02014 Bytes - 2000
            zacFile.symbology.Plessey.ConvertUK = (byte)((Try_Bit(rawdata[21], 2) == true) ? 1 : 0); // 02021 Bytes - 2000
            zacFile.symbology.Plessey.TCD = (byte)((Try_Bit(rawdata[21], 3) == true) ? 1 : 0); // 02021 Bytes - 2000
            zacFile.symbology.Code93.Enable = (byte)((Try_Bit(rawdata[12], 0) == true) ? 1 : 0); // 02012 Bytes - 2000
            // Byte 13 holds UPC-E's enable and add-on bits in 6 to 4, EAN-8's in 3 to 1, and the
            // EAN-13 enable in bit 0. EAN-13's add-ons continue in bits 7 and 6 of byte 14.
            zacFile.symbology.Upce.Enable = (byte)((Try_Bit(rawdata[13], 6) == true) ? 1 : 0); // 02013 Bytes - 2000
            zacFile.symbology.Upce.Addon2 = (byte)((Try_Bit(rawdata[13], 5) == true) ? 1 : 0); // 02013 Bytes - 2000
            zacFile.symbology.Upce.Addon5 = (byte)((Try_Bit(rawdata[13], 4) == true) ? 1 : 0); // 02013 Bytes - 2000
            zacFile.symbology.Upce.Convert_UPCA = (byte)((Try_Bit(rawdata[21], 1) == true) ? 1 : 0); // 02021 Bytes - 2000
            // Byte 22 holds eight flags: 7 ISBN, 6 ISSN, 5 UPC-E TCD, 4 UPCA_TCD, 3 EAN-8 TCD, 2
            // EAN-13 TCD, 1 UPC-E System_Number and 0 EAN-13 System_Number.
            zacFile.symbology.Upce.System_Number = (byte)((Try_Bit(rawdata[22], 1) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Upce.TCD = (byte)((Try_Bit(rawdata[22], 5) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Upce.UPC_E1_Enable = (byte)((Try_Bit(rawdata[16], 6) == true) ? 1 : 0); // 02016 Bytes - 2000
            zacFile.symbology.Upce.UPC_E1_Triple_Check = (byte)((Try_Bit(rawdata[23], 1) == true) ? 1 : 0); // 02023 Bytes - 2000
            zacFile.symbology.Ean8.Enable = (byte)((Try_Bit(rawdata[13], 3) == true) ? 1 : 0); // 02013 Bytes - 2000
            zacFile.symbology.Ean8.Addon2 = (byte)((Try_Bit(rawdata[13], 2) == true) ? 1 : 0); // 02013 Bytes - 2000
            zacFile.symbology.Ean8.Addon5 = (byte)((Try_Bit(rawdata[13], 1) == true) ? 1 : 0); // 02013 Bytes - 2000
            zacFile.symbology.Ean8.ConvertEAN13 = (byte)((Try_Bit(rawdata[23], 7) == true) ? 1 : 0); // 02023 Bytes - 2000
            zacFile.symbology.Ean8.TCD = (byte)((Try_Bit(rawdata[22], 3) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Ean13a.Enable = (byte)((Try_Bit(rawdata[13], 0) == true) ? 1 : 0); // 02013 Bytes - 2000
            zacFile.symbology.Ean13a.Addon2 = (byte)((Try_Bit(rawdata[14], 7) == true) ? 1 : 0); // 02014 Bytes - 2000
            zacFile.symbology.Ean13a.Addon5 = (byte)((Try_Bit(rawdata[14], 6) == true) ? 1 : 0); // 02014 Bytes - 2000
            zacFile.symbology.Ean13a.ISBN = (byte)((Try_Bit(rawdata[22], 7) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Ean13a.ISSN = (byte)((Try_Bit(rawdata[22], 6) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Ean13a.TCD = (byte)((Try_Bit(rawdata[22], 2) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Ean13a.System_Number = (byte)((Try_Bit(rawdata[22], 0) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Ean13a.UPCA_TCD = (byte)((Try_Bit(rawdata[22], 4) == true) ? 1 : 0); // 02022 Bytes - 2000
            zacFile.symbology.Ean13a.Convert_UPCA_E13 = (byte)((Try_Bit(rawdata[21], 0) == true) ? 1 : 0); // 02021 Bytes - 2000
            zacFile.symbology.Ean13a.GTIN = (byte)((Try_Bit(rawdata[23], 5) == true) ? 1 : 0); // 02023 Bytes - 2000
            zacFile.symbology.Telepen.Enable = (byte)((Try_Bit(rawdata[14], 2) == true) ? 1 : 0); // 02014 Bytes - 2000
            zacFile.symbology.Telepen.Orignal = (byte)((Try_Bit(rawdata[14], 1) == true) ? 1 : 0); // 02014 Bytes - 2000
            // Byte 15 holds the GS1 Expand bits in 6 to 3 and the GS1 Limit CID, AID and TCD in
            // bits 2 to 0. Gs1_Limit's enable is byte 14 bit 0, and Gs1_Expand's ECID is byte 16
            // bit 7.
            zacFile.symbology.Gs1_Expand.Enable = (byte)((Try_Bit(rawdata[15], 6) == true) ? 1 : 0); // 02015 Bytes - 2000
            zacFile.symbology.Gs1_Expand.CID = (byte)((Try_Bit(rawdata[15], 5) == true) ? 1 : 0); // 02015 Bytes - 2000
            zacFile.symbology.Gs1_Expand.AID = (byte)((Try_Bit(rawdata[15], 4) == true) ? 1 : 0); // 02015 Bytes - 2000
            zacFile.symbology.Gs1_Expand.TCD = (byte)((Try_Bit(rawdata[15], 3) == true) ? 1 : 0); // 02015 Bytes - 2000
            zacFile.symbology.Gs1_Expand.ECID = (byte)((Try_Bit(rawdata[16], 7) == true) ? 1 : 0); // 02016 Bytes - 2000
            zacFile.symbology.Gs1_Limit.Enable = (byte)((Try_Bit(rawdata[14], 0) == true) ? 1 : 0); // 02014 Bytes - 2000
            zacFile.symbology.Gs1_Limit.CID = (byte)((Try_Bit(rawdata[15], 2) == true) ? 1 : 0); // 02015 Bytes - 2000
            zacFile.symbology.Gs1_Limit.AID = (byte)((Try_Bit(rawdata[15], 1) == true) ? 1 : 0); // 02015 Bytes - 2000
            zacFile.symbology.Gs1_Limit.TCD = (byte)((Try_Bit(rawdata[15], 0) == true) ? 1 : 0); // 02015 Bytes - 2000
            // Byte 34 holds the Code128, Ean128 and Isbt128 bits in 7 to 4. Ean128.Separate is a
            // whole byte at 18830, right where Form 30's 18808 line ends.
            zacFile.symbology.Code128.Enable = (byte)((Try_Bit(rawdata[34], 7) == true) ? 1 : 0); // 02034 Bytes - 2000
            zacFile.symbology.Ean128.Enable = (byte)((Try_Bit(rawdata[34], 6) == true) ? 1 : 0); // 02034 Bytes - 2000
            zacFile.symbology.Ean128.CID = (byte)((Try_Bit(rawdata[34], 5) == true) ? 1 : 0); // 02034 Bytes - 2000
            zacFile.symbology.Ean128.Separate = rawdata[18830]; // 20934 Bytes - 2004
            zacFile.symbology.Isbt128.Enable = (byte)((Try_Bit(rawdata[34], 4) == true) ? 1 : 0); // 02034 Bytes - 2000
            // Coop25's enable is byte 14 bit 3, and its two check-digit flags are bits 1 and 0 of
            // byte 16. Bit 6 of byte 16 is the UPC-E1 enable read earlier.
            zacFile.symbology.Coop25.Enable = (byte)((Try_Bit(rawdata[14], 3) == true) ? 1 : 0); // 02014 Bytes - 2000
            zacFile.symbology.Coop25.VCD = (byte)((Try_Bit(rawdata[16], 1) == true) ? 1 : 0); // 02016 Bytes - 2000
            zacFile.symbology.Coop25.TCD = (byte)((Try_Bit(rawdata[16], 0) == true) ? 1 : 0); // 02016 Bytes - 2000
            zacFile.symbology.Negative_Barcode = (byte)((Try_Bit(rawdata[23], 4) == true) ? 1 : 0); // 02023 Bytes - 2000

            // Cipher 8000 to ZPL
            byte[] Code_ID = new byte[38];
            // Code_ID is the default table for initial mode: 38 bytes read in pairs, so entry i
            // takes bytes 2i and 2i+1, which covers 19 entries. Most entries get one letter and a
            // zero second byte. Entries 6, 15, 16 and 17 get two letters: FF, RS, RL and RX.
            if (initial == true)
            {
                // In initial mode the image's CodeID_Enable is ignored and code IDs are set off.
                zacFile.ccd.CodeID_Enable = 0;
                Code_ID[0] = (byte)'M';
                Code_ID[2] = (byte)'I';
                Code_ID[4] = (byte)'H';
                Code_ID[6] = (byte)'E';
                Code_ID[8] = (byte)'A';
                Code_ID[10] = (byte)'F';
                Code_ID[12] = (byte)'F';
                Code_ID[13] = (byte)'F';
                Code_ID[14] = (byte)'N';
                Code_ID[16] = (byte)'K';
                Code_ID[18] = (byte)'L';
                Code_ID[20] = (byte)'P';
                Code_ID[22] = (byte)'S';
                Code_ID[24] = (byte)'D';
                Code_ID[26] = (byte)'O';
                Code_ID[28] = (byte)'G';
                Code_ID[30] = (byte)'R';
                Code_ID[31] = (byte)'S';
                Code_ID[32] = (byte)'R';
                Code_ID[33] = (byte)'L';
                Code_ID[34] = (byte)'R';
                Code_ID[35] = (byte)'X';
                Code_ID[36] = (byte)'T';
                // The 38 bytes hold exactly 19 pairs, entries 0 to 18, the same set the else
                // branch fills one by one.
                for (int i = 0; i < zacFile.ccd.codeid.Length; i++)
                {
                    zacFile.ccd.codeid[i].ID[0] = Code_ID[i * 2];
                    zacFile.ccd.codeid[i].ID[1] = Code_ID[i * 2 + 1];
                    // ModifyLength is called after both bytes of a pair are written, here and for
                    // each entry in the else branch.
                    zacFile.ccd.codeid[i].ModifyLength();
                }
            }
            else
            {
                // In decoded mode the 19 scanner entries come from the 15 symbology entries in a
                // fixed order: ccd 0 from symbology 0, 1 from 4, 3 from 9, 4 from 12, 5 from 11, 6
                // from 10, 7 from 6, 8 from 8, 9 from 7, 10 from 13 and 12 from 3. Entries 2, 11,
                // 13 and 15 to 18 get the same constants as the initial table.
                zacFile.ccd.CodeID_Enable = zacFile.symbology.CodeID_Enable;
                zacFile.ccd.codeid[0].ID[0] = zacFile.symbology.codeid[0].ID[0];
                zacFile.ccd.codeid[0].ID[1] = zacFile.symbology.codeid[0].ID[1];
                zacFile.ccd.codeid[0].ModifyLength();
                zacFile.ccd.codeid[1].ID[0] = zacFile.symbology.codeid[4].ID[0];
                zacFile.ccd.codeid[1].ID[1] = zacFile.symbology.codeid[4].ID[1];
                zacFile.ccd.codeid[1].ModifyLength();
                zacFile.ccd.codeid[2].ID[0] = (byte)'H';
                zacFile.ccd.codeid[2].ID[1] = 0;
                zacFile.ccd.codeid[2].ModifyLength();
                zacFile.ccd.codeid[3].ID[0] = zacFile.symbology.codeid[9].ID[0];
                zacFile.ccd.codeid[3].ID[1] = zacFile.symbology.codeid[9].ID[1];
                zacFile.ccd.codeid[3].ModifyLength();
                zacFile.ccd.codeid[4].ID[0] = zacFile.symbology.codeid[12].ID[0];
                zacFile.ccd.codeid[4].ID[1] = zacFile.symbology.codeid[12].ID[1];
                zacFile.ccd.codeid[4].ModifyLength();
                zacFile.ccd.codeid[5].ID[0] = zacFile.symbology.codeid[11].ID[0];
                zacFile.ccd.codeid[5].ID[1] = zacFile.symbology.codeid[11].ID[1];
                zacFile.ccd.codeid[5].ModifyLength();
                zacFile.ccd.codeid[6].ID[0] = zacFile.symbology.codeid[10].ID[0];
                zacFile.ccd.codeid[6].ID[1] = zacFile.symbology.codeid[10].ID[1];
                zacFile.ccd.codeid[6].ModifyLength();
                zacFile.ccd.codeid[7].ID[0] = zacFile.symbology.codeid[6].ID[0];
                zacFile.ccd.codeid[7].ID[1] = zacFile.symbology.codeid[6].ID[1];
                zacFile.ccd.codeid[7].ModifyLength();
                zacFile.ccd.codeid[8].ID[0] = zacFile.symbology.codeid[8].ID[0];
                zacFile.ccd.codeid[8].ID[1] = zacFile.symbology.codeid[8].ID[1];
                zacFile.ccd.codeid[8].ModifyLength();
                zacFile.ccd.codeid[9].ID[0] = zacFile.symbology.codeid[7].ID[0];
                zacFile.ccd.codeid[9].ID[1] = zacFile.symbology.codeid[7].ID[1];
                zacFile.ccd.codeid[9].ModifyLength();
                zacFile.ccd.codeid[10].ID[0] = zacFile.symbology.codeid[13].ID[0];
                zacFile.ccd.codeid[10].ID[1] = zacFile.symbology.codeid[13].ID[1];
                zacFile.ccd.codeid[10].ModifyLength();
                zacFile.ccd.codeid[11].ID[0] = (byte)'S';
                zacFile.ccd.codeid[11].ID[1] = 0;
                zacFile.ccd.codeid[11].ModifyLength();
                zacFile.ccd.codeid[12].ID[0] = zacFile.symbology.codeid[3].ID[0];
                zacFile.ccd.codeid[12].ID[1] = zacFile.symbology.codeid[3].ID[1];
                zacFile.ccd.codeid[12].ModifyLength();
                zacFile.ccd.codeid[13].ID[0] = (byte)'O';
                zacFile.ccd.codeid[13].ID[1] = 0;
                zacFile.ccd.codeid[13].ModifyLength();
                // Entry 14 takes only the first byte of symbology entry 5, and its second byte is
                // set to 0 instead of copied.
                zacFile.ccd.codeid[14].ID[0] = zacFile.symbology.codeid[5].ID[0];
                zacFile.ccd.codeid[14].ID[1] = 0;
                zacFile.ccd.codeid[14].ModifyLength();
                zacFile.ccd.codeid[15].ID[0] = (byte)'R';
                zacFile.ccd.codeid[15].ID[1] = (byte)'S';
                zacFile.ccd.codeid[15].ModifyLength();
                zacFile.ccd.codeid[16].ID[0] = (byte)'R';
                zacFile.ccd.codeid[16].ID[1] = (byte)'L';
                zacFile.ccd.codeid[16].ModifyLength();
                zacFile.ccd.codeid[17].ID[0] = (byte)'R';
                zacFile.ccd.codeid[17].ID[1] = (byte)'X';
                zacFile.ccd.codeid[17].ModifyLength();
                zacFile.ccd.codeid[18].ID[0] = (byte)'T';
                zacFile.ccd.codeid[18].ID[1] = 0;
                zacFile.ccd.codeid[18].ModifyLength();
            }

            // EAN13
            if (initial == true)
            {
                // Each scanner block from here on has the same shape. When initial is true it
                // writes constants. Otherwise a flag is true exactly when its decoded symbology
                // byte equals 1, and the Try_Bit ternaries above only ever produce 0 or 1.
                zacFile.ccd.ean.EAN13_Enable = true;
                zacFile.ccd.ean.EAN8_Enable = true;
                zacFile.ccd.ean.EAN13_SendCheckDigit = true;
                zacFile.ccd.ean.EAN8_SendCheckDigit = true;

            }
            else
            {
                zacFile.ccd.ean.EAN13_Enable = ((zacFile.symbology.Ean13a.Enable == 1) ? true : false);
                zacFile.ccd.ean.EAN8_Enable = ((zacFile.symbology.Ean8.Enable == 1) ? true : false);
                zacFile.ccd.ean.EAN13_SendCheckDigit = ((zacFile.symbology.Ean13a.TCD == 1) ? true : false);
                zacFile.ccd.ean.EAN8_SendCheckDigit = ((zacFile.symbology.Ean8.TCD == 1) ? true : false);
            }

            // UPC A/E
            if (initial == true)
            {

                zacFile.ccd.upc.UPCA_Enable = true;
                zacFile.ccd.upc.UPCE_Enable = true;

                zacFile.ccd.upc.UPCA_LeadingZero = true;
                zacFile.ccd.upc.UPCA_SendCheckDigit = true;

                zacFile.ccd.upc.UPCE_LeadingZero = true;
                zacFile.ccd.upc.UPCE_SendCheckDigit = true;

            }
            else
            {
                // UPC-A copies EAN-13's Enable and TCD, while UPC-E uses its own Enable and TCD
                // bits. Both leading-zero options are true in either mode.
                zacFile.ccd.upc.UPCA_Enable = ((zacFile.symbology.Ean13a.Enable == 1) ? true : false);
                zacFile.ccd.upc.UPCE_Enable = ((zacFile.symbology.Upce.Enable == 1) ? true : false);

                zacFile.ccd.upc.UPCA_LeadingZero = true;
                zacFile.ccd.upc.UPCA_SendCheckDigit = ((zacFile.symbology.Ean13a.TCD == 1) ? true : false);

                zacFile.ccd.upc.UPCE_LeadingZero = true;
                zacFile.ccd.upc.UPCE_SendCheckDigit = ((zacFile.symbology.Upce.TCD == 1) ? true : false);
            }

            // UPC/EAN Special
            if (initial == true)
            {
                // Add-ons stay off in both modes, so the decoded Addon2 and Addon5 bits remain
                // only in zacFile.symbology.
                zacFile.ccd.ue.UPCE2A_Enable = false;
                zacFile.ccd.ue.UPCA2E13_Enable = false;
                zacFile.ccd.ue.ISBN_ISSNConversion = false;
                zacFile.ccd.ue.AddOn2 = false;
                zacFile.ccd.ue.AddOn5 = false;
            }
            else
            {
                // The add-ons are always off here. The conversions come from the UPC-E Convert_UPCA
                // and EAN-13 Convert_UPCA_E13 bits, and the ISBN/ISSN option from the ISSN bit only.
                zacFile.ccd.ue.UPCE2A_Enable = ((zacFile.symbology.Upce.Convert_UPCA == 1) ? true : false);
                zacFile.ccd.ue.UPCA2E13_Enable = ((zacFile.symbology.Ean13a.Convert_UPCA_E13 == 1) ? true : false);
                zacFile.ccd.ue.ISBN_ISSNConversion = ((zacFile.symbology.Ean13a.ISSN == 1) ? true : false);
                zacFile.ccd.ue.AddOn2 = false;
                zacFile.ccd.ue.AddOn5 = false;
            } // skip UPC/EAN Special  Add Ons

            // Code39            
            if (initial == true)
            {
                // Code39 lengths are 3 to 62 in both modes, and the ITPR and concatenation flags
                // are always false. Only the five flags in the else branch follow the image.
                zacFile.ccd.code39.Enable = true;
                zacFile.ccd.code39.SendStartStopChar = false;
                zacFile.ccd.code39.CheckDigitVerification = false;
                zacFile.ccd.code39.SendCheckDigit = false;
                zacFile.ccd.code39.FullCode39_Enable = false;
                zacFile.ccd.code39.ITPRConversion = false;
                zacFile.ccd.code39.ITPR_TransmitAChar = false;
                zacFile.ccd.code39.ConcatenationEnable = false;

                zacFile.ccd.code39.Min = 3;
                zacFile.ccd.code39.Max = 62;
            }
            else
            {
                zacFile.ccd.code39.Enable = ((zacFile.symbology.Code39.Enable == 1) ? true : false);
                zacFile.ccd.code39.SendStartStopChar = ((zacFile.symbology.Code39.STSP == 1) ? true : false);
                zacFile.ccd.code39.CheckDigitVerification = ((zacFile.symbology.Code39.VCD == 1) ? true : false);
                zacFile.ccd.code39.SendCheckDigit = ((zacFile.symbology.Code39.TCD == 1) ? true : false);
                zacFile.ccd.code39.FullCode39_Enable = ((zacFile.symbology.Code39.FullASCII == 1) ? true : false);
                zacFile.ccd.code39.ITPRConversion = false;
                zacFile.ccd.code39.ITPR_TransmitAChar = false;
                zacFile.ccd.code39.ConcatenationEnable = false;

                zacFile.ccd.code39.Min = 3;
                zacFile.ccd.code39.Max = 62;
            }

            // CodeBar            
            {
                // The Codabar scanner settings are constants whatever initial is. The Codabar
                // Enable and STSP decoded above remain only in zacFile.symbology.
                zacFile.ccd.codabar.Enable = true;
                zacFile.ccd.codabar.SendStartStopChar = true;
                zacFile.ccd.codabar.SendCheckDigit = false;
                zacFile.ccd.codabar.CheckDigitVerification = false;
                zacFile.ccd.codabar.STSP = 6;

                zacFile.ccd.codabar.Min = 6;
                zacFile.ccd.codabar.Max = 32;
            }

            // Interleaved2 of 5            
            if (initial == true)
            {
                // In decoded mode, Interleaved 2 of 5 takes Min from byte 27 and Max from byte 26
                // with bit 7 already cleared. Fix1 and Fix2 are 0 in either mode.
                zacFile.ccd.interleave25.Enable = true;
                zacFile.ccd.interleave25.SendCheckDigit = false;
                zacFile.ccd.interleave25.CheckDigitVerification = false;

                zacFile.ccd.interleave25.Min = 4;
                zacFile.ccd.interleave25.Max = 32;
                zacFile.ccd.interleave25.Fix1 = 0;
                zacFile.ccd.interleave25.Fix2 = 0;
            }
            else
            {
                zacFile.ccd.interleave25.Enable = ((zacFile.symbology.Inter25.Enable == 1) ? true : false);
                zacFile.ccd.interleave25.SendCheckDigit = ((zacFile.symbology.Inter25.TCD == 1) ? true : false);
                zacFile.ccd.interleave25.CheckDigitVerification = ((zacFile.symbology.Inter25.VCD == 1) ? true : false);

                zacFile.ccd.interleave25.Min = zacFile.symbology.Inter25.Min;
                zacFile.ccd.interleave25.Max = zacFile.symbology.Inter25.Max;
                zacFile.ccd.interleave25.Fix1 = 0;
                zacFile.ccd.interleave25.Fix2 = 0;
            }

            // Code128            
            if (initial == true)
            {
                // Code128's two branches differ only in Enable; the other five values are the same
                // constants.
                zacFile.ccd.code128.Enable = true;
                zacFile.ccd.code128.FNC2_Enable = false;
                zacFile.ccd.code128.CheckDigitEnable = true;
                zacFile.ccd.code128.SendCheckDigit = false;
                zacFile.ccd.code128.Min = 3;
                zacFile.ccd.code128.Max = 62;
            }
            else
            {
                zacFile.ccd.code128.Enable = ((zacFile.symbology.Code128.Enable == 1) ? true : false);
                zacFile.ccd.code128.FNC2_Enable = false;
                zacFile.ccd.code128.CheckDigitEnable = true;
                zacFile.ccd.code128.SendCheckDigit = false;
                zacFile.ccd.code128.Min = 3;
                zacFile.ccd.code128.Max = 62;
            }

            // Code93            
            if (initial == true)
            {
                zacFile.ccd.code93.Enable = true;
                zacFile.ccd.code93.CheckDigitEnable = true;
                zacFile.ccd.code93.SendCheckDigit = false;
                zacFile.ccd.code93.Min = 3;
                zacFile.ccd.code93.Max = 62;
            }
            else
            {
                // In decoded mode only Enable comes from the image. CheckDigitEnable is false and
                // SendCheckDigit is true, the opposite of the initial pair.
                zacFile.ccd.code93.Enable = ((zacFile.symbology.Code93.Enable == 1) ? true : false);
                zacFile.ccd.code93.CheckDigitEnable = false;
                zacFile.ccd.code93.SendCheckDigit = true;
                zacFile.ccd.code93.Min = 3;
                zacFile.ccd.code93.Max = 62;
            }

            // ChinaPostal25            
            {
                // China Postal is written as constants in both modes, like the MSI, Standard 2 of
                // 5, RSS and Code11 blocks below.
                zacFile.ccd.chinapost.Enable = false;
                zacFile.ccd.chinapost.Min = 10;
                zacFile.ccd.chinapost.Max = 16;
            }

            // MSI            
            {
                // The Msi VCD, TCD and lengths decoded from bytes 21, 30 and 31 are not copied
                // here; these scanner values are constants.
                zacFile.ccd.msi.Enable = false;
                zacFile.ccd.msi.MSI_Flag = 0x82;
                zacFile.ccd.msi.Min = 4;
                zacFile.ccd.msi.Max = 32;
            }


            // Standard25            
            {
                zacFile.ccd.standard25.Enable = false;
                zacFile.ccd.standard25.ReadIATAEnable = false;
                zacFile.ccd.standard25.SendCheckDigit = false;
                zacFile.ccd.standard25.CheckDigitVerification = false;
                zacFile.ccd.standard25.Min = 6;
                zacFile.ccd.standard25.Max = 32;
            } // Industrial25

            // Industrial 2 of 5 follows the Interleaved pattern. In decoded mode Min comes from
            // byte 25 and Max from byte 24 with bit 7 cleared.
            if (initial == true)
            {
                zacFile.ccd.industry25.Enable = false;
                zacFile.ccd.industry25.SendCheckDigit = false;
                zacFile.ccd.industry25.CheckDigitVerification = false;

                zacFile.ccd.industry25.Min = 6;
                zacFile.ccd.industry25.Max = 32;
            }
            else
            {
                zacFile.ccd.industry25.Enable = ((zacFile.symbology.Ind25.Enable == 1) ? true : false);
                zacFile.ccd.industry25.SendCheckDigit = ((zacFile.symbology.Ind25.TCD == 1) ? true : false);
                zacFile.ccd.industry25.CheckDigitVerification = ((zacFile.symbology.Ind25.VCD == 1) ? true : false);

                zacFile.ccd.industry25.Min = zacFile.symbology.Ind25.Min;
                zacFile.ccd.industry25.Max = zacFile.symbology.Ind25.Max;
            }

            // RSS14 & Expanded            
            {
                zacFile.ccd.rss14.Enable = false;
                zacFile.ccd.rss14.Limited_Enable = false;
                zacFile.ccd.rss14.Expanded_Enable = false;
                zacFile.ccd.rss14.RSS14E_Min = 6;
                zacFile.ccd.rss14.RSS14E_Max = 48;
            }

            // Code11            
            {
                zacFile.ccd.code11.Enable = false;
                zacFile.ccd.code11.SendCheckDigit = false;
                zacFile.ccd.code11.CheckDigitVerification = false;
                zacFile.ccd.code11.OneTwoCheckDigit = 1;
                zacFile.ccd.code11.Min = 6;
                zacFile.ccd.code11.Max = 32;
            }

            // Matrix                         
            if (initial == true)
            {
                zacFile.ccd.matrix25.Enable = false;
                zacFile.ccd.matrix25.SendCheckDigit = false;
                zacFile.ccd.matrix25.CheckDigitVerification = false;

                zacFile.ccd.matrix25.Min = 6;
                zacFile.ccd.matrix25.Max = 32;
            }
            else
            {
                // Matrix 2 of 5 lengths come from byte 29 for Min and byte 28 for Max, with bit 7
                // cleared.
                zacFile.ccd.matrix25.Enable = ((zacFile.symbology.Matrix25.Enable == 1) ? true : false);
                zacFile.ccd.matrix25.SendCheckDigit = ((zacFile.symbology.Matrix25.TCD == 1) ? true : false);
                zacFile.ccd.matrix25.CheckDigitVerification = ((zacFile.symbology.Matrix25.VCD == 1) ? true : false);

                zacFile.ccd.matrix25.Min = zacFile.symbology.Matrix25.Min;
                zacFile.ccd.matrix25.Max = zacFile.symbology.Matrix25.Max;
            }

            // Telepen            
            {
                zacFile.ccd.telepen.Enable = false;
                zacFile.ccd.telepen.Mode = false;
                zacFile.ccd.telepen.Min = 4;
                zacFile.ccd.telepen.Max = 32;
            }

            // Add EAN8 to EAN13            
            if (initial == true)
            {
                // These three ue fields are set apart from the earlier UPC/EAN block. Only
                // EAN8_To_EAN13 follows the image, from byte 23 bit 7.
                zacFile.ccd.ue.EAN8_To_EAN13 = false;
                zacFile.ccd.ue.EAN13WithFirst0IDCode = true;
                zacFile.ccd.ue.EAN13First0CantTransmitted = false;
            }
            else
            {
                zacFile.ccd.ue.EAN8_To_EAN13 = ((zacFile.symbology.Ean8.ConvertEAN13 == 1) ? true : false);
                zacFile.ccd.ue.EAN13WithFirst0IDCode = true;
                zacFile.ccd.ue.EAN13First0CantTransmitted = false;
            }

            // text            
            {
                // Both ccd text entries are reset to ten zero bytes with length 0 on every load.
                memset(ref zacFile.ccd.text[0].text, 0, 0, 10);
                zacFile.ccd.text[0].length = 0;

                memset(ref zacFile.ccd.text[1].text, 0, 0, 10);
                zacFile.ccd.text[1].length = 0;
            }

            // The ten blocks are read after every other field, with j from 0 to 9. The base and
            // stride arguments fit together: 35 plus ten strides of 350 is 3535, the base given
            // for forms, and 3535 plus ten strides of 1215 is 15685, the lookup base.
            for (j = 0; j < 10; j++)
            {
                //   load all menu item from cipher to zac     // 40 Menus
                LoadCipher8000_MenuInfo(ref zacFile, j, rawdata, 0, 35, 350); // 550 Bytes - 2000
                // Lookup data is read only for j from 0 to 2. Three 122-byte strides from 15685
                // reach 16051, the offset of Form 30's last prompt line.
                if (j < 3) //  Only load first 3 lookup files
                    LoadCipher8000_LookupInfo(ref zacFile, j, rawdata, 0, 15685, 122);
                LoadCipher8000_FormInfo(ref zacFile, j, rawdata, 0, 3535, 1215); // 36 Forms
            }
            // Always returns true, because nothing above sets succeeded to false. Problems with the
            // image show up as exceptions instead, for example an out-of-range index.
            return succeeded;
        }
    }
}
