/*
 * Plain payment record for one ticket, not marked as a data contract; construction zeroes the
 * number and amount and empties both reference numbers.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class TicketCheckInformation
    {
        public TicketCheckInformation()
        {
            TicketNumber = 0;
            // Both dates start from DateHelper.Now() rather than null.
            PaidDate = DateHelper.Now();
            PaidAmount = 0.0m;
            PurchaseOrderNumber = string.Empty;
            BolNumber = string.Empty;
            DateClosed = DateHelper.Now();
        }

        public long TicketNumber { get; set; }
        public DateTime? PaidDate { get; set; }
        public decimal PaidAmount { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string BolNumber { get; set; }
        public DateTime? DateClosed { get; set; }
    }
}
