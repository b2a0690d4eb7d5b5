/*
 * Describes a price quote for one customer at one yard together with its commodity lines.
 * QuoteInformation holds the header (number, expiration, creator, customer name fields, review and
 * disabled flags) and owns a Commodities list of QuoteCommodityInformation. Each line carries its
 * commodity, unit of measure, quoted weight and price, and a WeightUsed figure. The two classes
 * are linked by data only, through QuoteId and QuoteNumber on each line, and nothing here keeps
 * those in step with the header's Id and QuoteNumber.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class QuoteInformation
    {
        public QuoteInformation()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            YardId = Guid.Empty;
            Description = string.Empty;
            // Expiration starts at whatever DateHelper.Now() returns, not at a later date, so a
            // quote built without setting it carries that value as its expiry.
            Expiration = DateHelper.Now();
            QuoteNumber = 0;
            CreatedByUserId = Guid.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            IsReviewed = false;
            // Commodities starts as an empty list rather than null, so lines can be added at once.
            // IsDisabled is not set here and starts false.
            Commodities = new List<QuoteCommodityInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime Expiration { get; set; }
        [DataMember(IsRequired = true)]
        public long QuoteNumber { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsReviewed { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        [DataMember(IsRequired = true)]
        public List<QuoteCommodityInformation> Commodities { get; set; }
    }

    public class QuoteCommodityInformation
    {
        public QuoteCommodityInformation()
        {
            // The header's Id starts as Guid.Empty, but each new line gets a fresh Guid.NewGuid(),
            // so lines built in code have distinct Ids before anything else assigns one.
            Id = Guid.NewGuid();
            CommodityId = Guid.Empty;
            QuoteId = Guid.Empty;
            QuoteNumber = 0;
            Notes = string.Empty;
            Commodity = String.Empty;
            Weight = 0;
            // WeightUsed starts at 0 alongside Weight; this class neither compares nor updates the
            // two.
            WeightUsed = 0;
            Price = 0;
            UnitOfMeasure = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            IsReviewed = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid QuoteId { get; set; }
        [DataMember(IsRequired = true)]
        public long QuoteNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Weight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsReviewed { get; set; }
                [DataMember(IsRequired = true)]
        public decimal WeightUsed { get; set; }
    }
}
