using System;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Sends mail through the business service, which holds the mail settings.
    /// </summary>
    public class EmailHelper
    {
        public static SendEmailResponse SendEmailFromServer(EmailSendInformation email)
        {
            var request = new SendEmailRequest { Email = email };
            return Helper.Call<SendEmailResponse>(service => service.SendEmail(request));
        }

        /// <summary>
        /// Logs the error and mails its details; a failed send is only logged.
        /// </summary>
        public void Send(Exception exception, string subject)
        {
            LoggingMediator.Log(exception);
            var response = SendEmailFromServer(new EmailSendInformation
            {
                Subject = string.IsNullOrEmpty(subject) ? exception.Message : subject,
                Body = Environment.MachineName + Environment.NewLine + exception
            });
            if (!response.Success) LoggingMediator.Log(response.FailureInformation);
        }
    }
}
