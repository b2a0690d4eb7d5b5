/*
 * Request message with a required SettingsId Guid and an ActiveScalesOnly flag on top of
 * BaseRequest; a request built without setting them carries Guid.Empty and false.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLocalComputerSettingsWithScaleDataRequest : BaseRequest
    {
        public GetLocalComputerSettingsWithScaleDataRequest() :
            base()
        {
            SettingsId = Guid.Empty;
            ActiveScalesOnly = false;
        }

        [DataMember(IsRequired = true)]
        public bool ActiveScalesOnly { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
