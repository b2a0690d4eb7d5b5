/*
 * Response that returns form setting information objects through the inherited collection, which
 * the base starts empty.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Form;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    public class GetSettingFormSettingCollectionResponse : GetCollectionResponse<FormSettingInformation>
    {
        public GetSettingFormSettingCollectionResponse()
        {

        }
    }
}
