/*
 * Holds one value in a user-defined list: a Guid Id, a ListId, a code string, report text, a
 * disabled flag and a last update time. It also has one reference to a UserDefinedList and 64
 * collections of the records that point back at it. Several record types fill more than one
 * numbered collection: Customer fills thirteen, Inventory nine, and Commodity and ContractHead six
 * each. Each numbered collection is separate, and nothing in the class links one to another or
 * keeps them in step. The constructor starts every collection as an empty HashSet, and no method
 * here reads or changes the collections afterwards.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class UserDefinedListValue
    {
        /// <summary>
        /// Creates an empty HashSet for all 64 collection properties, so items can be added to a
        /// new instance without a null check. The UserDefinedList reference is left null, and the
        /// value properties keep their type defaults.
        /// </summary>
        public UserDefinedListValue()
        {
            // Each HashSet compares items with its element type's Equals and GetHashCode, so
            // adding the same instance twice leaves one entry. Enumeration order is not tied to
            // insertion order.
            this.AddRemoveCashes = new HashSet<AddRemoveCash>();
            this.CheckAccounts = new HashSet<CheckAccount>();
            this.Commodities = new HashSet<Commodity>();
            this.Commodities1 = new HashSet<Commodity>();
            this.Commodities2 = new HashSet<Commodity>();
            this.Commodities3 = new HashSet<Commodity>();
            this.Commodities4 = new HashSet<Commodity>();
            this.Commodities5 = new HashSet<Commodity>();
            this.Contacts = new HashSet<Contact>();
            this.ContactNumbers = new HashSet<ContactNumber>();
            this.ContractHeads = new HashSet<ContractHead>();
            this.ContractHeads1 = new HashSet<ContractHead>();
            this.ContractHeads2 = new HashSet<ContractHead>();
            this.ContractHeads3 = new HashSet<ContractHead>();
            this.ContractHeads4 = new HashSet<ContractHead>();
            this.ContractHeads5 = new HashSet<ContractHead>();
            this.Customers = new HashSet<Customer>();
            this.Customers1 = new HashSet<Customer>();
            this.Customers2 = new HashSet<Customer>();
            this.Customers3 = new HashSet<Customer>();
            this.Customers4 = new HashSet<Customer>();
            this.Customers5 = new HashSet<Customer>();
            this.Customers6 = new HashSet<Customer>();
            this.Customers7 = new HashSet<Customer>();
            this.Customers8 = new HashSet<Customer>();
            this.Customers9 = new HashSet<Customer>();
            this.Customers10 = new HashSet<Customer>();
            this.Customers11 = new HashSet<Customer>();
            this.Customers12 = new HashSet<Customer>();
            this.CustomerAddresses = new HashSet<CustomerAddress>();
            this.CustomerAddressMapDirections = new HashSet<CustomerAddressMapDirection>();
            this.CustomerTemplates = new HashSet<CustomerTemplate>();
            this.GeneralLedgerAccountNumbers = new HashSet<GeneralLedgerAccountNumber>();
            this.Inventories = new HashSet<Inventory>();
            this.Inventories1 = new HashSet<Inventory>();
            this.Inventories2 = new HashSet<Inventory>();
            this.Inventories3 = new HashSet<Inventory>();
            this.Inventories4 = new HashSet<Inventory>();
            this.Inventories5 = new HashSet<Inventory>();
            this.Inventories6 = new HashSet<Inventory>();
            this.Inventories7 = new HashSet<Inventory>();
            this.Inventories8 = new HashSet<Inventory>();
            this.LocalBillOfLadingSettings = new HashSet<LocalBillOfLadingSetting>();
            this.Messages = new HashSet<Message>();
            this.Packs = new HashSet<Pack>();
            this.ReportAndReportTagUdlvXLinks = new HashSet<ReportAndReportTagUdlvXLink>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
            this.ShipmentHeads1 = new HashSet<ShipmentHead>();
            this.ShipmentHeads2 = new HashSet<ShipmentHead>();
            this.ShipmentHeads3 = new HashSet<ShipmentHead>();
            this.TicketHeads = new HashSet<TicketHead>();
            this.TicketHeads1 = new HashSet<TicketHead>();
            this.TicketHeads2 = new HashSet<TicketHead>();
            this.TicketHeads3 = new HashSet<TicketHead>();
            this.TransferSentHeads = new HashSet<TransferSentHead>();
            this.Trucks = new HashSet<Truck>();
            this.Trucks1 = new HashSet<Truck>();
            this.Yards = new HashSet<Yard>();
            this.Vehicles = new HashSet<Vehicle>();
            this.Vehicles1 = new HashSet<Vehicle>();
            this.VehicleIdentificationNumbers = new HashSet<VehicleIdentificationNumber>();
            this.VehicleIdentificationNumbers1 = new HashSet<VehicleIdentificationNumber>();
            this.YardLocations = new HashSet<YardLocation>();
            // The last set created. Any collection property added to the class needs its own line
            // in this constructor, or it starts out null.
            this.SalesTaxes = new HashSet<SalesTax>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// ListId is a plain Guid, and the UserDefinedList reference further down is a separate
        /// property. Setting either one does not change the other.
        /// </summary>
        public System.Guid ListId { get; set; }
        /// <summary>
        /// CodeValue and ReportDescription are plain strings that start null, and nothing here
        /// checks their length or uniqueness.
        /// </summary>
        public string CodeValue { get; set; }
        public string ReportDescription { get; set; }
        /// <summary>
        /// A non-nullable bool, so every new instance starts with IsDisabled false until a caller
        /// sets it.
        /// </summary>
        public bool IsDisabled { get; set; }
        /// <summary>
        /// LastUpdate is not nullable, so an instance always carries some time. It changes only
        /// when a caller assigns it, never when a collection changes.
        /// </summary>
        public System.DateTime LastUpdate { get; set; }
    
        /// <summary>
        /// Every collection property is virtual and has a public setter, so a derived type can
        /// override it and a caller can replace the set after construction.
        /// </summary>
        public virtual ICollection<AddRemoveCash> AddRemoveCashes { get; set; }
        public virtual ICollection<CheckAccount> CheckAccounts { get; set; }
        /// <summary>
        /// Commodities through Commodities5 are six independent sets of one type. Only the number
        /// suffix tells them apart, and a Commodity in one set is not added to the others.
        /// </summary>
        public virtual ICollection<Commodity> Commodities { get; set; }
        public virtual ICollection<Commodity> Commodities1 { get; set; }
        public virtual ICollection<Commodity> Commodities2 { get; set; }
        public virtual ICollection<Commodity> Commodities3 { get; set; }
        public virtual ICollection<Commodity> Commodities4 { get; set; }
        public virtual ICollection<Commodity> Commodities5 { get; set; }
        public virtual ICollection<Contact> Contacts { get; set; }
        public virtual ICollection<ContactNumber> ContactNumbers { get; set; }
        public virtual ICollection<ContractHead> ContractHeads { get; set; }
        public virtual ICollection<ContractHead> ContractHeads1 { get; set; }
        public virtual ICollection<ContractHead> ContractHeads2 { get; set; }
        public virtual ICollection<ContractHead> ContractHeads3 { get; set; }
        public virtual ICollection<ContractHead> ContractHeads4 { get; set; }
        public virtual ICollection<ContractHead> ContractHeads5 { get; set; }
        /// <summary>
        /// Customers through Customers12 are thirteen separate sets of the same type. Adding a
        /// Customer to one does not place it in any other.
        /// </summary>
        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<Customer> Customers1 { get; set; }
        public virtual ICollection<Customer> Customers2 { get; set; }
        public virtual ICollection<Customer> Customers3 { get; set; }
        public virtual ICollection<Customer> Customers4 { get; set; }
        public virtual ICollection<Customer> Customers5 { get; set; }
        public virtual ICollection<Customer> Customers6 { get; set; }
        public virtual ICollection<Customer> Customers7 { get; set; }
        public virtual ICollection<Customer> Customers8 { get; set; }
        public virtual ICollection<Customer> Customers9 { get; set; }
        public virtual ICollection<Customer> Customers10 { get; set; }
        public virtual ICollection<Customer> Customers11 { get; set; }
        public virtual ICollection<Customer> Customers12 { get; set; }
        public virtual ICollection<CustomerAddress> CustomerAddresses { get; set; }
        public virtual ICollection<CustomerAddressMapDirection> CustomerAddressMapDirections { get; set; }
        public virtual ICollection<CustomerTemplate> CustomerTemplates { get; set; }
        public virtual ICollection<GeneralLedgerAccountNumber> GeneralLedgerAccountNumbers { get; set; }
        /// <summary>
        /// Inventories through Inventories8 are nine separate sets of Inventory, kept apart in the
        /// same way as the Customer sets.
        /// </summary>
        public virtual ICollection<Inventory> Inventories { get; set; }
        public virtual ICollection<Inventory> Inventories1 { get; set; }
        public virtual ICollection<Inventory> Inventories2 { get; set; }
        public virtual ICollection<Inventory> Inventories3 { get; set; }
        public virtual ICollection<Inventory> Inventories4 { get; set; }
        public virtual ICollection<Inventory> Inventories5 { get; set; }
        public virtual ICollection<Inventory> Inventories6 { get; set; }
        public virtual ICollection<Inventory> Inventories7 { get; set; }
        public virtual ICollection<Inventory> Inventories8 { get; set; }
        public virtual ICollection<LocalBillOfLadingSetting> LocalBillOfLadingSettings { get; set; }
        public virtual ICollection<Message> Messages { get; set; }
        public virtual ICollection<Pack> Packs { get; set; }
        public virtual ICollection<ReportAndReportTagUdlvXLink> ReportAndReportTagUdlvXLinks { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads1 { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads2 { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads3 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<TicketHead> TicketHeads1 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads2 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads3 { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads { get; set; }
        public virtual ICollection<Truck> Trucks { get; set; }
        public virtual ICollection<Truck> Trucks1 { get; set; }
        /// <summary>
        /// The only single reference in the class. Unlike the collections around it, it starts null
        /// after construction.
        /// </summary>
        public virtual UserDefinedList UserDefinedList { get; set; }
        public virtual ICollection<Yard> Yards { get; set; }
        public virtual ICollection<Vehicle> Vehicles { get; set; }
        public virtual ICollection<Vehicle> Vehicles1 { get; set; }
        public virtual ICollection<VehicleIdentificationNumber> VehicleIdentificationNumbers { get; set; }
        public virtual ICollection<VehicleIdentificationNumber> VehicleIdentificationNumbers1 { get; set; }
        public virtual ICollection<YardLocation> YardLocations { get; set; }
        public virtual ICollection<SalesTax> SalesTaxes { get; set; }
    }
}
