/*
 * Parameterless request returning VehicleMakeListInformation records in a property named Vehicle
 * that holds a list, marked as a required data member.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class GetVehicleListRequest : BaseRequest
    {
        #region Public Constructors

        public GetVehicleListRequest()
        {
        }

        #endregion Public Constructors
    }

    public class GetVehicleListResponse : BaseResponse
    {
        #region Public Constructors

        public GetVehicleListResponse()
        {
            // Created empty so the response carries an empty list rather than null when nothing is
            // added.
            Vehicle = new List<VehicleMakeListInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public List<VehicleMakeListInformation> Vehicle { get; set; }

        #endregion Public Properties
    }
}
