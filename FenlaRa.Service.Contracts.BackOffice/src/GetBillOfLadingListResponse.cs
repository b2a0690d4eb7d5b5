/*
 * Response message returning a list of LocalComputerSettingsBillOfLadingInformation, created empty
 * by the constructor so an empty result is a zero-length list, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBillOfLadingListResponse : BaseResponse
    {
        public GetBillOfLadingListResponse() :
            base()
        {
            BillOfLadingList = new List<LocalComputerSettingsBillOfLadingInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocalComputerSettingsBillOfLadingInformation> BillOfLadingList { get; set; }
    }
}
