/*
 * Request wrapping one EmailSendInformation; the constructor creates it empty, so a request built
 * in code never sends a null email.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SendEmailRequest : BaseRequest
    {
        public SendEmailRequest()
        {
            Email = new EmailSendInformation();
        }

        [DataMember(IsRequired = true)]
        public EmailSendInformation Email { get; set; }
    }
}
