namespace ZalleDor
{
    using System.IO;
    using System.Text;

    /// <summary>
    /// Writes the generated page and data file.
    /// </summary>
    static class FileFunctions
    {
        /// <summary>
        /// Writes text as ISO-8859-1, the charset the page declares. With overwrite the file is
        /// replaced, otherwise the text is appended.
        /// </summary>
        public static void WriteAsciiFile(string text, string path, bool overwrite)
        {
            using (StreamWriter writer = new StreamWriter(path, !overwrite, Encoding.GetEncoding("ISO-8859-1")))
            {
                writer.Write(text);
            }
        }
    }
}
