// Stand-in for the vendor's separate updater program ("Udpdate Software.exe"), which is not in this repo.
// AutoUpdate embeds it as Resources.Update_Software and Update_Software_v1_0; RunUpdate and showUpdate write it out
// and start it. All it does is what can be seen here: it appends "started" and its arguments to Updater.log beside
// itself, then exits.
using System;
using System.IO;

static class Updater
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.log"), ("started " + string.Join(" ", args)).TrimEnd() + Environment.NewLine);
    }
}
