/*
 * Carries one line of a customer settlement report: commodity, ticket, weight, price and extended
 * amount, pay-to party, yard and dates. The constructor stamps all four date members with
 * DateTime.Today and zeroes the amounts, so an instance built in code has no null dates even
 * though three of them are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class CustomerSettlementReportInformation
    {
        public CustomerSettlementReportInformation()
        {
            Commodity = string.Empty;
            // DateTime.Today is the local date at midnight, so the time part is zero. The three
            // nullable dates start non-null and become null only when set so or deserialized as
            // nil.
            DateClosed = DateTime.Today;
            DateCreated = DateTime.Today;
            PaidDate = DateTime.Today;
            DateRange = DateTime.Today;
            ExtendedAmount = decimal.Zero;
            NetWeight = decimal.Zero;
            TicketNumber = 0;
            Price = decimal.Zero;
            PayToCompany = string.Empty;
            YardName = string.Empty;
            YardId = Guid.Empty;
            // PayToId is Guid? yet starts as Guid.Empty rather than null, so HasValue is already
            // true on a new instance.
            PayToId = Guid.Empty;
            ScaleUnit = string.Empty;
            CommodityId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateRange { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }


    }
}
