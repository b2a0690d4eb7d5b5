/*
 * Describes one currency for a conversion list: its code, description, decimal conversion factor
 * and whether it is the default currency.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CurrencyConversionListInformation
    {
        public CurrencyConversionListInformation()
        {
            CurrencyCode = string.Empty;
            CurrencyDescription = string.Empty;
            // The factor starts at 0 and nothing here checks it, so an entry left unfilled carries
            // a zero factor.
            ConversionFactor = 0.0M;
            // Nothing in this type keeps exactly one entry of a list marked as the default.
            IsDefault = false;
        }

        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrencyDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ConversionFactor { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDefault { get; set; }

    }
}
