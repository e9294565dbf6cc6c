/*
 * Collects contest status for a list of members, totals and ranks them, and hands the result to
 * WebContestStatusUploader.Upload. OnStart loads the settings folder, the uploader preferences and
 * the member list (calls and URLs). Each ParseUploads pass reads every member, either from its own
 * status page (HTML or XML) or from one shared scoreboard page when its URL is "COL". It fills the
 * parallel "D" arrays slot by slot, keeps only members that pass the date and title filters, and
 * sorts them into QSOStatList. PreviousQSOCount keeps a sliding history of QSO counts across
 * passes, from which the "COL" members' 20 and 60 minute rates are derived.
 */
namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    internal class MainWorker
    {
        /// <summary>
        /// Member list, indexed 0 to CallCounter-1. The arrays are fixed at 1000 entries, so the
        /// list can hold at most 1000 members. A URL of "COL" in any letter case means the member
        /// is read from the page at ContestOnlineScoreLink.
        /// </summary>
        public static string[] URLs = new string[1000];
        public static string[] Calls = new string[1000];
        public static int CallCounter = 0;
        /// <summary>
        /// Next free slot in the "D" arrays during a pass. The parse helpers write to this slot. It
        /// advances only for members that pass the filters, so the "D" arrays hold only included
        /// members, packed from 0.
        /// </summary>
        private static int cycleCounter = 0;
        public static string userPathSettings = "";
        public static string userPathFile = "";
        /// <summary>
        /// Running totals for the page, reset at the start of each ParseUploads pass.
        /// </summary>
        public static double TotalScore = 0;
        public static int TotalQSOs = 0;
        /// <summary>
        /// Sum and count of the positive 20 minute rates only, so the average on the page ignores
        /// members whose rate is zero or blank.
        /// </summary>
        public static double Total20Min = 0;
        public static int Total20MinCount = 0;
        public static double Total60Min = 0;
        public static int Total60MinCount = 0;
        public static string ContestOnlineScoreLink = "https://contestonlinescore.com/scoreboard/?contest_id=95";
        /// <summary>
        /// Per-pass results, indexed by cycleCounter rather than by member index. Only the first
        /// cycleCounter entries are meaningful after a pass.
        /// </summary>
        public static string[] CallsD = new string[1000];
        public static string[] TitleD = new string[1000];
        public static double[] ScoreD = new double[1000];
        public static string[] QSOsD = new string[1000];
        public static string[] RateD = new string[1000];
        public static string[] Rate60D = new string[1000];
        public static string[] LastTimeD = new string[1000];
        public static string[] LastDate = new string[1000];
        public static string[] FrequencyD = new string[1000];
        public static string[] URLsD = new string[1000];
        public static List<VariablesQSOStatistics> QSOStatList = new List<VariablesQSOStatistics>();
        /// <summary>
        /// QSO count history. Each row is a member index and each of columns 0 to 60 is one upload
        /// pass. Column UploadCounter holds the current pass, and column 0 holds the oldest kept
        /// value. Only "COL" members write to it.
        /// </summary>
        public static double[,] PreviousQSOCount = new double[1000, 61];
        /// <summary>
        /// History column for the current pass. It climbs from 0 to 61 and is then held at 60/61 by
        /// the slide in ParseUploads.
        /// </summary>
        public static int UploadCounter = 0;

        public static void OnStart()
        {
            // Read the user settings
            GetPathSettings();
        
            WebContestStatusUploader.LoadPreferences();
            // Three built-in members, used only when no member list file exists.
            CallCounter = 3;
            URLs[0] = "http://www.fenvidex.com/fd/status.html";
            URLs[1] = "http://www.quadazo.org/members/VALVATOR-Status.html";
            URLs[2] = "http://www.quadazo.org/members/TELTANEX-contest.html";
            Calls[0] = "FENVIDEX";
            Calls[1] = "VALVATOR";
            Calls[2] = "TELTANEX";
            // A member list file replaces the fixed members: one "call,URL" (or "call,COL") a line.
            if (ApplicationPath.FileExists(userPathFile))
            {
                // The list file fully replaces the built-in members, even if it ends up with no
                // usable lines.
                CallCounter = 0;
                foreach (string line in System.IO.File.ReadAllLines(userPathFile))
                {
                    if (line.Trim().Length == 0)
                        continue;
                    // Splits at the first comma only, so a URL may itself contain commas. A
                    // non-blank line with no comma has no parts[1], and the resulting
                    // IndexOutOfRangeException leaves OnStart.
                    string[] parts = line.Split(new[] { ',' }, 2);
                    Calls[CallCounter] = parts[0].Trim();
                    URLs[CallCounter] = parts[1].Trim();
                    CallCounter++;
                }
            }
        }

        /// <summary>
        /// Must run before anything that reads userPathSettings or userPathFile, such as
        /// LoadPreferences and the file writes in WebContestStatusUploader.
        /// </summary>
        public static void GetPathSettings()
        {
            // Since the variables don't change, only read once on this machine
            // Use the UserProfileDefaults as it figures out what OS and drives are available

            userPathSettings = UserProfileDefaults.CreateUserProfileDataDirectories(@"Telvalin\FENVIDEX Software\ClubScoreProcessor\Data");
            userPathFile = userPathSettings + @"\List.lst";
        }

        /// <summary>
        /// Runs one full pass: read each member, filter, total, sort, then upload and advance the
        /// history column. The label shows progress. DoEvents lets the form repaint between the
        /// blocking downloads.
        /// </summary>
        public static void ParseUploads(Label l, bool ShowErrorMessage = false)
        {
            cycleCounter = 0;
            TotalScore = 0;
            TotalQSOs = 0;
            Total20Min = 0;
            Total20MinCount = 0;
            Total60Min = 0;
            Total60MinCount = 0;
            QSOStatList.Clear();
            // After 61 passes every column is full, so history shifts one column left and this
            // pass writes column 60 again. Column 0 then always holds the value from 60 passes
            // earlier.
            if (UploadCounter == 61)
            {
                RemoveQSOTotalsGreaterThanOneHour();
                UploadCounter = 60;
            }

            // Cycle through all the users in the file.
            string ContestOnlineScoreData = "";
            for (int i = 0; i < CallCounter; i++)
            {
                // Set the global arrays with the user
                CallsD[cycleCounter] = Calls[i];
                // Clears the slot first, because a slot left by a member that failed a filter or
                // threw is reused by the next member.
                TitleD[cycleCounter] = "";
                ScoreD[cycleCounter] = 0;
                QSOsD[cycleCounter] = "";
                RateD[cycleCounter] = "";
                Rate60D[cycleCounter] = "";
                LastTimeD[cycleCounter] = "";
                LastDate[cycleCounter] = "";
                FrequencyD[cycleCounter] = "";
                URLsD[cycleCounter] = "";

                // Try to download and parse the data.
                l.Text = "Starting Download of " + Calls[i] + " now!";
                Application.DoEvents();

                try
                {
                    bool ParsedFromCOL = false;
                    string qResponse = "";
                    
                    // A "COL" member is read from the shared scoreboard page, and qResponse stays
                    // empty for it.
                    if (URLs[i].ToUpper() != "COL")
                        qResponse = WebData.GetWebDataString(URLs[i], "ISO-8859-1", ShowErrorMessage, 30000, false, "");
                    else
                    {
                        ParsedFromCOL = true;
                        // The scoreboard page is downloaded at most once per pass and shared by
                        // every "COL" member.
                        if(ContestOnlineScoreData == "")
                            ContestOnlineScoreData = WebData.GetWebDataString(ContestOnlineScoreLink, "ISO-8859-1", ShowErrorMessage, 30000, false, "");
                        // Passes i, the stable member index, for the history row, while the parsed
                        // fields go to slot cycleCounter.
                        ParseContestOnLineScore(Calls[i], ContestOnlineScoreData, i);
                    }

                    // Pages containing a CONTESTTITLE tag are read as XML. Any other non-empty
                    // page is read by the HTML markers.
                    bool oldMethod = true;
                    // use XML for this data.
                    if (qResponse.ToUpper().Contains("<CONTESTTITLE>"))
                        oldMethod = false;

                    // get the date of the data first to see if we should include it.
                    string tempDate = "1900/01/01";
                    // The date is read before the full parse, because only members that pass the
                    // date filter are parsed further.
                    if (oldMethod && !ParsedFromCOL)
                        tempDate = ParseDate(qResponse);
                    else
                    {
                        if(!ParsedFromCOL)
                        {
                            // The XML date has its dashes turned into slashes, so it compares like
                            // the HTML form "yyyy/MM/dd".
                            tempDate = StringFunctions.ParseFieldInXMLRecord(qResponse.ToUpper(), "DATEUTC");
                            tempDate = tempDate.Replace("-", "/");
                        }
                    }

                    // "COL" members are stamped with the current UTC time, so they pass any date
                    // filter that is not later than now.
                    if (ParsedFromCOL)
                        tempDate = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
                    
                    LastDate[cycleCounter] = tempDate;
                    // Ordinal string comparison, which matches date order only when both sides use
                    // the same zero-padded "yyyy/MM/dd" layout. An empty parsed date sorts before
                    // any non-empty filter and is excluded.
                    int DateFilterCompare = tempDate.CompareTo(WebContestStatusUploader.DateFilter);

                    // date compare was greater than or equal to filter or no filter set.
                    if (DateFilterCompare > -1 || WebContestStatusUploader.DateFilter.Length == 0)
                    {
                        // parse the data
                        if (!ParsedFromCOL)
                        {
                            if (oldMethod)
                                ParseData(qResponse);
                            else
                                ParseXMLMethod(qResponse.ToUpper());
                        }

                        // Title Filter
                        int k = TitleD[cycleCounter].ToUpper().IndexOf(WebContestStatusUploader.TitleFilter.ToUpper());
                        // For "COL" members the title was set to the filter text itself, so they
                        // pass unless their record was not found.
                        if (k > -1 || WebContestStatusUploader.TitleFilter.Length == 0)
                        {
                            // A page whose last upload time is more than 20 minutes old shows zero
                            // rates instead of stale ones.
                            if (CheckGreaterThanFor20MinUpload(LastTimeD[cycleCounter]) && !ParsedFromCOL)
                            {
                                RateD[cycleCounter] = "0";
                                Rate60D[cycleCounter] = "0";
                            }

                            // add the score to the total score
                            TotalScore = TotalScore + ScoreD[cycleCounter];

                            // Add the QSOs to the total QSOs
                            double qsoCount = 0;
                            // QSO text that does not parse counts as 0 toward TotalQSOs.
                            double.TryParse(QSOsD[cycleCounter], out qsoCount);
                            TotalQSOs = TotalQSOs + (int)qsoCount;

                            // update the url value
                            URLsD[cycleCounter] = URLs[i];

                            // Update the 20Min rate for the average
                            double rate = 0;
                            double.TryParse(RateD[cycleCounter], out rate);
                            if (rate > 0)
                            {
                                Total20Min += rate;
                                Total20MinCount++;
                            }

                            // Update 60 Min
                            rate = 0;
                            double.TryParse(Rate60D[cycleCounter], out rate);
                            if (rate > 0)
                            {
                                Total60Min += rate;
                                Total60MinCount++;
                            }

                            // The only place a slot is kept. A filtered-out member, or one whose
                            // parse threw into the empty catch, leaves its slot to be overwritten.
                            cycleCounter++;
                        }
                    }
                }
                catch (Exception e)
                {
                    
                }
            }
            // The order matters: SortData builds QSOStatList, Upload reads it, and only then does
            // the history column advance for the next pass.
            SortData();

            // Upload the new data to the webserver.
            WebContestStatusUploader.Upload(l);

            if (UploadCounter < 61)
                UploadCounter++;
        }

        /// <summary>
        /// Reads an HTML status page by the text markers around each value, writing every field to
        /// slot cycleCounter.
        /// </summary>
        private static void ParseData(string qResponse)
        {
            // Parse Score
            string tempParse = ParseHTML(qResponse, "Total Score =", "</p>");
            // Falls back to a second score label when the first marker is absent. A score that
            // does not parse becomes 0.
            if (tempParse.Length == 0)
            {
                // The total score version didnt' work possibly because the string is <b> vs <p>.
                // So try this method
                tempParse = ParseHTML(qResponse, "Total QSO Points =", "</p>");
            }
            double tempVar = 0;
            if (double.TryParse(tempParse, out tempVar))
                ScoreD[cycleCounter] = tempVar;
            else
                ScoreD[cycleCounter] = 0;

            // parse title
            TitleD[cycleCounter] = ParseHTML(qResponse, "<title>", "</title>");

            // Parse QSOs
            QSOsD[cycleCounter] = ParseHTML(qResponse, "Total Contacts =", "</p>");
            // Some HTML pages carry the QSO total only as a TOTALQSOS tag.
            if (QSOsD[cycleCounter] == "")
            {
                // try XML FT useful parsing thingie.
                QSOsD[cycleCounter] = StringFunctions.ParseFieldInXMLRecord(qResponse, "TOTALQSOS");
            }
            // Parse 20 Min rate
            RateD[cycleCounter] = ParseHTML(qResponse, "QSOs / Hour Last 20 Minutes =", "</p>");

            // Parse 60 Minutes
            Rate60D[cycleCounter] = ParseHTML(qResponse, "QSOs / Hour Last 60 Minutes =", "</p>");

            //parse frequency
            FrequencyD[cycleCounter] = ParseHTML(qResponse, "Current Frequency:</span>", "</p>");

            // Parse time / date
            LastTimeD[cycleCounter] = ParseLastUploadTime(qResponse);
        }

        /// <summary>
        /// Returns the trimmed text between tag and the next tagEnd after it. For example, "Total
        /// Score = 1234 &lt;/p&gt;" with tag "Total Score =" gives "1234". When tagEnd is missing,
        /// j is -1 and Substring throws, which returns "".
        /// </summary>
        private static string ParseHTML(string html, string tag, string tagEnd = "</p>")
        {
            try
            {
                string tempAnswer = "";
                int i = html.IndexOf(tag);
                if (i > 0)
                {
                    i = i + tag.Length;
                    int j = html.IndexOf(tagEnd, i);
                    tempAnswer = html.Substring(i, j-i).Trim();
                }
                return tempAnswer;
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Takes the date part after the "as of:&lt;br/&gt;" marker, up to the first space, with
        /// dashes turned into slashes. For example, "yyyy-MM-dd HH:mm" becomes "yyyy/MM/dd".
        /// </summary>
        private static string ParseDate(string html)
        {
            try
            {
                string tempAnswer = "";
                int i = html.IndexOf("as of:<br/>");
                if (i > 0)
                {
                    // 11 is the length of "as of:<br/>".
                    i = i + 11;
                    int j = html.IndexOf(" ", i);
                    tempAnswer = html.Substring(i, j - i).Trim();
                    tempAnswer = tempAnswer.Replace("-", "/");
                }
                return tempAnswer;
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Takes everything after "as of:&lt;br/&gt;" up to the next "&lt;br/&gt;", so both date
        /// and time are kept for the 20 minute staleness check.
        /// </summary>
        private static string ParseLastUploadTime(string html)
        {
            try
            {
                string tempAnswer = "";
                int i = html.IndexOf("as of:<br/>");
                if (i > 0)
                {
                    i = i + 11;
                    int j = html.IndexOf("<br/>", i);
                    tempAnswer = html.Substring(i, j - i).Trim();
                }
                return tempAnswer;
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// The caller passes the page already upper-cased, so the tag names are given in upper
        /// case. LastDate for this slot must already be set, because the time is built on it.
        /// </summary>
        private static void ParseXMLMethod(string qResponse)
        {
            try
            {
                ScoreD[cycleCounter] = 0;
                double.TryParse(StringFunctions.ParseFieldInXMLRecord(qResponse, "SCORE"), out ScoreD[cycleCounter]);
                TitleD[cycleCounter] = StringFunctions.ParseFieldInXMLRecord(qResponse, "CONTESTTITLE");
                QSOsD[cycleCounter] = StringFunctions.ParseFieldInXMLRecord(qResponse, "TOTALQSOS");
                RateD[cycleCounter] = StringFunctions.ParseFieldInXMLRecord(qResponse, "RATEHR20MIN");
                Rate60D[cycleCounter] = StringFunctions.ParseFieldInXMLRecord(qResponse, "RATEHR60MIN");
                FrequencyD[cycleCounter] = StringFunctions.ParseFieldInXMLRecord(qResponse, "FREQ");
                LastTimeD[cycleCounter] = LastDate[cycleCounter] + " " + StringFunctions.ParseFieldInXMLRecord(qResponse, "TIMEUTC");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true when qDateTime is more than 20 minutes before now (UTC).
        /// </summary>
        private static bool CheckGreaterThanFor20MinUpload(string qDateTime)
        {
            try
            {
                // Parse the date out of the qDateTime to see if it is in the last 20 minutes.
                DateTime DateTimeFromUTC = DateTime.UtcNow;
                DateTime NowDateTime = DateTime.UtcNow;
                string[] splitDateTime = qDateTime.Split('/', ':', ' ', '-');
                // At least six parts, as in "yyyy/MM/dd HH:mm:ss", are needed to rebuild the time.
                // With fewer parts both values stay near UtcNow and the result is false.
                if (splitDateTime.Count() > 5)
                {
                    // Split Date into parts
                    string yyyy = splitDateTime[0];
                    string mM = splitDateTime[1];
                    string dd = splitDateTime[2];
                    string hH = splitDateTime[3];
                    string mm = splitDateTime[4];

                    // rebuild to a UTC date time and assign value
                    string EntireDateTime = hH + ":" + mm + " " + mM + "/" + dd + "/" + yyyy + "Z";
                    // If parsing fails, DateTimeFromUTC becomes DateTime.MinValue, so the gap is
                    // huge and the result is true.
                    DateTime.TryParse(EntireDateTime, out DateTimeFromUTC);

                    // Get Now's date and time as a UTC
                    yyyy = DateTime.UtcNow.Year.ToString();
                    mM = DateTime.UtcNow.Month.ToString();
                    dd = DateTime.UtcNow.Day.ToString();
                    hH = DateTime.UtcNow.Hour.ToString();
                    mm = DateTime.UtcNow.Minute.ToString();

                    // rebuild to a UTC date time and assign value
                    EntireDateTime = hH + ":" + mm + " " + mM + "/" + dd + "/" + yyyy + "Z";
                    // Now is rebuilt the same way, so seconds are dropped on both sides and any
                    // conversion TryParse applies affects both alike.
                    DateTime.TryParse(EntireDateTime, out NowDateTime);                    
                }

                // see how many minutes was observed.
                double minutesSinceUpload = (NowDateTime - DateTimeFromUTC).TotalMinutes;
                if (minutesSinceUpload > 20.0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the kept slots into QSOStatList, then orders by score descending, QSO count
        /// descending as a number, then call ascending. For example, with equal scores, QSOs "10"
        /// ranks above "9", where a text sort would not.
        /// </summary>
        private static void SortData()
        {
            for (int i = 0; i < cycleCounter; i++)
            {
                VariablesQSOStatistics newVariable = new VariablesQSOStatistics();
                newVariable.lCallsD = CallsD[i];
                newVariable.lFrequencyD = FrequencyD[i];
                newVariable.lQSOsD = QSOsD[i];
                newVariable.lRateD = RateD[i];
                newVariable.lRate60D = Rate60D[i];
                newVariable.lScoreD = ScoreD[i];
                newVariable.lLastTimeD = LastTimeD[i];
                newVariable.lLastDate = LastDate[i];
                newVariable.lurl = URLsD[i];
                QSOStatList.Add(newVariable);
            }
            // SORT BY DESCENDING HERE:
            // Score is descending, QSOs descending (as numbers), Call Sign Ascending.
            QSOStatList = QSOStatList.OrderByDescending(x => x.lScoreD).ThenByDescending(x => double.TryParse(x.lQSOsD, out double qsos) ? qsos : 0).ThenBy(x => x.lCallsD).ToList();
        }

        /// <summary>
        /// Cuts this call's record out of the shared scoreboard page, from the first occurrence of
        /// the call to the next "nowrap". The score is the text after the first "&lt;td style
        /// ...&gt;" up to a space. The QSO count is the text after "&lt;strong&gt;" up to "&amp;".
        /// </summary>
        private static void ParseContestOnLineScore(string call, string COLData, int index)
        {
            try
            {
                ScoreD[cycleCounter] = 0;
                // The title is set to the filter text so the title filter in ParseUploads always
                // matches a found record.
                TitleD[cycleCounter] = WebContestStatusUploader.TitleFilter.ToUpper();
                int i = -1;
                int j = -1;
                i = COLData.IndexOf(call);
                j = COLData.IndexOf("nowrap", i);

                if (i > -1 && (j > i))
                {
                    string colRecord = COLData.Substring(i, (j-i));
                    i = colRecord.IndexOf("<td style");
                    i = colRecord.IndexOf(">", i);
                    j = colRecord.IndexOf(" ", (i+1));
                    string ScoreString = colRecord.Substring((i+1), j - (i+1));
                    double.TryParse(ScoreString, out ScoreD[cycleCounter]);

                    i = colRecord.IndexOf("<strong>", j + 1);
                    // 8 is the length of "<strong>".
                    i = i + 8;
                    j = colRecord.IndexOf("&", i);
                    
                    QSOsD[cycleCounter] = colRecord.Substring(i, j-i);
                    if (QSOsD[cycleCounter] == "")
                        QSOsD[cycleCounter] = "0";

                    // Stores this pass's count in the history row for member index, which both
                    // rate helpers then read.
                    double.TryParse(QSOsD[cycleCounter], out PreviousQSOCount[index, UploadCounter]);
                    RateD[cycleCounter] = Calculate20MinuteRate(index);
                    Rate60D[cycleCounter] = Calculate60MinuteRate(index);
                }
                else
                {
                    // A call missing from the page, or a record that cannot be cut (handled in the
                    // catch), gets a title that normally fails a non-empty title filter.
                    TitleD[cycleCounter] = "Something Else";
                }

                LastTimeD[cycleCounter] = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
            }
            catch
            {
                TitleD[cycleCounter] = "Something Else";
            }
        }
        

        /// <summary>
        /// Difference between the current column and column 0. Once the window is full, that is the
        /// QSO gain over the last 60 passes.
        /// </summary>
        private static string Calculate60MinuteRate(int index)
        {
            double current = PreviousQSOCount[index, UploadCounter];
            double previous = PreviousQSOCount[index, 0];
            return ((current - previous)).ToString();
        }
        
        /// <summary>
        /// Difference against 20 columns back, clamped at column 0, times 3. For example, 130 now
        /// and 110 twenty passes ago gives 60.
        /// </summary>
        private static string Calculate20MinuteRate(int index)
        {
            int startPoint = UploadCounter - 20;
            if (startPoint < 0) startPoint = 0;
            double current = PreviousQSOCount[index, UploadCounter];
            double previous = PreviousQSOCount[index, startPoint];
            return ((current - previous) * 3).ToString();
        }

        /// <summary>
        /// Shifts columns 1 to 60 into 0 to 59 for every member row. Column 60 keeps its old value
        /// until this pass overwrites it.
        /// </summary>
        public static void RemoveQSOTotalsGreaterThanOneHour()
        {
            // make 0 = 1, 1 = 2 etc.
            for (int j = 0; j < CallCounter; j++)
            {
                for (int i = 0; i < 60; i++)
                {
                    PreviousQSOCount[j, i] = PreviousQSOCount[j, i + 1];
                }
            }
        }
    }

    /// <summary>
    /// One row of QSOStatList: the kept values of one member, copied from the "D" arrays by
    /// SortData.
    /// </summary>
    public class VariablesQSOStatistics
    {
        public string lCallsD;
        public double lScoreD;
        public string lQSOsD;
        public string lRateD;
        public string lRate60D;
        public string lLastTimeD;
        public string lLastDate;
        public string lFrequencyD;
        public string lurl;
    }
}
