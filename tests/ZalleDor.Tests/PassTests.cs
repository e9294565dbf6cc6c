/*
 * Runs MainWorker.ParseUploads against the shared TestServers fixture and checks the members it
 * keeps and their order, the totals, the files written to the data folder and what reaches the FTP
 * server. Each test first serves pages through Serve and then calls servers.Reset with call and
 * URL pairs. Reset clears the filters, the history and ClosingNow, so any change to those must
 * come after it. The program keeps its state in static fields of MainWorker and
 * WebContestStatusUploader, so a later pass in the same test sees the earlier pass's history
 * unless Reset runs again.
 */
namespace ZalleDor.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// Passes of MainWorker.ParseUploads as Form1 runs them: download, filter, total, sort, write
    /// and upload.
    /// </summary>
    [Collection("Program")]
    public class PassTests
    {
        private readonly TestServers servers;
        /// <summary>
        /// Receives the status text of each pass, and the tests read the FTP reply or error message
        /// from it.
        /// </summary>
        private readonly Label label = new Label();

        public PassTests(TestServers servers)
        {
            this.servers = servers;
        }

        private void Serve(string page, string content)
        {
            // The fixture's HTTP thread also reads Pages, so writes take the same lock.
            lock (servers.Pages)
                servers.Pages[page] = content;
        }

        [Fact]
        public void PassOverHtmlXmlAndScoreboardMembersWritesAndUploadsTheTotals()
        {
            DateTime now = DateTime.UtcNow;
            Serve("alpha", TestServers.HtmlPage("CQ WW CW", now, 1200, 400, 90, 75, "14025.5"));
            Serve("bravo", TestServers.XmlPage("CQ WW CW", now, 800, 300, 60, 55, "7010"));
            // DELTA is not a member, so only CHARLIE's row counts. Reset gives CHARLIE the URL
            // "COL", and its figures come from this page at ContestOnlineScoreLink.
            Serve("scoreboard", "<table>" + TestServers.ScoreboardRow("DELTA", 999, 9) + TestServers.ScoreboardRow("CHARLIE", 1500, 500) + "</table>");
            servers.Reset("ALPHA", servers.Url("alpha"), "BRAVO", servers.Url("bravo"), "CHARLIE", "COL");

            MainWorker.ParseUploads(label);

            // Members are ordered by score, highest first: 1500, 1200, then 800.
            Assert.Equal(new[] { "CHARLIE", "ALPHA", "BRAVO" }, MainWorker.QSOStatList.Select(x => x.lCallsD));
            // 3500 = 1500 + 1200 + 800, and TotalQSOs 1200 = 500 + 400 + 300, with the scoreboard
            // member included.
            Assert.Equal(3500, MainWorker.TotalScore);
            Assert.Equal(1200, MainWorker.TotalQSOs);
            string page = servers.ReadData("totals.html");
            // Scores of 1,000 or more get a comma, while BRAVO's 800 below does not.
            Assert.Contains("<a href=\"" + servers.Url("scoreboard") + "\" target=\"blank\">CHARLIE</a></td><td>1,500</td><td>500</td>", page);
            Assert.Contains(">ALPHA</a></td><td>1,200</td><td>400</td><td>90</td><td>75</td><td>14025.5</td></tr>", page);
            Assert.Contains(">BRAVO</a></td><td>800</td><td>300</td><td>60</td><td>55</td><td>7010</td></tr>", page);
            // The totals row holds 3 logs and the summed score and QSOs, then 75 and 65. These
            // equal half of ALPHA's and BRAVO's summed 20- and 60-minute rates (150 and 130).
            Assert.Contains("<tr><td>3</td><td>3,500</td><td>1,200</td><td>75</td><td>65</td>", page);
            string data = servers.ReadData("totals_exporter.txt");
            // The exporter file has one name{call="..."} value line for each figure, and each line
            // ends in \n.
            Assert.Contains("#Total Score = 3,500\n", data);
            Assert.Contains("score{call=\"ALPHA\"} 1200\nqsos{call=\"ALPHA\"} 400\nmin20{call=\"ALPHA\"} 90\nmin60{call=\"ALPHA\"} 75\nfrequency{call=\"ALPHA\"} 14025.5\n", data);
            Assert.Contains("qsos{call=\"CHARLIE\"} 500\n", data);
            // After the upload, the label shows the FTP server's last reply.
            Assert.Equal("226 Transfer complete.", label.Text);
            // The uploaded page must match the local totals.html exactly, with both read as
            // ISO-8859-1.
            Assert.Equal(page, File.ReadAllText(Path.Combine(servers.FtpDir, "totals.html"), System.Text.Encoding.GetEncoding("ISO-8859-1")));

            // Equal scores rank by the larger QSO count, as a number.
            Serve("echo", TestServers.HtmlPage("CQ WW CW", now, 800, 9, 0, 0, ""));
            // This Reset drops ALPHA and CHARLIE, and BRAVO's page is still served from above.
            // Both members score 800, and BRAVO's 300 QSOs beat ECHO's 9. Compared as text, "9"
            // would have put ECHO first.
            servers.Reset("ECHO", servers.Url("echo"), "BRAVO", servers.Url("bravo"));
            MainWorker.ParseUploads(label);
            Assert.Equal(new[] { "BRAVO", "ECHO" }, MainWorker.QSOStatList.Select(x => x.lCallsD));
        }

        [Fact]
        public void FiltersDropOldPagesOtherTitlesAndUnreachableMembers()
        {
            DateTime now = DateTime.UtcNow;
            // This page's date is far before the date filter set below, so it is dropped.
            Serve("old", TestServers.HtmlPage("CQ WW CW", new DateTime(2020, 1, 1, 12, 0, 0), 5000, 900, 90, 75, "14000"));
            Serve("other", TestServers.XmlPage("ARRL DX", now, 4000, 800, 60, 55, "7000"));
            Serve("good", TestServers.HtmlPage("CQ WW CW", now, 1000, 200, 30, 20, "21000"));
            // DOWN points at a path that is never served, so the fixture answers 404.
            servers.Reset("DOWN", servers.Url("missing"), "OLD", servers.Url("old"), "OTHER", servers.Url("other"), "GOOD", servers.Url("good"));
            WebContestStatusUploader.DateFilter = now.ToString("yyyy/MM/dd");
            // The lower-case filter still keeps GOOD's "CQ WW CW" title, so here the title match
            // ignores case. OTHER's title does not contain it.
            WebContestStatusUploader.TitleFilter = "cq ww";

            MainWorker.ParseUploads(label);

            Assert.Equal(new[] { "GOOD" }, MainWorker.QSOStatList.Select(x => x.lCallsD));
            Assert.Equal(1000, MainWorker.TotalScore);
            // All four members count as evaluated, including the unreachable and filtered ones.
            Assert.Contains("Logs Evaluated = 4 -->", servers.ReadData("totals.html"));

            // A page last updated more than 20 minutes ago shows no rates.
            Serve("stale", TestServers.HtmlPage("CQ WW CW", now.AddMinutes(-30), 1000, 200, 30, 20, "21000"));
            // Reset also clears DateFilter, so only the 30-minute age matters here.
            servers.Reset("STALE", servers.Url("stale"));
            MainWorker.ParseUploads(label);
            // The page's own rates of 30 and 20 are replaced with "0".
            Assert.Equal("0", MainWorker.QSOStatList[0].lRateD);
            Assert.Equal("0", MainWorker.QSOStatList[0].lRate60D);
            Assert.Equal(0, MainWorker.Total20MinCount);
        }

        [Fact]
        public void PageShowsHelpWithoutMembersAndTheCallListWhenClosing()
        {
            Serve("good", TestServers.HtmlPage("CQ WW CW", DateTime.UtcNow, 1000, 200, 30, 20, "21000"));
            // Both members share one page, so a filter that drops it drops both.
            servers.Reset("GOOD", servers.Url("good"), "ALSO", servers.Url("good"));
            WebContestStatusUploader.TitleFilter = "ARRL";
            MainWorker.ParseUploads(label);
            string page = servers.ReadData("totals.html");
            Assert.Contains("<p>Uploads for 2 logs searched.  No uploads were found that match your filter criteria.", page);
            Assert.DoesNotContain("<table>", page);
            // The call list comment is written only when closing.
            Assert.DoesNotContain("CALLLIST", page);

            // Reset clears ClosingNow and the title filter, so ClosingNow is set after it.
            servers.Reset("GOOD", servers.Url("good"), "ALSO", servers.Url("good"));
            WebContestStatusUploader.ClosingNow = true;
            MainWorker.ParseUploads(label);
            page = servers.ReadData("totals.html");
            // The call list comes out in an order other than the member order GOOD, ALSO.
            Assert.Contains("<!--<CALLLIST>ALSO GOOD</CALLLIST>-->", page);
            Assert.Contains("Total uploader is currently off line.", page);
        }

        [Fact]
        public void ScoreboardRatesComeFromTheRollingHistory()
        {
            // Reset runs once, so the QSO history grows across all 63 passes. Each pass serves
            // CHARLIE with pass² QSOs.
            servers.Reset("CHARLIE", "COL");
            for (int pass = 0; pass <= 62; pass++)
            {
                Serve("scoreboard", TestServers.ScoreboardRow("CHARLIE", 10 * pass, pass * pass));
                MainWorker.ParseUploads(label);
                VariablesQSOStatistics row = MainWorker.QSOStatList.Single();
                // At pass 5 the 20-minute rate is (25 − 0) × 3 = 75 and the 60-minute rate is 25 −
                // 0, both measured against pass 0's 0 QSOs.
                if (pass == 5)
                {
                    // Early on, both rates reach back to the first pass.
                    Assert.Equal("75", row.lRateD);
                    Assert.Equal("25", row.lRate60D);
                }
                if (pass == 30)
                {
                    // At pass 30, 20 passes back is pass 10 with 100 QSOs, so (900 − 100) × 3 =
                    // 2400. The 60-minute rate is 900 − 0, taken from pass 0.
                    Assert.Equal(((900 - 100) * 3).ToString(), row.lRateD);
                    Assert.Equal("900", row.lRate60D);
                }
                if (pass >= 61)
                {
                    // The window is full: 20 passes back, and 60 passes back.
                    Assert.Equal(((pass * pass - (pass - 20) * (pass - 20)) * 3).ToString(), row.lRateD);
                    Assert.Equal((pass * pass - (pass - 60) * (pass - 60)).ToString(), row.lRate60D);
                }
            }
        }

        [Fact]
        public void UploadSendsTheDataFileAndShowsTheServersRefusal()
        {
            Serve("good", TestServers.HtmlPage("CQ WW CW", DateTime.UtcNow, 1000, 200, 30, 20, "21000"));
            servers.Reset("GOOD", servers.Url("good"));
            // A non-empty DataFileFileName names the data file on the server, and its content is
            // the local totals_exporter.txt.
            WebContestStatusUploader.DataFileFileName = "club-data.txt";
            MainWorker.ParseUploads(label);
            Assert.Equal("226 Transfer complete.", label.Text);
            Assert.Equal(servers.ReadData("totals_exporter.txt"), File.ReadAllText(Path.Combine(servers.FtpDir, "club-data.txt")));

            // A file that can't be written is shown, and nothing is sent.
            string blocked = TestServers.NewFolder();
            // A folder named totals_exporter.txt occupies the file's path, so writing that file
            // fails.
            Directory.CreateDirectory(Path.Combine(blocked, "totals_exporter.txt"));
            MainWorker.userPathSettings = blocked;
            WebContestStatusUploader.DataFileFileName = "";
            // Removing the uploaded page first lets the later check show that nothing was
            // uploaded.
            File.Delete(Path.Combine(servers.FtpDir, "totals.html"));
            MainWorker.ParseUploads(label);
            Assert.Contains("totals_exporter.txt", label.Text);
            Assert.False(File.Exists(Path.Combine(servers.FtpDir, "totals.html")));
            // This restores the fixture's data folder for the steps that follow.
            MainWorker.userPathSettings = servers.DataDir;

            // FTP reply 530 means the login was refused.
            WebContestStatusUploader.Password = "wrong";
            MainWorker.ParseUploads(label);
            Assert.Contains("530", label.Text);
        }
    }
}
