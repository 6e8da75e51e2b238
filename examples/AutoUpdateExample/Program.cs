using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AutoUpdate;

// Runs AutoUpdate's jobs against the update server (stubs/ftp on this machine): writes this program's
// information, checks for an update, downloads the package the server names with a progress bar and saves it,
// and writes a settings row into settings.dat. The message box that UpdateCommSettings shows closes by itself.
class Program
{
    const string server = "ftp://ftp.vendor.example/fw/software";
    const string user = "<ftp-user>";
    const string password = "<ftp-password>";

    [STAThread]
    static void Main()
    {
        Udpate update = new Udpate();
        Console.WriteLine("WirteAppInformation: " + update.WirteAppInformation(new Udpate.pcinfo()));
        Console.WriteLine("isUpdate: " + update.isUpdate());

        List<string> info = new List<string>();
        update.Information(server + "/", user, password, "Infomation.txt", ref info);
        string package = "";
        foreach (string line in string.Concat(info).Split(new string[] { "\r\n" }, StringSplitOptions.None))
            if (line.StartsWith("Install Project"))
                package = line.Split('=')[1].Trim();

        Form form = new Form { Text = "AutoUpdate example", Width = 360, Height = 120 };
        Label message = new Label { Dock = DockStyle.Fill };
        ProgressBar progress = new ProgressBar { Dock = DockStyle.Bottom };
        form.Controls.Add(message);
        form.Controls.Add(progress);
        form.Show();
        progress.Maximum = (int)update.GetFileSize(package, server, user, password);
        Console.WriteLine("downloadFile " + package + ": " + update.downloadFile(server, package, user, password, ref message, progress, 0));
        Console.WriteLine("progress " + progress.Value + "/" + progress.Maximum + ", \"" + message.Text.Replace("\r\n", " ") + "\"");
        update.Save_download_data(ref message, package);
        Console.WriteLine("saved as " + Path.GetFullPath("C:\\Calverio_Update\\" + package));

        Timer closer = new Timer { Interval = 1000 };
        closer.Tick += (s, e) => { foreach (Form box in Application.OpenForms) if (box != form) { box.Close(); break; } };
        closer.Start();
        string settings = Path.Combine(Application.StartupPath, "settings.dat");
        update.UpdateCommSettings(new List<string> { "COM3", "115200", package }, settings, "AppSettings");
        closer.Stop();
        Console.WriteLine("UpdateCommSettings: row AppSettings written to " + settings);
        form.Close();
    }
}
