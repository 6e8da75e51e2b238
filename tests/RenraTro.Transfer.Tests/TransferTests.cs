using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RenraTro;
using Xunit;

// The terminal stand-in (stubs/terminal) on /dev/ttyUSB8 for the whole class, listed for the WMI stand-in
// (stubs/Management) in its state folder, which is the working folder of the tests. The test process needs
// LD_PRELOAD=stubs/terminal/bin/libptyshim.so for Mono's SerialPort (README).
public class TerminalFixture : IDisposable
{
    public const string Port = "/dev/ttyUSB8";
    public const string Password = "1234";
    /// <summary>
    /// Two folders up from this source file is the repository root, so the stubs are found wherever
    /// the test binaries run.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Source()), "..", ".."));
    /// <summary>
    /// The process id in the name keeps separate test runs out of each other's state folders.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "renratro-transfer-" + Process.GetCurrentProcess().Id);
    public readonly string[] Records = { "4710001,3,Tea", "4710002,1,Coffee", "4710003,12,Milk" };

    static string Source([CallerFilePath] string path = "") => path;

    public TerminalFixture()
    {
        Directory.CreateDirectory(Dir);
        File.WriteAllLines(PathOf("records.txt"), Records);
        ProcessStartInfo start = new ProcessStartInfo(Path.Combine(Root, "stubs", "terminal", "start"),
            Port + " " + Dir + " --wmi " + PathOf("COM3") + " --password " + Password + " --records " + PathOf("records.txt")) { UseShellExecute = false };
        Run(start);
        Directory.SetCurrentDirectory(Dir);
    }

    public void Dispose()
    {
        Run(new ProcessStartInfo(Path.Combine(Root, "stubs", "terminal", "stop"), Dir) { UseShellExecute = false });
        // The process leaves Dir before deleting it, so it is not left inside a deleted folder.
        Directory.SetCurrentDirectory(Path.GetTempPath());
        Directory.Delete(Dir, true);
    }

    public static void Run(ProcessStartInfo info)
    {
        using (Process p = Process.Start(info))
        {
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, info.FileName + " failed");
        }
    }

    public string PathOf(string name) => Path.Combine(Dir, name);

    public void Config(string lines) => File.WriteAllText(PathOf("config"), lines);
}

