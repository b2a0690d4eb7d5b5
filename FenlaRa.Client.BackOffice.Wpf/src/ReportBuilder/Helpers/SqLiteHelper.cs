/*
 * Builds a SQLite database file from a data object. It picks a timestamped path under the
 * executing assembly's folder, creates the schema for T's type there, and then inserts the data.
 * The response carries Success and the path. Any exception, including a failed path lookup, is
 * logged and turned into a response with Success false and no path.
 */
using System;
using System.IO;
using System.Reflection;
using CODE.Framework.Core.Utilities;
using FenlaRa.SqLite;
using FenlaRa.SqLite.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers
{
    public class SqLiteHelper
    {
        public static GenerateSqLiteDatabaseResponse GenerateDatabase<T>(string databaseName, T data)
        {
            try
            {
                var generateSqLiteDatabaseResponse = new GenerateSqLiteDatabaseResponse
                {
                    DatabasePath = CreateDatabasePath(databaseName)
                };

                // Both generators get the same path and "FenlaRa" argument, schema first and data
                // second. Success is set only after both return without throwing.
                SchemaGenerator<T>.RunGeneric(TypeHelper.GetType(typeof(T)), generateSqLiteDatabaseResponse.DatabasePath, "FenlaRa", false, "");
                DataGenerator<T>.RunGeneric(data, generateSqLiteDatabaseResponse.DatabasePath, "FenlaRa", "");
                generateSqLiteDatabaseResponse.Success = true;

                return generateSqLiteDatabaseResponse;
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception, LogEventType.Exception);
                return new GenerateSqLiteDatabaseResponse
                {
                    Success = false
                };
            }
        }
        
        private static string CreateDatabasePath(string databaseName)
        {
            var directoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Path.GetDirectoryName returns null for a root or null path, and the exception thrown
            // here is caught in GenerateDatabase.
            if (directoryPath == null)
            {
                throw new Exception("Unable to get directory path.");
            }
            // Example: a report named Sales run at 3:05:09.12 PM gives
            // FenlaRaReports\MACHINE\Sales_yyyyMMdd_030509_12.db.
            return Path.Combine(
                directoryPath,
                $@"FenlaRaReports\{System.Environment.MachineName}",
                $"{databaseName}_{DateTime.Now:yyyyMMdd_hhmmss_ff}.db");
        }
    }

    public class GenerateSqLiteDatabaseResponse
    {
        public bool Success { get; set; }
        public string DatabasePath { get; set; }
    }
}
