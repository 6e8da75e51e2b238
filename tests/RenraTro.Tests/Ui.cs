using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RenraTro;

namespace RenraTro.Tests
{
    /// <summary>
    /// Runs the tests' WinForms code on one UI thread, opens the main window as the program does, and answers the
    /// dialogs the program shows (message boxes, the Save As dialog) as a user would.
    /// </summary>
    static class Ui
    {
        static Form host;
        static readonly List<string> boxes = new List<string>();
        static string answer = "OK", saveAs = null;
        static Exception error;

        public static void Run(Action action)
        {
            if (host == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread t = new Thread(() =>
                {
                    // An exception in an event handler fails the test instead of showing Mono's exception dialog.
                    Application.ThreadException += (s, e) => error = error ?? e.Exception;
                    host = new Form { ShowInTaskbar = false, Opacity = 0 };
                    host.Shown += (s, e) => ready.Set();
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (s, e) => AnswerDialogs();
                    timer.Start();
                    Application.Run(host);
                });
                t.SetApartmentState(ApartmentState.STA);
                t.IsBackground = true;
                t.Start();
                ready.WaitOne();
            }
            error = null;
            host.Invoke((MethodInvoker)(() => { try { action(); } catch (Exception e) { error = error ?? e; } }));
            if (error != null)
                throw new Exception(error.Message + error.StackTrace, error);
        }

        /// <summary>The next message boxes are answered with this button; their texts are collected.</summary>
        public static List<string> Answer(string button)
        {
            answer = button;
            boxes.Clear();
            return boxes;
        }

        /// <summary>The next Save As dialog gets this file name and Save.</summary>
        public static void SaveAs(string fileName)
        {
            saveAs = fileName;
        }

        static void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    boxes.Add((string)text.GetValue(f));
                    Press(f, answer);
                }
                else if (f.Text == "Save As" && saveAs != null)
                {
                    All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = saveAs;
                    saveAs = null;
                    Press(f, "Save");
                }
            }
        }

        static void Press(Control form, string button)
        {
            Button b = All(form).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == button);
            if (b != null)
                b.PerformClick();
            else
                ((Form)form).Close();
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x))
                    yield return y;
            }
        }

        /// <summary>The main window as the program opens it (Load included), with no file on the command line.</summary>
        public static frmMain Open()
        {
            frmMain f = new frmMain();
            f.Show();
            Application.DoEvents();
            return f;
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
        }

        public static object Get(object o, string name)
        {
            return Get<object>(o, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        public static void Click(object form, string item)
        {
            Get<ToolStripItem>(form, item).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Drops the file on the tree as Explorer would.</summary>
        public static void Drop(frmMain f, string fileName)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { fileName });
            Call(f, "tvwMain_DragDrop", Get(f, "tvwMain"), new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
            Application.DoEvents();
        }
    }

    /// <summary>
    /// The program keeps its files beside its executable (Application.StartupPath), which in a test run is the test
    /// host's folder. For the run the VCOM driver tag (it counts as installed here, README) and the language folder go
    /// there and beside RenraTro.exe; what the run adds there is removed after it.
    /// </summary>
    public class StartupFiles : IDisposable
    {
        readonly List<string> added;

        public StartupFiles()
        {
            string bin = Path.GetDirectoryName(typeof(frmMain).Assembly.Location), host = Application.StartupPath;
            added = new[] { "VCOM.installed", "Language.set", "\\InTheHand.Net.Personal.dll", "\\AutoUpdate.dll" }
                .SelectMany(n => new[] { host, bin }.Select(d => n.StartsWith("\\") ? d + n : Path.Combine(d, n))).Where(p => !File.Exists(p)).ToList();
            File.WriteAllText(Path.Combine(host, "VCOM.installed"), "");
            File.WriteAllText(Path.Combine(bin, "VCOM.installed"), "");
            if (!Directory.Exists(Path.Combine(host, "language")))
            {
                Directory.CreateDirectory(Path.Combine(host, "language"));
                added.Add(Path.Combine(host, "language"));
                foreach (string fn in Directory.GetFiles(Path.Combine(bin, "language")))
                    File.Copy(fn, Path.Combine(host, "language", Path.GetFileName(fn)));
            }
        }

        public void Dispose()
        {
            added.ForEach(p => { if (Directory.Exists(p)) Directory.Delete(p, true); else File.Delete(p); });
        }
    }
}
