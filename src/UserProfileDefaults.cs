namespace ZalleDor
{
    using System;
    using System.IO;

    /// <summary>
    /// Finds the per-user data folder.
    /// </summary>
    static class UserProfileDefaults
    {
        /// <summary>
        /// Creates relativePath under the user's application data folder when it is missing and
        /// returns its full path.
        /// </summary>
        public static string CreateUserProfileDataDirectories(string relativePath)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), relativePath);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
