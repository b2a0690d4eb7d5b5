/*
 * Adds paging to the list response. Page starts at 1 and TotalPages at 0 until code fills them.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Api
{
    public class ApiPaginatedResponse<T> : ApiItemsResponse<T>
    {
        public ApiPaginatedResponse()
            : base()
        {
            this.TotalPages = 0;
            this.Page = 1;
        }

        public int TotalPages { get; set; }

        public int Page { get; set; }
    }
}
