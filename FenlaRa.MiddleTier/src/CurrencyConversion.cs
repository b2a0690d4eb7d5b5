/*
 * Holds a decimal ConversionFactor from a base currency to a converted one, both keyed by Guid,
 * with one Currency navigation.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CurrencyConversion
    {
        public System.Guid Id { get; set; }
        public System.Guid BaseCurrencyId { get; set; }
        public System.Guid ConvertedCurrencyId { get; set; }
        public decimal ConversionFactor { get; set; }
    
        public virtual Currency Currency { get; set; }
    }
}
