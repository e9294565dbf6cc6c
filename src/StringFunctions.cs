namespace ZalleDor
{
    using System.Text;

    /// <summary>
    /// Text helpers for the status pages and the settings file.
    /// </summary>
    static class StringFunctions
    {
        /// <summary>
        /// Returns the trimmed text between &lt;field&gt; and &lt;/field&gt;, or an empty string
        /// when either tag is missing. The match is case-sensitive.
        /// </summary>
        public static string ParseFieldInXMLRecord(string record, string field)
        {
            string tagStart = "<" + field + ">";
            int i = record.IndexOf(tagStart);
            if (i < 0)
                return "";
            i = i + tagStart.Length;
            int j = record.IndexOf("</" + field + ">", i);
            if (j < 0)
                return "";
            return record.Substring(i, j - i).Trim();
        }

        /// <summary>
        /// Moves each character's code by shift. This is the settings file's encoding of the FTP
        /// user and password.
        /// </summary>
        public static string EncryptLight(string text, int shift)
        {
            StringBuilder output = new StringBuilder();
            foreach (char c in text)
                output.Append((char)(c + shift));
            return output.ToString();
        }

        /// <summary>
        /// Moves each character's code by shift, so a negative shift undoes EncryptLight.
        /// </summary>
        public static string DecryptLight(string text, int shift)
        {
            return EncryptLight(text, shift);
        }
    }
}
