/*
 * Response message adding no members, so all it carries comes from BaseResponse.
 */
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCheckAccountPrinterSettingResponse : BaseResponse
    {
        public SaveCheckAccountPrinterSettingResponse() :
            base() { }
    }
}
