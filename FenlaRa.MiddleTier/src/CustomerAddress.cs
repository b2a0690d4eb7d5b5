/*
 * Describes one address of a customer, linked back by CustomerId and the Customer reference. It
 * holds an address-type list value, optional coordinates, and sets of hours, map directions and
 * related contracts, dispatch records, shipments and tickets.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CustomerAddress
    {
        /// <summary>
        /// Every collection starts as its own empty HashSet so items can be added to a new address
        /// without a null check. The numbered ContractHeads and ShipmentHeads sets are separate
        /// instances, so adding to one does not affect the other.
        /// </summary>
        public CustomerAddress()
        {
            this.ContractHeads = new HashSet<ContractHead>();
            this.ContractHeads1 = new HashSet<ContractHead>();
            this.CustomerAddressHours = new HashSet<CustomerAddressHour>();
            this.CustomerAddressMapDirections = new HashSet<CustomerAddressMapDirection>();
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
            this.ShipmentHeads1 = new HashSet<ShipmentHead>();
            this.TicketHeads = new HashSet<TicketHead>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// CustomerId and AddressTypeUdlvId are non-nullable, so every address carries a customer
        /// key and a type key.
        /// </summary>
        public System.Guid CustomerId { get; set; }
        public System.Guid AddressTypeUdlvId { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string OldADDRMAINX { get; set; }
        public string OldCUSTNO { get; set; }
        public string OldADDRTYPE { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable decimals, so an address can lack coordinates. Each
        /// one is independent, so one may be set while the other is null.
        /// </summary>
        public Nullable<decimal> Latitude { get; set; }
        public Nullable<decimal> Longitude { get; set; }
    
        public virtual ICollection<ContractHead> ContractHeads { get; set; }
        public virtual ICollection<ContractHead> ContractHeads1 { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual ICollection<CustomerAddressHour> CustomerAddressHours { get; set; }
        public virtual ICollection<CustomerAddressMapDirection> CustomerAddressMapDirections { get; set; }
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads1 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
    }
}
