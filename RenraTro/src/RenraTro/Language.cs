using System;
using System.Collections.Generic;
using System.IO;

namespace RenraTro
{
    /// <summary>
    /// The UI languages besides English, one file each in the language folder (frmMain.m_lang). The first line of
    /// a file is the language's own name as cbxLanguage lists it; every other line is "English text=text in this
    /// language" (UTF-8). The forms keep each control's English text in its Tag, and frmMain.Message holds the
    /// English messages, so the English text is the key for both.
    /// </summary>
    public class Language
    {
        public struct _LangInfo
        {
            public string Name;
            public string FileName;
            public Dictionary<string, string> Text;

            /// <summary>
            /// The text in this language, or the English text itself when the file has none (English has no
            /// file, so Text stays null).
            /// </summary>
            public string Find(string english)
            {
                string text;
                if (Text != null && Text.TryGetValue(english.Trim(), out text))
                    return text;
                return english;
            }
        }

        public static _LangInfo Load(string fileName)
        {
            _LangInfo info = new _LangInfo();
            string[] lines = File.ReadAllLines(fileName);
            int n = -1;

            info.FileName = fileName;
            info.Name = lines[0].Trim();
            info.Text = new Dictionary<string, string>();
            for (int i = 1; i < lines.Length; i++)
            {
                n = lines[i].IndexOf('=');
                if (n > 0)
                    info.Text[lines[i].Substring(0, n).Trim()] = lines[i].Substring(n + 1);
            }
            return info;
        }
    }
}
