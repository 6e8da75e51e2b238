using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using BrivaLor;

// Runs each job of BrivaLor.Control against a terminal on a serial port and prints its events:
//   BrivaLorExample.exe [port] [work folder] [upload password]
// backup.ZAC gets the terminal's application, which is then sent back and uploaded again as again.ZAC;
// a wrong password is tried; lookup.txt (written here) is sent; the terminal's records go to data.txt;
// a last upload is cancelled.
class Program
{
    static AutoResetEvent done = new AutoResetEvent(false);

    static void Show(string job, int error, int progress, int maximum, bool completed, string message)
    {
        // progress events: the first, every 100th and the last only
        if (completed || error != 0 || progress <= 1 || progress % 100 == 0 || progress == maximum)
            Console.WriteLine("{0}: error {1}, {2}{3}", job, error, message, completed ? " (completed)" : "");
        if (completed || error != 0)
            done.Set();
    }

    static void Run(string job, string started)
    {
        Console.WriteLine("== " + job);
        if (started != "")
            Console.WriteLine(job + ": not started: " + started);
        else if (!done.WaitOne(60000))
            Console.WriteLine(job + ": no end within 60 s");
    }

    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "/dev/ttyUSB0";
        string dir = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
        string password = args.Length > 2 ? args[2] : "";
        Directory.CreateDirectory(dir);
        Control control = new Control();

        List<string> names = new List<string>();
        control.GetSerialPortNames(ref names);
        Console.WriteLine("serial ports: " + string.Join(" ", names));
        control.SerialPortSetting(port, 115200, Parity.None, 8, StopBits.One);

        control.SendAPP_Event += (e, max, p, c, m) => Show("send application", e, p, max, c, m);
        control.UploadAPP_Event += (e, n, c, m) => Show("upload application", e, n, 327, c, m);
        control.SendLookup_Event += (e, max, p, c, m) => Show("send lookup", e, p, max, c, m);
        control.ReceiveData_Event += (e, n, c, m) => Show("receive data", e, n, n, c, m);

        string backup = Path.Combine(dir, "backup.ZAC"), again = Path.Combine(dir, "again.ZAC");
        File.Delete(backup);
        File.Delete(again);
        Run("upload application to " + backup, control.UploadApplication(backup, password));
        Run("send application " + backup, control.SendApplication(backup));
        Run("upload application to " + again, control.UploadApplication(again, password));
        Run("upload application with a wrong password", control.UploadApplication(Path.Combine(dir, "wrong.ZAC"), password + "x"));

        string lookup = Path.Combine(dir, "lookup.txt");
        File.WriteAllLines(lookup, new string[] { "4710001,Tea,25", "4710002,Coffee,40", "4710003,Milk,18" });
        Run("send lookup " + lookup, control.SendLookupTable(lookup));

        string data = Path.Combine(dir, "data.txt");
        Run("receive data to " + data, control.ReceiveData(data, new byte[] { 0x0D, 0x0A }, Control.DATA_ENCODING.UTF8, false, true));
        // the file is written once the transfer has ended
        for (int i = 0; i < 50 && !File.Exists(data); i++)
            Thread.Sleep(100);
        Thread.Sleep(200);
        Console.WriteLine("data.txt:");
        Console.Write(File.Exists(data) ? File.ReadAllText(data) : "(none)\n");

        Console.WriteLine("== upload application, cancelled after a moment");
        control.UploadApplication(Path.Combine(dir, "cancelled.ZAC"), password);
        Thread.Sleep(500);
        control.Cancel();
        if (!done.WaitOne(10000))
            Console.WriteLine("cancel: no end within 10 s");
    }
}
