/*
 * Data contract for one price history row holding a closing date, a price, a net weight and unit
 * of measure text.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PriceHistoryListInformation
    {
        public PriceHistoryListInformation()
        {
            // Only UnitOfMeasure needs an initial value; DateClosed, Price and NetWeight are value
            // types that start at their defaults.
            UnitOfMeasure = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public DateTime DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
    }
}
