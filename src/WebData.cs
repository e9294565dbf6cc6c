namespace ZalleDor
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Downloads the member pages and the scoreboard.
    /// </summary>
    static class WebData
    {
        /// <summary>
        /// Returns the body of url, decoded with encodingName. Any failure returns an empty
        /// string, and shows the error first when showErrorMessage is set. The last two
        /// parameters are passed as false and "" and change nothing.
        /// </summary>
        public static string GetWebDataString(string url, string encodingName, bool showErrorMessage, int timeout, bool reserved, string reservedText)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encodingName)))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                if (showErrorMessage)
                    MessageBox.Show(url + "\r\n" + e.Message, "Download Error");
                return "";
            }
        }
    }
}
