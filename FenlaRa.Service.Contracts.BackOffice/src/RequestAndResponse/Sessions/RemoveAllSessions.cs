/*
 * Empty request and response pair for removing all sessions.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{
    public class RemoveAllSessionsRequest : BaseRequest
    {
    }

    public class RemoveAllSessionsResponse : BaseResponse
    {

    }
}
