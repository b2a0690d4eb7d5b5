/*
 * Links one customer to one price list, with an int Ranking and a special price type. Nothing here
 * orders by Ranking or blocks duplicate pairs.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CustomerPriceList
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid PriceListId { get; set; }
        public int Ranking { get; set; }
        public int SpecialPriceTypeId { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual PriceList PriceList { get; set; }
    }
}
