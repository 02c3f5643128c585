// Stand-in for UpdateManagerUpdater.exe and UpdateManager.exe, which are other programs.
// Run with /silent it plays the updater: it installs itself as UpdateManager.exe and exits 0, or 1 when it
// cannot install. Run otherwise it plays UpdateManager: it records its start in UpdateManager.log beside it.
using System;
using System.IO;
using System.Reflection;

namespace Ralnenex.Payclock.AutoRecoveryTool.Stubs
{
    static class Program
    {
        static int Main(string[] args)
        {
            string self = Assembly.GetExecutingAssembly().Location;
            if (args.Length > 0 && args[0] == "/silent") {
                try {
                    string installDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                                           @"Ralnenex Time Corporation\PayClock\Updater");
                    Directory.CreateDirectory(installDirectory);
                    File.Copy(self, Path.Combine(installDirectory, "UpdateManager.exe"), true);
                    return 0;
                } catch (Exception ex) {
                    Console.Error.WriteLine("Unable to install the UpdateManager: " + ex.Message);
                    return 1;
                }
            }
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "UpdateManager.log"),
                               "Started " + DateTime.Now.ToString("s") + Environment.NewLine);
            return 0;
        }
    }
}
