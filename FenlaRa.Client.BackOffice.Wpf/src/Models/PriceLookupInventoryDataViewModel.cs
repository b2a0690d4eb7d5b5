/*
 * Holds price lookup data for one inventory item. The constructor sets the price to zero, the id
 * to Guid.Empty and both strings to empty, so none of them start null.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class PriceLookupInventoryDataViewModel
    {
        public PriceLookupInventoryDataViewModel()
        {
            CurrentPrice = new decimal();
            UnitOfMeasure = string.Empty;
            InventoryId = Guid.Empty;
            InventoryName = string.Empty;
        }

        public decimal CurrentPrice { get; set; }
        public Guid InventoryId { get; set; }
        public string InventoryName { get; set; }
        public string UnitOfMeasure { get; set; }
    }
}
