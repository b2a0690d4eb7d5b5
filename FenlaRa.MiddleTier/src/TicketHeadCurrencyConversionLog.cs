/*
 * Logs a conversion factor for a ticket from BaseCurrencyId to ConvertedCurrencyId, with its
 * creation time. Currency and Currency1 share a type, so their type does not tell the two apart.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TicketHeadCurrencyConversionLog
    {
        public System.Guid Id { get; set; }
        public System.Guid TicketHeadId { get; set; }
        public System.Guid BaseCurrencyId { get; set; }
        public System.Guid ConvertedCurrencyId { get; set; }
        public decimal ConversionFactor { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual Currency Currency1 { get; set; }
        public virtual TicketHead TicketHead { get; set; }
    }
}
