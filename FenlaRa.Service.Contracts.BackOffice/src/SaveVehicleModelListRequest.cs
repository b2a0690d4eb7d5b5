/*
 * Request to save a list of vehicle models under one make, identified by MakeId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveVehicleModelListRequest : BaseRequest
    {
        public SaveVehicleModelListRequest()
        {
            // MakeId starts at Guid.Empty and the model list empty, so a request sent unchanged
            // names no make and carries no models.
            MakeId = Guid.Empty;
            VehicleModelList = new List<VehicleModelInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid MakeId { get; set; }
        
        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> VehicleModelList { get; set; }
    }
}
