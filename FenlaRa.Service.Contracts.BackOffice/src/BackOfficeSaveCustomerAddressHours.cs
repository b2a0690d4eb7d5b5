/*
 * Defines the messages for reading and saving the hours of one customer address, for listing the
 * hours of a customer's addresses, and for fetching a customer's dispatch menu information. Get
 * and Save use the same CustomerAddressHoursInformation, so a caller can read an address's hours,
 * edit that object and send it back in a save. The list call is keyed by customer rather than by
 * address and returns CustomerAddressDispatchHoursInformation rows.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    /// <summary>
    /// Because the class carries [DataContract], only members marked [DataMember] take part in
    /// serialization.
    /// </summary>
    [DataContract]
    public class GetCustomerAddressHoursRequest : BaseRequest
    {
        public GetCustomerAddressHoursRequest() : base()
        {
            this.CustomerAddressId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CustomerAddressId { get; set; }
    }

    [DataContract]
    public class GetCustomerAddressHoursResponse : BaseResponse
    {
        public GetCustomerAddressHoursResponse()
            : base()
        {
            this.Hours = new CustomerAddressHoursInformation();
        }
        [DataMember(IsRequired = true)]
        public CustomerAddressHoursInformation Hours { get; set; }
    }

    [DataContract]
    public class SaveCustomerAddressHoursRequest : BaseRequest
    {
        public SaveCustomerAddressHoursRequest()
            : base()
        {
            // Hours starts as a new, empty information object, so a save request built without
            // assigning it sends that empty object rather than null.
            this.Hours = new CustomerAddressHoursInformation();
        }
        [DataMember(IsRequired = true)]
        public CustomerAddressHoursInformation Hours { get; set; }
    }

    [DataContract]
    public class SaveCustomerAddressHoursResponse : BaseResponse
    {
        public SaveCustomerAddressHoursResponse()
            : base() { }
    }

    [DataContract]
    public class GetCustomerAddressHoursListRequest : BaseRequest
    {
        public GetCustomerAddressHoursListRequest() : base()
        {
            this.CustomerId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }

    [DataContract]
    public class GetCustomerAddressHoursListResponse : BaseResponse
    {
        public GetCustomerAddressHoursListResponse()
            : base()
        {
            this.AddressHours = new List<CustomerAddressDispatchHoursInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<CustomerAddressDispatchHoursInformation> AddressHours { get; set; }
    }

    [DataContract]
    public class GetCustomerDispatchMenuInfoRequest : BaseRequest
    {
        public GetCustomerDispatchMenuInfoRequest() : base()
        {
            this.CustomerId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
    [DataContract]
    public class GetCustomerDispatchMenuInfoResponse : BaseResponse
    {
        public GetCustomerDispatchMenuInfoResponse()
            : base()
        {
            // Info starts as a new object, so it is non-null on a response built here; the
            // matching request carries only CustomerId, which starts as Guid.Empty.
            this.Info = new GetCustomerDispatchMenuInformation();
        }
        [DataMember(IsRequired = true)]
        public GetCustomerDispatchMenuInformation Info { get; set; }
    }
}
