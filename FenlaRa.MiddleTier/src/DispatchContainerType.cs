/*
 * Names a kind of dispatch container with flags for tag requirement and override, and gathers the
 * agreements, containers, work orders and truck links that use that kind.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchContainerType
    {
        /// <summary>
        /// All four collections start empty, so a type can be linked to related rows right after
        /// construction.
        /// </summary>
        public DispatchContainerType()
        {
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.DispatchContainers = new HashSet<DispatchContainer>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
            this.TruckContainerTypesXLinks = new HashSet<TruckContainerTypesXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// TagRequired and AllowOverride are stored flags only; nothing in this class acts on them.
        /// </summary>
        public bool TagRequired { get; set; }
        public bool AllowOverride { get; set; }
        public string IconColor { get; set; }
    
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual ICollection<DispatchContainer> DispatchContainers { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
        public virtual ICollection<TruckContainerTypesXLink> TruckContainerTypesXLinks { get; set; }
    }
}