public class TransferTests : IClassFixture<TerminalFixture>, IDisposable
{
    readonly TerminalFixture terminal;
    readonly List<string> boxes = new List<string>();
    DialogResult answer = DialogResult.Cancel;   // what each message box is answered with (Cancel = closed)
    /// <summary>
    /// This list is static because the static constructor subscribes to ThreadException only once
    /// for all tests. Each instance clears it.
    /// </summary>
    static readonly List<Exception> errors = new List<Exception>();
    /// <summary>
    /// A Windows Forms timer ticks only while messages are pumped, so boxes are closed only inside
    /// Pump or inside the modal loop of a box that is already open.
    /// </summary>
    readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };

    public TransferTests(TerminalFixture terminal)
    {
        this.terminal = terminal;
        errors.Clear();
        terminal.Config("");
        // Each test gets a fresh copy of settings.dat, so Sql edits and saved choices do not reach
        // later tests.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.dat"), terminal.PathOf("settings.dat"), true);
        // MessageBox.Show blocks a headless run: each box is noted and closed.
        closer.Tick += (s, e) =>
        {
            // ToArray takes a snapshot first, because setting DialogResult closes the box and
            // changes Application.OpenForms while it is being walked. The box type is matched by
            // name because it is not public.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                boxes.Add(box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) as string);
                // Setting DialogResult on a modal form ends it, so MessageBox.Show returns this
                // answer to the form under test.
                box.DialogResult = answer;
            }
        };
        closer.Start();
    }

    // Mono hands an exception thrown in a form's event handler (Load included) to Application.ThreadException.
    static TransferTests()
    {
        Application.ThreadException += (s, e) => errors.Add(e.Exception);
    }

    public void Dispose()
    {
        closer.Dispose();
    }

    static object Member(object o, string name)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = o.GetType().GetField(name, all);
        // If there is no field of that name, the method is called in event-handler form with
        // (form, EventArgs.Empty). Only handlers fit here, and a missing name throws.
        return f != null ? f.GetValue(o) : o.GetType().GetMethod(name, all).Invoke(o, new object[] { o, EventArgs.Empty });
    }

    static T Get<T>(object o, string name) => (T)Member(o, name);

    // Shows the form on a settings.dat of this test (the form's own is Application.StartupPath + "\\settings.dat",
    // the test host's folder here).
    T Open<T>(T form) where T : Form
    {
        // This is set before Show, because Load reads the settings file.
        form.GetType().GetField("m_DevFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, terminal.PathOf("settings.dat"));
        form.Show();
        // With ms 0 there is no waiting. Only the 20 trailing rounds run (about 100 ms), which
        // lets Load finish and surfaces its exceptions.
        Pump(() => true, 0);
        return form;
    }

    static void Pump(Func<bool> done, int ms = 60000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
        // These extra rounds run after done() turns true, so messages posted after that point
        // (completion handlers, box closing) are handled before the asserts.
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
        Assert.True(done(), "timed out");
        Assert.Empty(errors);
    }

    // Clicks the form's Send button and waits for its worker.
    static void Send(Form form)
    {
        Member(form, "btnSend_Click");
        BackgroundWorker worker = Get<BackgroundWorker>(form, "bgwRemote");
        Pump(() => !worker.IsBusy);
    }

    /// <summary>
    /// The SQL is wrapped in double quotes on the sqlite3 command line, so it must not contain any
    /// double quotes itself.
    /// </summary>
    void Sql(string sql) => TerminalFixture.Run(new ProcessStartInfo("sqlite3", terminal.PathOf("settings.dat") + " \"" + sql + "\"") { UseShellExecute = false });

    static ZAC.ZACFile NewApplication()
    {
        ZAC.ZACFile zacFile = new ZAC.ZACFile();
        new ZAC().LoadZAC_FromResource(ref zacFile, ZAC.ENCODE_TYPE.ANSI, Path.GetTempPath(), ZAC.PROJ_NAME.NONE);
        return zacFile;
    }

    byte[] SendApplication(ZAC.ZACFile zacFile)
    {
        File.Delete(terminal.PathOf("image.bin"));
        using (frmSendApplication form = Open(new frmSendApplication(zacFile)))
        {
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 0;
            Get<ComboBox>(form, "cbxComport").Text = TerminalFixture.Port;
            Send(form);
            return Get<byte[]>(form, "package");
        }
    }

    [Theory]
    [InlineData("VZ9K", 32700)]
    [InlineData("V106", 30000)]
    public void SendApplication_TerminalReceivesThePackageOfTheOpenApplication(string version, int length)
    {
        terminal.Config("version=" + version);
        ZAC.ZACFile zacFile = NewApplication();
        zacFile.ccd.TimeOut = 7;

        byte[] package = SendApplication(zacFile);

        byte[] image = File.ReadAllBytes(terminal.PathOf("image.bin"));
        // The package starts with the device image from its byte 12 (PackageRawdata); TimeOut is image byte 33.
        Assert.Equal(7, image[33 - 12]);
        // The image must be exactly `length` bytes: 32700 for VZ9K and 30000 for V106. It must
        // equal that prefix of the package.
        Assert.Equal(package.Take(length), image);
    }

    [Fact]
    public void SendLookup_OnPortAuto_TheFileLinesArrive()
    {
        string[] lines = { "4710001,Tea", "4710002,Coffee", "4710003,Milk" };
        File.WriteAllLines(terminal.PathOf("table.txt"), lines);
        File.Delete(terminal.PathOf("lookup.txt"));
        using (frmSendLookup form = Open(new frmSendLookup()))
        {
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 0;
            Get<ComboBox>(form, "cbxComport").Text = "AUTO";
            Get<TextBox>(form, "txtFile_Directory").Text = terminal.PathOf("table.txt");
            Send(form);
        }

        Assert.Equal(lines, File.ReadAllLines(terminal.PathOf("lookup.txt")));
    }

    [Fact]
    public void Upload_WritesAZacThatOpensWithTheValuesSentBefore()
    {
        ZAC.ZACFile sent = NewApplication();
        sent.ccd.TimeOut = 9;
        // Flipping the default means the reloaded value can only match if the upload carried it.
        sent.symbology.Code39.Enable = (byte)(sent.symbology.Code39.Enable == 0 ? 1 : 0);
        SendApplication(sent);
        // The form joins the folder and the name with a backslash. On Linux that makes a file
        // beside Dir, not inside it, so the expected path is built the same way.
        string file = terminal.Dir + "\\up.ZAC";
        File.Delete(file);

        using (frmUploadZAC form = Open(new frmUploadZAC()))
        {
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 0;
            Get<ComboBox>(form, "cbxComport").Text = TerminalFixture.Port;
            Get<TextBox>(form, "txtFile_Directory").Text = terminal.Dir;
            Get<TextBox>(form, "txtFile_FileName").Text = "up";
            Get<TextBox>(form, "txtPassword").Text = TerminalFixture.Password;
            Get<TextBox>(form, "txtDevicesPIN").Text = "12345678";
            Get<ComboBox>(form, "cbxDevicesMac").Text = "0011AABBCCDD";
            Send(form);
        }

        ZAC.ZACFile back = new ZAC.ZACFile();
        Assert.True(new ZAC().LoadZAC_ToZAC(file, ref back));
        // The file lies outside Dir, so the fixture's Directory.Delete never removes it. It is
        // deleted here, before the asserts can fail.
        File.Delete(file);
        Assert.Equal(9, back.ccd.TimeOut);
        Assert.Equal(sent.symbology.Code39.Enable, back.symbology.Code39.Enable);
    }

    [Fact]
    public void DataTransfer_RecordsLandInTheFileWithTheChosenEncodingAndLineEnd_ABadSumIsRefused_ViewShowsIt()
    {
        // "View it now?" Yes starts Notepad: the stand-in stubs/notepad/Notepad.exe, found on PATH (README).
        Environment.SetEnvironmentVariable("PATH", Path.Combine(TerminalFixture.Root, "stubs", "notepad") + ":" + Environment.GetEnvironmentVariable("PATH"));
        answer = DialogResult.Yes;
        // The second record goes out first with a wrong sum: the form answers NAK and takes it when sent again.
        terminal.Config("bad_sum=2");
        string file = terminal.PathOf("data.txt");
        // "old" must be gone afterwards, which shows that save mode 0 replaces the file instead of
        // appending to it.
        File.WriteAllText(file, "old");
        using (frmDataTransfer form = Open(new frmDataTransfer("English")))
        {
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 0;
            Get<ComboBox>(form, "cbxComport").Text = TerminalFixture.Port;
            Get<TextBox>(form, "txtFile_Directory").Text = file;
            Get<ComboBox>(form, "cbxFile_SaveMode").SelectedIndex = 0;
            Get<ComboBox>(form, "cbxFile_Encoding").SelectedIndex = 2;
            Get<CheckBox>(form, "chkFile_Return").Checked = true;
            Get<CheckBox>(form, "chkFile_LineFeed").Checked = false;
            Get<CheckBox>(form, "chkFile_ViewData").Checked = true;
            Get<TextBox>(form, "txtDevicesPIN").Text = "1234";
            Get<ComboBox>(form, "cbxDevicesMac").Text = "0011AABBCCDD";
            Send(form);
            Assert.Contains(frmMain.Message[19], boxes);
            Assert.False(Get<Button>(form, "btnCancel").Visible);
            Assert.True(Get<GroupBox>(form, "gbxCommunication").Enabled);
        }

        // Encoding index 2, Return on and LineFeed off give the FF FE preamble, then UTF-16LE
        // records each ended by "\r". For example, "4710001,3,Tea\r" is 14 chars, which is 28
        // bytes.
        byte[] expected = Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(string.Join("", terminal.Records.Select(r => r + "\r")))).ToArray();
        Assert.Equal(expected, File.ReadAllBytes(file));
        // Exactly one NAK means the bad-sum record was refused once and then taken.
        Assert.Single(File.ReadAllLines(terminal.PathOf("terminal.log")), l => l.Contains("< b'NAK\\r'"));
        // The form sets the terminal clock. The log line starts with "Time" followed by today's
        // date as yyyyMMdd.
        Assert.Contains(File.ReadAllLines(terminal.PathOf("time.log")), l => l.StartsWith("Time" + DateTime.Now.ToString("yyyyMMdd")));
    }

    [Theory]
    [InlineData(typeof(frmSendApplication))]
    [InlineData(typeof(frmSendLookup))]
    [InlineData(typeof(frmUploadZAC))]
    [InlineData(typeof(frmDataTransfer))]
    public void FirstRunWithNoSettings_TheWindowOpensAndAPickedMacKeepsItsPinAndPort(Type type)
    {
        Sql("DELETE FROM SETTINGS");
        Form form = type == typeof(frmSendApplication) ? new frmSendApplication(NewApplication())
            : type == typeof(frmDataTransfer) ? new frmDataTransfer("English") : (Form)Activator.CreateInstance(type);
        using (Open(form))
        {
            ComboBox macs = Get<ComboBox>(form, "cbxDevicesMac");
            List<string> ports = Get<List<string>>(form, "RecordBTComPort");
            Assert.Equal(5, macs.Items.Count);
            // Only the picked entry gets a real port. The asserts below check that picking a MAC
            // changes no other port entry.
            ports[2] = "COM9";   // as a Bluetooth connection records it
            macs.SelectedIndex = 2;
            Pump(() => true, 0);
            Assert.Equal("34567900", Get<TextBox>(form, "txtDevicesPIN").Text);
            Assert.Equal(new[] { "COM", "COM", "COM9", "COM", "COM" }, ports.Take(5));
        }
    }

    [Fact]
    public void Upload_StoredPinsAreShownWhenTheWindowOpens()
    {
        // Entries are separated by char(3). The first five are per-MAC PINs and the sixth is the
        // PC PIN, so the first entry goes to txtDevicesPIN and the last to txtPCPin.
        Sql("UPDATE SETTINGS SET Content = CAST(replace('11112222|23456789|34567900|45679011|56790122|87654321', '|', char(3)) AS BLOB) WHERE Name = 'BT PIN'");
        using (frmUploadZAC form = Open(new frmUploadZAC()))
        {
            Assert.Equal("11112222", Get<TextBox>(form, "txtDevicesPIN").Text);
            Assert.Equal("87654321", Get<TextBox>(form, "txtPCPin").Text);
        }
    }

    [Fact]
    public void SendLookup_MasterWithOtherConnect_SendsOverTheChosenPort()
    {
        terminal.Config("spp=1");
        File.WriteAllLines(terminal.PathOf("table.txt"), new[] { "4710001,Tea" });
        File.Delete(terminal.PathOf("lookup.txt"));
        using (frmSendLookup form = Open(new frmSendLookup()))
        {
            // Index 1 is the master mode and index 2 the slave mode, as the test names give them.
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 1;
            Get<CheckBox>(form, "chkOtherConnect").Checked = true;
            Get<ComboBox>(form, "cbxComport").Text = TerminalFixture.Port;
            Get<TextBox>(form, "txtFile_Directory").Text = terminal.PathOf("table.txt");
            Send(form);
        }

        Assert.Equal(new[] { "4710001,Tea" }, File.ReadAllLines(terminal.PathOf("lookup.txt")));
    }

    [Fact]
    public void SendLookup_SlaveWithABadMac_LeavesTheWindowReady()
    {
        using (frmSendLookup form = Open(new frmSendLookup()))
        {
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 2;
            Get<ComboBox>(form, "cbxDevicesMac").Text = "0011";
            Member(form, "btnSend_Click");
            Pump(() => true, 0);
            // The text is compared exactly, double space included.
            Assert.Contains(" Mac code  enter errors !", boxes);
            Assert.False(Get<Button>(form, "btnCancel").Visible);
            Assert.True(Get<GroupBox>(form, "gbxCommunication").Enabled);
        }
    }

    [Fact]
    public void SendApplication_RfSppSlaveWithAKnownMac_EndsInTheNoRadioMessage()
    {
        // ADD_MAC removes the chosen MAC from the list to put it first again; Mono then raises SelectedIndexChanged
        // with no item chosen.
        using (frmSendApplication form = Open(new frmSendApplication(NewApplication())))
        {
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 2;
            Get<ComboBox>(form, "cbxDevicesMac").SelectedIndex = 1;
            Member(form, "btnSend_Click");
            Pump(() => true, 0);
            Assert.Equal(frmMain.Message[62], Get<Label>(form, "lblMsg").Text);
            Assert.Equal("A2 : B2 : C2 : D2 : E2 : F2", Get<ComboBox>(form, "cbxDevicesMac").Items[0]);
        }
    }

    [Fact]
    public void DataTransfer_OtherConnectAndItsPortAreThereOnTheNextOpen()
    {
        using (frmDataTransfer form = Open(new frmDataTransfer("English")))
        {
            Get<ComboBox>(form, "cbxDownload").SelectedIndex = 1;
            Get<CheckBox>(form, "chkOtherConnect").Checked = true;
            Get<ComboBox>(form, "cbxComport").Text = TerminalFixture.Port;
            // Closing saves the choices into this test's settings.dat, and the second open reads
            // them back.
            form.Close();
        }
        using (frmDataTransfer form = Open(new frmDataTransfer("English")))
        {
            Assert.True(Get<CheckBox>(form, "chkOtherConnect").Checked);
            Assert.Equal(TerminalFixture.Port, Get<ComboBox>(form, "cbxComport").Text);
        }
    }

    [Fact]
    public void SendLookup_ANewMacInAFullListDropsTheLastEntryAndEveryMacKeepsItsPin()
    {
        using (frmSendLookup form = Open(new frmSendLookup()))
        {
            ComboBox macs = Get<ComboBox>(form, "cbxDevicesMac");
            List<string> pins = Get<List<string>>(form, "PIN_Code_Record");
            string[] oldMacs = macs.Items.Cast<string>().ToArray(), oldPins = pins.ToArray();
            macs.Text = "0011AABBCCDD";
            Get<TextBox>(form, "txtDevicesPIN").Text = "99999999";
            Member(form, "MacCbx_LostFocus");

            // The list holds five MACs. The new one goes first, formatted with " : ", and the old
            // fifth is dropped.
            Assert.Equal(new[] { "00 : 11 : AA : BB : CC : DD" }.Concat(oldMacs.Take(4)), macs.Items.Cast<string>());
            // PINs shift in step with the MACs. Take(5) skips any entries past the MAC PINs.
            Assert.Equal(new[] { "99999999" }.Concat(oldPins.Take(4)), pins.Take(5));
        }
    }

    [Theory]
    [InlineData("master")]
    [InlineData("slave")]
    public void BluetoothSettings_FromTheMainWindow_FillThePinOrTheMac(string mode)
    {
        terminal.Config("bt=" + mode + "\npin=87654321\nmac=0011AABBCCDD\n");
        // The VCOM driver counts as installed here (README).
        File.WriteAllText(Path.Combine(Application.StartupPath, "VCOM.installed"), "");
        using (frmMain main = new frmMain())
        {
            main.Show();
            Pump(() => true, 0);
            Get<TextBox>(main, "txtInit_BT_PIN").Text = "12345678";
            Member(main, "btnSendBTsettings_Click");
            Pump(() => true, 0);
            if (mode == "master")
                Assert.Equal("87654321", Get<TextBox>(main, "txtInit_BT_PIN").Text);
            else
                Assert.Equal("00 : 11 : AA : BB : CC : DD", Get<TextBox>(main, "txtInit_set_BT_MAC").Text);
        }
        // In master mode the form sends an all-zero MAC; in slave mode it sends the typed PIN.
        Assert.Equal(mode == "master" ? "MAC 000000000000" : "PIN 12345678", File.ReadAllLines(terminal.PathOf("bt.log")).Last());
    }

    [Fact]
    public void DataConvert_RewritesTheFileInTheChosenEncoding()
    {
        string file = terminal.PathOf("convert.txt");
        File.WriteAllText(file, "4710001,Tea\r\n", Encoding.UTF8);
        using (frmDataConvert form = new frmDataConvert())
        {
            form.Show();
            Get<TextBox>(form, "txtFile").Text = file;
            Get<ComboBox>(form, "cbxFrom").SelectedIndex = 4;
            // From index 4 (UTF-8) to index 1 gives the FE FF preamble and big-endian UTF-16: 2 +
            // 13 × 2 = 28 bytes.
            Get<ComboBox>(form, "cbxTo").SelectedIndex = 1;
            Member(form, "btnConvert_Click");
        }

        Assert.Equal(Encoding.BigEndianUnicode.GetPreamble().Concat(Encoding.BigEndianUnicode.GetBytes("4710001,Tea\r\n")), File.ReadAllBytes(file));
    }
}
