using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Get the collection of clients assigned to the configuraiton
    /// </summary>
    public class GetClientsAssignedToSettingRequest : BaseRequest
    {
        /// <summary>
        /// SettingId
        /// </summary>
        [DataMember]
        public Guid SettingsId { get; set; }
    }
}
