// Stands in for CODE Framework (an outside application framework not served by any registry): ConfigurationSettings.
using System.Configuration;

namespace CODE.Framework.Core.Configuration
{
    /// <summary>
    /// Settings["Key"] reads the program's appSettings (null when the key is missing).
    /// </summary>
    public static class ConfigurationSettings
    {
        public static AppSettings Settings { get; } = new AppSettings();

        public class AppSettings
        {
            public string this[string key] => ConfigurationManager.AppSettings[key];
        }
    }
}
