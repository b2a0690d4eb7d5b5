/*
 * Request with no fields of its own for the yard id usage check.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings
{
    public class GetIsJpeggerYardIdUsedRequest : BaseRequest
    {
    }
}
