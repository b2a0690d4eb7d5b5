/*
 * Validates a view model and, only when it is valid, passes it to a service function, gathering
 * both outcomes into a SaveInformation. Warnings and errors are shown in message boxes when
 * displayValidationMessage is true. Exceptions are logged and turned into failed responses rather
 * than rethrown.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Text;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class SaveHelper : ViewModel
    {
        /// <summary>
        /// Save Function
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">obj</param>
        /// <param name="func">func</param>
        /// <param name="displayValidationMessage">display validation message</param>
        /// <returns>SaveInformation</returns>
        public static SaveInformation Save<T>(T obj, Func<T, BaseResponse> func, bool displayValidationMessage = true) where T : ViewModelLite
        {
            // There are three outcomes. An invalid object returns its ValidationInformation with
            // Response left null, and func is never called. A valid object returns func's
            // response, and a failed response is shown as an error. A null object falls to the
            // outer catch, which returns a failed Response with an empty ValidationInformation.
            try
            {
                if (obj == null)
                    throw new ArgumentException("Object is null.");
                var informaiton = new SaveInformation { ValidationInformation = obj.Validate() };

                if (!informaiton.ValidationInformation.IsValid)
                {
                    if (displayValidationMessage)
                        MessageBoxHelper.ShowWarning(GetValidationMessage(informaiton.ValidationInformation));
                }
                else
                {
                    try
                    {
                        // If func throws, or returns null so that reading Success throws, the
                        // catch logs it and records a failed BaseResponse with the message; no
                        // message box appears in that case.
                        informaiton.Response = func(obj);
                        if (!informaiton.Response.Success && displayValidationMessage)
                            MessageBoxHelper.ShowError(informaiton.Response.FailureInformation);
                    }
                    catch (Exception exception)
                    {
                        LoggingMediator.Log(exception, LogEventType.Exception);
                        if (informaiton.Response == null)
                            informaiton.Response = new BaseResponse();
                        informaiton.Response.Success = false;
                        informaiton.Response.FailureInformation = exception.Message;
                    }
                }
                return informaiton;
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception, LogEventType.Exception);
                return new SaveInformation
                {
                    Response = new BaseResponse { Success = false, FailureInformation = exception.Message },
                    ValidationInformation = new ValidationInformation()
                };
            }
        }

        /// <summary>
        /// Get Validation Message
        /// </summary>
        /// <param name="validationInformation">validationInformation</param>
        /// <returns>string</returns>
        public static string GetValidationMessage(ValidationInformation validationInformation)
        {
            // Numbers the results from 1. Each entry ends with an explicit line break plus
            // AppendLine's own newline, so entries are separated by a blank line, e.g. '1) Name
            // required', blank line, '2) Quantity required'. An empty Results list gives an empty
            // string.
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < validationInformation.Results.Count; i++)
            {
                stringBuilder.AppendLine(string.Format("{0}) {1}\r\n", i + 1, validationInformation.Results[i].ErrorMessage));
            }
            return stringBuilder.ToString();
        }
    }
}
