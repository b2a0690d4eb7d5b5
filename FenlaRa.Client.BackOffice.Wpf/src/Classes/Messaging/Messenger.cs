/*
 * Gives the screens a single call for showing a message, passing it to MessageBoxHelper with an
 * icon chosen from the status.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using MessageBoxResult = CODE.Framework.Wpf.Mvvm.MessageBoxResult;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Messaging
{
    public static class Messenger
    {
        /// <summary>
        /// Shows the message in a message box whose icon follows the status.
        /// </summary>
        public static void SendMessage(string caption, string message, MessageBoxButtons buttons = MessageBoxButtons.OK,
            ApplicationStatus status = ApplicationStatus.Information, Action<MessageBoxResult> callback = null)
        {
            // Error and Warning get their own icons; Information and any other status fall back to
            // the information icon.
            var icon = status == ApplicationStatus.Error ? MessageBoxImages.Error
                     : status == ApplicationStatus.Warning ? MessageBoxImages.Warning
                     : MessageBoxImages.Information;
            MessageBoxHelper.Show(message, caption, buttons, icon, callback);
        }
    }
}
