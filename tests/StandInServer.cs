/*
 * Starts the stub UpdateServer.exe under mono on a free port, serving its default www folder or a
 * given one, and kills it on Dispose. Clients reach it by using Proxy as their HTTP proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Ralnenex.Payclock.AutoRecoveryTool.Tests
{
    // Runs the stand-in update server (stubs/UpdateServer) on a free port of this machine until disposed
    sealed class StandInServer : IDisposable
    {
        /// <summary>
        /// The test output sits four levels below the repository root, the same depth as
        /// bin/Debug/net48 under a project folder.
        /// </summary>
        public static readonly string RepositoryDirectory =
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        public readonly int Port;
        private readonly Process server;

        public StandInServer(string folder = null)
        {
            // Binding port 0 makes the system choose a free loopback port, which is read and then
            // released so the server can listen on it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("mono") {
                Arguments = "\"" + Path.Combine(RepositoryDirectory, "stubs", "UpdateServer", "bin", "Debug", "net48", "UpdateServer.exe") +
                            "\" " + Port + (folder == null ? "" : " \"" + folder + "\""),
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            server.StandardOutput.ReadLine(); // It names its folder once it listens
        }

        public string Proxy
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }
}
