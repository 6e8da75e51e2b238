using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

// Starts the update server stand-in (stubs/ftp/server.py, 127.0.0.1:21) for the tests and stops it after them.
// The tests work in their bin folder, where Windows paths such as C:\Calverio_Update\... become file names.
public sealed class FtpServer : IDisposable
{
    public static readonly string Root = Path.GetFullPath(Path.Combine(Here(), "..", ".."));
    public static readonly string Served = Path.Combine(Root, "stubs", "ftp", "files", "fw", "software");
    private readonly Process server;

    public FtpServer()
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(Root, "stubs", "ftp", "server.py") + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        });
        server.ErrorDataReceived += (s, e) => { };
        server.BeginErrorReadLine();
        if (server.StandardOutput.ReadLine() == null)
            throw new InvalidOperationException("the FTP server did not start");
    }

    private static string Here([CallerFilePath] string file = "") => Path.GetDirectoryName(file);

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
        server.Dispose();
    }
}
