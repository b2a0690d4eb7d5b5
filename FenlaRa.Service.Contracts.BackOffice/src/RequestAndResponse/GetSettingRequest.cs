using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to load a <see cref="SettingInformation"/>
    /// </summary>
    public class GetSettingRequest : BaseRequest
    {
        /// <summary>
        /// SettingId
        /// </summary>
        [DataMember]
        public Guid SettingId { get; set; }
    }
}
