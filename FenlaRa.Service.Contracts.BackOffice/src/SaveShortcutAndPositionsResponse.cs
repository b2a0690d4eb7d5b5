/*
 * Response to a shortcut save; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveShortcutAndPositionsResponse : BaseResponse
    {
       
    }
}
