/*
 * Records one transfer run to a BelmeVex service. It stores the user who ran it, the start, end
 * and transfer dates, and the receipt and ticket number ranges covered. It also holds the filter
 * as an int and navigations to the service and the user.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class BelmeVexServiceLog
    {
        public System.Guid Id { get; set; }
        public System.Guid BelmeVexServiceId { get; set; }
        public System.Guid UserId { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public System.DateTime TransferDate { get; set; }
        public string StartReceiptNumber { get; set; }
        public string EndReceiptNumber { get; set; }
        public long StartTicketNumber { get; set; }
        public long EndTicketNumber { get; set; }
        public int BelmeVexServiceFilter { get; set; }
    
        public virtual BelmeVexService BelmeVexService { get; set; }
        public virtual User User { get; set; }
    }
}
