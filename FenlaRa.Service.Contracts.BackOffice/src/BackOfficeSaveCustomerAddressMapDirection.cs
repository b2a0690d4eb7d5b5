/*
 * Defines the messages for reading and saving the map directions of one customer address. The get
 * request names the address by CustomerAddressId. The save request carries a whole
 * CustomerAddressMapDirectionsInformation, the same type the get response returns, so reading,
 * editing and saving all use one object shape. The save response adds nothing beyond BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    [DataContract]
    public class GetCustomerAddressMapDirectionRequest : BaseRequest
    {
        public GetCustomerAddressMapDirectionRequest() : base()
        {
            this.CustomerAddressId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CustomerAddressId { get; set; }
    }

    [DataContract]
    public class GetCustomerAddressMapDirectionResponse : BaseResponse
    {
        public GetCustomerAddressMapDirectionResponse()
            : base()
        {
            this.MapDirection = new CustomerAddressMapDirectionsInformation();
        }
        [DataMember(IsRequired = true)]
        public CustomerAddressMapDirectionsInformation MapDirection { get; set; }
    }

    [DataContract]
    public class SaveCustomerAddressMapDirectionRequest : BaseRequest
    {
        public SaveCustomerAddressMapDirectionRequest()
            : base()
        {
            // MapDirection starts as a new object, so a save request left unset sends an empty
            // one, not null.
            this.MapDirection = new CustomerAddressMapDirectionsInformation();
        }
        [DataMember(IsRequired = true)]
        public CustomerAddressMapDirectionsInformation MapDirection { get; set; }
    }

    [DataContract]
    public class SaveCustomerAddressMapDirectionResponse : BaseResponse
    {
        public SaveCustomerAddressMapDirectionResponse()
            : base() { }
    }
}
