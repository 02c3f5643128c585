/*
 * Supplies the fixed names and codes for the updater download. It also builds a timestamped path
 * in the temp folder to save the download to, and a download URL whose folder follows the
 * process's pointer size.
 */
using System;
using System.IO;

namespace Ralnenex.Payclock.AutoRecoveryTool
{
    public static class Helper
    {
        public const int UMApplicationCode = 7;
        public const string UpdateManagerName = "UpdateManager";

        public static string UpdaterFileName
        {
            get { return "UpdateManagerUpdater.exe"; }
        }

        public static int ProgramCode
        {
            get { return 1; }
        }

        public static string BuildUpdateFilePath(string filename)
        {
            // GetTempPath ends in a separator, so plain concatenation works. A time of 2:05:09 PM
            // stamps as 02-05-09-PM; the tt suffix keeps morning and afternoon names apart on the
            // 12-hour clock.
            return Path.GetTempPath() +
                      Path.GetFileNameWithoutExtension(filename) +
                      string.Format("_{0:yyyy-MM-dd_hh-mm-ss-tt}", DateTime.Now) +
                      Path.GetExtension(filename);
        }

        public static string BuildFileUrl(string appCode, string filename)
        {
            string serverSubDirectory = (IntPtr.Size == 8) ? "x64" : "x86"; // Depends if running as a 64 or 32 bit process
            return string.Format("http://www.onlineupdate.example/{0}/Updates/{1}/{2}",
                                 appCode, serverSubDirectory, filename);
        }
    }
}
