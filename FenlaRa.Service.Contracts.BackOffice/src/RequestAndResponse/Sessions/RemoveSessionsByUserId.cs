/*
 * Empty request and response pair for removing sessions by user.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions
{
    public class RemoveSessionsByUserIdRequest : BaseRequest
    {
    }

    public class RemoveSessionsByUserIdResponse : BaseResponse
    {

    }
}
