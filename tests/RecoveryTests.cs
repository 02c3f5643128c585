/*
 * Runs AutoRecoveryTool.exe under mono, with http_proxy pointing at a StandInServer, and watches
 * the install folder under CommonApplicationData. The UpdateManager.exe installed there appends a
 * line to UpdateManager.log when started, so that file's existence shows it ran. xdotool finds
 * error dialogs by title and answers them. The first test reuses its first run's install for a
 * second run with the server gone. The second test expects an error and no start, first with an
 * empty server folder and then with the folder old.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Ralnenex.Payclock.AutoRecoveryTool.Tests
{
    // These runs share the install folder, so they stay in one class and never run in parallel
    public class RecoveryTests
    {
        private static readonly string InstallDirectory =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Ralnenex Time Corporation", "PayClock", "Updater");
        private static readonly string StartRecord = Path.Combine(InstallDirectory, "UpdateManager.log");

        [Fact]
        public void RecoveryInstallsAndStartsTheUpdateManager()
        {
            StandInServer server = new StandInServer();
            using (server) {
                Process tool = StartTool(server);
                Assert.True(tool.WaitForExit(60000), "AutoRecoveryTool did not exit");
                Assert.Equal(new Version("1.0.0.12"), AssemblyName.GetAssemblyName(Path.Combine(InstallDirectory, "UpdateManager.exe")).Version);
                Assert.True(WaitFor(() => File.Exists(StartRecord)), "UpdateManager was not started");
            }

            // With the server gone, the installed UpdateManager still starts once the download error is closed
            File.Delete(StartRecord);
            // keepInstall leaves the first run's install in place, and the disposed server's port
            // no longer answers, so the download fails.
            Process offline = StartTool(server, true);
            try {
                // Focuses the window titled exactly Error and presses Return; WaitFor retries
                // until xdotool finds such a window.
                Assert.True(WaitFor(() => Xdotool("search --name ^Error$ windowfocus --sync key Return")), "No download error dialog");
                Assert.True(WaitFor(() => File.Exists(StartRecord)), "The installed UpdateManager was not started offline");
            } finally {
                if (!offline.HasExited) offline.Kill();
                offline.WaitForExit();
            }
        }

        [Fact]
        public void FailuresShowAnErrorAndStartNoUpdateManager()
        {
            // With no files in the folder, every file request gets a 404 while the web service
            // still answers from the catalog.
            string emptyFolder = Path.Combine(Path.GetTempPath(), "AutoRecoveryToolEmptyServer");
            Directory.CreateDirectory(emptyFolder);
            string oldUpdaterFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "old");
            foreach (string folder in new[] { emptyFolder, oldUpdaterFolder }) {
                using (StandInServer server = new StandInServer(folder)) {
                    Process tool = StartTool(server);
                    try {
                        Assert.True(WaitFor(() => Xdotool("search --name ^Error$")), "No error dialog with " + folder);
                        // StartTool removed the whole install folder, so a start record here could
                        // only come from this run.
                        Assert.False(File.Exists(StartRecord), "UpdateManager was started with " + folder);
                    } finally {
                        if (!tool.HasExited) tool.Kill(); // An exited tool must not hide the failed check
                        // Waiting for the exit lets the process end before the next loop pass
                        // deletes the install folder.
                        tool.WaitForExit();
                    }
                }
            }
        }

        // Starts AutoRecoveryTool as the README does, from an empty install folder unless told to keep it
        private static Process StartTool(StandInServer server, bool keepInstall = false)
        {
            // Deleting the folder also removes UpdateManager.log, so any later start record comes
            // from this run.
            if (!keepInstall && Directory.Exists(InstallDirectory)) Directory.Delete(InstallDirectory, true);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(StandInServer.RepositoryDirectory, "src", "bin", "Debug", "net48", "AutoRecoveryTool.exe") + "\"");
            start.UseShellExecute = false;
            // The tool's requests still name the update server's host; the proxy setting sends
            // them to this server's port.
            start.EnvironmentVariables["http_proxy"] = server.Proxy;
            // MONO_IOMAP=all makes mono ignore case and accept backslashes in file paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        private static bool Xdotool(string arguments)
        {
            // Succeeds only when xdotool exits 0, which a search does when a matching window
            // exists; the output is read to the end before waiting so the pipe cannot fill and
            // stall it.
            Process search = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            search.StandardOutput.ReadToEnd();
            search.WaitForExit();
            return search.ExitCode == 0;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 300 times with 100 ms pauses, about 30 seconds, then gives up.
            for (int i = 0; i < 300; i++) {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return false;
        }
    }
}
