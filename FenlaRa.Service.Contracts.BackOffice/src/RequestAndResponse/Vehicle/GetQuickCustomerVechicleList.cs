/*
 * Sends one Guid Id and returns QuickCustomerVehicleInformation records in a property named
 * Vehicle that holds a list. Both members are required data members.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class GetQuickCustomerVechicleListRequest : BaseRequest
    {
        #region Public Constructors

        public GetQuickCustomerVechicleListRequest()
        {
            // Guid.Empty marks the identifier as unset until the caller assigns one.
            Id = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        #endregion Public Properties
    }

    public class GetQuickCustomerVechicleListResponse : BaseResponse
    {
        #region Public Constructors

        public GetQuickCustomerVechicleListResponse()
        {
            // Starts as an empty List<T>, so the response has a non-null list even when no records
            // are added.
            Vehicle = new List<QuickCustomerVehicleInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public List<QuickCustomerVehicleInformation> Vehicle { get; set; }

        #endregion Public Properties
    }
}
