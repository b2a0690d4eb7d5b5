/*
 * Response to rejecting a sent transfer item; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class RejectTransferSentItemResponse : BaseResponse
    {
        public RejectTransferSentItemResponse()
        {
        }
    }
}
