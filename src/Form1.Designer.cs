namespace ZalleDor
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelGroupName = new System.Windows.Forms.Label();
            this.textBoxGroupName = new System.Windows.Forms.TextBox();
            this.labelURL = new System.Windows.Forms.Label();
            this.textBoxURL = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelFileNameOnWebsite = new System.Windows.Forms.Label();
            this.textBoxFileNameOnWebsite = new System.Windows.Forms.TextBox();
            this.labelDataFileFileName = new System.Windows.Forms.Label();
            this.textBoxDataFileFileName = new System.Windows.Forms.TextBox();
            this.labelTitleFilter = new System.Windows.Forms.Label();
            this.textBoxTitleFilter = new System.Windows.Forms.TextBox();
            this.labelDateFilter = new System.Windows.Forms.Label();
            this.textBoxDateFilter = new System.Windows.Forms.TextBox();
            this.labelForecolor = new System.Windows.Forms.Label();
            this.textBoxForecolor = new System.Windows.Forms.TextBox();
            this.labelBackcolor = new System.Windows.Forms.Label();
            this.textBoxBackcolor = new System.Windows.Forms.TextBox();
            this.labelContestOnlineScoreLink = new System.Windows.Forms.Label();
            this.textBoxContestOnlineScoreLink = new System.Windows.Forms.TextBox();
            this.labelPageText = new System.Windows.Forms.Label();
            this.textBoxPageText = new System.Windows.Forms.TextBox();
            this.labelPageHTML = new System.Windows.Forms.Label();
            this.textBoxPageHTML = new System.Windows.Forms.TextBox();
            this.checkBoxEnableAutomaticUpload = new System.Windows.Forms.CheckBox();
            this.checkBoxCluttered = new System.Windows.Forms.CheckBox();
            this.checkBoxPlaceHTMLAboveClubName = new System.Windows.Forms.CheckBox();
            this.checkBoxUploadDataFile = new System.Windows.Forms.CheckBox();
            this.buttonUploadNow = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.timerUpload = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelGroupName
            // 
            this.labelGroupName.AutoSize = true;
            this.labelGroupName.Location = new System.Drawing.Point(12, 15);
            this.labelGroupName.Name = "labelGroupName";
            this.labelGroupName.Text = "Club name:";
            // 
            // textBoxGroupName
            // 
            this.textBoxGroupName.Location = new System.Drawing.Point(180, 12);
            this.textBoxGroupName.Name = "textBoxGroupName";
            this.textBoxGroupName.Size = new System.Drawing.Size(420, 20);
            this.textBoxGroupName.TabIndex = 0;
            // 
            // labelURL
            // 
            this.labelURL.AutoSize = true;
            this.labelURL.Location = new System.Drawing.Point(12, 42);
            this.labelURL.Name = "labelURL";
            this.labelURL.Text = "FTP address:";
            // 
            // textBoxURL
            // 
            this.textBoxURL.Location = new System.Drawing.Point(180, 39);
            this.textBoxURL.Name = "textBoxURL";
            this.textBoxURL.Size = new System.Drawing.Size(420, 20);
            this.textBoxURL.TabIndex = 1;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(12, 69);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Text = "FTP user:";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(180, 66);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(420, 20);
            this.textBoxUserName.TabIndex = 2;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 96);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "FTP password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Location = new System.Drawing.Point(180, 93);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(420, 20);
            this.textBoxPassword.TabIndex = 3;
            // 
            // labelFileNameOnWebsite
            // 
            this.labelFileNameOnWebsite.AutoSize = true;
            this.labelFileNameOnWebsite.Location = new System.Drawing.Point(12, 123);
            this.labelFileNameOnWebsite.Name = "labelFileNameOnWebsite";
            this.labelFileNameOnWebsite.Text = "Page file name:";
            // 
            // textBoxFileNameOnWebsite
            // 
            this.textBoxFileNameOnWebsite.Location = new System.Drawing.Point(180, 120);
            this.textBoxFileNameOnWebsite.Name = "textBoxFileNameOnWebsite";
            this.textBoxFileNameOnWebsite.Size = new System.Drawing.Size(420, 20);
            this.textBoxFileNameOnWebsite.TabIndex = 4;
            // 
            // labelDataFileFileName
            // 
            this.labelDataFileFileName.AutoSize = true;
            this.labelDataFileFileName.Location = new System.Drawing.Point(12, 150);
            this.labelDataFileFileName.Name = "labelDataFileFileName";
            this.labelDataFileFileName.Text = "Data file name:";
            // 
            // textBoxDataFileFileName
            // 
            this.textBoxDataFileFileName.Location = new System.Drawing.Point(180, 147);
            this.textBoxDataFileFileName.Name = "textBoxDataFileFileName";
            this.textBoxDataFileFileName.Size = new System.Drawing.Size(420, 20);
            this.textBoxDataFileFileName.TabIndex = 5;
            // 
            // labelTitleFilter
            // 
            this.labelTitleFilter.AutoSize = true;
            this.labelTitleFilter.Location = new System.Drawing.Point(12, 177);
            this.labelTitleFilter.Name = "labelTitleFilter";
            this.labelTitleFilter.Text = "Title filter:";
            // 
            // textBoxTitleFilter
            // 
            this.textBoxTitleFilter.Location = new System.Drawing.Point(180, 174);
            this.textBoxTitleFilter.Name = "textBoxTitleFilter";
            this.textBoxTitleFilter.Size = new System.Drawing.Size(420, 20);
            this.textBoxTitleFilter.TabIndex = 6;
            // 
            // labelDateFilter
            // 
            this.labelDateFilter.AutoSize = true;
            this.labelDateFilter.Location = new System.Drawing.Point(12, 204);
            this.labelDateFilter.Name = "labelDateFilter";
            this.labelDateFilter.Text = "Date filter (yyyy/MM/dd):";
            // 
            // textBoxDateFilter
            // 
            this.textBoxDateFilter.Location = new System.Drawing.Point(180, 201);
            this.textBoxDateFilter.Name = "textBoxDateFilter";
            this.textBoxDateFilter.Size = new System.Drawing.Size(420, 20);
            this.textBoxDateFilter.TabIndex = 7;
            // 
            // labelForecolor
            // 
            this.labelForecolor.AutoSize = true;
            this.labelForecolor.Location = new System.Drawing.Point(12, 231);
            this.labelForecolor.Name = "labelForecolor";
            this.labelForecolor.Text = "Text color:";
            // 
            // textBoxForecolor
            // 
            this.textBoxForecolor.Location = new System.Drawing.Point(180, 228);
            this.textBoxForecolor.Name = "textBoxForecolor";
            this.textBoxForecolor.Size = new System.Drawing.Size(420, 20);
            this.textBoxForecolor.TabIndex = 8;
            // 
            // labelBackcolor
            // 
            this.labelBackcolor.AutoSize = true;
            this.labelBackcolor.Location = new System.Drawing.Point(12, 258);
            this.labelBackcolor.Name = "labelBackcolor";
            this.labelBackcolor.Text = "Background color:";
            // 
            // textBoxBackcolor
            // 
            this.textBoxBackcolor.Location = new System.Drawing.Point(180, 255);
            this.textBoxBackcolor.Name = "textBoxBackcolor";
            this.textBoxBackcolor.Size = new System.Drawing.Size(420, 20);
            this.textBoxBackcolor.TabIndex = 9;
            // 
            // labelContestOnlineScoreLink
            // 
            this.labelContestOnlineScoreLink.AutoSize = true;
            this.labelContestOnlineScoreLink.Location = new System.Drawing.Point(12, 285);
            this.labelContestOnlineScoreLink.Name = "labelContestOnlineScoreLink";
            this.labelContestOnlineScoreLink.Text = "Scoreboard link:";
            // 
            // textBoxContestOnlineScoreLink
            // 
            this.textBoxContestOnlineScoreLink.Location = new System.Drawing.Point(180, 282);
            this.textBoxContestOnlineScoreLink.Name = "textBoxContestOnlineScoreLink";
            this.textBoxContestOnlineScoreLink.Size = new System.Drawing.Size(420, 20);
            this.textBoxContestOnlineScoreLink.TabIndex = 10;
            // 
            // labelPageText
            // 
            this.labelPageText.AutoSize = true;
            this.labelPageText.Location = new System.Drawing.Point(12, 312);
            this.labelPageText.Name = "labelPageText";
            this.labelPageText.Text = "Page text:";
            // 
            // textBoxPageText
            // 
            this.textBoxPageText.Multiline = true;
            this.textBoxPageText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxPageText.Location = new System.Drawing.Point(180, 309);
            this.textBoxPageText.Name = "textBoxPageText";
            this.textBoxPageText.Size = new System.Drawing.Size(420, 60);
            this.textBoxPageText.TabIndex = 11;
            // 
            // labelPageHTML
            // 
            this.labelPageHTML.AutoSize = true;
            this.labelPageHTML.Location = new System.Drawing.Point(12, 379);
            this.labelPageHTML.Name = "labelPageHTML";
            this.labelPageHTML.Text = "Page HTML:";
            // 
            // textBoxPageHTML
            // 
            this.textBoxPageHTML.Multiline = true;
            this.textBoxPageHTML.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxPageHTML.Location = new System.Drawing.Point(180, 376);
            this.textBoxPageHTML.Name = "textBoxPageHTML";
            this.textBoxPageHTML.Size = new System.Drawing.Size(420, 60);
            this.textBoxPageHTML.TabIndex = 12;
            // 
            // checkBoxEnableAutomaticUpload
            // 
            this.checkBoxEnableAutomaticUpload.AutoSize = true;
            this.checkBoxEnableAutomaticUpload.Location = new System.Drawing.Point(180, 443);
            this.checkBoxEnableAutomaticUpload.Name = "checkBoxEnableAutomaticUpload";
            this.checkBoxEnableAutomaticUpload.Text = "Upload automatically every minute";
            this.checkBoxEnableAutomaticUpload.TabIndex = 13;
            // 
            // checkBoxCluttered
            // 
            this.checkBoxCluttered.AutoSize = true;
            this.checkBoxCluttered.Location = new System.Drawing.Point(180, 467);
            this.checkBoxCluttered.Name = "checkBoxCluttered";
            this.checkBoxCluttered.Text = "Show page text and HTML";
            this.checkBoxCluttered.TabIndex = 14;
            // 
            // checkBoxPlaceHTMLAboveClubName
            // 
            this.checkBoxPlaceHTMLAboveClubName.AutoSize = true;
            this.checkBoxPlaceHTMLAboveClubName.Location = new System.Drawing.Point(180, 491);
            this.checkBoxPlaceHTMLAboveClubName.Name = "checkBoxPlaceHTMLAboveClubName";
            this.checkBoxPlaceHTMLAboveClubName.Text = "Place HTML above club name";
            this.checkBoxPlaceHTMLAboveClubName.TabIndex = 15;
            // 
            // checkBoxUploadDataFile
            // 
            this.checkBoxUploadDataFile.AutoSize = true;
            this.checkBoxUploadDataFile.Location = new System.Drawing.Point(180, 515);
            this.checkBoxUploadDataFile.Name = "checkBoxUploadDataFile";
            this.checkBoxUploadDataFile.Text = "Upload data file";
            this.checkBoxUploadDataFile.TabIndex = 16;
            // 
            // buttonUploadNow
            // 
            this.buttonUploadNow.Location = new System.Drawing.Point(12, 545);
            this.buttonUploadNow.Name = "buttonUploadNow";
            this.buttonUploadNow.Size = new System.Drawing.Size(120, 25);
            this.buttonUploadNow.TabIndex = 17;
            this.buttonUploadNow.Text = "Upload Now";
            this.buttonUploadNow.Click += new System.EventHandler(this.buttonUploadNow_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(180, 551);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Text = "Ready";
            // 
            // timerUpload
            // 
            this.timerUpload.Enabled = true;
            this.timerUpload.Interval = 60000;
            this.timerUpload.Tick += new System.EventHandler(this.timerUpload_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 582);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonUploadNow);
            this.Controls.Add(this.checkBoxUploadDataFile);
            this.Controls.Add(this.checkBoxPlaceHTMLAboveClubName);
            this.Controls.Add(this.checkBoxCluttered);
            this.Controls.Add(this.checkBoxEnableAutomaticUpload);
            this.Controls.Add(this.textBoxPageHTML);
            this.Controls.Add(this.labelPageHTML);
            this.Controls.Add(this.textBoxPageText);
            this.Controls.Add(this.labelPageText);
            this.Controls.Add(this.textBoxContestOnlineScoreLink);
            this.Controls.Add(this.labelContestOnlineScoreLink);
            this.Controls.Add(this.textBoxBackcolor);
            this.Controls.Add(this.labelBackcolor);
            this.Controls.Add(this.textBoxForecolor);
            this.Controls.Add(this.labelForecolor);
            this.Controls.Add(this.textBoxDateFilter);
            this.Controls.Add(this.labelDateFilter);
            this.Controls.Add(this.textBoxTitleFilter);
            this.Controls.Add(this.labelTitleFilter);
            this.Controls.Add(this.textBoxDataFileFileName);
            this.Controls.Add(this.labelDataFileFileName);
            this.Controls.Add(this.textBoxFileNameOnWebsite);
            this.Controls.Add(this.labelFileNameOnWebsite);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.textBoxURL);
            this.Controls.Add(this.labelURL);
            this.Controls.Add(this.textBoxGroupName);
            this.Controls.Add(this.labelGroupName);
            this.Name = "Form1";
            this.Text = "ZalleDor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelGroupName;
        private System.Windows.Forms.TextBox textBoxGroupName;
        private System.Windows.Forms.Label labelURL;
        private System.Windows.Forms.TextBox textBoxURL;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelFileNameOnWebsite;
        private System.Windows.Forms.TextBox textBoxFileNameOnWebsite;
        private System.Windows.Forms.Label labelDataFileFileName;
        private System.Windows.Forms.TextBox textBoxDataFileFileName;
        private System.Windows.Forms.Label labelTitleFilter;
        private System.Windows.Forms.TextBox textBoxTitleFilter;
        private System.Windows.Forms.Label labelDateFilter;
        private System.Windows.Forms.TextBox textBoxDateFilter;
        private System.Windows.Forms.Label labelForecolor;
        private System.Windows.Forms.TextBox textBoxForecolor;
        private System.Windows.Forms.Label labelBackcolor;
        private System.Windows.Forms.TextBox textBoxBackcolor;
        private System.Windows.Forms.Label labelContestOnlineScoreLink;
        private System.Windows.Forms.TextBox textBoxContestOnlineScoreLink;
        private System.Windows.Forms.Label labelPageText;
        private System.Windows.Forms.TextBox textBoxPageText;
        private System.Windows.Forms.Label labelPageHTML;
        private System.Windows.Forms.TextBox textBoxPageHTML;
        private System.Windows.Forms.CheckBox checkBoxEnableAutomaticUpload;
        private System.Windows.Forms.CheckBox checkBoxCluttered;
        private System.Windows.Forms.CheckBox checkBoxPlaceHTMLAboveClubName;
        private System.Windows.Forms.CheckBox checkBoxUploadDataFile;
        private System.Windows.Forms.Button buttonUploadNow;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Timer timerUpload;
    }
}
