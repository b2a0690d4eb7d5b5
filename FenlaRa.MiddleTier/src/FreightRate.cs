/*
 * Holds a freight rate for a commodity and carrier: the amount per unit of measure, a sequence, a
 * status, an optional date range and an optional contract. The constructor fills all four
 * collections with empty sets, so dispatch agreements, customer links, yard links and ticket heads
 * can be added at once. Customers and yards attach through separate link rows, not through ids on
 * this row.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class FreightRate
    {
        public FreightRate()
        {
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.FreightRateCustomerXLinks = new HashSet<FreightRateCustomerXLink>();
            this.FreightRateYardXLinks = new HashSet<FreightRateYardXLink>();
            this.TicketHeads = new HashSet<TicketHead>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CommodityId { get; set; }
        /// <summary>
        /// Optional, so a rate need not belong to a contract.
        /// </summary>
        public Nullable<System.Guid> ContractHeadId { get; set; }
        public System.Guid CarrierId { get; set; }
        public string CarrierName { get; set; }
        public decimal Rate { get; set; }
        public string UnitOfMeasure { get; set; }
        public int Sequence { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a rate can be open-ended on either side.
        /// </summary>
        public Nullable<System.DateTime> BeginDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public System.Guid UserId { get; set; }
        public System.DateTime LastModified { get; set; }
        public string Description { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual ContractHead ContractHead { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<FreightRateCustomerXLink> FreightRateCustomerXLinks { get; set; }
        public virtual ICollection<FreightRateYardXLink> FreightRateYardXLinks { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
    }
}
