/*
 * Response message returning a list of CheckAccountPrinterSettingInformation in AccountPrinters,
 * which the constructor creates empty so having no entries shows as a zero-length list instead of
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCheckAccountPrinterSettingResponse : BaseResponse
    {
        public GetCheckAccountPrinterSettingResponse() :
            base()
        {
            AccountPrinters = new List<CheckAccountPrinterSettingInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CheckAccountPrinterSettingInformation> AccountPrinters { get; set; }
    }
}
