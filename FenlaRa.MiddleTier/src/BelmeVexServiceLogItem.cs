/*
 * One ticket in a service log run, tied by BelmeVexServiceLogId, with its receipt number, paid
 * date and error text. It has no navigation back to the log.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class BelmeVexServiceLogItem
    {
        public System.Guid Id { get; set; }
        public System.Guid BelmeVexServiceLogId { get; set; }
        public long TicketNumber { get; set; }
        public string ReceiptNumber { get; set; }
        public System.DateTime PaidDate { get; set; }
        public bool HasErrors { get; set; }
        public string Errors { get; set; }
    }
}
