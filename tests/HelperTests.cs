/*
 * Checks two paths the updater relies on: the download URL of the x64 UpdateManager updater on the
 * update host, and a local path in the temp folder whose file name carries a timestamp.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Ralnenex.Payclock.AutoRecoveryTool.Tests
{
    public class HelperTests
    {
        [Fact]
        public void DownloadUrlAndLocalPathFollowTheUpdateRules()
        {
            // The expected URL names x64, so this test holds only in a 64-bit process, where
            // IntPtr is 8 bytes.
            Assert.Equal(8, IntPtr.Size);
            Assert.Equal("http://www.onlineupdate.example/UpdateManager/Updates/x64/UpdateManagerUpdater.exe",
                         Helper.BuildFileUrl(Helper.UpdateManagerName, Helper.UpdaterFileName));

            string path = Helper.BuildUpdateFilePath("UpdateManagerUpdater.exe");
            // GetTempPath ends in a separator, so one is appended to the directory name before
            // comparing.
            Assert.Equal(Path.GetTempPath(), Path.GetDirectoryName(path) + Path.DirectorySeparatorChar);
            Assert.Matches(new Regex(@"^UpdateManagerUpdater_\d{4}-\d{2}-\d{2}_\d{2}-\d{2}-\d{2}-(AM|PM)\.exe$"), Path.GetFileName(path));
        }
    }
}
