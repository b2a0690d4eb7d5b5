/*
 * Response listing dispatch task types through the shared generic collection response base.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchTaskTypeCollectionResponse : RequestAndResponse.Other.GetCollectionResponse<DispatchTaskTypeInformation>
    {
		
    }
}
