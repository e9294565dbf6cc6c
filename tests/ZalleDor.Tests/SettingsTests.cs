/*
 * Checks that preferences survive a save and a load, and that the member list comes from List.lst
 * in the user data folder, with a built-in list when that file is absent. Also checks that the
 * main window shows the loaded settings and saves an edit when it closes. Tests that need an empty
 * folder call NewUserDataFolder, which redirects the data folder through an environment variable
 * and MainWorker.GetPathSettings. The others use the fixture's DataDir, which Reset sets.
 */
namespace ZalleDor.Tests
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// The settings file, the member list file and the main window, in user data folders of the
    /// tests' own (Mono's ApplicationData follows XDG_CONFIG_HOME).
    /// </summary>
    [Collection("Program")]
    public class SettingsTests
    {
        private readonly TestServers servers;

        public SettingsTests(TestServers servers)
        {
            this.servers = servers;
        }

        private static string NewUserDataFolder()
        {
            // GetPathSettings recomputes userPathSettings from the redirected folder. The variable
            // stays set afterwards, but Reset puts userPathSettings back to DataDir.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestServers.NewFolder());
            MainWorker.GetPathSettings();
            return MainWorker.userPathSettings;
        }

        [Fact]
        public void SavedPreferencesLoadBackWithoutThePlainUserAndPassword()
        {
            // Reset points userPathSettings at DataDir, where SavePreferences writes
            // UploaderSettings.xml.
            servers.Reset();
            WebContestStatusUploader.GroupName = "Night Owls";
            WebContestStatusUploader.pageText = "Good luck\r\nto all";
            WebContestStatusUploader.pageHTML = "<b>Go</b> & <i>win</i>";
            WebContestStatusUploader.URL = "ftp://127.0.0.1:2121/site";
            WebContestStatusUploader.UserName = "owluser";
            // The <, & and > check that the password is escaped on its way into the XML file and
            // restored on load.
            WebContestStatusUploader.Password = "hoot<&>pw";
            WebContestStatusUploader.FileNameOnWebsite = "owls.html";
            WebContestStatusUploader.EnableAutomaticUpload = true;
            WebContestStatusUploader.forecolor = "yellow";
            WebContestStatusUploader.backcolor = "black";
            WebContestStatusUploader.TitleFilter = "CQ WW";
            WebContestStatusUploader.DateFilter = "2026/11/28";
            WebContestStatusUploader.PlaceHTMLAboveClubName = true;
            WebContestStatusUploader.Cluttered = true;
            WebContestStatusUploader.UploadDataFile = false;
            MainWorker.ContestOnlineScoreLink = "http://127.0.0.1:8000/board";
            WebContestStatusUploader.SavePreferences();

            // The second Reset overwrites the group name, URL, user, password, file name, filters,
            // Cluttered, UploadDataFile and score link. Their asserts therefore show values read
            // back by LoadPreferences.
            servers.Reset();
            WebContestStatusUploader.LoadPreferences();

            Assert.Equal("Night Owls", WebContestStatusUploader.GroupName);
            Assert.Equal("Good luck\r\nto all", WebContestStatusUploader.pageText);
            Assert.Equal("<b>Go</b> & <i>win</i>", WebContestStatusUploader.pageHTML);
            Assert.Equal("ftp://127.0.0.1:2121/site", WebContestStatusUploader.URL);
            Assert.Equal("owluser", WebContestStatusUploader.UserName);
            Assert.Equal("hoot<&>pw", WebContestStatusUploader.Password);
            Assert.Equal("owls.html", WebContestStatusUploader.FileNameOnWebsite);
            Assert.True(WebContestStatusUploader.EnableAutomaticUpload);
            Assert.Equal("yellow", WebContestStatusUploader.forecolor);
            Assert.Equal("black", WebContestStatusUploader.backcolor);
            Assert.Equal("CQ WW", WebContestStatusUploader.TitleFilter);
            Assert.Equal("2026/11/28", WebContestStatusUploader.DateFilter);
            Assert.True(WebContestStatusUploader.PlaceHTMLAboveClubName);
            Assert.True(WebContestStatusUploader.Cluttered);
            Assert.False(WebContestStatusUploader.UploadDataFile);
            Assert.Equal("http://127.0.0.1:8000/board", MainWorker.ContestOnlineScoreLink);
            // The user name and password load back but do not appear as plain text in the file.
            string file = File.ReadAllText(Path.Combine(servers.DataDir, "UploaderSettings.xml"));
            Assert.DoesNotContain("owluser", file);
            Assert.DoesNotContain("hoot", file);
        }

        [Fact]
        public void OnStartReadsTheMemberListFileWhenThereIsOne()
        {
            // A fresh folder has no List.lst, so OnStart falls back to three built-in calls.
            string folder = NewUserDataFolder();
            MainWorker.OnStart();
            Assert.Equal(3, MainWorker.CallCounter);
            Assert.Equal(new[] { "FENVIDEX", "VALVATOR", "TELTANEX" }, new[] { MainWorker.Calls[0], MainWorker.Calls[1], MainWorker.Calls[2] });

            // Spaces around each value are trimmed and the empty line is skipped, which gives two
            // members.
            File.WriteAllText(Path.Combine(folder, "List.lst"), " ALPHA , http://127.0.0.1:8000/alpha.html\r\n\r\nCHARLIE,COL\r\n");
            MainWorker.OnStart();
            Assert.Equal(2, MainWorker.CallCounter);
            Assert.Equal(new[] { "ALPHA", "CHARLIE" }, new[] { MainWorker.Calls[0], MainWorker.Calls[1] });
            Assert.Equal(new[] { "http://127.0.0.1:8000/alpha.html", "COL" }, new[] { MainWorker.URLs[0], MainWorker.URLs[1] });
        }

        [Fact]
        public void MainWindowShowsTheSavedSettingsAndSavesAnEditOnClosing()
        {
            string folder = NewUserDataFolder();
            string settingsFile = Path.Combine(folder, "UploaderSettings.xml");
            // This settings file is written by hand with only some of the elements, so the form
            // must load a partial file.
            File.WriteAllText(settingsFile, "<UserPreferences><Group>Night Owls</Group><URL>ftp://127.0.0.1:2121</URL><USER>owluser</USER>" +
                "<P>hoot</P><TitleFilter>CQ WW</TitleFilter><EnableAutomaticUpload>False</EnableAutomaticUpload><Cluttered>True</Cluttered></UserPreferences>");

            // The constructor alone fills the controls from the file. Looking them up by name
            // needs each control to sit directly on the form.
            using (Form1 form = new Form1())
            {
                Assert.Equal("ZalleDor", form.Text);
                Assert.Equal("Night Owls", form.Controls["textBoxGroupName"].Text);
                Assert.Equal("ftp://127.0.0.1:2121", form.Controls["textBoxURL"].Text);
                Assert.Equal("owluser", form.Controls["textBoxUserName"].Text);
                Assert.Equal("hoot", form.Controls["textBoxPassword"].Text);
                Assert.Equal("CQ WW", form.Controls["textBoxTitleFilter"].Text);
                Assert.True(((CheckBox)form.Controls["checkBoxCluttered"]).Checked);
                Assert.False(((CheckBox)form.Controls["checkBoxEnableAutomaticUpload"]).Checked);

                // Show creates the window, so Close raises the closing events. A form that was
                // never shown is only disposed.
                form.Show();
                form.Controls["textBoxGroupName"].Text = "Early Birds";
                form.Close();
            }

            // The save on closing rewrote the file with the edited group and kept Cluttered.
            string saved = File.ReadAllText(settingsFile);
            Assert.Contains("<Group>Early Birds</Group>", saved);
            Assert.Contains("<Cluttered>True</Cluttered>", saved);
            // Closing did not leave ClosingNow set and did not write totals.html into this data
            // folder.
            Assert.False(WebContestStatusUploader.ClosingNow);
            Assert.False(File.Exists(Path.Combine(folder, "totals.html")));
        }
    }
}
