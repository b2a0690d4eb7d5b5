/*
 * Represents one user: login name, password string, personal names, email, disabled flag,
 * comments, a PIN string, a UserSeal byte array and a weigh master license. It also holds 70
 * collections of records that point back to this user. The constructor creates each collection as
 * an empty HashSet, so any of them can be added to straight away, but the setters are public, so
 * callers can still replace them or set them to null. Many record types appear in two or three
 * numbered collections; TransferSentHead, for example, holds three User references and has three
 * sets here.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class User
    {
        /// <summary>
        /// Each collection gets its own HashSet, so adding to TicketHeads leaves TicketHeads1 and
        /// TicketHeads2 untouched, and duplicate detection inside a set follows the element type's
        /// Equals and GetHashCode.
        /// </summary>
        public User()
        {
            // AccountPayableLineItems and AccountPayableLineItems1 share one element type, and
            // nothing in this class records which user role each set stands for; the same numbered
            // pattern runs through the rest of the list.
            this.AccountPayableLineItems = new HashSet<AccountPayableLineItem>();
            this.AccountPayableLineItems1 = new HashSet<AccountPayableLineItem>();
            this.AccountsPayableCashiers = new HashSet<AccountsPayableCashier>();
            this.AddRemoveCashes = new HashSet<AddRemoveCash>();
            this.ApprovalListTicketHeadXLinks = new HashSet<ApprovalListTicketHeadXLink>();
            this.ApprovalListUserXLinks = new HashSet<ApprovalListUserXLink>();
            // Bookings and Bookings1, like CashDrawers and CashDrawers1, are distinct sets of one
            // type, so a record can sit in either, both or neither.
            this.Bookings = new HashSet<Booking>();
            this.Bookings1 = new HashSet<Booking>();
            this.CashDrawers = new HashSet<CashDrawer>();
            this.CashDrawers1 = new HashSet<CashDrawer>();
            this.CommodityPriceLogs = new HashSet<CommodityPriceLog>();
            this.Containers = new HashSet<Container>();
            this.ContractHeads = new HashSet<ContractHead>();
            this.ContractHeads1 = new HashSet<ContractHead>();
            // Customers, CustomerCertificates and CustomerTemplates are single sets, one for each
            // related type.
            this.Customers = new HashSet<Customer>();
            this.CustomerCertificates = new HashSet<CustomerCertificate>();
            this.CustomerTemplates = new HashSet<CustomerTemplate>();
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.DispatchTaskLogs = new HashSet<DispatchTaskLog>();
            this.DispatchTaskTypeFunctions = new HashSet<DispatchTaskTypeFunction>();
            this.DispatchTaskTypeFunctions1 = new HashSet<DispatchTaskTypeFunction>();
            // DispatchTrips and DispatchTrips1 are separate from Truck.DispatchTrips; they are
            // different HashSet instances on different objects.
            this.DispatchTrips = new HashSet<DispatchTrip>();
            this.DispatchTrips1 = new HashSet<DispatchTrip>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
            this.DispatchWorkOrders1 = new HashSet<DispatchWorkOrder>();
            // Drivers is a single set here, and Truck carries its own Drivers set; the two are
            // separate instances.
            this.Drivers = new HashSet<Driver>();
            this.FreightRates = new HashSet<FreightRate>();
            this.InventoryAdjustments = new HashSet<InventoryAdjustment>();
            this.InventoryAdjustmentLockings = new HashSet<InventoryAdjustmentLocking>();
            this.InvoiceTransferLogs = new HashSet<InvoiceTransferLog>();
            this.LeadsOnlineLogs = new HashSet<LeadsOnlineLog>();
            this.LocalComputerScaleLogs = new HashSet<LocalComputerScaleLog>();
            this.LocalComputerSettingAssignments = new HashSet<LocalComputerSettingAssignment>();
            this.Messages = new HashSet<Message>();
            // Packs has three sets and PackListHeads has two, each starting empty; the order of
            // items in a HashSet is not defined, so do not rely on enumeration order.
            this.Packs = new HashSet<Pack>();
            this.Packs1 = new HashSet<Pack>();
            this.Packs2 = new HashSet<Pack>();
            this.PackListHeads = new HashSet<PackListHead>();
            this.PackListHeads1 = new HashSet<PackListHead>();
            this.PackLogs = new HashSet<PackLog>();
            // PurchaseOrderHeads, ShipmentHeads and TicketHeads each have three sets, like Packs
            // and TransferSentHeads, which makes them the largest groups in this constructor.
            this.PurchaseOrderHeads = new HashSet<PurchaseOrderHead>();
            this.PurchaseOrderHeads1 = new HashSet<PurchaseOrderHead>();
            this.PurchaseOrderHeads2 = new HashSet<PurchaseOrderHead>();
            this.Quotes = new HashSet<Quote>();
            this.ReportTemplates = new HashSet<ReportTemplate>();
            this.ScaleWeightLogTables = new HashSet<ScaleWeightLogTable>();
            this.ScannedPacks = new HashSet<ScannedPack>();
            this.BelmeVexServiceLogs = new HashSet<BelmeVexServiceLog>();
            this.SessionClearLogs = new HashSet<SessionClearLog>();
            this.SessionClearLogs1 = new HashSet<SessionClearLog>();
            // Sessions and the two SessionClearLogs sets are ordinary collections too; this class
            // has no method that opens, closes or clears anything.
            this.Sessions = new HashSet<Session>();
            this.SettlementHeads = new HashSet<SettlementHead>();
            this.SettlementHeads1 = new HashSet<SettlementHead>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
            this.ShipmentHeads1 = new HashSet<ShipmentHead>();
            this.ShipmentHeads2 = new HashSet<ShipmentHead>();
            this.SystemVariables = new HashSet<SystemVariable>();
            this.TicketHeads = new HashSet<TicketHead>();
            this.TicketHeads1 = new HashSet<TicketHead>();
            this.TicketHeads2 = new HashSet<TicketHead>();
            this.TicketItemLogs = new HashSet<TicketItemLog>();
            this.TransferPackListHeads = new HashSet<TransferPackListHead>();
            this.TransferReceivedHeads = new HashSet<TransferReceivedHead>();
            this.TransferReceivedHeads1 = new HashSet<TransferReceivedHead>();
            // TransferSentHead has User, User1 and User2, and this class has TransferSentHeads,
            // TransferSentHeads1 and TransferSentHeads2; nothing in either class fixes which set
            // pairs with which reference.
            this.TransferSentHeads = new HashSet<TransferSentHead>();
            this.TransferSentHeads1 = new HashSet<TransferSentHead>();
            this.TransferSentHeads2 = new HashSet<TransferSentHead>();
            this.UserAndPositionXLinks = new HashSet<UserAndPositionXLink>();
            this.UserMenuItemAndUserXLinks = new HashSet<UserMenuItemAndUserXLink>();
            this.UserPositionYardXLinks = new HashSet<UserPositionYardXLink>();
        }
    
        /// <summary>
        /// Id and the string fields below are plain auto-properties: this class accepts null, empty
        /// and duplicate values, so it does not enforce a unique UserName.
        /// </summary>
        public System.Guid Id { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Password is a plain string kept exactly as assigned; this class neither transforms it
        /// nor compares it.
        /// </summary>
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Email is stored without any format check.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// IsDisabled defaults to false, so a new User counts as enabled until the flag is set.
        /// </summary>
        public bool IsDisabled { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// LockPinNumber is a string, so leading zeros survive: "0042" stays four characters, where
        /// an int would hold 42.
        /// </summary>
        public string LockPinNumber { get; set; }
        /// <summary>
        /// UserSeal stores the array reference itself, so changing the array's bytes after
        /// assignment also changes this user's value; null is allowed.
        /// </summary>
        public byte[] UserSeal { get; set; }
        /// <summary>
        /// WeighMasterLicense is free text, with no format check here.
        /// </summary>
        public string WeighMasterLicense { get; set; }
    
        /// <summary>
        /// These collections are virtual, so a derived type can override them; their setters are
        /// public, so code can swap in another ICollection, and the HashSet behavior described
        /// above then no longer applies.
        /// </summary>
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems { get; set; }
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems1 { get; set; }
        public virtual ICollection<AccountsPayableCashier> AccountsPayableCashiers { get; set; }
        public virtual ICollection<AddRemoveCash> AddRemoveCashes { get; set; }
        public virtual ICollection<ApprovalListTicketHeadXLink> ApprovalListTicketHeadXLinks { get; set; }
        public virtual ICollection<ApprovalListUserXLink> ApprovalListUserXLinks { get; set; }
        public virtual ICollection<Booking> Bookings { get; set; }
        public virtual ICollection<Booking> Bookings1 { get; set; }
        public virtual ICollection<CashDrawer> CashDrawers { get; set; }
        public virtual ICollection<CashDrawer> CashDrawers1 { get; set; }
        public virtual ICollection<CommodityPriceLog> CommodityPriceLogs { get; set; }
        public virtual ICollection<Container> Containers { get; set; }
        public virtual ICollection<ContractHead> ContractHeads { get; set; }
        public virtual ICollection<ContractHead> ContractHeads1 { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<CustomerCertificate> CustomerCertificates { get; set; }
        public virtual ICollection<CustomerTemplate> CustomerTemplates { get; set; }
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual ICollection<DispatchTaskLog> DispatchTaskLogs { get; set; }
        public virtual ICollection<DispatchTaskTypeFunction> DispatchTaskTypeFunctions { get; set; }
        public virtual ICollection<DispatchTaskTypeFunction> DispatchTaskTypeFunctions1 { get; set; }
        public virtual ICollection<DispatchTrip> DispatchTrips { get; set; }
        public virtual ICollection<DispatchTrip> DispatchTrips1 { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders1 { get; set; }
        public virtual ICollection<Driver> Drivers { get; set; }
        public virtual ICollection<FreightRate> FreightRates { get; set; }
        public virtual ICollection<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual ICollection<InventoryAdjustmentLocking> InventoryAdjustmentLockings { get; set; }
        public virtual ICollection<InvoiceTransferLog> InvoiceTransferLogs { get; set; }
        public virtual ICollection<LeadsOnlineLog> LeadsOnlineLogs { get; set; }
        public virtual ICollection<LocalComputerScaleLog> LocalComputerScaleLogs { get; set; }
        public virtual ICollection<LocalComputerSettingAssignment> LocalComputerSettingAssignments { get; set; }
        /// <summary>
        /// Messages and log sets such as PackLogs, TicketItemLogs and LeadsOnlineLogs hold records
        /// that point at this user; this class only holds them and never writes log entries itself.
        /// </summary>
        public virtual ICollection<Message> Messages { get; set; }
        public virtual ICollection<Pack> Packs { get; set; }
        public virtual ICollection<Pack> Packs1 { get; set; }
        public virtual ICollection<Pack> Packs2 { get; set; }
        public virtual ICollection<PackListHead> PackListHeads { get; set; }
        public virtual ICollection<PackListHead> PackListHeads1 { get; set; }
        public virtual ICollection<PackLog> PackLogs { get; set; }
        public virtual ICollection<PurchaseOrderHead> PurchaseOrderHeads { get; set; }
        public virtual ICollection<PurchaseOrderHead> PurchaseOrderHeads1 { get; set; }
        public virtual ICollection<PurchaseOrderHead> PurchaseOrderHeads2 { get; set; }
        public virtual ICollection<Quote> Quotes { get; set; }
        public virtual ICollection<ReportTemplate> ReportTemplates { get; set; }
        public virtual ICollection<ScaleWeightLogTable> ScaleWeightLogTables { get; set; }
        public virtual ICollection<ScannedPack> ScannedPacks { get; set; }
        public virtual ICollection<BelmeVexServiceLog> BelmeVexServiceLogs { get; set; }
        public virtual ICollection<SessionClearLog> SessionClearLogs { get; set; }
        public virtual ICollection<SessionClearLog> SessionClearLogs1 { get; set; }
        public virtual ICollection<Session> Sessions { get; set; }
        public virtual ICollection<SettlementHead> SettlementHeads { get; set; }
        public virtual ICollection<SettlementHead> SettlementHeads1 { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads1 { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads2 { get; set; }
        /// <summary>
        /// SystemVariables is a set of records linked to this user, not configuration that this
        /// class reads.
        /// </summary>
        public virtual ICollection<SystemVariable> SystemVariables { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<TicketHead> TicketHeads1 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads2 { get; set; }
        public virtual ICollection<TicketItemLog> TicketItemLogs { get; set; }
        public virtual ICollection<TransferPackListHead> TransferPackListHeads { get; set; }
        public virtual ICollection<TransferReceivedHead> TransferReceivedHeads { get; set; }
        public virtual ICollection<TransferReceivedHead> TransferReceivedHeads1 { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads1 { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads2 { get; set; }
        public virtual ICollection<UserAndPositionXLink> UserAndPositionXLinks { get; set; }
        public virtual ICollection<UserMenuItemAndUserXLink> UserMenuItemAndUserXLinks { get; set; }
        public virtual ICollection<UserPositionYardXLink> UserPositionYardXLinks { get; set; }
    }
}
