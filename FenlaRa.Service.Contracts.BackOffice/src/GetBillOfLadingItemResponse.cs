/*
 * Response message returning one LocalComputerSettingsBillOfLadingInformation; the constructor
 * fills BillOfLading with a new, empty instance, so a response built in code starts non-null.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBillOfLadingItemResponse : BaseResponse
    {
        public GetBillOfLadingItemResponse() :
            base()
        {
            BillOfLading = new LocalComputerSettingsBillOfLadingInformation();
        }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsBillOfLadingInformation BillOfLading { get; set; }
    }
}
