/*
 * Request setting coordinates on one customer address. Latitude and Longitude are plain decimals,
 * not nullable, so unset values go out as zero; CustomerAddressId starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdateCustomerLocationRequest : BaseRequest
    {
        public UpdateCustomerLocationRequest()
        {
            CustomerAddressId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
    }
}
