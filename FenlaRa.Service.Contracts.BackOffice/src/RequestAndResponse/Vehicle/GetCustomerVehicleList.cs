/*
 * Sends one Guid Id and returns the matching VehicleInformation records in a concrete List<T>.
 * Both are required data members, initialized to Guid.Empty and an empty list.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class GetCustomerVehicleListRequest : BaseRequest
    {
        #region Public Constructors

        public GetCustomerVehicleListRequest()
        {
            Id = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        #endregion Public Properties
    }

    public class GetCustomerVehicleListResponse : BaseResponse
    {
        #region Public Constructors

        public GetCustomerVehicleListResponse()
        {
            // Empty at first, so no vehicles reads as an empty list. Typed as List<T> rather than
            // ICollection, so callers get indexing and List methods directly.
            Vehicles = new List<VehicleInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public List<VehicleInformation> Vehicles { get; set; }

        #endregion Public Properties
    }
}
