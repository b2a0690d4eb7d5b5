/*
 * Request carrying two ids for looking up attached scales, both Guid.Empty by default. Because the
 * class has DataContract, DataContractSerializer serializes only its members that are marked
 * DataMember.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
   [DataContract]
    public class GetAttachedScalesListRequest : RequestAndResponse.BaseRequest
    {
        public GetAttachedScalesListRequest()
        {
            SettingsId = Guid.Empty;
            Id = Guid.Empty;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid Id { get; set; } //Variable to get Id
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid SettingsId { get; set; }//Variable to get SettingId
    }
}
