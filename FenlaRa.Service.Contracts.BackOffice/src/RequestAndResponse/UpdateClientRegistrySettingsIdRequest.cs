#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Points a registered client at a settings record. Both ids default to Guid.Empty and must be
    /// set.
    /// </summary>
    public class UpdateClientRegistrySettingsIdRequest : BaseRequest
    {
        public UpdateClientRegistrySettingsIdRequest()
        {
            // Guid.Empty means no settings record has been chosen yet.
            SettingsId = Guid.Empty;
            ClientRegistryId = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the settings id.
        /// </summary>
        /// <value>The settings id.</value>
        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }

        /// <summary>
        ///     Gets or sets the client registry id.
        /// </summary>
        /// <value>The client registry id.</value>
        [DataMember(IsRequired = true)]
        public Guid ClientRegistryId { get; set; }
    }
}
