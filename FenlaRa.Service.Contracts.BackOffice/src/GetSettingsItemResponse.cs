/*
 * Response message returning one LocalComputerSettingsProfileInformation, created empty by the
 * constructor so a response built in code starts with a non-null profile.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSettingsItemResponse : BaseResponse
    {
        public GetSettingsItemResponse() :
            base()
        {
            LocalComputerSettingsProfile = new LocalComputerSettingsProfileInformation();
        }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsProfileInformation LocalComputerSettingsProfile { get; set; }
    }
}
