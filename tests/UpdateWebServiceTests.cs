/*
 * Calls UpdateWebService against a StandInServer whose SOAP answers come from catalog.txt beside
 * the stub server. xUnit builds a new instance per test, so each test gets its own server and
 * client and disposes the server afterwards. The expected file names, versions, times and news are
 * values the catalog must hold for Helper.ProgramCode and Helper.UMApplicationCode.
 */
using System;
using System.Net;
using System.Threading;
using Ralnenex.Payclock.AutoRecoveryTool.UpdateService;
using Xunit;

namespace Ralnenex.Payclock.AutoRecoveryTool.Tests
{
    // UpdateWebService at its URL from Settings, reaching the stand-in update web service through the proxy setting
    public class UpdateWebServiceTests : IDisposable
    {
        private readonly StandInServer server = new StandInServer();
        private readonly UpdateWebService service = new UpdateWebService();

        public UpdateWebServiceTests()
        {
            // The proxy sends the request for the service's own URL to the local server, which
            // answers by path alone.
            service.Proxy = new WebProxy(server.Proxy);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void ApplicationUpdateAvailableOffersOnlyANewerRelease()
        {
            // filename is a ref parameter; on UpdateAvailable the server replaces it with the
            // newest release's file name.
            string filename = null;
            Assert.Equal(ApplicationUpdateResult.UpdateAvailable,
                         service.ApplicationUpdateAvailable("1.0.0.11", "", Helper.ProgramCode, Helper.UMApplicationCode, true, ref filename));
            Assert.Equal(Helper.UpdaterFileName, filename);

            filename = "sent.exe";
            Assert.Equal(ApplicationUpdateResult.UpdateNotAvailable,
                         service.ApplicationUpdateAvailable("1.0.0.12", "", Helper.ProgramCode, Helper.UMApplicationCode, true, ref filename));
            Assert.Equal("sent.exe", filename);
        }

        [Fact]
        public void GetLatestInstallerDownloadUrlPointsAtTheServedUpdater()
        {
            DateTime uploadTime = DateTime.MinValue;
            string buildVersion = null;
            // false for isX86 selects the x64 releases, matching the x64 URL that BuildFileUrl
            // gives.
            string url = service.GetLatestInstallerDownloadUrl(Helper.ProgramCode, Helper.UMApplicationCode, false, ref uploadTime, ref buildVersion);
            Assert.Equal(Helper.BuildFileUrl(Helper.UpdateManagerName, Helper.UpdaterFileName), url);
            // UploadTime and BuildVersion are replaced by the newest x64 release's upload time and
            // version.
            Assert.Equal(new DateTime(2026, 11, 30, 10, 0, 0), uploadTime);
            Assert.Equal("1.0.0.12", buildVersion);
        }

        [Fact]
        public void GetNewsAndAlertsGivesTheNewsOfTheApplication()
        {
            // News comes from the newest release of any platform for the program and application
            // codes.
            Assert.Equal("UpdateManager 1.0.0.12 is available.",
                         service.GetNewsAndAlerts("1.0.0.11", "", Helper.ProgramCode, Helper.UMApplicationCode));
        }

        [Fact]
        public void GetLatestUpgradeOffersTheNewestReleaseOfTheMajorVersion()
        {
            string filename = null, version = null;
            // Major version 1 selects the newest release whose major version is 1, here 1.0.0.12.
            Assert.Equal(ApplicationUpdateResult.UpdateAvailable,
                         service.GetLatestUpgrade(1, Helper.ProgramCode, Helper.UMApplicationCode, true, ref filename, ref version));
            Assert.Equal(Helper.UpdaterFileName, filename);
            Assert.Equal("1.0.0.12", version);
        }

        [Fact]
        public void AsyncCallRaisesCompletedWithTheSameResult()
        {
            GetNewsAndAlertsCompletedEventArgs completed = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handler can run on another thread, so done tells the waiting test thread that
            // completed has been set.
            service.GetNewsAndAlertsCompleted += (sender, e) => { completed = e; done.Set(); };
            service.GetNewsAndAlertsAsync("1.0.0.11", "", Helper.ProgramCode, Helper.UMApplicationCode);
            Assert.True(done.WaitOne(30000), "GetNewsAndAlertsCompleted was not raised");
            // A synchronous call with the same arguments must give the same news as the completed
            // async call.
            Assert.Equal(service.GetNewsAndAlerts("1.0.0.11", "", Helper.ProgramCode, Helper.UMApplicationCode), completed.Result);
        }
    }
}
