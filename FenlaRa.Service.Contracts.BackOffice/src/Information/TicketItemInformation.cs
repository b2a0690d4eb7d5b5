/*
 * Describes one line on a ticket: the commodity, its price and extended amount in base and
 * assigned currency, weights, quantity, unit, status, serial number, notes, and collections of
 * taxes and deductions. The class only stores values and computes no weight or amount from the
 * others.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketItem;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class TicketItemInformation
    {
        public TicketItemInformation()
        {
            // The constructor does not set Sequence, PriceInAssignedCurrency,
            // ExtendedAmountInAssignedCurrency or CurrencyId, so they start at 0 or Guid's
            // default.
            Id = Guid.Empty;
            TicketHeadId = Guid.Empty;
            CommodityId = Guid.Empty;
            PrintDescription = string.Empty;
            Price = Decimal.Zero;
            UnitOfMeasure = String.Empty;
            GrossWeight = Decimal.Zero;
            TareWeight = Decimal.Zero;
            // NetWeight is not derived from GrossWeight and TareWeight. A caller that sets 1000
            // and 200 must also set NetWeight to 800, or it stays 0.
            NetWeight = Decimal.Zero;
            Quantity = Decimal.Zero;
            ExtendedAmount = Decimal.Zero;
            // TicketItemStatus is a plain int that starts at 0; the class gives its values no
            // meaning.
            TicketItemStatus = 0;
            DateCreated = DateHelper.Now();
            SerialNumber = String.Empty;
            Notes = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PriceInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmountInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public int TicketItemStatus { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string SerialNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        /// <summary>
        /// The constructor leaves this null, like the deduction list, so code adding taxes or
        /// deductions must create the collection first.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ICollection<TicketItemTaxInformation> TicketItemTaxCollection { get; set; }

        [DataMember(IsRequired = true)]
        public List<TicketItemDeductionInformation> TicketItemDeductionCollection { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
    }
}
