/*
 * Holds the page and upload preferences as static fields, persists them to UploaderSettings.xml in
 * the settings folder, and turns MainWorker's ranked results into two files that it sends by FTP.
 * MainWorker.ParseUploads calls Upload after sorting, and Upload builds totals.html and
 * totals_exporter.txt from QSOStatList and the running totals before sending them. TitleFilter and
 * DateFilter are read back by MainWorker to choose which members count. MainWorker.GetPathSettings
 * must have run first, because every path here is built on userPathSettings.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ZalleDor
{
    class WebContestStatusUploader
    {
        /// <summary>
        /// Inserted directly into the page's CSS as the body background and the heading, text and
        /// table color.
        /// </summary>
        public static string forecolor = "white";
        public static string backcolor = "darkblue";
        /// <summary>
        /// When set, the page lists every call in a CALLLIST comment and shows an offline note.
        /// </summary>
        public static bool ClosingNow = false;
        public static string GroupName = "";
        /// <summary>
        /// Extra text and raw HTML for the page, shown only when Cluttered is set.
        /// </summary>
        public static string pageText = "";
        public static string pageHTML = "";
        public static string TitleFilter = "";
        public static string DateFilter = "";
        // FTP variables
        public static string URL = "ftp://";
        public static string UserName = "";
        public static string Password = "";
        public static string FileNameOnWebsite = "totals.html";
        public static bool EnableAutomaticUpload = false;
        /// <summary>
        /// Decides whether pageHTML goes above the club heading or just before the score table.
        /// </summary>
        public static bool PlaceHTMLAboveClubName = false;
        public static bool Cluttered = false;
        /// <summary>
        /// The exporter file is sent only when this is true and DataFileFileName is non-empty.
        /// </summary>
        public static bool UploadDataFile = true;
        public static string DataFileFileName = "";

        /// <summary>
        /// Builds both files and then uploads them, reporting each step in the label. The label
        /// ends with the return text of the last FTP call, or with the exception message if any
        /// step throws.
        /// </summary>
        public static void Upload(Label l)
        {
            try
            {
                // Create the HTML file to be uploaded.
                l.Text = "Creating File!";
                Application.DoEvents();
                // Must finish before the upload, since the FTP calls send the files this writes.
                CreateHTMLFile();

                // Upload the HTML File to the user's server.
                l.Text = "Uploading!";
                Application.DoEvents();
                l.Text = FTP.FTPUploadFile(MainWorker.userPathSettings + @"\totals.html", WebContestStatusUploader.URL, WebContestStatusUploader.FileNameOnWebsite,
                        WebContestStatusUploader.UserName, WebContestStatusUploader.Password, false, true);
                
                // The second upload, when made, replaces the first result in the label.
                Application.DoEvents();

                // Send the Data only if Filename has a length and the flag is set to true
                if (UploadDataFile && DataFileFileName.Length > 0)
                    l.Text = FTP.FTPUploadFile(MainWorker.userPathSettings + @"\totals_exporter.txt", WebContestStatusUploader.URL, WebContestStatusUploader.DataFileFileName,
                        WebContestStatusUploader.UserName, WebContestStatusUploader.Password, false, true);
            }
            catch (Exception e)
            {
                l.Text = e.Message;
            }
        }

        /// <summary>
        /// Builds totals.html and totals_exporter.txt from QSOStatList and MainWorker's totals. Any
        /// exception is passed on to Upload, which shows it and sends nothing.
        /// </summary>
        private static void CreateHTMLFile()
        {
            
            // The catch rethrows the exception, so nothing is written or uploaded once building
            // fails.
            try
            {
                double totalScore = MainWorker.TotalScore;

                // temp string to create the file
                string outputString = "";

                // This will be the Supercheck Partial Total Score Info:
                string outputString2 = "";
                // Header lines of the exporter file start with "#". The per-call data lines follow
                // without it.
                outputString2 = outputString2 + "#Current status: " + DateTime.UtcNow.ToString("MM/dd/yy HH:mm") + " UTC\n";
                outputString2 = outputString2 + "#Total Score = " + totalScore.ToString("N0") + "\n";

                // This will be the HTML file to be uploaded.
                outputString += @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Strict//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd"">" + "\r\n";
                outputString += @"<html xmlns=""http://www.w3.org/1999/xhtml""" + "xml:lang=\"en\">" + "\r\n";

                // generate a list of calls in the file that is used only if closing down.  This allows the server side to rewrite
                // the response file and close all the participants.
                outputString = outputString + "<!--Title Filter = " + TitleFilter + ",  Date Filter = " + DateFilter + ",  Logs Evaluated = " + MainWorker.CallCounter.ToString("N0") + " -->\r\n";
                // The call list goes into an HTML comment near the top, only while closing and
                // only when calls were kept.
                if (ClosingNow && MainWorker.QSOStatList.Count > 0)
                {
                    string calllist = "<!--<CALLLIST>";
                    for (int i = 0; i < MainWorker.QSOStatList.Count; i++)
                    {
                        calllist = calllist + MainWorker.QSOStatList[i].lCallsD + " ";
                    }
                    outputString = outputString + calllist.Trim() + "</CALLLIST>-->\r\n";
                }

                // Create the Header info on the HTML page
                outputString = outputString + @"<head>" + "\r\n<title>" + WebContestStatusUploader.GroupName + ":  Total Current Score = " + totalScore.ToString("N0") + "</title>\r\n";
                outputString += "<meta http-equiv=\"content-type\" content=\"text/html; charset=ISO-8859-1\" />\r\n";
                // Makes a browser reload the page every 60 seconds.
                outputString += "<meta http-equiv=\"refresh\" content=\"60\" />\r\n";
                outputString += "<style type=\"text/css\">\r\n";
                outputString = outputString + "body {background-color: " + backcolor + "; font-family:\"Arial\";}\r\n";
                outputString = outputString + "h2 {color:" + forecolor + "; font-size:20px; font-family:\"Verdana\";}\r\n";
                outputString += "td {padding:5px 10px; min-width:30px;}\r\n";
                outputString += "a:link {color: white; text-decoration: none;}\r\n";
                outputString += "a:visited {color: white; text-decoration: none;}\r\n";
                outputString += "a:hover {color: red; text-decoration: underline;}\r\n";
                outputString += "span {font-weight:bold;}\r\n";
                outputString += ".italic {font-style:italic;}\r\n";
                outputString = outputString + "p, table {color:" + forecolor + "; font-size:18px;}\r\n";
                outputString += "td {text-align:right;}\r\n";
                outputString += "td:first-of-type {text-align:left;}";
                outputString += "</style>\r\n</head>\r\n\r\n";

                string cflagString = "";
                if (ClosingNow)
                {
                    cflagString = "<p>Total uploader is currently off line. Please click the call signs to see the individual upload pages.</p>";
                }

                // Raw HTML is inserted unencoded, so it must be valid markup on its own.
                if (Cluttered && pageHTML.Trim().Length > 0 && PlaceHTMLAboveClubName)
                    outputString = outputString + pageHTML.Trim();

                // Title of page
                outputString = outputString + "<h2>" + WebContestStatusUploader.GroupName + " Total Score = " + totalScore.ToString("N0") + "</h2>\r\n\r\n\r\n";

                // timestamp
                outputString = outputString + "<p>Current status: " + DateTime.UtcNow.ToString("MM/dd/yy HH:mm") + " UTC</p>" + cflagString + "\r\n";

                // Extra text
                if (Cluttered && pageText.Trim().Length > 0)
                    outputString = outputString + "<p>" + pageText.Trim() + "</p>\r\n";

                //if placeholder is not above club name, use it before the stats list.
                if (Cluttered && (pageHTML.Trim().Length > 0 && !PlaceHTMLAboveClubName))
                    outputString += pageHTML.Trim();

                // Shows the ranked table when any member passed the filters, and otherwise a help
                // text that names the filters and the number of logs searched.
                if (MainWorker.QSOStatList.Count > 0)
                {
                    // TOTAL SCORE = have on page already.
                    outputString += "<div>\r\n";
                    outputString += "<a name=\"list\"></a>\r\n";

                    // Table top of list
                    outputString += "<table>\r\n<tr><th>Call</th><th>Score</th><th>QSOs</th><th>20 Min</th><th>60 Min</th><th>Frequency</th></tr>\r\n";

                    double qsoDenominated;
                    for (int i = 0; i < MainWorker.QSOStatList.Count; i++)
                    {
                        // score list
                        outputString += "<tr><td>";
                        string link = MainWorker.QSOStatList[i].lurl;
                        // "COL" members link to the shared scoreboard page instead of a page of
                        // their own.
                        if (MainWorker.QSOStatList[i].lurl.ToUpper() == "COL")
                            link = MainWorker.ContestOnlineScoreLink;
                        outputString = outputString + "<a href=\"" +
                            link +
                            "\" target=\"blank\">" +
                            MainWorker.QSOStatList[i].lCallsD +
                            "</a></td><td>" +
                            (MainWorker.QSOStatList[i].lScoreD).ToString("N0");
                        // QSO list
                        // Parse out numbers
                        qsoDenominated = 0;
                        // QSO text that does not parse is shown and exported as 0.
                        double.TryParse(MainWorker.QSOStatList[i].lQSOsD, out qsoDenominated);
                        outputString = outputString + "</td><td>" +
                                            qsoDenominated.ToString("N0") +
                                            "</td><td>" +
                                            WebUtility.HtmlEncode(MainWorker.QSOStatList[i].lRateD) +
                                            "</td><td>" +
                                            WebUtility.HtmlEncode(MainWorker.QSOStatList[i].lRate60D) + 
                                            "</td><td>" +
                                            WebUtility.HtmlEncode(MainWorker.QSOStatList[i].lFrequencyD) + "</td></tr>\r\n";
                        // Data lines look like: score{call="FENVIDEX"} 1234.
                        string body = "{call=\"" + MainWorker.QSOStatList[i].lCallsD + "\"} ";
                        // The exporter writes the raw values, while the HTML uses "N0" grouping
                        // for score and QSOs.
                        outputString2 = outputString2 + "score" + body + MainWorker.QSOStatList[i].lScoreD.ToString() + "\n";

                        // QSOs
                        outputString2 = outputString2 + "qsos" + body + qsoDenominated.ToString() + "\n";

                        // 20 min
                        outputString2 = outputString2 + "min20" + body + MainWorker.QSOStatList[i].lRateD + "\n";

                        // 60 Min
                        outputString2 = outputString2 + "min60" + body + MainWorker.QSOStatList[i].lRate60D + "\n";

                        // Frequency
                        if (MainWorker.QSOStatList[i].lFrequencyD.Length > 0)
                            outputString2 = outputString2 + "frequency" + body + MainWorker.QSOStatList[i].lFrequencyD + "\n";
                    }

                    // Add the totals
                    outputString += "<tr><td>------</td><td>------</td><td>------</td><td>----</td><td>----</td><td></td></tr>\r\n";

                    // Calculate averages QSOs in the last 20 minutes and the last 60 minutes
                    double AverageQSO20Min = 0;
                    double AverageQSO60Min = 0;
                    // The averages use only positive rates. For example, rates 60, 30 and 0 give
                    // Total20Min 90 over a count of 2, which is 45.
                    if (MainWorker.Total20MinCount > 0)
                        AverageQSO20Min = MainWorker.Total20Min / MainWorker.Total20MinCount;
                    if (MainWorker.Total60MinCount > 0)
                        AverageQSO60Min = MainWorker.Total60Min / MainWorker.Total60MinCount;

                    // Add the total, totals, and averages
                    outputString = outputString + "<tr><td>" + MainWorker.QSOStatList.Count.ToString() +
                                                "</td><td>" + totalScore.ToString("N0") +
                                                "</td><td>" + MainWorker.TotalQSOs.ToString("N0") +
                                                "</td><td>" + AverageQSO20Min.ToString("N0") +
                                                "</td><td>" + AverageQSO60Min.ToString("N0") +
                                                "</td><td></td></tr>\r\n";

                    //TABLE CLOSE:_List is closed:
                    outputString += "</table></div>\r\n\r\n";
                }
                else
                {
                    // no calls found.
                    outputString = outputString + "<p>Uploads for " +
                        MainWorker.CallCounter.ToString("N0") +
                        " logs searched. " +
                        " No uploads were found that match your filter criteria. " +
                        " The most likely causes are:</p>\r\n" +
                        "<p>- No one has enabled their Web Upload Contest Status in their contest log yet" +
                        " for this contest. " +
                        " Do an upload now from the contest software to correct that" +
                        " (Settings > Web Upload Contest Status > FENVIDEX Formatted).</p>\r\n" + 
                        "<p>- Your Title filter (" + TitleFilter + ") and / or Date filter (" + DateFilter +
                        ") criteria may not be correctly set. " +
                        " Try clearing the filters to eliminate them as a possible problem.</p>\r\n" +
                        "<p>- You may have entered invalid URLs for your participants.  " +
                        "Make sure you can browse to the URLs for your participants with a standard web browser " +
                        "and then copy and paste that URL into the list.</p>" +
                        "<p><a href=\"http://www.fenvidex.com/clubscore.html\" target=\"blank\">Please click here for more help</a>.</p>\r\n\r\n";
                }

                // Footer shared by both the table and the no-results page.
                outputString += "<br /><br />";
                outputString += "<p>Click a call sign to see the individual page.</p>";
                outputString += "<p><span>FENVIDEX Software:</span> <a href=\"http://www.fenvidex.com\"target=\"blank\">www.fenvidex.com</a></p>\r\n" +
                                "<p class='italic'><a href=\"http://www.fenvidex.com\"target=\"blank\">Serving the Amateur Radio community with contesting and general logging software since 1997.</a></p>\r\n\r\n";

                outputString += "</body>\r\n</html>";

                // Write out the ASCII file to process and send to the web server.
                FileFunctions.WriteAsciiFile(outputString, MainWorker.userPathSettings + @"\totals.html", true);
                // The exporter text is written next to totals.html. Upload sends it under the name
                // in DataFileFileName.
                FileFunctions.WriteAsciiFile(outputString2, MainWorker.userPathSettings + @"\totals_exporter.txt", true);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns spaces that pad StartingString's length up to tab-1 columns, followed by
        /// EndingString. StartingString itself is not included. For example, "ABC" with tab 8 gives
        /// four spaces and then EndingString. A start string of tab-1 characters or more gets no
        /// padding.
        /// </summary>
        private static string TabLeftJustify(string StartingString, string EndingString, int tab)
        {
            string outputString = "";
            for (int i = StartingString.Length; i < (tab - 1); i++)
            {
                outputString += " ";
            }
            return outputString + EndingString;
        }

        /// <summary>
        /// Leaves every field at its initializer value when the settings file does not exist.
        /// </summary>
        public static void LoadPreferences()
        {
            // Create the Full Path file name
            string FileToRead = MainWorker.userPathSettings + @"\UploaderSettings.xml";

            // Get out of function if the file does not exist.
            if (!ApplicationPath.FileExists(MainWorker.userPathSettings + @"\UploaderSettings.xml"))
            {
                // first time, go to default settings by exiting..
                return;
            }

            // Create the Generic User settings object and load the settings XML File
            UserPreferencesGeneric upg = new UserPreferencesGeneric();
            try
            {
                //Try to open the XML file
                upg.LoadSettingsFile(FileToRead);

                //Set the entire form one piece at a time with defaults
                WebContestStatusUploader.GroupName = upg.GetUserPerferences("Group", "");
                WebContestStatusUploader.pageText = upg.GetUserPerferences("PageText", "");
                WebContestStatusUploader.pageHTML = upg.GetUserPerferences("PageHTML", "");
                WebContestStatusUploader.URL = upg.GetUserPerferences("URL", "");
                WebContestStatusUploader.UserName = upg.GetUserPerferences("USER", "");
                // decrypt the data if nothing there
                if (WebContestStatusUploader.UserName.Length == 0)
                    WebContestStatusUploader.UserName = StringFunctions.DecryptLight(upg.GetUserPerferences("USERE", ""), (-2));
                WebContestStatusUploader.Password = upg.GetUserPerferences("P", "");
                if (WebContestStatusUploader.Password.Length == 0)
                    WebContestStatusUploader.Password = StringFunctions.DecryptLight(upg.GetUserPerferences("PE", ""), (-2));
                WebContestStatusUploader.FileNameOnWebsite = upg.GetUserPerferences("FileNameOnWebsite", "");
                // bool.TryParse sets its out value to false when parsing fails, so a missing
                // UploadDataFile key turns the default true into false.
                bool.TryParse(upg.GetUserPerferences("EnableAutomaticUpload", ""), out WebContestStatusUploader.EnableAutomaticUpload);

                WebContestStatusUploader.forecolor = upg.GetUserPerferences("Forecolor", "");
                WebContestStatusUploader.backcolor = upg.GetUserPerferences("Backcolor", "");
                WebContestStatusUploader.TitleFilter = upg.GetUserPerferences("TitleFilter", "");
                WebContestStatusUploader.DateFilter = upg.GetUserPerferences("DateFilter", "");
                bool.TryParse(upg.GetUserPerferences("PlaceHTMLAbove", ""), out WebContestStatusUploader.PlaceHTMLAboveClubName);
                bool.TryParse(upg.GetUserPerferences("Cluttered", ""), out WebContestStatusUploader.Cluttered);
                bool.TryParse(upg.GetUserPerferences("UploadDataFile", ""), out WebContestStatusUploader.UploadDataFile);

                // An exception from any read is swallowed, leaving the fields read before it
                // updated and the rest as they were.
                MainWorker.ContestOnlineScoreLink = upg.GetUserPerferences("ContestOnlineScoreLink", "");
                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes a fresh settings file with every key LoadPreferences reads, except that
        /// credentials are stored only under USERE and PE. Any failure is swallowed.
        /// </summary>
        public static void SavePreferences()
        {
            try
            {
                // Create the Generic User settings object and load the settings XML File
                UserPreferencesGeneric upg = new UserPreferencesGeneric();
                
                // Set the entire form one piece at a time with defaults
                upg.UpdateUserPreferences("Group", WebContestStatusUploader.GroupName);
                upg.UpdateUserPreferences("URL", WebContestStatusUploader.URL);
                // Encoded with EncryptLight and 2. LoadPreferences decodes it with -2 when no
                // plain value is present.
                upg.UpdateUserPreferences("USERE", StringFunctions.EncryptLight(WebContestStatusUploader.UserName, 2));
                upg.UpdateUserPreferences("PE", StringFunctions.EncryptLight(WebContestStatusUploader.Password, 2));
                upg.UpdateUserPreferences("FileNameOnWebsite", WebContestStatusUploader.FileNameOnWebsite);
                upg.UpdateUserPreferences("PageText", WebContestStatusUploader.pageText);
                upg.UpdateUserPreferences("PageHTML", WebContestStatusUploader.pageHTML);
                upg.UpdateUserPreferences("EnableAutomaticUpload", WebContestStatusUploader.EnableAutomaticUpload.ToString());
                upg.UpdateUserPreferences("Forecolor", WebContestStatusUploader.forecolor);
                upg.UpdateUserPreferences("Backcolor", WebContestStatusUploader.backcolor);
                upg.UpdateUserPreferences("TitleFilter", WebContestStatusUploader.TitleFilter);
                upg.UpdateUserPreferences("DateFilter", WebContestStatusUploader.DateFilter);
                upg.UpdateUserPreferences("PlaceHTMLAbove", WebContestStatusUploader.PlaceHTMLAboveClubName.ToString());
                upg.UpdateUserPreferences("Cluttered", WebContestStatusUploader.Cluttered.ToString());
                upg.UpdateUserPreferences("UploadDataFile", WebContestStatusUploader.UploadDataFile.ToString());
                upg.UpdateUserPreferences("ContestOnlineScoreLink", MainWorker.ContestOnlineScoreLink);

                // Use the SetPersonPreferences function to set the new
                // values.
                string FileToSave = MainWorker.userPathSettings +
                                @"\UploaderSettings.xml";
                // Saves to the same path LoadPreferences reads, replacing the earlier contents.
                upg.SaveSettingsFile(FileToSave);
            }
            catch
            {
            }
        }
    }
}
