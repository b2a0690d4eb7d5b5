/*
 * Response message returning a list of LocalComputerSettingsProfileInformation in SettingsProfile,
 * created empty by the constructor so a result with no profiles is a zero-length list rather than
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLocalComputerSettingsListResponse : BaseResponse
    {
        public GetLocalComputerSettingsListResponse() :
            base()
        {
            SettingsProfile = new List<LocalComputerSettingsProfileInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocalComputerSettingsProfileInformation> SettingsProfile { get; set; }
    }
}
