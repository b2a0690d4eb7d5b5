/*
 * Fetches the lookup lists for vehicle entry in one call: makes, models, and three
 * UserDefinedListValueQuickInformation lists for body styles, colors and DPS types. The request
 * carries an OnlyEnabled flag and a Page number, and every member on both sides is a required data
 * member.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class GetVehicleComboListsRequest : BaseRequest
    {
        #region Public Constructors

        public GetVehicleComboListsRequest()
        {
            // The defaults are OnlyEnabled false and Page 0, so a new request sets no enabled-only
            // flag and starts at page 0.
            OnlyEnabled = false;
            Page = 0;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public bool OnlyEnabled { get; set; }

        /// <summary>
        /// Typed short, so the largest page that can be sent is 32767.
        /// </summary>
        [DataMember(IsRequired = true)]
        public short Page { get; set; }

        #endregion Public Properties
    }

    public class GetVehicleComboListsResponse : BaseResponse
    {
        #region Public Constructors

        public GetVehicleComboListsResponse()
        {
            // Each of the five lists starts empty rather than null, so a handler that fills only
            // some of them still returns non-null empty lists for the rest.
            VehicleColors = new List<UserDefinedListValueQuickInformation>();
            VehicleMakes = new List<VehicleMakeInformation>();
            VehicleModels = new List<VehicleModelInformation>();
            VehicleBodyStyles = new List<UserDefinedListValueQuickInformation>();
            VehicleDpsTypes = new List<UserDefinedListValueQuickInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The three UserDefinedListValueQuickInformation lists share one item type, so swapping
        /// their assignments in a handler would still compile.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> VehicleBodyStyles { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> VehicleColors { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> VehicleDpsTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<VehicleMakeInformation> VehicleMakes { get; set; }

        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> VehicleModels { get; set; }

        #endregion Public Properties
    }
}
