/*
 * Records one change to a customer's reward points: the action, time, points awarded, rate and
 * resulting balance. It has only keys and no reference properties.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class RewardPointsLog
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        /// <summary>
        /// TicketItemLogId and CommodityId may be null, so an entry need not come from a ticket
        /// line or name a commodity.
        /// </summary>
        public Nullable<System.Guid> TicketItemLogId { get; set; }
        public int Action { get; set; }
        public System.DateTime ActionDateTime { get; set; }
        public decimal PointsAwarded { get; set; }
        public string PointsUnitOfMeasure { get; set; }
        public int PointsPerUnit { get; set; }
        public decimal PointsBalance { get; set; }
        public Nullable<System.Guid> CommodityId { get; set; }
    }
}
