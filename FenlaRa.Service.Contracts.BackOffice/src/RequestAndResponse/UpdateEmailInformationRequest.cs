#region

using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Saves email settings. ForDispatch marks settings meant for dispatch.
    /// </summary>
    public class UpdateEmailInformationRequest : BaseRequest
    {
        public UpdateEmailInformationRequest()
        {
            // Starts with a new instance so the required member is never serialised as null.
            EmailInformation = new EmailInformation();
            // Defaults to false, meaning the settings are not for dispatch.
            ForDispatch = false;
        }

        /// <summary>
        ///     Gets or sets the email information.
        /// </summary>
        /// <value>The email information.</value>
        [DataMember(IsRequired = true)]
        public EmailInformation EmailInformation { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [for dispatch].
        /// </summary>
        /// <value><c>true</c> if [for dispatch]; otherwise, <c>false</c>.</value>
        [DataMember(IsRequired = true)]
        public bool ForDispatch { get; set; }
    }
}
