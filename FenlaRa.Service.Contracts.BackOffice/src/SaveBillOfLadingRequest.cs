/*
 * Request message carrying one LocalComputerSettingsBillOfLadingInformation; the constructor
 * creates an empty one so a request built in code starts non-null.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveBillOfLadingRequest : BaseRequest
    {
        public SaveBillOfLadingRequest() :
            base() 
        {
            BillOfLading = new LocalComputerSettingsBillOfLadingInformation();
        }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsBillOfLadingInformation BillOfLading { get; set; }
    }
}
