/*
 * Describes a standing container agreement with a customer: commodity, originating yard, optional
 * container or container type, container count, date span, swap interval, rental and hauling fees,
 * and the work orders that point to it. Scalar ids and navigation references are independent
 * properties, so setting an id does not load or change the matching reference, and setting a
 * reference does not change the id.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchAgreement
    {
        /// <summary>
        /// DispatchWorkOrders starts empty, so work orders can be attached to a new agreement
        /// without a null check.
        /// </summary>
        public DispatchAgreement()
        {
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        /// <summary>
        /// Null means no customer address is given; the non-nullable ids keep their default value
        /// rather than null when unset.
        /// </summary>
        public Nullable<System.Guid> CustomerAddressId { get; set; }
        public System.Guid CommodityId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public System.Guid OriginatingYardId { get; set; }
        public Nullable<System.Guid> ContainerId { get; set; }
        public Nullable<System.Guid> ContainerTypeId { get; set; }
        public int ContainerCount { get; set; }
        /// <summary>
        /// BeginDate and EndDate are plain DateTime values, and nothing here checks that EndDate is
        /// not earlier than BeginDate.
        /// </summary>
        public System.DateTime BeginDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public int ExpectedDaysBetweenSwaps { get; set; }
        public decimal RentalFee { get; set; }
        /// <summary>
        /// Rental period and priority are stored as ints with no range check here, so any int value
        /// is accepted.
        /// </summary>
        public int RentalPeriodType { get; set; }
        public decimal HaulingFee { get; set; }
        public string Notes { get; set; }
        public string WorkOrderNotes { get; set; }
        public int PriorityType { get; set; }
        public bool IsDisabled { get; set; }
        public long DispatchAgreementNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.Guid> HaulingFreightRateId { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual CustomerAddress CustomerAddress { get; set; }
        public virtual DispatchContainer DispatchContainer { get; set; }
        public virtual DispatchContainerType DispatchContainerType { get; set; }
        public virtual FreightRate FreightRate { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
    }
}
