/*
 * Request for dispatch task type functions; it has no members beyond the base request.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchTaskTypeFunctionCollectionRequest :RequestAndResponse.BaseRequest
    {
    }
}
