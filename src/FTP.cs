namespace ZalleDor
{
    using System;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;

    /// <summary>
    /// Uploads the generated files to the club's web server.
    /// </summary>
    static class FTP
    {
        /// <summary>
        /// Uploads localFile in binary to url/remoteName. Returns the server's status line, or the
        /// error message on failure, which is also shown when showErrorMessage is set.
        /// </summary>
        public static string FTPUploadFile(string localFile, string url, string remoteName, string user, string password, bool showErrorMessage, bool usePassive)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/" + remoteName.TrimStart('/'));
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(user, password);
                request.UseBinary = true;
                request.UsePassive = usePassive;
                byte[] data = File.ReadAllBytes(localFile);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return response.StatusDescription.Trim();
                }
            }
            catch (Exception e)
            {
                if (showErrorMessage)
                    MessageBox.Show(e.Message, "Upload Error");
                return e.Message;
            }
        }
    }
}
