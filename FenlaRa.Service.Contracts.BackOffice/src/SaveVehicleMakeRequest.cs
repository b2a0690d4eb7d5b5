/*
 * Request to save one vehicle make, pairing an Id with the VehicleMakeInformation payload.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveVehicleMakeRequest : BaseRequest
    {
        public SaveVehicleMakeRequest()
        {
            // Id starts at Guid.Empty and VehicleMake as an empty object; nothing in this class
            // links Id to any member of VehicleMake.
            Id = Guid.Empty;
            VehicleMake = new VehicleMakeInformation();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        
        [DataMember(IsRequired = true)]
        public VehicleMakeInformation VehicleMake { get; set; }
    }
}
