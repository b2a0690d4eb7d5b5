/*
 * Response to an assignment delete; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteMessageAssignmentsResponse : BaseResponse
    {
    }
}
