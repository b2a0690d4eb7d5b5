/*
 * Generic search reply with nothing beyond PaginatedResponse<T>; its empty constructor leaves the
 * base defaults in place.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{
    public class SearchResponse<T>  : PaginatedResponse<T>
    {
        #region Constructors
        public SearchResponse()
        {
        }
        #endregion
    }
}
