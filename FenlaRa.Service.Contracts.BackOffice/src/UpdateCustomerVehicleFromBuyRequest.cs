/*
 * Request carrying a customer id, a vehicle and a check-only flag. The constructor sets the id to
 * Guid.Empty and creates an empty vehicle so it is never null on a request built in code;
 * CheckExistOnly starts false.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdateCustomerVehicleFromBuyRequest : BaseRequest
    {
        public UpdateCustomerVehicleFromBuyRequest()
        {
            CustomerId = Guid.Empty;
            Vehicle = new VehicleInformation();
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public VehicleInformation Vehicle { get; set; }

        [DataMember(IsRequired = true)]
        public bool CheckExistOnly { get; set; }
    }
}
