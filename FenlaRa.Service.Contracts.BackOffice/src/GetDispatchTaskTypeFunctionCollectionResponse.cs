/*
 * Response listing dispatch task type functions through the generic collection response base.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchTaskTypeFunctionCollectionResponse : RequestAndResponse.Other.GetCollectionResponse<DispatchTaskTypeFunctionInformation>
    {
    }
}
