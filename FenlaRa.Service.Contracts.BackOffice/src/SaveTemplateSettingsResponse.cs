/*
 * Reply to saving template settings; adds nothing beyond BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTemplateSettingsResponse : BaseResponse
    {

    }
}
