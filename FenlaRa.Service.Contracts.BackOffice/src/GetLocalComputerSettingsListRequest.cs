using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request for the list of workstation settings profiles.
    /// </summary>
    public class GetLocalComputerSettingsListRequest : BaseRequest
    {
        public GetLocalComputerSettingsListRequest() :
            base()
        {
            this.Id = Guid.Empty;
            // False by default, which does not restrict the list to assigned settings.
            this.CanOnlyViewAssignedSettings = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        //if set to true, only get the settings which are assigned to the workstation
        [DataMember(IsRequired = true)]
        public bool CanOnlyViewAssignedSettings { get; set; }
    }
}
