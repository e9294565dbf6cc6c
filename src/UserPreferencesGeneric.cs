namespace ZalleDor
{
    using System.Xml;

    /// <summary>
    /// Key and value pairs kept in an XML file, one element a key under one root element.
    /// </summary>
    class UserPreferencesGeneric
    {
        private XmlDocument settings = new XmlDocument();

        public UserPreferencesGeneric()
        {
            settings.AppendChild(settings.CreateElement("UserPreferences"));
        }

        public void LoadSettingsFile(string path)
        {
            settings.Load(path);
        }

        /// <summary>
        /// Returns the value saved under key, or defaultValue when the key is missing.
        /// </summary>
        public string GetUserPerferences(string key, string defaultValue)
        {
            XmlElement element = settings.DocumentElement[key];
            if (element == null)
                return defaultValue;
            return element.InnerText;
        }

        public void UpdateUserPreferences(string key, string value)
        {
            XmlElement element = settings.DocumentElement[key];
            if (element == null)
                element = (XmlElement)settings.DocumentElement.AppendChild(settings.CreateElement(key));
            element.InnerText = value;
        }

        /// <summary>
        /// Line breaks are written as character references so that multi-line values come back
        /// unchanged.
        /// </summary>
        public void SaveSettingsFile(string path)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = true;
            writerSettings.NewLineHandling = NewLineHandling.Entitize;
            using (XmlWriter writer = XmlWriter.Create(path, writerSettings))
            {
                settings.Save(writer);
            }
        }
    }
}
