/*
 * Data contract for one price list entry with a name, a description, a PriceType code, an amount
 * and its unit of measure.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PriceListInformation
    {
        public PriceListInformation()
        {
            ListName = string.Empty;
            Description = string.Empty;
            // The unit is held twice, as UnitOfMeasureId and as the Uom text, and nothing here
            // keeps the two consistent.
            UnitOfMeasureId = Guid.Empty;
            Uom = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string ListName { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// PriceType is an int code, and its allowed values are not defined in this contract.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PriceType { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public string Uom { get; set; }
    }
}
