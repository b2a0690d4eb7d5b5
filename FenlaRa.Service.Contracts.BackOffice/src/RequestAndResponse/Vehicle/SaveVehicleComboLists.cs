/*
 * Saves vehicle makes and models as two required lists. It does not carry the three
 * user-defined-list collections that GetVehicleComboListsResponse also returns, and the response
 * adds nothing to BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class SaveVehicleComboListsRequest : BaseRequest
    {
        #region Public Constructors

        public SaveVehicleComboListsRequest()
        {
            // Both lists start empty, so a request sent without adding items carries zero makes
            // and zero models rather than null.
            VehicleMakes = new List<VehicleMakeInformation>();
            VehicleModels = new List<VehicleModelInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public List<VehicleMakeInformation> VehicleMakes { get; set; }

        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> VehicleModels { get; set; }

        #endregion Public Properties
    }

    public class SaveVehicleComboListsResponse : BaseResponse
    {
        #region Public Constructors

        public SaveVehicleComboListsResponse()
        {
        }

        #endregion Public Constructors
    }
}
