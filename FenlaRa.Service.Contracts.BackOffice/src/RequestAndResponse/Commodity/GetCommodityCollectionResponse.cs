/*
 * Paged commodity list reply whose inherited Collection holds BasicCommodityInformation items.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity
{
    public class GetCommodityCollectionResponse : Other.PaginatedResponse<BasicCommodityInformation>
    {
    }
}
