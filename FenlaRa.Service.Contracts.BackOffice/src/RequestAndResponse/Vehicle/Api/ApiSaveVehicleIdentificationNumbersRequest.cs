/*
 * Carries a ticket item identifier and a list of VehicleIdentificationNumberInformation for
 * saving. The class has no base type and no DataMember attributes.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.Api
{
    using System;
    using System.Collections.Generic;

    public class ApiSaveVehicleIdentificationNumbersRequest
    {
        #region Public Properties

        public Guid TicketItemsId { get; set; }
        public List<VehicleIdentificationNumberInformation> VehicleIdentificationNumbers { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public ApiSaveVehicleIdentificationNumbersRequest()
        {
            // The list is created empty and TicketItemsId is set to Guid.Empty, so a new request
            // carries no numbers and no ticket item until filled.
            VehicleIdentificationNumbers = new List<VehicleIdentificationNumberInformation>();
            TicketItemsId = Guid.Empty;
        }

        #endregion Public Constructors
    }
}
