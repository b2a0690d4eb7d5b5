/*
 * Wraps a list of T results. Items starts as an empty List, so callers can add to it without a
 * null check.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Api
{
    public class ApiItemsResponse<T> : ApiResponse
    {
        public ApiItemsResponse()
            : base()
        {
            this.Items = new List<T>();
        }

        public IList<T> Items { get; set; }
    }
}
