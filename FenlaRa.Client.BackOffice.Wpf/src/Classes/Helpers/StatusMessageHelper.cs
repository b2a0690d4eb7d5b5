/*
 * Extension method that shows a message in the application status by invoking Controller.Status
 * through the WPF dispatcher. Invoke blocks the caller until the action runs at the given
 * priority. Any failure, including a missing Application.Current, is logged together with the
 * message and emailed rather than thrown.
 */
using System;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using System.Windows;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    public static class StatusMessageHelper
    {
        public static void Show(this string message, ApplicationStatus type = ApplicationStatus.Ready, DispatcherPriority priority = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var showStatusAction = new Action(() => Controller.Status(message, type));
                Application.Current.Dispatcher.Invoke(showStatusAction, priority);
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception.ToString());
                LoggingMediator.Log(message);
                new EmailHelper().Send(exception, "StatusMessageHelper Error");
            }
        }
    }
}
