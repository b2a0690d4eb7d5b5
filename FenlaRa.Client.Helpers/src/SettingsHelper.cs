using System;
using System.Configuration;
using System.IO;

namespace FenlaRa.Client.Helpers
{
    public static class SettingsHelper
    {
        /// <summary>
        /// Lookup order: the config override, then any matching exe under the app folder, then the
        /// Telerik folder under 32-bit Program Files. Returns an empty string when nothing is
        /// found.
        /// </summary>
        public static string GetTelerikReportDesignerProgramFile()
        {
            //First we want to see if this is overriden in the config settings.
            var filePath = ConfigurationManager.AppSettings["TelerikReportDesignerFilePath"];
            // A configured path is returned without checking that the file exists.
            if (!String.IsNullOrWhiteSpace(filePath))
            {
                return filePath;
            }

            //Next we search in current app folder.
            var files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*ReportDesigner*.exe", SearchOption.AllDirectories);
            if (files.Length > 0)
            {
                return files[0];
            }

            //Lastly, lets check program files
            var telerikFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Telerik");
            if (Directory.Exists(telerikFolder))
            {
                files = Directory.GetFiles(telerikFolder, "*ReportDesigner*.exe", SearchOption.AllDirectories);
                if (files.Length > 0)
                {
                    return files[0];
                }
            }

            return String.Empty;
        }
    }
}
