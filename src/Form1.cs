namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Main window. It shows the settings, runs a pass on "Upload Now" and, when automatic upload
    /// is on, once a minute.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set while a pass runs. ParseUploads calls Application.DoEvents, so a tick or a click can
        /// arrive during a pass and must not start a second one inside it.
        /// </summary>
        private bool passRunning = false;

        public Form1()
        {
            InitializeComponent();

            // Loads the paths, the settings and the member list, then shows the settings.
            MainWorker.OnStart();
            textBoxGroupName.Text = WebContestStatusUploader.GroupName;
            textBoxURL.Text = WebContestStatusUploader.URL;
            textBoxUserName.Text = WebContestStatusUploader.UserName;
            textBoxPassword.Text = WebContestStatusUploader.Password;
            textBoxFileNameOnWebsite.Text = WebContestStatusUploader.FileNameOnWebsite;
            textBoxDataFileFileName.Text = WebContestStatusUploader.DataFileFileName;
            textBoxTitleFilter.Text = WebContestStatusUploader.TitleFilter;
            textBoxDateFilter.Text = WebContestStatusUploader.DateFilter;
            textBoxForecolor.Text = WebContestStatusUploader.forecolor;
            textBoxBackcolor.Text = WebContestStatusUploader.backcolor;
            textBoxPageText.Text = WebContestStatusUploader.pageText;
            textBoxPageHTML.Text = WebContestStatusUploader.pageHTML;
            textBoxContestOnlineScoreLink.Text = MainWorker.ContestOnlineScoreLink;
            checkBoxEnableAutomaticUpload.Checked = WebContestStatusUploader.EnableAutomaticUpload;
            checkBoxCluttered.Checked = WebContestStatusUploader.Cluttered;
            checkBoxPlaceHTMLAboveClubName.Checked = WebContestStatusUploader.PlaceHTMLAboveClubName;
            checkBoxUploadDataFile.Checked = WebContestStatusUploader.UploadDataFile;
        }

        /// <summary>
        /// Copies the controls into the settings and saves them. DataFileFileName is used for the
        /// upload but is not among the saved settings.
        /// </summary>
        private void SaveSettings()
        {
            WebContestStatusUploader.GroupName = textBoxGroupName.Text;
            WebContestStatusUploader.URL = textBoxURL.Text;
            WebContestStatusUploader.UserName = textBoxUserName.Text;
            WebContestStatusUploader.Password = textBoxPassword.Text;
            WebContestStatusUploader.FileNameOnWebsite = textBoxFileNameOnWebsite.Text;
            WebContestStatusUploader.DataFileFileName = textBoxDataFileFileName.Text;
            WebContestStatusUploader.TitleFilter = textBoxTitleFilter.Text;
            WebContestStatusUploader.DateFilter = textBoxDateFilter.Text;
            WebContestStatusUploader.forecolor = textBoxForecolor.Text;
            WebContestStatusUploader.backcolor = textBoxBackcolor.Text;
            WebContestStatusUploader.pageText = textBoxPageText.Text;
            WebContestStatusUploader.pageHTML = textBoxPageHTML.Text;
            MainWorker.ContestOnlineScoreLink = textBoxContestOnlineScoreLink.Text;
            WebContestStatusUploader.EnableAutomaticUpload = checkBoxEnableAutomaticUpload.Checked;
            WebContestStatusUploader.Cluttered = checkBoxCluttered.Checked;
            WebContestStatusUploader.PlaceHTMLAboveClubName = checkBoxPlaceHTMLAboveClubName.Checked;
            WebContestStatusUploader.UploadDataFile = checkBoxUploadDataFile.Checked;
            WebContestStatusUploader.SavePreferences();
        }

        /// <summary>
        /// Saves the settings, then downloads, totals, writes and uploads, unless a pass is
        /// already running.
        /// </summary>
        private void RunPass(bool showErrorMessage)
        {
            if (passRunning)
                return;
            passRunning = true;
            try
            {
                SaveSettings();
                MainWorker.ParseUploads(labelStatus, showErrorMessage);
            }
            finally
            {
                passRunning = false;
            }
        }

        private void buttonUploadNow_Click(object sender, EventArgs e)
        {
            RunPass(true);
        }

        /// <summary>
        /// One pass a minute, which is what the rolling rate history counts on.
        /// </summary>
        private void timerUpload_Tick(object sender, EventArgs e)
        {
            if (checkBoxEnableAutomaticUpload.Checked)
                RunPass(false);
        }

        /// <summary>
        /// With automatic upload on, one last pass posts the off-line page and the call list.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (checkBoxEnableAutomaticUpload.Checked)
            {
                WebContestStatusUploader.ClosingNow = true;
                RunPass(false);
            }
            else
                SaveSettings();
        }
    }
}
