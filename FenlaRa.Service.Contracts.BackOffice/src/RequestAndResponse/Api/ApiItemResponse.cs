/*
 * Wraps one result of type T along with ApiResponse's Success and FailureInformation. The
 * constructor builds Item with Activator.CreateInstance, so T needs a public parameterless
 * constructor.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Api
{
    public class ApiItemResponse<T> : ApiResponse
    {
        public ApiItemResponse()
            : base()
        {
            this.Item = Activator.CreateInstance<T>();
        }

        public T Item { get; set; }
    }
}
