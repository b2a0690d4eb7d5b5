/*
 * Offers a static confirm-then-delete helper that shows a warning dialog and runs the given delete
 * action only after the user picks OK; the class itself holds no state.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

    public class DeleteHelperViewModel : ViewModel
    {
        public DeleteHelperViewModel()
        {
        }

        public static void DeleteRequest<T>(Action<T> action, T obj, string message = "")
        {
            // A null item only produces an error status message, and no dialog opens.
            if (obj == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.NoItemSelected), ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                return;
            }

            // A null or empty message falls back to the configured confirmation text.
            if (string.IsNullOrEmpty(message))
                message = Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.AreYouSure);

            MessageBoxHelper.Show(message, Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.Remove), MessageBoxButtons.OKCancel, MessageBoxImages.Warning, result =>
            {
                // Any result other than OK, or a null action, skips the delete and leaves obj
                // untouched.
                if (result.ModelMessageBox.Result == MessageBoxResults.OK && action != null)
                {
                    action(obj);
                }
            }, 15, null, null, DispatcherPriority.ApplicationIdle);
        }
    }
}
