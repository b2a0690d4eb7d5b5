/*
 * Response message returning LocalComputerSettingsProfileInformation entries in ComputerProfile, a
 * list the constructor creates empty so a result with no profiles is zero-length, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSettingsListResponse : BaseResponse
    {
        public GetSettingsListResponse() :
            base()
        {
            ComputerProfile = new List<LocalComputerSettingsProfileInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocalComputerSettingsProfileInformation> ComputerProfile { get; set; }
    }
}
