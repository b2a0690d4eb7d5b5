/*
 * Holds one ticket's vehicle details (identification number, make, model, year, body, color)
 * alongside the ticket's id, number, status and closing date. The properties are plain
 * auto-properties that raise no change notification themselves.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{

    public class TicketVehicleDataViewModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
        /// <summary>
        /// Starts every text property as an empty string rather than null, the ticket id as
        /// Guid.Empty, the status as Unknown and DateClosed as null.
        /// </summary>
        public TicketVehicleDataViewModel()
        {
            VehicleIdNumber = string.Empty;
            Make = string.Empty;
            Model = string.Empty;
            Year = string.Empty;
            Body = string.Empty;
            Color = string.Empty;
            TicketId = Guid.Empty;
            TicketNumber = string.Empty;
            TicketStatus = TicketHeaderStatus.Unknown;
            DateClosed = null;
        }

        #region Properties

        public string Body { get; set; }

        public string Color { get; set; }

        public DateTime? DateClosed { get; set; }

        public string Make { get; set; }

        public string Model { get; set; }

        public Guid TicketId { get; set; }

        public string TicketNumber { get; set; }

        public TicketHeaderStatus TicketStatus { get; set; }

        /// <summary>
        /// Gets or sets the vehicle identification number.
        /// </summary>
        /// <value>The vehicle identification number.</value>
        public string VehicleIdNumber { get; set; }

        /// <summary>
        /// The year is kept as text, so an unset year is an empty string rather than zero.
        /// </summary>
        public string Year { get; set; }

        #endregion
    }
}
