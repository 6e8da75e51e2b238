/*
 * Drives the Udpate class from AutoUpdate against the FTP server that the FtpServer fixture starts
 * once for the whole test class, covering the version check, info-file reads, downloads, size and
 * list queries, settings rows and the updater launch. The tests share the working folder and the
 * update-set file, so whatever one test writes there is what isUpdate reads in the next. Message
 * boxes raised by the code under test are answered by Answering's timer, so a test never waits on
 * a user. Private fields and the FtpClient type are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AutoUpdate;
using Mono.Data.Sqlite;
using Xunit;

// AutoUpdate's jobs through Udpate's own code against the update server stand-in. The served info file
// names Version 1.0.0.1 and the package RenraTro_Setup.msi.
public class UdpateTests : IClassFixture<FtpServer>
{
    const string server = "ftp://ftp.vendor.example/fw/software";
    const string user = "<ftp-user>";
    const string password = "<ftp-password>";
    const string package = "RenraTro_Setup.msi";
    /// <summary>
    /// The program-information file: WirteAppInformation writes its CALVERIO section, and isUpdate
    /// reads the Version key from it.
    /// </summary>
    const string updateSet = "C:\\Calverio_Update\\Update.set";

    // Runs the action while a timer gives each message box it shows the answer.
    static void Answering(DialogResult answer, Action action)
    {
        Timer timer = new Timer { Interval = 100 };
        // The WinForms timer ticks only while a message loop runs, which a modal box provides.
        // Each tick answers the first open form only; setting DialogResult closes a modal box, so
        // boxes shown one after another are each answered within about 100 ms.
        timer.Tick += (s, e) => { foreach (Form box in Application.OpenForms) { box.DialogResult = answer; break; } };
        timer.Start();
        // The timer is disposed even when the action throws, so it cannot answer a box in a later
        // test.
        try { action(); }
        finally { timer.Dispose(); }
    }

    [Theory]
    [InlineData("1.0.0.0", true)]
    [InlineData("1.0.0.1", false)]
    [InlineData("1.0.1.0", false)]
    [InlineData(null, true)]
    public void IsUpdateComparesTheInstalledVersionWithTheServedOne(string installed, bool expected)
    {
        if (installed == null)
            File.Delete(updateSet);     // no program information written yet
        else
            Config.ContentWrite("CALVERIO", "Version", installed, updateSet);
        Assert.Equal(expected, new Udpate().isUpdate());
    }

    [Fact]
    public void IsUpdateIsFalseWhenTheServerCannotBeReached()
    {
        Udpate update = new Udpate();
        // This replaces the private server address with port 1 on the loopback address, where
        // nothing answers. isUpdate must then return false rather than throw.
        typeof(Udpate).GetField("hostIP", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(update, "ftp://127.0.0.1:1/");
        Assert.False(update.isUpdate());
    }

    [Fact]
    public void InformationReadsTheServedInfoFile()
    {
        string served = File.ReadAllText(Path.Combine(FtpServer.Served, "Infomation.txt"));
        List<string> info = new List<string>();
        Assert.Equal("", new Udpate().Information(server + "/", user, password, "Infomation.txt", ref info));
        Assert.Equal(served, string.Concat(info));

        // FtpClient is created by name through reflection. Reflection stores a ref argument's
        // result back into the args array, which is why args[4] is read after Invoke.
        object ftp = Activator.CreateInstance(typeof(Udpate).Assembly.GetType("AutoUpdate.FtpClient"));
        MethodInfo information = ftp.GetType().GetMethod("Information");
        // With this user and password, and the file name spelt Information.txt, the read must
        // still return the text of Infomation.txt.
        object[] args = { server + "/", "AutoUpdate", "<FTP_PASSWORD>", "Information.txt", new List<string>() };
        Assert.Equal("", information.Invoke(ftp, args));
        Assert.Equal(served, string.Concat((List<string>)args[4]));

        args = new object[] { server + "/", user, "wrong", "Infomation.txt", new List<string>() };
        // A wrong password gives an error text that starts with "Are you connected" instead of the
        // empty string, and nothing is added to the list.
        Assert.StartsWith("Are you connected", (string)information.Invoke(ftp, args));
        Assert.Empty((List<string>)args[4]);

        // A character that straddles the 2048-byte reads comes out whole.
        byte[] text = Encoding.Default.GetBytes("a" + new string('\u6F22', 1000));
        // Where the default encoding is UTF-8, each of these characters takes three bytes,
        // starting at bytes 1, 4, 7 and so on. The one starting at byte 2047 therefore spans the
        // edge of the first 2048-byte read.
        File.WriteAllBytes(Path.Combine(FtpServer.Served, "Multibyte.txt"), text);
        try
        {
            // Both Udpate.Information and FtpClient.Information must rebuild the same text from
            // this file.
            info = new List<string>();
            new Udpate().Information(server + "/", user, password, "Multibyte.txt", ref info);
            args = new object[] { server + "/", user, password, "Multibyte.txt", new List<string>() };
            information.Invoke(ftp, args);
            Assert.Equal(Encoding.Default.GetString(text), string.Concat(info));
            Assert.Equal(Encoding.Default.GetString(text), string.Concat((List<string>)args[4]));
        }
        finally { File.Delete(Path.Combine(FtpServer.Served, "Multibyte.txt")); }
    }

    [Fact]
    public void WirteAppInformationWritesTheFileIsUpdateReads()
    {
        Udpate update = new Udpate();
        Assert.True(update.WirteAppInformation(new Udpate.pcinfo()));
        // After a write, Install is ZAC, and ProjectName, Version and Path come from the running
        // program.
        Assert.Equal("ZAC", Config.ContentReader("CALVERIO", "Install", "", updateSet));
        Assert.Equal(Application.ProductName, Config.ContentReader("CALVERIO", "ProjectName", "", updateSet));
        Assert.Equal(update.Component_Version(), Config.ContentReader("CALVERIO", "Version", "", updateSet));
        Assert.Equal(Application.ExecutablePath, Config.ContentReader("CALVERIO", "Path", "", updateSet));
    }

    [Fact]
    public void DownloadFileShowsProgressAndSaveDownloadDataWritesTheServedBytes()
    {
        Udpate update = new Udpate();
        Label message = new Label();
        // Maximum is set to the served size, so Value reaching Maximum shows that every byte was
        // counted.
        ProgressBar progress = new ProgressBar { Maximum = (int)update.GetFileSize(package, server, user, password) };
        Assert.True(update.downloadFile(server, package, user, password, ref message, progress, 0));
        Assert.Equal(progress.Maximum, progress.Value);
        update.Save_download_data(ref message, package);
        // The saved copy under C:\Calverio_Update must match the served package byte for byte.
        Assert.Equal(File.ReadAllBytes(Path.Combine(FtpServer.Served, package)), File.ReadAllBytes("C:\\Calverio_Update\\" + package));
    }

    [Fact]
    public void ExitUpdateConfirmedStopsTheDownloadWithNothingToSave()
    {
        Udpate update = new Udpate();
        Label message = new Label();
        bool done = true;
        // With the static ExitUpdate flag set, answering OK stops downloadFile, which then returns
        // false. Because the flag is static, it is cleared straight after so that other tests
        // download normally.
        Udpate.ExitUpdate = true;
        Answering(DialogResult.OK, () => done = update.downloadFile(server, package, user, password, ref message, new ProgressBar(), 0));
        Udpate.ExitUpdate = false;
        Assert.False(done);
        update.Save_download_data(ref message, package);
        // With nothing downloaded by this instance, Save_download_data only reports this text
        // through the label.
        Assert.Equal("No File was Downloaded Yet!", message.Text);
    }

    [Fact]
    public void GetFileSizeAndGetFileListAnswerForTheServedFiles()
    {
        Udpate update = new Udpate();
        // Sorting keeps names and sizes at the same index, and using files[2] needs at least three
        // served files. The three GetFileSize overloads give one file's size, the sum for a list,
        // and the sum over every served file.
        string[] files = Directory.GetFiles(FtpServer.Served).Select(Path.GetFileName).OrderBy(f => f).ToArray();
        long[] sizes = files.Select(f => new FileInfo(Path.Combine(FtpServer.Served, f)).Length).ToArray();
        Assert.Equal(files, update.GetFileList(server, user, password).OrderBy(f => f));
        Assert.Equal(sizes[2], update.GetFileSize(files[2], server, user, password));
        Assert.Equal(sizes[0] + sizes[2], update.GetFileSize(new[] { files[0], files[2] }, server, user, password));
        Assert.Equal(sizes.Sum(), update.GetFileSize(server, user, password));
    }

    [Fact]
    public void UpdateCommSettingsInsertsTheRowThenUpdatesIt()
    {
        string settings = Path.Combine(Path.GetTempPath(), "AutoUpdate.Tests.settings.dat");
        // The test works on a temporary copy, so the settings.dat in the working folder stays as
        // it was.
        File.Copy("settings.dat", settings, true);
        Udpate update = new Udpate();
        Answering(DialogResult.OK, () => update.UpdateCommSettings(new List<string> { "COM3", "9600" }, settings, "AppSettings"));
        // The items are joined into one Content value with the character 0x03 between them. The
        // second call with the same Name replaces that value, so exactly one row remains.
        Assert.Equal(new[] { "COM3\x03" + "9600" }, Rows(settings));
        Answering(DialogResult.OK, () => update.UpdateCommSettings(new List<string> { "COM4" }, settings, "AppSettings"));
        Assert.Equal(new[] { "COM4" }, Rows(settings));
        File.Delete(settings);
    }

    static string[] Rows(string file)
    {
        List<string> rows = new List<string>();
        using (SqliteConnection db = new SqliteConnection("Data Source=" + file))
        {
            db.Open();
            // Content is stored as bytes and decoded with the default encoding. Returning every
            // matching row lets a duplicate insert show up as a second element.
            SqliteCommand command = new SqliteCommand("SELECT Content FROM SETTINGS WHERE Name = 'AppSettings'", db);
            using (SqliteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                    rows.Add(Encoding.Default.GetString((byte[])reader[0]));
        }
        return rows.ToArray();
    }

    [Fact]
    public void RunUpdateWritesTheUpdaterThenStartsIt()
    {
        string updater = "C:\\Calverio_Update\\Udpdate Software.exe";
        // This stale file has other content, so the byte comparison below proves that RunUpdate
        // wrote the embedded updater over it.
        File.WriteAllText(updater, "an older updater");
        File.Delete("Updater.log");
        // Mono starts C:\Calverio_Update\Udpdate Software.exe as /Calverio_Update/Udpdate Software.exe, while the
        // file is written under its Windows name in the working folder: a link joins the two (README).
        Directory.CreateDirectory("/Calverio_Update");
        // -sfn replaces a link left behind by an earlier run.
        System.Diagnostics.Process.Start("ln", "-sfn \"" + Path.Combine(Environment.CurrentDirectory, updater) + "\" \"/Calverio_Update/Udpdate Software.exe\"").WaitForExit();

        Assert.Equal("Success", new Udpate().RunUpdate());
        // The written updater must be exactly the Updater.exe built under AutoUpdate/obj/built.
        Assert.Equal(File.ReadAllBytes(Path.Combine(FtpServer.Root, "AutoUpdate", "obj", "built", "Updater.exe")), File.ReadAllBytes(updater));
        // The updater runs as a separate process, so its log is polled for up to 10 s (100 × 100
        // ms) until the text ends with a newline. A single "started" line means it ran once, with
        // no arguments.
        for (int i = 0; i < 100 && !(File.Exists("Updater.log") && File.ReadAllText("Updater.log").EndsWith("\n")); i++)
            System.Threading.Thread.Sleep(100);
        Assert.Equal("started", File.ReadAllLines("Updater.log").Single());
    }
}
