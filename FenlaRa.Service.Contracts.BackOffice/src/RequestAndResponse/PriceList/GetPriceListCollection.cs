/*
 * Price-list search pair that takes all its criteria from SearchRequest and its result shape from
 * SearchResponse<T>, with BasicPriceListInformation as the item type. Neither class adds members,
 * so any change to search inputs or paging belongs in those base types.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList
{
    using FenlaRa.Service.Contracts.BackOffice.Information.PriceList;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetPriceListCollectionRequest : SearchRequest
    {
        #region Public Constructors

        public GetPriceListCollectionRequest()
        {
        }

        #endregion Public Constructors
    }

    public class GetPriceListCollectionResponse : SearchResponse<BasicPriceListInformation>
    {
        #region Public Constructors

        public GetPriceListCollectionResponse()
        {
        }

        #endregion Public Constructors
    }
}
