/*
 * Request for the dispatch task type collection; it carries only the base request members.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchTaskTypeCollectionRequest : RequestAndResponse.BaseRequest
    {
    }
}
