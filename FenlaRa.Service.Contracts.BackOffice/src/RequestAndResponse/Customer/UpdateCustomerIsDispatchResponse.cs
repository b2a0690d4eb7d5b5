namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the <see cref="UpdateCustomerIsDispatchResponse" />.
    /// This is the response to the <see cref="UpdateCustomerIsDispatchRequest"/>.
    /// </summary>
    [DataContract]
    public class UpdateCustomerIsDispatchResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCustomerIsDispatchResponse" /> class.</summary>
        public UpdateCustomerIsDispatchResponse()
            : base()
        {
        }
    }
}
