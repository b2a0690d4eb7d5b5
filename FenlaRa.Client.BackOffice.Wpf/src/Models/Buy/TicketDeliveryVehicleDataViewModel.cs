/*
 * Holds the vehicle and ticket details for one delivery-vehicle ticket. Text fields start as empty
 * strings rather than null, and the ticket starts as Open with no closed date. The properties are
 * plain auto-properties, so changing them does not raise change notifications by itself.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class TicketDeliveryVehicleDataViewModel : ViewModel
    {
        /// <summary>
        /// Text fields start empty so bindings and string comparisons never see null, and TicketId
        /// starts as Guid.Empty.
        /// </summary>
        public TicketDeliveryVehicleDataViewModel()
        {
            Plate = string.Empty;
            Make = string.Empty;
            Model = string.Empty;
            Year = string.Empty;
            Body = string.Empty;
            Color = string.Empty;
            TicketId = Guid.Empty;
            TicketNumber = string.Empty;
            TicketStatus = TicketHeaderStatus.Open;
            // A null DateClosed means no closed date is held, which matches the Open status set
            // just above.
            DateClosed = null;
        }

        public string Body { get; set; }
        public string Color { get; set; }
        public DateTime? DateClosed { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Plate { get; set; }
        public Guid TicketId { get; set; }
        public string TicketNumber { get; set; }
        public TicketHeaderStatus TicketStatus { get; set; }
        public string Year { get; set; }
    }
}
