/*
 * Adds a Cancel extension that asks the user to confirm closing without saving. On Yes, it marks
 * the model as cancelled and then either closes its view through the controller or, when an action
 * is supplied, runs that action instead. Any other answer resets IsCancel to false. The outcome is
 * applied inside the callback passed to ShowQuestion, not by code after that call.
 */
using System;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class ViewModelExtensions
    {
        public static void Cancel(this IViewModelExtended model, Action action = null)
        {
            try
            {
                var closeText = Helper.GetTextOptionsText(TextBindingName.ClosingWithoutSavingQuestionText);
                var closeCaptionText = Helper.GetTextOptionsText(TextBindingName.CloseQuestionCaption);
                // Of the three buttons, No and Cancel both take the else branch in the callback.
                MessageBoxHelper.ShowQuestion(closeText,
                                              closeCaptionText,
                                              MessageBoxButtons.YesNoCancel,
                                              x =>
                                              {
                                                  if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                  {
                                                      model.IsCancel = true;
                                                      if (action == null)
                                                         Controller.CloseViewForModel(model);
                                                      else
                                                      {
                                                          action.Invoke();
                                                      }
                                                  }
                                                  else
                                                      model.IsCancel = false;
                                              },
                                              15);
            }
            catch (Exception e)
            {
                // Failures while showing the question are logged at Information level and reported
                // in the status bar; they are not rethrown to the caller.
                LoggingMediator.Log(e.Message, LogEventType.Information);
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.UnexpectedError), ApplicationStatus.Ready);
            }
        }
    }
}
