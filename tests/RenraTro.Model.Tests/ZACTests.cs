/*
 * Tests ZAC's application model without its forms: a new application from resources, a filled
 * application saved and loaded back, an empty file refused, an AGX image read at fixed offsets,
 * and an uploaded package saved and reopened. Each test instance gets its own temporary directory,
 * deleted on Dispose. Fill and AssertSame walk a ZACFile by reflection with the same skip rule, so
 * every kept field gets a random value and is compared after the round trip.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using RenraTro;
using Xunit;

namespace RenraTro.Model.Tests
{
    // RenraTro's application model: new application, .ZAC save/load, .AGX import, uploaded package.
    public class ZACTests : IDisposable
    {
        /// <summary>
        /// A Guid gives every test instance its own directory.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "zac-" + Guid.NewGuid().ToString("N"));
        private readonly ZAC zac = new ZAC();

        public ZACTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        private static string Text(byte[] data)
        {
            // Decodes with Encoding.Default and cuts at the first NUL, so "Main\0\0" gives "Main".
            string s = Encoding.Default.GetString(data);
            int n = s.IndexOf('\0');
            return n >= 0 ? s.Substring(0, n) : s;
        }

        private static void Put(byte[] data, int offset, string text)
        {
            // No terminator is written; the text reads back cut only because the bytes after it
            // are already zero in the new arrays here.
            Encoding.Default.GetBytes(text).CopyTo(data, offset);
        }

        private ZAC.ZACFile NewApplication()
        {
            ZAC.ZACFile f = new ZAC.ZACFile();
            zac.LoadZAC_FromResource(ref f, ZAC.ENCODE_TYPE.Portuguese, dir, ZAC.PROJ_NAME.PRIRIRO);
            return f;
        }

        [Fact]
        public void NewApplicationHoldsEditPromptTextsAndTheCodingLanguage()
        {
            ZAC.ZACFile f = NewApplication();

            // A new application holds 41 prompts.
            Assert.Equal(41, f.startup.prompt.Length);
            Assert.Equal("1.Collect", Text(f.startup.prompt[0].data[0]));
            Assert.Equal("4.Wireless Menu", Text(f.startup.prompt[4].data[11]));
            Assert.Equal("2.Restart", Text(f.startup.prompt[31].data[1]));
            Assert.Equal("NO RF Power", Text(f.startup.prompt[40].data[8]));
            Assert.Equal("Português", f.lang);
            Assert.Equal("New File", f.filename);
            Assert.Equal("GAB", f.subname);
            Assert.Equal("", f.fullname);   // the first save asks for a name
        }

        // Every field a .ZAC file keeps gets a value of its own; fields the file does not keep are skipped.
        private static readonly string[] NotKept = { "fullname", "filename", "subname", "changed", "name", "MSQI", "Length_Preamble" };

        /// <summary>
        /// A skipped path returns the value as it is; a primitive returns a new random value, which
        /// the caller stores through SetValue or the list index; int values come from Next and so
        /// are never negative.
        /// </summary>
        private static object Fill(object value, Type type, string path, Random rnd)
        {
            // A name in NotKept is matched against the last dot-separated part of the path; list
            // elements add "[]", so their last part is the list's name followed by "[]".
            if (Array.IndexOf(NotKept, path.Substring(path.LastIndexOf('.') + 1)) >= 0 || path.Contains("symbology.codeid") && path.EndsWith("length"))
                return value;
            if (type == typeof(byte)) return (byte)rnd.Next(256);
            if (type == typeof(bool)) return rnd.Next(2) == 1;
            if (type == typeof(int)) return rnd.Next();
            if (type == typeof(ushort)) return (ushort)rnd.Next(65536);
            if (type == typeof(string)) return value;
            // byte arrays are filled in place, keeping their length.
            if (value is byte[] bytes) { rnd.NextBytes(bytes); return bytes; }
            if (value is IList list)
            {
                for (int i = 0; i < list.Count; i++)
                    list[i] = Fill(list[i], list[i].GetType(), path + "[]", rnd);
                return list;
            }
            // A struct is boxed in value, so its fields change in the box, which is returned for
            // the caller to store.
            foreach (FieldInfo fi in type.GetFields())
                fi.SetValue(value, Fill(fi.GetValue(value), fi.FieldType, path + "." + fi.Name, rnd));
            return value;
        }

        private static void AssertSame(object expected, object actual, string path)
        {
            // Uses the same skip rule as Fill, so only fields that Fill gave values to are
            // compared.
            if (Array.IndexOf(NotKept, path.Substring(path.LastIndexOf('.') + 1)) >= 0 || path.Contains("symbology.codeid") && path.EndsWith("length"))
                return;
            if (expected is IList e)
            {
                IList a = (IList)actual;
                Assert.True(e.Count == a.Count, path + " count");
                for (int i = 0; i < e.Count; i++)
                    AssertSame(e[i], a[i], path + "[" + i + "]");
            }
            else if (expected == null || expected.GetType().IsPrimitive || expected is string)
                Assert.True(Equals(expected, actual), path + ": " + expected + " != " + actual);
            else
                foreach (FieldInfo fi in expected.GetType().GetFields())
                    AssertSame(fi.GetValue(expected), fi.GetValue(actual), path + "." + fi.Name);
        }

        [Fact]
        public void SavedApplicationReadsBackWhole()
        {
            ZAC.ZACFile f = NewApplication();
            f = (ZAC.ZACFile)Fill(f, typeof(ZAC.ZACFile), "", new Random(5));
            // value ranges the layout holds
            f.ccd.Scan_Mode %= 6;
            f.ccd.codabar.STSP &= 0x0F;
            f.ccd.code11.OneTwoCheckDigit &= 3;
            f.ccd.code11.CheckDigitVerification = true;
            f.ccd.msi.Enable = (f.ccd.msi.MSI_Flag & 1) == 1;
            // A Hebrew name checks that the language text survives the file.
            f.lang = "עִבְרִית";
            // fullname is in NotKept, so it sets the save target but is not compared.
            f.fullname = Path.Combine(dir, "app.GAB");

            Assert.True(zac.SaveZAC_ToFile(f));
            ZAC.ZACFile g = new ZAC.ZACFile();
            Assert.True(zac.LoadZAC_ToZAC(f.fullname, ref g));

            AssertSame(f, g, "zacFile");
        }

        [Fact]
        public void LoadZACFailsOnAFileWithoutTheTable()
        {
            string fn = Path.Combine(dir, "empty.ZAC");
            // An empty file lacks the table, so the load returns false.
            File.WriteAllBytes(fn, new byte[0]);
            ZAC.ZACFile g = new ZAC.ZACFile();
            Assert.False(zac.LoadZAC_ToZAC(fn, ref g));
        }

        [Fact]
        public void AgxImageIsReadAtItsOffsets()
        {
            // Every byte not set below is zero.
            byte[] agx = new byte[32712];
            agx[18575] = 1;                         // start form
            agx[21] = 0x02;                         // UPC-E to UPC-A on, UPC-A to EAN-13 off
            Put(agx, 16115, "Hello");               // prompt 0, line 0
            Put(agx, 18580, "5551234");             // upload dial number
            agx[35 + 350 + 1] = 1;                  // menu 2 caption enable
            Put(agx, 35 + 350 + 2, "Main");         // menu 2 caption
            // The length is two bytes 120 apart: 0x2C + 0x01 × 256 = 44 + 256 = 300.
            agx[15685 + 122] = 0x2C;                // lookup 2 length 300, low byte
            agx[15685 + 122 + 120] = 0x01;          //   high byte
            // Forms are 1215 bytes apart from base 3535 here, so this is the second form.
            uint form = 3535 + 1215;                // form 2, item 3 (index 2)
            agx[form + 29 + 2] = 2;                 // data_type
            agx[form + 237 + 2] = 1;                // aligns
            agx[form + 245 + 2] = 9;                // fix_data_length
            agx[form + 629 + 2] = 6;                // compare operator "between"
            agx[form + 637 + 2] = 10;               // CompareMin[0]
            agx[form + 645 + 2] = 20;               // CompareMax[0]
            string fn = Path.Combine(dir, "image.AGX");
            File.WriteAllBytes(fn, agx);

            ZAC.ZACFile f = new ZAC.ZACFile();
            Assert.True(zac.LoadAGX_ToZAC(fn, ref f));

            Assert.Equal(1, f.startup.start_form);
            Assert.True(f.ccd.ue.UPCE2A_Enable);
            Assert.False(f.ccd.ue.UPCA2E13_Enable);
            Assert.Equal("Hello", Text(f.startup.prompt[0].data[0]));
            Assert.Equal("5551234", Text(f.initial.Upload_DialNumber));
            Assert.Equal(1, f.menu[1].caption_enable);
            Assert.Equal("Main", Text(f.menu[1].caption));
            Assert.Equal(300, f.lookup[1].length);
            Assert.Equal(1, f.form[1].item[2].aligns);
            Assert.Equal(9, f.form[1].item[2].fix_data_length);
            Assert.Equal(6, f.form[1].item[2].CompareOperators);
            // Each compare array has two bytes; the second stays 0 as nothing was set there.
            Assert.Equal(new byte[] { 10, 0 }, f.form[1].item[2].CompareMin);
            Assert.Equal(new byte[] { 20, 0 }, f.form[1].item[2].CompareMax);
            Assert.Equal("AGX", f.subname);
            Assert.Equal("", f.fullname);           // a save does not write over the image

            // A file that is not there makes the load return false.
            Assert.False(zac.LoadAGX_ToZAC(Path.Combine(dir, "none.AGX"), ref f));
        }

        [Fact]
        public void UploadedPackageIsSavedAsAFileThatReadsBack()
        {
            byte[] package = new byte[32700];
            package[6855 + 11712] = 2;              // upload interface 1
            package[6855 + 11734] = 3;              // download interface 2
            package[6855 + 11735] = 1;              // baud rate 0
            package[6855 + 11737] = 0x35;           // backlight idle 5
            package[30322] = 3;                     // coding language code: Português
            Put(package, 32100 + 19 * 16, "Pin?");  // prompt 35, line 0
            Put(package, 32032 + 16, "Bad MAC");    // prompt 40, line 7
            // Forms in the package are counted from 3523, 12 below the AGX image's 3535.
            uint form = 3535 - 12;                  // form 1, item 1 (index 0)
            package[form + 29] = 3;                 // data_type
            package[form + 629] = 1;                // compare operator with one value
            package[form + 637] = 42;               //   the value (CompareMax)
            package[form + 653] = 1;
            string fn = Path.Combine(dir, "upload.ZAC");

            // The package is saved as a .ZAC file and read back with the same loader the saved
            // files use.
            zac.SaveUploadPackage_ToFile(fn, package);
            ZAC.ZACFile f = new ZAC.ZACFile();
            Assert.True(zac.LoadZAC_ToZAC(fn, ref f));

            // Interfaces read as the stored byte minus one, 2 giving 1 and 3 giving 2, and
            // Backlight_Idle as 5, the low nibble of 0x35.
            Assert.Equal(1, f.initial.Upload_Interface);
            Assert.Equal(2, f.initial.Download_Interface);
            Assert.Equal(5, f.initial.Backlight_Idle);
            Assert.Equal("Português", f.lang);
            Assert.Equal("Pin?", Text(f.startup.prompt[35].data[0]));
            Assert.Equal("Bad MAC", Text(f.startup.prompt[40].data[7]));
            Assert.Equal(1, f.form[0].item[0].CompareOperators);
            Assert.Equal(new byte[] { 42, 1 }, f.form[0].item[0].CompareMax);
        }
    }
}
