/*
 * Links one customer to one sales tax, with an eligibility flag, a decimal override rate, and an
 * IsBuySide flag that tells the buy side from the sell side.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CustomerSalesTax
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid SalesTaxId { get; set; }
        public bool IsTaxEligible { get; set; }
        public decimal OverrideTaxRate { get; set; }
        public bool IsBuySide { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual SalesTax SalesTax { get; set; }
    }
}
