// Stands in for CODE Framework (an outside application framework not served by any registry): LoggingMediator.
using System;
using System.IO;

namespace CODE.Framework.Core.Utilities
{
    public enum LogEventType
    {
        Information,
        Message,
        Entry,
        Debug,
        Warning,
        Error,
        Exception,
        Critical
    }

    /// <summary>
    /// Appends log entries to CODE.Framework.log in the temp folder.
    /// </summary>
    public static class LoggingMediator
    {
        private static readonly object Lock = new object();

        private static readonly string LogFile = Path.Combine(Path.GetTempPath(), "CODE.Framework.log");

        public static void Log(string message, LogEventType type = LogEventType.Information) => Write(type, message);

        public static void Log(Exception exception, LogEventType type = LogEventType.Exception) => Write(type, exception?.ToString());

        public static void Log(string message, Exception exception, LogEventType type = LogEventType.Exception) => Write(type, message + Environment.NewLine + exception);

        public static void Log(object logEntry) => Write(LogEventType.Information, logEntry?.ToString());

        /// <summary>
        /// This stub appends to a temp file and drops write errors; CODE Framework's mediator
        /// passes entries to registered loggers.
        /// </summary>
        private static void Write(LogEventType type, string text)
        {
            try
            {
                lock (Lock)
                    File.AppendAllText(LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{type}] {text}{Environment.NewLine}");
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
