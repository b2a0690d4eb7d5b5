/*
 * File-system helpers for both generators: finding the folder of the running assembly for the
 * default database, creating a file's parent folder, and creating an empty database file when none
 * exists.
 */
using System;
using System.IO;
using System.Reflection;

namespace FenlaRa.SqLite.Helpers
{
    public class FileHelper
    {
        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI, so its path is unescaped, for example %20 back to a
                // space, before the folder is taken.
                var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }

        internal static void CreateDirectory(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            var directory = fileInfo.Directory;
            if (directory != null && !Directory.Exists(directory.FullName))
            {
                Directory.CreateDirectory(directory.FullName);
            }
        }

        public static void CreateFile(string filePath)
        {
            // An existing file is left as it is, so an existing database keeps its tables.
            if (!File.Exists(filePath))
            {
                using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
                {
                }
            }
        }
    }
}
