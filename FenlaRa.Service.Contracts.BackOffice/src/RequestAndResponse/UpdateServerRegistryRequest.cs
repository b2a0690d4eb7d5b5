#region

using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Sends a full server registry record to be stored.
    /// </summary>
    public class UpdateServerRegistryRequest : BaseRequest
    {
        public UpdateServerRegistryRequest()
        {
            // Starts with a new instance so the required member is never serialised as null.
            ServerRegistryInformation = new ServerRegistryInformation();
        }

        /// <summary>
        ///     Gets or sets the server registry information.
        /// </summary>
        /// <value>The server registry information.</value>
        [DataMember(IsRequired = true)]
        public ServerRegistryInformation ServerRegistryInformation { get; set; }
    }
}
