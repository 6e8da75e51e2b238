/*
 * Drives a Control against a terminal process on a serial port and checks what each job leaves
 * behind. TerminalFixture starts the process once for the class in a temporary directory with a
 * records file and a password, and stops it and deletes the directory afterwards. Each test starts
 * a job on Control, and the handlers wired in the constructor log every event and signal the job's
 * end, which Run waits on. Private members of Control are reached through reflection, and Values
 * flattens a loaded application into "path=value" lines so two applications compare line by line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using BrivaLor;
using Xunit;

// The terminal stand-in (stubs/terminal) on /dev/ttyUSB7 for the whole class; the test process needs
// LD_PRELOAD=stubs/terminal/bin/libptyshim.so for Mono's SerialPort (README).
public class TerminalFixture : IDisposable
{
    public const string Port = "/dev/ttyUSB7";
    public const string Password = "1234";
    /// <summary>
    /// CallerFilePath fills Source's argument with the path of this source file at build time, so
    /// Root is two directories above its folder, where the stubs directory is looked up.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Source()), "..", ".."));
    /// <summary>
    /// The process id keeps test runs in separate processes from sharing one directory.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "brivalor-tests-" + Process.GetCurrentProcess().Id);
    /// <summary>
    /// The ReceiveData test expects these lines back, joined by its delimiter.
    /// </summary>
    public readonly string[] Records = { "4710001,3,Tea", "4710002,1,Coffee", "4710003,12,Milk" };

    static string Source([CallerFilePath] string path = "") => path;

    public TerminalFixture()
    {
        Directory.CreateDirectory(Dir);
        // The records file must exist before the start script is given its path.
        File.WriteAllLines(Path.Combine(Dir, "records.txt"), Records);
        Script("start", Port + " " + Dir + " --password " + Password + " --records " + Path.Combine(Dir, "records.txt"));
    }

    public void Dispose()
    {
        // The process is stopped before the directory it uses is deleted.
        Script("stop", Dir);
        Directory.Delete(Dir, true);
    }

    static void Script(string name, string args)
    {
        // UseShellExecute false runs the script file directly with args as its arguments.
        using (Process p = Process.Start(new ProcessStartInfo(Path.Combine(Root, "stubs", "terminal", name), args) { UseShellExecute = false }))
        {
            // A non-zero exit fails the fixture, and with it every test of the class.
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, "stubs/terminal/" + name + " failed");
        }
    }

    public string PathOf(string name) => Path.Combine(Dir, name);
}

public class ControlTests : IClassFixture<TerminalFixture>
{
    readonly TerminalFixture terminal;
    readonly Control control = new Control();
    /// <summary>
    /// Each entry is "error message"; it is locked because events may be raised on another thread.
    /// </summary>
    readonly List<string> events = new List<string>();
    /// <summary>
    /// Set when a job ends; Run resets it before the next job.
    /// </summary>
    readonly ManualResetEventSlim ended = new ManualResetEventSlim();
    /// <summary>
    /// The error of the event that ended the last job.
    /// </summary>
    int error;

    public ControlTests(TerminalFixture terminal)
    {
        this.terminal = terminal;
        // The SendApplication theory writes a version into config, so removing it keeps that
        // setting out of later tests.
        File.Delete(terminal.PathOf("config"));
        // 115200 baud, no parity, 8 data bits, one stop bit.
        control.SerialPortSetting(TerminalFixture.Port, 115200, Parity.None, 8, StopBits.One);
        // The four events differ in their arguments; each handler keeps only the error, the
        // completed flag and the message.
        control.SendAPP_Event += (e, max, p, c, m) => Event(e, c, m);
        control.UploadAPP_Event += (e, n, c, m) => Event(e, c, m);
        control.SendLookup_Event += (e, max, p, c, m) => Event(e, c, m);
        control.ReceiveData_Event += (e, n, c, m) => Event(e, c, m);
    }

    void Event(int e, bool completed, string message)
    {
        lock (events)
            events.Add(e + " " + message);
        // A job ends on completion or on the first non-zero error, so an event with -7 and
        // completed false still releases the wait.
        if (completed || e != 0)
        {
            error = e;
            ended.Set();
        }
    }

    // Starts a job and waits for its end: the error it ended with (0 when completed).
    int Run(string started)
    {
        // The job starters return an empty string once a job has started; any other text fails
        // here and is shown.
        Assert.Equal("", started);
        // Waits at most 60 seconds; on a timeout the message names the last logged event.
        Assert.True(ended.Wait(60000), "no end after: " + events.LastOrDefault());
        // Without the reset a stale signal would end the next job's wait at once.
        ended.Reset();
        return error;
    }

    static object Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

    static object Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    // The application LoadSELSAVO reads from a file, as "path=value" lines, byte arrays in hex. Texts (16 bytes
    // and longer) count as the terminal shows them: up to 15 characters, up to the first NUL, without trailing
    // spaces (the writer sends 15 to 20 of their bytes, padded with spaces).
    static List<string> Values(string fn)
    {
        // A fresh Control keeps the loaded application apart from the control under test.
        Control reader = new Control();
        Assert.True((bool)Call(reader, "LoadSELSAVO", fn));
        List<string> lines = new List<string>();
        // The empty starting path makes every line begin with a dot, as in ".initial.Baudrate=2".
        Flatten("", Field(reader, "selsavoFile"), lines);
        return lines;
    }

    /// <summary>
    /// For example { 0x0A, 0xFF } gives "0A-FF".
    /// </summary>
    static string Hex(IEnumerable<byte> bytes) => BitConverter.ToString(bytes.ToArray());

    static void Flatten(string path, object value, List<string> into)
    {
        // Short arrays are kept whole; for a 20-byte text "Tea" followed by spaces, the first 15
        // bytes are cut at the first NUL and trailing spaces are dropped by reversing, skipping
        // and reversing back, giving "54-65-61".
        if (value is byte[] b)
            into.Add(path + "=" + (b.Length < 16 ? Hex(b) : Hex(b.Take(15).TakeWhile(x => x != 0).Reverse().SkipWhile(x => x == ' ').Reverse())));
        else if (value == null || value is string || value.GetType().IsPrimitive)
            into.Add(path + "=" + value);
        else if (value is IList list)
            for (int i = 0; i < list.Count; i++)
                Flatten(path + "[" + i + "]", list[i], into);
        else
            foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.Name.EndsWith("name"))
                    Flatten(path + "." + f.Name, f.GetValue(value), into);
    }

    // An application made by uploading an image of pseudo-random bytes from the terminal, where the scan mode
    // (high nibble of byte 20) and Ean128.Separate (byte 18818) hold values the writer makes.
    string UploadedApplication(string name, int seed)
    {
        byte[] image = new byte[32700];
        // A fixed seed gives the same image on every run.
        new Random(seed).NextBytes(image);
        image[20] &= 0x7F;
        image[18818] &= 0x01;
        // The terminal reads and writes its image as image.bin in the shared directory; after a
        // send the tests read what arrived there.
        File.WriteAllBytes(terminal.PathOf("image.bin"), image);
        string fn = terminal.PathOf(name);
        // The old file is removed so the assertions see only what this upload writes.
        File.Delete(fn);
        Assert.Equal(0, Run(control.UploadApplication(fn, TerminalFixture.Password)));
        return fn;
    }

    // Gives every flag of the application in fn (a bool, or a byte holding 0 or 1) a pseudo-random value and
    // saves it with Control's own writer: an upload read it, and a flag read from the wrong place would match.
    // Font sizes stay 0: an upload never reads them.
    static void ShuffleFlags(string fn, int seed)
    {
        Control writer = new Control();
        Assert.True((bool)Call(writer, "LoadSELSAVO", fn));
        // upload_file is set to fn before the save; the round-trip test then sends fn and expects
        // the shuffled flags back.
        typeof(Control).GetField("upload_file", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(writer, fn);
        Assert.True((bool)Call(writer, "SaveZAC_ToFile", Shuffle(Field(writer, "selsavoFile"), new Random(seed))));
    }

    static object Shuffle(object value, Random random)
    {
        if (value is bool)
            return random.Next(2) == 1;
        // Bytes above 1 are not flags and stay as they are; 0 or 1 become a random 0 or 1.
        if (value is byte b)
            return b <= 1 ? (byte)random.Next(2) : b;
        // byte[] is excluded so texts and tables keep their bytes.
        if (value is IList list && !(value is byte[]))
            for (int i = 0; i < list.Count; i++)
                list[i] = Shuffle(list[i], random);
        else if (value is ValueType && !value.GetType().IsPrimitive)
            foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.Name.Contains("font"))
                    f.SetValue(value, Shuffle(f.GetValue(value), random));
        return value;
    }

    /// <summary>
    /// The terminal's image must equal the first length bytes of the package built for that
    /// version, 32700 for VZ9K and 30000 for V106.
    /// </summary>
    [Theory]
    [InlineData("VZ9K", 32700)]
    [InlineData("V106", 30000)]
    public void SendApplication_GivesTheTerminalThePackageBuiltFromTheFile(string version, int length)
    {
        string fn = UploadedApplication("send-" + version + ".ZAC", 1);
        // The version goes into config before the send.
        File.WriteAllText(terminal.PathOf("config"), "version=" + version + "\n");

        Assert.Equal(0, Run(control.SendApplication(fn)));

        // ToArray copies the package so the rebuild below cannot change the array it is compared
        // with.
        byte[] package = ((byte[])Field(control, "package")).ToArray();
        Assert.Equal(package.Take(length).ToArray(), File.ReadAllBytes(terminal.PathOf("image.bin")));
        // a second build from the same settings gives the same package (Inter25 and Matrix25 start/stop)
        Call(control, "MakePackage");
        Assert.Equal(package, (byte[])Field(control, "package"));
    }

    [Fact]
    public void UploadApplication_WritesAFileThatLoadsTheTerminalsValues()
    {
        string fn = UploadedApplication("upload.ZAC", 2);

        byte[] image = File.ReadAllBytes(terminal.PathOf("image.bin"));
        List<string> values = Values(fn);
        // Where the writer (Control.PackageRawdata.cs) puts them in the image.
        Assert.Contains(".startup.data_delimiter=" + Hex(image.Skip(18564).Take(2)), values);
        // The file holds these two settings as the image byte minus one; the byte cast wraps, so
        // an image byte of 0 would read as 255.
        Assert.Contains(".initial.Download_Interface=" + (byte)(image[18589] - 1), values);
        Assert.Contains(".initial.Baudrate=" + (byte)(image[18590] - 1), values);
        Assert.Contains(".lookup[1].key_field=" + image[3523 + 12150 + 122 + 2], values);
        Assert.Contains(".form[2].item[3].min=" + image[3523 + 2 * 1215 + 213 + 3], values);
        Assert.Contains(".menu[4].item[5].next=" + image[23 + 4 * 350 + 234 + 5], values);
    }

    [Fact]
    public void SaveZAC_ToAFileNotThereYet_WritesTheApplicationThere()
    {
        string source = UploadedApplication("source.ZAC", 4);
        Control writer = new Control();
        Assert.True((bool)Call(writer, "LoadSELSAVO", source));
        object file = Field(writer, "selsavoFile");
        string target = terminal.PathOf("saved.ZAC");
        File.Delete(target);
        // fullname points to a path that does not exist yet, so the save has to create the file.
        file.GetType().GetField("fullname").SetValue(file, target);

        Assert.True((bool)Call(writer, "SaveZAC_ToFile", file));

        // Compared through Values, which ignores the name fields that now differ.
        Assert.Equal(Values(source), Values(target));
    }

    [Fact]
    public void ArrayToPrompting_GivesTheTextOfTheFieldAtItsOffset()
    {
        // "4710001," is 8 bytes, so offset 8 with length 5 covers "Tea\0\0", and the text stops at
        // the first NUL.
        byte[] record = Encoding.ASCII.GetBytes("4710001,Tea\0\0,25");

        Assert.Equal("Tea", Call(control, "ArrayToPrompting", record, 8, 5));
    }

    [Fact]
    public void UploadApplication_WithAWrongPassword_EndsWithError7()
    {
        string fn = terminal.PathOf("wrong.ZAC");

        // The wrong password ends the job with -7 and no file is written.
        Assert.Equal(-7, Run(control.UploadApplication(fn, "4321")));
        Assert.False(File.Exists(fn));
    }

    [Fact]
    public void SendApplication_ThenUpload_GivesBackTheSameApplication()
    {
        string sent = UploadedApplication("sent.ZAC", 3);
        // seed 29 makes neighbouring flags differ (Matrix25 TCD and VCD, code39 concatenation and check digit, ...)
        ShuffleFlags(sent, 29);
        Assert.Equal(0, Run(control.SendApplication(sent)));
        string back = terminal.PathOf("back.ZAC");
        File.Delete(back);

        Assert.Equal(0, Run(control.UploadApplication(back, TerminalFixture.Password)));

        List<string> expected = Values(sent), actual = Values(back);
        // Except works on distinct lines, so the count check catches extra or repeated lines in
        // the upload.
        Assert.Empty(expected.Except(actual));
        Assert.Equal(expected.Count, actual.Count);
    }

    [Fact]
    public void SendLookupTable_TheLinesArriveInOrder()
    {
        string[] lines = { "4710001,Tea,25", "4710002,Coffee,40", "4710003,Milk,18" };
        string fn = terminal.PathOf("lookup-in.txt");
        File.WriteAllLines(fn, lines);
        File.Delete(terminal.PathOf("lookup.txt"));

        Assert.Equal(0, Run(control.SendLookupTable(fn)));

        Assert.Equal(lines, File.ReadAllLines(terminal.PathOf("lookup.txt")));
        // Events are logged as "error message", so this needs a "Send package 4/4" event with
        // error 0.
        Assert.Contains("0 Send package 4/4", events);
    }

    [Fact]
    public void ReceiveData_WritesTheRecordsInTheChosenEncoding()
    {
        string fn = terminal.PathOf("data.txt");
        File.Delete(fn);

        Assert.Equal(0, Run(control.ReceiveData(fn, new byte[] { (byte)';' }, Control.DATA_ENCODING.Unicode_Big_Endian, false, true)));

        Encoding encoding = Encoding.BigEndianUnicode;
        // The file starts with the UTF-16 big-endian preamble FE FF, then
        // "4710001,3,Tea;4710002,1,Coffee;4710003,12,Milk;" with a delimiter after every record,
        // the last included.
        byte[] expected = encoding.GetPreamble().Concat(encoding.GetBytes(string.Join(";", terminal.Records) + ";")).ToArray();
        // the file is written once the job has ended
        for (int i = 0; i < 50 && (!File.Exists(fn) || new FileInfo(fn).Length < expected.Length); i++)
            Thread.Sleep(100);
        Assert.Equal(expected, File.ReadAllBytes(fn));
    }
}
