#region

using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Sends a full client registry record to be stored.
    /// </summary>
    public class UpdateClientRegistryRequest : BaseRequest
    {
        public UpdateClientRegistryRequest()
        {
            // Starts with a new instance so the required member is never serialised as null.
            ClientRegistryInformation = new ClientRegistryInformation();
        }

        /// <summary>
        ///     Gets or sets the client registry information.
        /// </summary>
        /// <value>The client registry information.</value>
        [DataMember(IsRequired = true)]
        public ClientRegistryInformation ClientRegistryInformation { get; set; }
    }
}
