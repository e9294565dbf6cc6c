namespace ZalleDor
{
    using System.IO;

    /// <summary>
    /// File checks for the settings and member list.
    /// </summary>
    static class ApplicationPath
    {
        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }
    }
}
