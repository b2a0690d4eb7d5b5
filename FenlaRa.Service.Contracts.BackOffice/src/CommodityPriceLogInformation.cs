/*
 * Records one price entry for a commodity as a serializable data object. It holds the user who
 * made the entry, an optional customer, the unit of measure and an optional validity window from
 * BeginDate to EndDate.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CommodityPriceLogInformation
    {
        public CommodityPriceLogInformation()
        {
            // A fresh Guid is made per instance, so every new log entry has its own id unless Id
            // is reassigned.
            Id = Guid.NewGuid();
            UserId = Guid.Empty;
            CommodityId = Guid.Empty;
            Price = 0;
            EntryDate = DateHelper.Now();
            CommodityPriceType = 0;
            // CustomerId, BeginDate and EndDate start null, while the other ids start as
            // Guid.Empty.
            CustomerId = null;
            UnitOfMeasure = string.Empty;
            // UnitOfMeasureId is nullable but is set to Guid.Empty here, so a new entry carries a
            // value rather than null.
            UnitOfMeasureId = Guid.Empty;
            ReferenceId = Guid.Empty;
            BeginDate = null;
            EndDate = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }

        [DataMember(IsRequired = true)]
        public int CommodityPriceType { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? BeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? UnitOfMeasureId { get; set; }
    }
}
