/*
 * Builds command lines for an external viewer program. The caller's template is formatted with its
 * parameters, then the Jpegger host (external or internal address, per yard option), the yard's
 * cached location code and, if configured, the yard id are appended. Open starts the viewer
 * process, while OpenString returns a quoted command string instead. Any failure is logged and
 * reported through MultiViewerErrorHandler, and the methods return false or an empty string.
 */
using System.Diagnostics;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using System;
using System.IO;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class MultiViewer
    {
        /// <summary>
        /// A public static delegate field, not an event. It is invoked with a null sender.
        /// </summary>
        public static EventHandler<ErrorArgs> MultiViewerErrorHandler;
        public static bool Open(Guid yardId, string command, params object[] commandParameters)
        {
            try
            {
                var cachedLocation = CacheYardLocationCodeRepository.Instance.Get(yardId);

                var jpeggerIp = YardOptions.UseExternalJpeggerViewer
                                    ? YardOptions.JpeggerExternalIpAddress
                                    : YardOptions.JpeggerIpAddress;

                // For example, Get_invtags_by_ticket_nbr with 123 gives "Table=invtags
                // Field=ticket_nbr Value=123", to which " host=… location=…" is appended.
                var finalViewerCommand = string.Format(command, commandParameters);

                var commandAndArgs = string.Format("{0} host={1} location={2}",
                                                    finalViewerCommand,
                                                    jpeggerIp,
                                                    cachedLocation.LocationCode);

                if (JpeggerSettings.Instance.GetIsYardIdUsed())
                {
                    commandAndArgs = string.Format("{0} yardId={1}", commandAndArgs, YardOptions.YardId);
                }

                // A missing program is reported but execution continues. Process.Start then
                // throws, so the catch block reports a second, generic message.
                if (!File.Exists(ComputerSettings.ViewerProgramPath))
                {
                    OnErrorOccurred(string.Format("Multiviewer was not found: {0}", ComputerSettings.ViewerProgramPath));
                }

                Process.Start(ComputerSettings.ViewerProgramPath, commandAndArgs);

                // True only means the process start call returned without throwing.
                return true;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);

                OnErrorOccurred(
                    "Jpegger Operation failed. Please check Jpegger and Multiviewer configuration.");
            }

            return false;
        }

        public static string OpenString(Guid yardId, string command, params object[] commandParameters)
        {
            var process = string.Empty;
            try
            {
                var cachedLocation = CacheYardLocationCodeRepository.Instance.Get(yardId);

                var jpeggerIp = YardOptions.UseExternalJpeggerViewer
                                    ? YardOptions.JpeggerExternalIpAddress
                                    : YardOptions.JpeggerIpAddress;

                var finalViewerCommand = string.Format(command, commandParameters);

                var commandAndArgs = string.Format("{0} host={1} location={2}",
                                                    finalViewerCommand,
                                                    jpeggerIp,
                                                    cachedLocation.LocationCode);

                if (JpeggerSettings.Instance.GetIsYardIdUsed())
                {
                    commandAndArgs = string.Format("{0} yardId={1}", commandAndArgs, YardOptions.YardId);
                }

                if (!File.Exists(ComputerSettings.ViewerProgramPath))
                {
                    OnErrorOccurred(string.Format("Multiviewer was not found: {0}", ComputerSettings.ViewerProgramPath));
                }

                // The path is doubled-quoted and the whole line wrapped in quotes: path C:\v.exe
                // with args X gives """C:\v.exe"" X".
                process = string.Format("\"\"\"{0}\"\" {1}\"", ComputerSettings.ViewerProgramPath, commandAndArgs);
                return process;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);

                OnErrorOccurred(
                    "Jpegger Operation failed. Please check Jpegger and Multiviewer configuration.");
            }

            return process;
        }
        
        /// <summary>
        /// With no subscriber, the message is dropped; it is still logged on the exception path.
        /// </summary>
        private static void OnErrorOccurred(string message)
        {
            if (MultiViewerErrorHandler != null)
            {
                MultiViewerErrorHandler(null, new ErrorArgs
                {
                    Message = message
                });
            }
        }

    }

}
