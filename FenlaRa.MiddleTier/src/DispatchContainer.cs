/*
 * Describes one dispatch container: its type, originating yard, optional commodity, status,
 * numbers, tag and inspection dates, and its current location as a location id, coordinates and a
 * postal address. It also gathers the agreements, work orders, task links and movement log entries
 * that refer to it. Movement log entries carry their own copies of the same location fields, and
 * nothing in this class keeps those copies in step with the current position held here.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchContainer
    {
        /// <summary>
        /// Each of the four collections starts empty, so a new container can gather related rows
        /// without a null check.
        /// </summary>
        public DispatchContainer()
        {
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.DispatchContainerMovementLogs = new HashSet<DispatchContainerMovementLog>();
            this.DispatchTaskContainerXLinks = new HashSet<DispatchTaskContainerXLink>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid DispatchContainerTypeId { get; set; }
        public System.Guid OriginatingYardId { get; set; }
        public Nullable<System.Guid> CommodityId { get; set; }
        /// <summary>
        /// Status is an int with no range check here.
        /// </summary>
        public int DispatchContainerStatus { get; set; }
        /// <summary>
        /// DispatchContainerNumber is numeric, while UserDispatchContainerNumber is a separate
        /// free-text string; neither is filled from the other in this class.
        /// </summary>
        public long DispatchContainerNumber { get; set; }
        public string Description { get; set; }
        public string GpsUnitId { get; set; }
        public System.DateTime InServiceDate { get; set; }
        public string TagNumber { get; set; }
        /// <summary>
        /// A null tag or inspection date means no date is recorded; TagRequired on the container
        /// type is not checked against these values here.
        /// </summary>
        public Nullable<System.DateTime> TagExpiration { get; set; }
        public Nullable<System.DateTime> TagRenewalDate { get; set; }
        public Nullable<System.DateTime> DotInspectionExpiration { get; set; }
        public Nullable<System.DateTime> DotInspectionRenewalDate { get; set; }
        public string VehicleIdentificationNumber { get; set; }
        public System.Guid LocationId { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Latitude and Longitude are decimals with no range check, and they are not kept in step
        /// with the address fields below.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Notes { get; set; }
        public bool IsDisabled { get; set; }
        public string UserDispatchContainerNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual DispatchContainerType DispatchContainerType { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<DispatchContainerMovementLog> DispatchContainerMovementLogs { get; set; }
        public virtual ICollection<DispatchTaskContainerXLink> DispatchTaskContainerXLinks { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
    }
}
