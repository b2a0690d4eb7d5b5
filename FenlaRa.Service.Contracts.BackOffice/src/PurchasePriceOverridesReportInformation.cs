/*
 * Holds one row of a report on purchase price overrides. It carries the company, date, name and
 * operator, the ticket number and ticket item, the net weight and unit, and Price next to
 * ScalePrice with the scale's name and unit. It also has source, pricing type and print
 * description text. The constructor starts the strings empty, the numbers at zero and TicketItemId
 * at Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PurchasePriceOverridesReportInformation
    {
        public PurchasePriceOverridesReportInformation()
        {
            Company = string.Empty;
            // DateCreated starts as DateTime.Today, the local date with a midnight time part, so a
            // new row carries no time of day. The packing-list contracts use DateHelper.Now()
            // instead.
            DateCreated = DateTime.Today;
            PricingType = string.Empty;
            Name = string.Empty;
            NetWeight = decimal.Zero;
            Oper = string.Empty;
            Price = decimal.Zero;
            // Price and ScalePrice are zeroed and kept as separate values; the class computes no
            // difference between them.
            ScalePrice = decimal.Zero;
            PrintDescription = string.Empty;
            ScaleName = string.Empty;
            ScaleUnit = string.Empty;
            Source = string.Empty;
            TicketNumber = 0;
            UnitofMeasure = string.Empty;
            TicketItemId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string Oper { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleName { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        [DataMember(IsRequired = true)]
        public string Source { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// UnitofMeasure keeps this exact spelling. DataContractSerializer uses the property name
        /// as the member name by default, so renaming the property changes the wire contract.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitofMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string PricingType { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
    }
}
