/*
 * Carries a price lookup's customer, commodity, ticket head and unit of measure along with the
 * current price. The constructor empties every string and id and zeroes the price, but sets
 * TicketCurrencyHandler to null, so code using it must handle a missing currency handler.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class PriceLookupDataViewModel
    {
        public PriceLookupDataViewModel()
        {
            CurrentPrice = new decimal();
            UnitOfMeasure = string.Empty;
            CustomerId = Guid.Empty;
            CustomerName = string.Empty;
            CommodityId = Guid.Empty;
            CommodityName = string.Empty;
            TicketCurrencyHandler = null;
            TicketHeadId = Guid.Empty;
        }

        public Guid CommodityId { get; set; }
        public string CommodityName { get; set; }
        public decimal CurrentPrice { get; set; }
        public Guid CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string UnitOfMeasure { get; set; }
        public Guid TicketHeadId { get; set; }
        public TicketCurrencyHandlerViewModel TicketCurrencyHandler { get; set; } 
    }
}
