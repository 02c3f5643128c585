/*
 * Makes sure a usable update manager exists, then starts it. Main first downloads the updater
 * installer to a temp file, runs it silently and waits for it to finish. Only then is the
 * installed executable checked against a minimum assembly version and launched. Every step catches
 * its own exceptions and shows them in a message box. A failed step yields false, and Main falls
 * back to whatever copy is already installed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace Ralnenex.Payclock.AutoRecoveryTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            string exe = GetUpdateManagerPath(); // Where upgrader is supposed to place UpdateManager.exe

            bool updated = UpdateTheUpdateManager(); // Download and silently install the latest UpdateManager
            // When the install succeeded, File.Exists is skipped but the version check still runs.
            // A missing or non-assembly file makes GetAssemblyName throw, which that check turns
            // into false, leading to the error below.
            if ((updated || File.Exists(exe)) && IsVersionHighEnough(exe)) { // Offline, an installed one that is new enough still runs
                LaunchUpdateManager(exe);
            } else {
                // Also reached after a download error box was already shown, so an offline machine
                // with an old copy sees two message boxes in a row.
                MessageBox.Show("Unable to launch the update manager. The installed version is too old or the UpdateManager " +
                                "is not installed on this system and was unable to download the correct version from the Internet.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static string GetUpdateManagerPath() {
            string sharedAppDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                                     @"Ralnenex Time Corporation\PayClock\Updater");
            return Path.Combine(sharedAppDirectory, "UpdateManager.exe");
        }

        private static bool IsVersionHighEnough(string exe) {
            bool passesVersionCheck = false;
            try {
                passesVersionCheck = (AssemblyName.GetAssemblyName(exe).Version >= new Version("1.0.0.12"));
            } catch(Exception ex) {
                MessageBox.Show("Error comparing UpdateManager versions: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return passesVersionCheck;
        }

        private static void LaunchUpdateManager(string exe) {
            try {
                // Launch the update manager - no need for us to hang around after that
                Process.Start(exe);
            } catch(Exception ex) {
                MessageBox.Show("Error launching the UpdateManager: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Return true if necessary stuff is updated, false on errors
        private static bool UpdateTheUpdateManager() {
            // Stays false unless the installer ran and exited with code zero. A download failure
            // skips the install entirely.
            bool updatedAndInstalled = false;
            try {
                string serverFilename = Helper.BuildFileUrl(Helper.UpdateManagerName, Helper.UpdaterFileName);
                string localFilename = Helper.BuildUpdateFilePath(Helper.UpdaterFileName);
                if (PerformDownload(serverFilename, localFilename)) {
                    Process install = new Process();
                    install.StartInfo.FileName = localFilename;
                    install.StartInfo.Arguments = "/silent";
                    install.Start();
                    // Blocking here is needed because Main inspects the installed executable right
                    // after this returns. It must not look before the installer has finished
                    // writing it.
                    install.WaitForExit();
                    // Refresh discards cached process information before ExitCode is read.
                    install.Refresh();
                    updatedAndInstalled = (install.ExitCode == 0);
                    install.Dispose();
                }
            } catch(Exception ex) {
                MessageBox.Show("Error updating the update manager: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return updatedAndInstalled;
        }

        private static bool PerformDownload(string fileUrl, string destinationFilename) {
            bool downloadSuccessful = false;
            WebClient downloader = null;

            try {
                // A URL that isn't absolute throws here, before the client exists, which is why
                // the finally block checks for null before disposing.
                Uri webAddress = new Uri(fileUrl);
                downloader = new WebClient();
                // Any network or file error lands in the catch, so the method reports false rather
                // than letting the exception reach Main.
                downloader.DownloadFile(webAddress, destinationFilename);
                downloadSuccessful = true;
            } catch (Exception ex) {
                MessageBox.Show("Error downloading the UpdateManager: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                try {
                    if (downloader != null) downloader.Dispose();
                } catch (Exception) {
                    // Ignored on purpose. Nothing else we can do.
                }
            }
            return downloadSuccessful;
        }
    }
}
