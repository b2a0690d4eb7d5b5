/*
 * Sends one VehicleId and returns VehicleModelInformation records in the Vehicle list. The request
 * type is named GetVehicleMakeModeListRequest while the response is
 * GetVehicleMakeModelListResponse, so search for both names when locating uses.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class GetVehicleMakeModeListRequest : BaseRequest
    {
        #region Public Constructors

        public GetVehicleMakeModeListRequest()
        {
            // Guid.Empty until assigned, so an unfilled request names no vehicle.
            VehicleId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid VehicleId { get; set; }

        #endregion Public Properties
    }

    public class GetVehicleMakeModelListResponse : BaseResponse
    {
        #region Public Constructors

        public GetVehicleMakeModelListResponse()
        {
            // Empty List<T> by default, so zero models reads as an empty list.
            Vehicle = new List<VehicleModelInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> Vehicle { get; set; }

        #endregion Public Properties
    }
}
