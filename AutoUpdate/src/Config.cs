/*
 * Wraps the Win32 INI profile functions from kernel32 so callers can read and write one string
 * value at a time, addressed by section and key, in an INI-format file.
 */
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace AutoUpdate
{
    public class Config
    {
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string mpAppName, string mpKeyName, string mpString, string mpFileName);


        // Read Data Value From INI File
        public static string ContentReader(string area, string key, string def, string FileName)
        {
            // The buffer holds 1024 characters including the terminator, so longer values come
            // back cut short; a missing key or file yields def.
            StringBuilder s1 = new StringBuilder(1024);
            GetPrivateProfileString(area, key, def, s1, 1024, FileName);

            return s1.ToString();
        }

        public static void ContentWrite(string AppName, string  KeyName, string Value, string FileName)
        {
            WritePrivateProfileString(AppName, KeyName, Value, FileName);
        }
    }
}
