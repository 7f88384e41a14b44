/*
 * Tests UpdateChecker.checkVersion against a local Python HTTP server, started from
 * stubs/update_server.py and reached as the process-wide web proxy. Each test writes the local
 * version to cfgdata/update/now/version.key and the server's version to server.key, which the
 * script gets along with the port. checkVersion is found by name in the assembly holding
 * thuks_config and invoked by reflection, with message boxes closed and counted. The tests compare
 * the returned flag, the box count and the file left in cfgdata/update/tmp.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace GameConfig.Tests
{
    public class UpdateCheckerTests
    {
        /// <summary>
        /// Runs checkVersion against the stand-in update server, offering serverVersion, reached as
        /// the HTTP proxy; returns its result and the number of message boxes it showed.
        /// </summary>
        private static Tuple<bool, int> CheckVersion(WorkDir dir, string nowVersion, string serverVersion)
        {
            Directory.CreateDirectory(dir.File("cfgdata/update/now"));
            Directory.CreateDirectory(dir.File("cfgdata/update/tmp"));
            if (nowVersion != null)
            {
                File.WriteAllText(dir.File("cfgdata/update/now/version.key"), nowVersion + "\r\n");
            }
            File.WriteAllText(dir.File("server.key"), serverVersion + "\r\n");

            // Binding port 0 lets the system choose a free port. The listener is stopped at once
            // so the server script can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output directory until it finds a folder holding
            // stubs/update_server.py.
            while (!File.Exists(Path.Combine(root, "stubs/update_server.py")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            using (Process server = Process.Start(new ProcessStartInfo("python3",
                Path.Combine(root, "stubs/update_server.py") + " " + dir.File("server.key") + " " + port) { UseShellExecute = false }))
            {
                try
                {
                    // Waits up to five seconds until the server accepts a TCP connection, so
                    // checkVersion does not run before it listens.
                    Assert.True(Reflect.PumpUntil(() =>
                    {
                        try { using (new TcpClient("127.0.0.1", port)) return true; }
                        catch (SocketException) { return false; }
                    }));
                    // Every WebRequest that uses the default proxy now goes to this server,
                    // whatever host checkVersion names.
                    WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);

                    object checker = Activator.CreateInstance(typeof(thuks_config).Assembly.GetType("GameConfig.UpdateChecker"));
                    bool result = false;
                    int boxes = Reflect.DismissingMessageBoxes(() => result = (bool)Reflect.Call(checker, "checkVersion"));
                    return Tuple.Create(result, boxes);
                }
                finally
                {
                    // Runs in finally so the server process ends even when an assertion or
                    // checkVersion fails.
                    server.Kill();
                }
            }
        }

        [Fact]
        public void SameVersionOnTheServerIsNoUpdate()
        {
            using (var dir = new WorkDir())
            {
                Assert.Equal(Tuple.Create(false, 0), CheckVersion(dir, "1.00", "1.00"));
                // With equal versions nothing is announced, but the server's version.key text
                // still lands in the tmp folder unchanged.
                Assert.Equal("1.00\r\n", File.ReadAllText(dir.File("cfgdata/update/tmp/version.key")));
            }
        }

        [Fact]
        public void OtherVersionOnTheServerIsAnUpdateAndIsAnnounced()
        {
            using (var dir = new WorkDir())
            {
                Assert.Equal(Tuple.Create(true, 1), CheckVersion(dir, "1.00", "1.01"));
            }
        }

        [Fact]
        public void MissingLocalVersionFileIsReportedAndTheServerIsNotAsked()
        {
            using (var dir = new WorkDir())
            {
                Assert.Equal(Tuple.Create(false, 1), CheckVersion(dir, null, "1.01"));
                // With no local version file, one box is shown and tmp/version.key is never
                // written.
                Assert.False(File.Exists(dir.File("cfgdata/update/tmp/version.key")));
            }
        }
    }
}
