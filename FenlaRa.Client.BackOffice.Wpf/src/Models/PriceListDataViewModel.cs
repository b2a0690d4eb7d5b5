/*
 * Holds one price-list row: list name, price type, price, unit of measure and description. The
 * constructor sets every string to empty, the price to zero and the unit id to Guid.Empty, so a
 * new row has no null text; PriceType keeps the int default of 0.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class PriceListDataViewModel
    {
        private string _uom;
        public PriceListDataViewModel()
        {
            ListName = string.Empty;
            Price = new decimal();
            Uom = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            Description = string.Empty;  
        }
        public int PriceType { get; set; }
        public string ListName { get; set; }
        public decimal Price { get; set; }
        public Guid UnitOfMeasureId { get; set; }
        /// <summary>
        /// A plain pass-through to the backing field, with no change notification.
        /// </summary>
        public string Uom
        {
            get { return _uom; }
            set
            {
                _uom = value;
            }
        }
        public string Description { get; set; }
    }
}
