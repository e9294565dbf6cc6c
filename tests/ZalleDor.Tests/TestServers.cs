/*
 * Provides one HTTP server and one FTP server for the whole run, shared by every test class in the
 * "Program" collection through ProgramCollection. The HTTP server answers each request from the
 * Pages dictionary on a background thread. The FTP server is a python3 pyftpdlib process that
 * writes into FtpDir. Reset points the program's static settings back at both servers and the
 * DataDir folder before each test. Tests run one at a time, as set on this line, because the
 * program keeps its state in static fields.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalleDor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// xUnit builds one TestServers for all classes marked [Collection("Program")] and disposes it
    /// after the last of them.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<TestServers>
    {
    }

    /// <summary>
    /// Serves the member pages that a test writes into Pages on 127.0.0.1, runs Debian's pyftpdlib
    /// on 127.0.0.1 as the club's FTP server, and points the program's settings at both.
    /// </summary>
    public class TestServers : IDisposable
    {
        /// <summary>
        /// Keys are request paths without the leading slash. The HTTP thread reads this dictionary
        /// under a lock.
        /// </summary>
        public readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
        /// <summary>
        /// DataDir holds settings and written files, and FtpDir is the FTP server's root.
        /// </summary>
        public readonly string DataDir = NewFolder();
        public readonly string FtpDir = NewFolder();
        /// <summary>
        /// FreePort picks each port once for the whole run.
        /// </summary>
        private readonly int httpPort = FreePort();
        private readonly int ftpPort = FreePort();
        private readonly HttpListener listener = new HttpListener();
        private readonly Process ftpServer;

        public TestServers()
        {
            listener.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            listener.Start();
            // The thread runs in the background, so it does not keep the process alive after the
            // tests.
            new Thread(Serve) { IsBackground = true }.Start();
            // -w allows writes and -d sets the root to FtpDir. -u and -P give the login
            // club/secret, which Reset also sets.
            ftpServer = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + ftpPort + " -w -d " + FtpDir + " -u club -P secret") { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is redirected and read asynchronously, so the server's log output is
            // drained instead of filling the pipe.
            ftpServer.BeginErrorReadLine();
            // Waits up to 100 tries of 100 ms each, about 10 seconds, for the FTP port to accept a
            // connection. After that the tests go on regardless.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", ftpPort).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public string Url(string page) => "http://127.0.0.1:" + httpPort + "/" + page;

        /// <summary>
        /// Puts the program's state back to an empty history, no filters, and uploads to the test
        /// FTP server from a data folder of the test's own.
        /// </summary>
        public void Reset(params string[] callsAndUrls)
        {
            // This restores the shared data folder that SettingsTests may have redirected.
            MainWorker.userPathSettings = DataDir;
            // Zeroing the counter and the QSO history restarts the rolling rate window that
            // ParseUploads uses.
            MainWorker.UploadCounter = 0;
            Array.Clear(MainWorker.PreviousQSOCount, 0, MainWorker.PreviousQSOCount.Length);
            MainWorker.ContestOnlineScoreLink = Url("scoreboard");
            WebContestStatusUploader.GroupName = "Test Club";
            WebContestStatusUploader.TitleFilter = "";
            WebContestStatusUploader.DateFilter = "";
            WebContestStatusUploader.ClosingNow = false;
            WebContestStatusUploader.Cluttered = false;
            WebContestStatusUploader.URL = "ftp://127.0.0.1:" + ftpPort;
            WebContestStatusUploader.UserName = "club";
            WebContestStatusUploader.Password = "secret";
            WebContestStatusUploader.FileNameOnWebsite = "totals.html";
            WebContestStatusUploader.UploadDataFile = true;
            WebContestStatusUploader.DataFileFileName = "";
            // Arguments come in call and URL pairs. Integer division drops an odd last argument,
            // and no arguments leave an empty member list.
            MainWorker.CallCounter = callsAndUrls.Length / 2;
            for (int i = 0; i < MainWorker.CallCounter; i++)
            {
                MainWorker.Calls[i] = callsAndUrls[2 * i];
                MainWorker.URLs[i] = callsAndUrls[2 * i + 1];
            }
        }

        /// <summary>
        /// Builds an HTML status page with labelled figures and a "Status as of" time in yyyy-MM-dd
        /// HH:mm:ss.
        /// </summary>
        public static string HtmlPage(string title, DateTime at, int score, int qsos, int rate20, int rate60, string freq) =>
            "<html><head><title>" + title + "</title></head><body>\n<p>Total Score = " + score + "</p>\n<p>Total Contacts = " + qsos +
            "</p>\n<p>QSOs / Hour Last 20 Minutes = " + rate20 + "</p>\n<p>QSOs / Hour Last 60 Minutes = " + rate60 +
            "</p>\n<p><span>Current Frequency:</span> " + freq + "</p>\n<p>Status as of:<br/>" + at.ToString("yyyy-MM-dd HH:mm:ss") + "<br/></p></body></html>";

        /// <summary>
        /// Builds the same figures in XML, with the date and the time in separate elements.
        /// </summary>
        public static string XmlPage(string title, DateTime at, int score, int qsos, int rate20, int rate60, string freq) =>
            "<?xml version=\"1.0\"?><status><contestTitle>" + title + "</contestTitle><score>" + score + "</score><totalQsos>" + qsos +
            "</totalQsos><rateHr20Min>" + rate20 + "</rateHr20Min><rateHr60Min>" + rate60 + "</rateHr60Min><freq>" + freq +
            "</freq><dateUTC>" + at.ToString("yyyy-MM-dd") + "</dateUTC><timeUTC>" + at.ToString("HH:mm:ss") + "</timeUTC></status>";

        /// <summary>
        /// One scoreboard row: the call, then the score and the QSO count in the cells that the
        /// program reads up to the next "nowrap".
        /// </summary>
        public static string ScoreboardRow(string call, int score, int qsos) =>
            "<tr><td>" + call + "</td><td style=\"text-align:right\">" + score + " pts</td><td><strong>" + qsos + "&nbsp;Q</strong></td><td nowrap>CW</td></tr>\n";

        /// <summary>
        /// The file is read as ISO-8859-1, the same encoding the HTTP server uses for page bodies.
        /// </summary>
        public string ReadData(string name) => File.ReadAllText(Path.Combine(DataDir, name), Encoding.GetEncoding("ISO-8859-1"));

        public static string NewFolder()
        {
            // A GUID in "N" format gives a unique name of 32 hex digits. The folder is not removed
            // afterwards.
            string path = Path.Combine(Path.GetTempPath(), "zalledor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port, which is read and then released
            // for the server to take.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            // The loop ends when Dispose closes the listener, because GetContext then throws and
            // the thread returns.
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string page;
                lock (Pages)
                    Pages.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out page);
                // Unknown paths get a 404 with an empty body, which is what a member page that was
                // never served returns.
                context.Response.StatusCode = page == null ? 404 : 200;
                byte[] body = Encoding.GetEncoding("ISO-8859-1").GetBytes(page ?? "");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Closing the listener stops the HTTP thread. The FTP process is killed only if it is
            // still running.
            listener.Close();
            if (!ftpServer.HasExited)
                ftpServer.Kill();
        }
    }
}
