/*
 * Request contract that sends a list of VehicleInformation for one customer named by CustomerId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveCustomerVehicleRequest : BaseRequest
    {
        public SaveCustomerVehicleRequest()
        {
            // Vehicles uses the same element type as SaveCustomerRequest.Vehicles, but here the
            // list is sent without the rest of the customer record.
            CustomerId = Guid.Empty;
            Vehicles = new List<VehicleInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public List<VehicleInformation> Vehicles { get; set; }
    }
}
