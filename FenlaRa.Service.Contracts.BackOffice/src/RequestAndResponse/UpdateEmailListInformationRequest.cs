#region

using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Saves one email list record.
    /// </summary>
    public class UpdateEmailListInformationRequest : BaseRequest
    {
        public UpdateEmailListInformationRequest()
        {
            // Starts with a new instance so the required member is never serialised as null.
            EmailListInformation = new EmailListInformation();
        }

        /// <summary>
        ///     Gets or sets the email list information.
        /// </summary>
        /// <value>The email list information.</value>
        [DataMember(IsRequired = true)]
        public EmailListInformation EmailListInformation { get; set; }
    }
}
