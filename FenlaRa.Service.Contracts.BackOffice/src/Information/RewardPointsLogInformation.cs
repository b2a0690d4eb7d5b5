/*
 * Records one reward points event for a customer and commodity: the action taken, when it
 * happened, the points awarded, their unit and per-unit rate, and a points balance.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class RewardPointsLogInformation
    {
        public RewardPointsLogInformation()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            // TicketItemLogId is nullable and starts null, so an entry need not point to a ticket
            // item log.
            TicketItemLogId = null;
            CommodityId = Guid.Empty;
            Action = String.Empty;
            ActionDateTime = DateHelper.Now();
            PointsAwarded = Decimal.Zero;
            PointsUnitOfMeasure = String.Empty;
            // PointsPerUnit is a whole number, while PointsAwarded and PointsBalance are decimals.
            // The class does no arithmetic between them, so callers must keep them consistent.
            PointsPerUnit = 0;
            PointsBalance = Decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TicketItemLogId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public string Action { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime ActionDateTime { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PointsAwarded { get; set; }

        [DataMember(IsRequired = true)]
        public string PointsUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public int PointsPerUnit { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PointsBalance { get; set; }
    }
}
