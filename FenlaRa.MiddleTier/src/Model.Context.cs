/*
 * Defines the database-first Entity Framework 6 context that the middle tier uses to reach its
 * data. It exposes a DbSet property for each entity type, and each one serves both as a query
 * source and as the way in for change tracking. Callers create an instance, query or add through
 * the sets, then call SaveChanges to write every pending change together. The model is loaded from
 * metadata named in the connection string, and building one by convention from the classes is made
 * to throw. The class is partial, so other declarations of FenlaRaEntities can add members to the
 * same type.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class FenlaRaEntities : DbContext
    {
        /// <summary>
        /// Resolves the connection string named FenlaRaEntities from the application's config file,
        /// so every host of this context needs that entry. With no such entry, the first query or
        /// save fails rather than falling back to a default database. The entry has to be an Entity
        /// Framework connection string that points at the model metadata as well as the database.
        /// Without the metadata, OnModelCreating below is called and throws.
        /// </summary>
        public FenlaRaEntities()
            : base("name=FenlaRaEntities")
        {
        }
    
        /// <summary>
        /// If this override returned normally, Entity Framework would infer a model from the DbSet
        /// element types and their property names. The default Code First initializer could then
        /// check, or try to create, a database from that inferred model, which need not match the
        /// real schema. With a metadata connection string the model comes from metadata and this
        /// method is not reached.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing turns a misconfigured connection string into an explicit failure the first
            // time the context is used. Without it, queries would run against a model guessed from
            // class shapes, and mismatches would show up later as wrong columns or missing tables.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// DbContext's constructor finds every public DbSet property with a setter and assigns it a
        /// set for that element type. That is why these properties are non-null on a new instance
        /// even though nothing here assigns them. The setters and the virtual modifier let a test
        /// double or a derived context supply its own sets.
        /// </summary>
        public virtual DbSet<AccountingParameter> AccountingParameters { get; set; }
        /// <summary>
        /// Each set belongs to one context instance, and entities queried or added through it are
        /// tracked by that instance only. Changes across all these sets are written by one
        /// SaveChanges call, which Entity Framework 6 wraps in a single transaction by default. A
        /// context instance is not meant to be shared between threads, so each unit of work needs
        /// its own instance.
        /// </summary>
        public virtual DbSet<AccountPayableLineItem> AccountPayableLineItems { get; set; }
        public virtual DbSet<AccountsPayableCashier> AccountsPayableCashiers { get; set; }
        public virtual DbSet<AccountsPayableCheck> AccountsPayableChecks { get; set; }
        public virtual DbSet<AccountsPayableCreditCard> AccountsPayableCreditCards { get; set; }
        public virtual DbSet<AchTransferLog> AchTransferLogs { get; set; }
        public virtual DbSet<AchTransferSetting> AchTransferSettings { get; set; }
        /// <summary>
        /// Property names are the pluralized forms as they stand, for example AddRemoveCashes,
        /// UnitsOfMeasures and ListIDs, and callers must use them exactly. Entity Framework ties
        /// each property to its entity through the element type, so a rename only affects the code
        /// that uses the property.
        /// </summary>
        public virtual DbSet<AddRemoveCash> AddRemoveCashes { get; set; }
        public virtual DbSet<ApplicationTextBinding> ApplicationTextBindings { get; set; }
        public virtual DbSet<ApplicationTextBindingLanguageXLink> ApplicationTextBindingLanguageXLinks { get; set; }
        public virtual DbSet<ApprovalList> ApprovalLists { get; set; }
        public virtual DbSet<ApprovalListCustomerXLink> ApprovalListCustomerXLinks { get; set; }
        public virtual DbSet<ApprovalListTicketHeadXLink> ApprovalListTicketHeadXLinks { get; set; }
        public virtual DbSet<ApprovalListUserXLink> ApprovalListUserXLinks { get; set; }
        public virtual DbSet<AsciiCharacter> AsciiCharacters { get; set; }
        public virtual DbSet<BatchReportEmail> BatchReportEmails { get; set; }
        public virtual DbSet<BatchReportEmailReportTemplateXLink> BatchReportEmailReportTemplateXLinks { get; set; }
        public virtual DbSet<Booking> Bookings { get; set; }
        public virtual DbSet<CashDrawer> CashDrawers { get; set; }
        /// <summary>
        /// Add on a set marks an entity Added, Remove marks it Deleted and Attach starts tracking
        /// it as Unchanged. None of these touches the database until SaveChanges runs, so several
        /// edits across different sets can be built up first and written together.
        /// </summary>
        public virtual DbSet<CashDrawerCount> CashDrawerCounts { get; set; }
        public virtual DbSet<CategoryFormType> CategoryFormTypes { get; set; }
        public virtual DbSet<CertificateImage> CertificateImages { get; set; }
        public virtual DbSet<CertificateType> CertificateTypes { get; set; }
        public virtual DbSet<CertificateTypeCommodityXLink> CertificateTypeCommodityXLinks { get; set; }
        public virtual DbSet<CheckAccount> CheckAccounts { get; set; }
        public virtual DbSet<ClientMacAddress> ClientMacAddresses { get; set; }
        public virtual DbSet<ClientPrinter> ClientPrinters { get; set; }
        public virtual DbSet<ClientRegistry> ClientRegistries { get; set; }
        /// <summary>
        /// For read-only lists, calling AsNoTracking on a set's query skips change tracking. The
        /// entities it returns are then ignored by SaveChanges, do not appear in Local, and cost
        /// less memory for large results.
        /// </summary>
        public virtual DbSet<Commodity> Commodities { get; set; }
        public virtual DbSet<CommodityImage> CommodityImages { get; set; }
        public virtual DbSet<CommodityPriceLog> CommodityPriceLogs { get; set; }
        public virtual DbSet<CommodityPricing> CommodityPricings { get; set; }
        public virtual DbSet<CommodityReward> CommodityRewards { get; set; }
        public virtual DbSet<ComplianceRuleExemptCommodityXLink> ComplianceRuleExemptCommodityXLinks { get; set; }
        public virtual DbSet<ComplianceRuleType> ComplianceRuleTypes { get; set; }
        public virtual DbSet<Contact> Contacts { get; set; }
        public virtual DbSet<ContactNumber> ContactNumbers { get; set; }
        public virtual DbSet<Container> Containers { get; set; }
        public virtual DbSet<ContractHead> ContractHeads { get; set; }
        public virtual DbSet<ContractItem> ContractItems { get; set; }
        public virtual DbSet<ContractNote> ContractNotes { get; set; }
        public virtual DbSet<Currency> Currencies { get; set; }
        public virtual DbSet<CurrencyConversion> CurrencyConversions { get; set; }
        /// <summary>
        /// A query over a set is a LINQ expression that runs against the database only when it is
        /// enumerated. Its results reflect saved rows, not entities added here but not yet saved.
        /// Local shows those pending entities, and Find checks tracked entities before querying.
        /// </summary>
        public virtual DbSet<Customer> Customers { get; set; }
        public virtual DbSet<CustomerAddress> CustomerAddresses { get; set; }
        public virtual DbSet<CustomerAddressHour> CustomerAddressHours { get; set; }
        public virtual DbSet<CustomerAddressMapDirection> CustomerAddressMapDirections { get; set; }
        public virtual DbSet<CustomerCertificate> CustomerCertificates { get; set; }
        public virtual DbSet<CustomerDefaultField> CustomerDefaultFields { get; set; }
        public virtual DbSet<CustomerDefaultFieldSetting> CustomerDefaultFieldSettings { get; set; }
        public virtual DbSet<CustomerPriceList> CustomerPriceLists { get; set; }
        public virtual DbSet<CustomerSalesTax> CustomerSalesTaxes { get; set; }
        public virtual DbSet<CustomerTemplate> CustomerTemplates { get; set; }
        public virtual DbSet<DatabaseServerCompatibility> DatabaseServerCompatibilities { get; set; }
        public virtual DbSet<DatabaseUpdateLog> DatabaseUpdateLogs { get; set; }
        public virtual DbSet<DatabaseUpdateStatusLog> DatabaseUpdateStatusLogs { get; set; }
        public virtual DbSet<DefaultYardGeneralOptionsXLink> DefaultYardGeneralOptionsXLinks { get; set; }
        public virtual DbSet<Denomination> Denominations { get; set; }
        public virtual DbSet<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual DbSet<DispatchContainer> DispatchContainers { get; set; }
        public virtual DbSet<DispatchContainerMovementLog> DispatchContainerMovementLogs { get; set; }
        public virtual DbSet<DispatchContainerType> DispatchContainerTypes { get; set; }
        public virtual DbSet<DispatchEmailSendType> DispatchEmailSendTypes { get; set; }
        public virtual DbSet<DispatchRouteDirection> DispatchRouteDirections { get; set; }
        public virtual DbSet<DispatchTask> DispatchTasks { get; set; }
        public virtual DbSet<DispatchTaskContainerXLink> DispatchTaskContainerXLinks { get; set; }
        public virtual DbSet<DispatchTaskLog> DispatchTaskLogs { get; set; }
        public virtual DbSet<DispatchTaskType> DispatchTaskTypes { get; set; }
        public virtual DbSet<DispatchTaskTypeFunction> DispatchTaskTypeFunctions { get; set; }
        public virtual DbSet<DispatchTrip> DispatchTrips { get; set; }
        public virtual DbSet<DispatchWorkOrder> DispatchWorkOrders { get; set; }
        public virtual DbSet<DispatchWorkOrderTaskImage> DispatchWorkOrderTaskImages { get; set; }
        public virtual DbSet<Drawer> Drawers { get; set; }
        public virtual DbSet<DrawerType> DrawerTypes { get; set; }
        public virtual DbSet<Driver> Drivers { get; set; }
        public virtual DbSet<Email> Emails { get; set; }
        public virtual DbSet<EmailList> EmailLists { get; set; }
        public virtual DbSet<EmailListXLink> EmailListXLinks { get; set; }
        public virtual DbSet<EmailXLink> EmailXLinks { get; set; }
        public virtual DbSet<ErrorTable> ErrorTables { get; set; }
        public virtual DbSet<Fingerprint> Fingerprints { get; set; }
        public virtual DbSet<FlatFileField> FlatFileFields { get; set; }
        public virtual DbSet<FlatFileTemplate> FlatFileTemplates { get; set; }
        public virtual DbSet<FlatFileTemplateField> FlatFileTemplateFields { get; set; }
        public virtual DbSet<FormParameter> FormParameters { get; set; }
        public virtual DbSet<FormSetting> FormSettings { get; set; }
        public virtual DbSet<FormSettingsParameterXLink> FormSettingsParameterXLinks { get; set; }
        public virtual DbSet<FreightRate> FreightRates { get; set; }
        public virtual DbSet<FreightRateCustomerXLink> FreightRateCustomerXLinks { get; set; }
        public virtual DbSet<FreightRateYardXLink> FreightRateYardXLinks { get; set; }
        public virtual DbSet<GeneralLedgerAccountNumber> GeneralLedgerAccountNumbers { get; set; }
        public virtual DbSet<GeneralLedgerTransferLog> GeneralLedgerTransferLogs { get; set; }
        public virtual DbSet<GeneralLedgerVendor> GeneralLedgerVendors { get; set; }
        public virtual DbSet<GeneralOption> GeneralOptions { get; set; }
        public virtual DbSet<GenericProperty> GenericProperties { get; set; }
        public virtual DbSet<GovernmentReportField> GovernmentReportFields { get; set; }
        public virtual DbSet<GovernmentReportFieldItemReportTemplateXLink> GovernmentReportFieldItemReportTemplateXLinks { get; set; }
        public virtual DbSet<GovernmentReportGenerationLog> GovernmentReportGenerationLogs { get; set; }
        public virtual DbSet<GovernmentReportInvalidRequiredFieldLog> GovernmentReportInvalidRequiredFieldLogs { get; set; }
        public virtual DbSet<GovernmentReportTemplate> GovernmentReportTemplates { get; set; }
        public virtual DbSet<GovernmentReportTemplateFieldItemRequiredField> GovernmentReportTemplateFieldItemRequiredFields { get; set; }
        public virtual DbSet<GovernmentReportTemplateYardXLink> GovernmentReportTemplateYardXLinks { get; set; }
        public virtual DbSet<HoldDescription> HoldDescriptions { get; set; }
        public virtual DbSet<Holiday> Holidays { get; set; }
        public virtual DbSet<IdentificationImage> IdentificationImages { get; set; }
        public virtual DbSet<Inventory> Inventories { get; set; }
        public virtual DbSet<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual DbSet<InventoryAdjustmentLocking> InventoryAdjustmentLockings { get; set; }
        public virtual DbSet<InventoryCommodityXLink> InventoryCommodityXLinks { get; set; }
        public virtual DbSet<InventoryTransactionAdjustmentXLink> InventoryTransactionAdjustmentXLinks { get; set; }
        /// <summary>
        /// Related rows can be loaded in the same query with Include on a set, which avoids the
        /// one-query-per-row pattern that lazy navigations produce in loops. Include takes the
        /// navigation as it is declared on the entity.
        /// </summary>
        public virtual DbSet<InvoiceHead> InvoiceHeads { get; set; }
        public virtual DbSet<InvoiceHeadSalesTaxXLink> InvoiceHeadSalesTaxXLinks { get; set; }
        public virtual DbSet<InvoiceTransferLog> InvoiceTransferLogs { get; set; }
        public virtual DbSet<JpeggerImagesDataXLink> JpeggerImagesDataXLinks { get; set; }
        public virtual DbSet<Language> Languages { get; set; }
        public virtual DbSet<LeadsOnlineLog> LeadsOnlineLogs { get; set; }
        public virtual DbSet<LeadsOnlineSetting> LeadsOnlineSettings { get; set; }
        public virtual DbSet<ListID> ListIDs { get; set; }
        public virtual DbSet<LocalBillOfLadingSetting> LocalBillOfLadingSettings { get; set; }
        public virtual DbSet<LocalComputerScale> LocalComputerScales { get; set; }
        public virtual DbSet<LocalComputerScaleLog> LocalComputerScaleLogs { get; set; }
        public virtual DbSet<LocalComputerSetting> LocalComputerSettings { get; set; }
        public virtual DbSet<LocalComputerSettingAssignment> LocalComputerSettingAssignments { get; set; }
        public virtual DbSet<Location> Locations { get; set; }
        public virtual DbSet<LocationRow> LocationRows { get; set; }
        public virtual DbSet<Menu> Menus { get; set; }
        public virtual DbSet<MenuButton> MenuButtons { get; set; }
        public virtual DbSet<Message> Messages { get; set; }
        public virtual DbSet<MessageAssignment> MessageAssignments { get; set; }
        public virtual DbSet<MultiYardParent> MultiYardParents { get; set; }
        public virtual DbSet<MultiYardParentInventoryXLink> MultiYardParentInventoryXLinks { get; set; }
        public virtual DbSet<MultiYardParentItemXLink> MultiYardParentItemXLinks { get; set; }
        public virtual DbSet<Pack> Packs { get; set; }
        public virtual DbSet<PackListHead> PackListHeads { get; set; }
        public virtual DbSet<PackListItem> PackListItems { get; set; }
        public virtual DbSet<PackLog> PackLogs { get; set; }
        public virtual DbSet<PaymentOption> PaymentOptions { get; set; }
        public virtual DbSet<PaymentTerm> PaymentTerms { get; set; }
        public virtual DbSet<Position> Positions { get; set; }
        public virtual DbSet<PriceList> PriceLists { get; set; }
        public virtual DbSet<PriceListValue> PriceListValues { get; set; }
        public virtual DbSet<PurchaseOrderHead> PurchaseOrderHeads { get; set; }
        public virtual DbSet<PurchaseOrderItem> PurchaseOrderItems { get; set; }
        public virtual DbSet<Quote> Quotes { get; set; }
        public virtual DbSet<QuoteCommodityXLink> QuoteCommodityXLinks { get; set; }
        public virtual DbSet<Report> Reports { get; set; }
        public virtual DbSet<ReportAndReportTagUdlvXLink> ReportAndReportTagUdlvXLinks { get; set; }
        public virtual DbSet<ReportParameter> ReportParameters { get; set; }
        public virtual DbSet<ReportParameterOption> ReportParameterOptions { get; set; }
        public virtual DbSet<ReportTemplate> ReportTemplates { get; set; }
        public virtual DbSet<ReportToEntityXLink> ReportToEntityXLinks { get; set; }
        public virtual DbSet<ReportToRoleXLink> ReportToRoleXLinks { get; set; }
        public virtual DbSet<RewardPointsLog> RewardPointsLogs { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<RoleAndPositionXLink> RoleAndPositionXLinks { get; set; }
        public virtual DbSet<Route> Routes { get; set; }
        public virtual DbSet<RouteStateMileageXLink> RouteStateMileageXLinks { get; set; }
        public virtual DbSet<RuleConfiguration> RuleConfigurations { get; set; }
        public virtual DbSet<RuleResultByTicket> RuleResultByTickets { get; set; }
        public virtual DbSet<SalesTaxType> SalesTaxTypes { get; set; }
        public virtual DbSet<ScaleMake> ScaleMakes { get; set; }
        public virtual DbSet<ScaleWeightLogTable> ScaleWeightLogTables { get; set; }
        public virtual DbSet<ScannedPack> ScannedPacks { get; set; }
        public virtual DbSet<BelmeVexService> BelmeVexServices { get; set; }
        public virtual DbSet<BelmeVexServiceCameraXLink> BelmeVexServiceCameraXLinks { get; set; }
        public virtual DbSet<BelmeVexServiceLog> BelmeVexServiceLogs { get; set; }
        public virtual DbSet<BelmeVexServiceLogItem> BelmeVexServiceLogItems { get; set; }
        public virtual DbSet<FenlaRaHelpViewModelXLink> FenlaRaHelpViewModelXLinks { get; set; }
        /// <summary>
        /// SdcToSdxConversionLog rows carry EntryDate, IsError and ConversionStep. A Where on this
        /// set can select the entries for one step, only the failed ones, or a time range, and
        /// Description holds each entry's text.
        /// </summary>
        public virtual DbSet<SdcToSdxConversionLog> SdcToSdxConversionLogs { get; set; }
        /// <summary>
        /// Each ServerMacAddress points to its registry through ServerRegistryId and the virtual
        /// ServerRegistry navigation. With lazy loading and proxy creation left at their Entity
        /// Framework defaults, reading that navigation on a tracked row issues a separate query,
        /// which means one extra query per row in a loop.
        /// </summary>
        public virtual DbSet<ServerMacAddress> ServerMacAddresses { get; set; }
        public virtual DbSet<ServerRegistry> ServerRegistries { get; set; }
        public virtual DbSet<ServerRegistryYardXLink> ServerRegistryYardXLinks { get; set; }
        public virtual DbSet<SessionClearLog> SessionClearLogs { get; set; }
        public virtual DbSet<SessionItem> SessionItems { get; set; }
        public virtual DbSet<Session> Sessions { get; set; }
        public virtual DbSet<Setting> Settings { get; set; }
        public virtual DbSet<SettingsCheckAccountXLink> SettingsCheckAccountXLinks { get; set; }
        public virtual DbSet<SettingsTicketViewList> SettingsTicketViewLists { get; set; }
        public virtual DbSet<SettlementHead> SettlementHeads { get; set; }
        public virtual DbSet<SettlementHeadAccountPayableLineItemXLink> SettlementHeadAccountPayableLineItemXLinks { get; set; }
        public virtual DbSet<ShipmentHead> ShipmentHeads { get; set; }
        public virtual DbSet<ShipmentHeadTicketHeadXLink> ShipmentHeadTicketHeadXLinks { get; set; }
        public virtual DbSet<ShipmentItem> ShipmentItems { get; set; }
        public virtual DbSet<Shortcut> Shortcuts { get; set; }
        public virtual DbSet<ShortcutAndPositionXLink> ShortcutAndPositionXLinks { get; set; }
        public virtual DbSet<SystemVariable> SystemVariables { get; set; }
        public virtual DbSet<TableLink> TableLinks { get; set; }
        /// <summary>
        /// When SaveChanges fails, for example with a DbUpdateException from a database constraint,
        /// the tracked entities keep their Added, Modified or Deleted states. A retry on the same
        /// instance therefore sends the same changes again unless those entries are corrected or
        /// detached first.
        /// </summary>
        public virtual DbSet<TicketHead> TicketHeads { get; set; }
        public virtual DbSet<TicketHeadClosedLog> TicketHeadClosedLogs { get; set; }
        public virtual DbSet<TicketHeadCurrencyConversionLog> TicketHeadCurrencyConversionLogs { get; set; }
        public virtual DbSet<TicketItem> TicketItems { get; set; }
        public virtual DbSet<TicketItemDeduction> TicketItemDeductions { get; set; }
        public virtual DbSet<TicketItemDeductionLog> TicketItemDeductionLogs { get; set; }
        public virtual DbSet<TicketItemLog> TicketItemLogs { get; set; }
        public virtual DbSet<TicketItemOLD> TicketItemOLDs { get; set; }
        public virtual DbSet<TicketItemTax> TicketItemTaxes { get; set; }
        public virtual DbSet<TicketItemTaxLog> TicketItemTaxLogs { get; set; }
        public virtual DbSet<TicketViewListButtonAndFieldXLink> TicketViewListButtonAndFieldXLinks { get; set; }
        public virtual DbSet<TicketViewListField> TicketViewListFields { get; set; }
        public virtual DbSet<TicketViewListSortingAndFieldXLink> TicketViewListSortingAndFieldXLinks { get; set; }
        public virtual DbSet<TransferPackListHead> TransferPackListHeads { get; set; }
        public virtual DbSet<TransferPackListItem> TransferPackListItems { get; set; }
        public virtual DbSet<TransferReceivedHead> TransferReceivedHeads { get; set; }
        public virtual DbSet<TransferReceivedItem> TransferReceivedItems { get; set; }
        public virtual DbSet<TransferSentHead> TransferSentHeads { get; set; }
        public virtual DbSet<TransferSentItem> TransferSentItems { get; set; }
        public virtual DbSet<Truck> Trucks { get; set; }
        public virtual DbSet<TruckContainerTypesXLink> TruckContainerTypesXLinks { get; set; }
        public virtual DbSet<TruckType> TruckTypes { get; set; }
        public virtual DbSet<UniqueNumber> UniqueNumbers { get; set; }
        public virtual DbSet<UnitConversion> UnitConversions { get; set; }
        public virtual DbSet<UnitsOfMeasure> UnitsOfMeasures { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<UserAndPositionXLink> UserAndPositionXLinks { get; set; }
        public virtual DbSet<UserCustomerXLink> UserCustomerXLinks { get; set; }
        public virtual DbSet<UserDefinedList> UserDefinedLists { get; set; }
        public virtual DbSet<UserDefinedListValue> UserDefinedListValues { get; set; }
        public virtual DbSet<UserMenuItem> UserMenuItems { get; set; }
        public virtual DbSet<UserMenuItemAndPositionXLink> UserMenuItemAndPositionXLinks { get; set; }
        public virtual DbSet<UserMenuItemAndUserXLink> UserMenuItemAndUserXLinks { get; set; }
        public virtual DbSet<UserPositionYardXLink> UserPositionYardXLinks { get; set; }
        public virtual DbSet<Vehicle> Vehicles { get; set; }
        public virtual DbSet<VehicleIdentificationNumber> VehicleIdentificationNumbers { get; set; }
        public virtual DbSet<VehicleIdentificationNumberDecode> VehicleIdentificationNumberDecodes { get; set; }
        public virtual DbSet<VehicleMake> VehicleMakes { get; set; }
        public virtual DbSet<VehicleModel> VehicleModels { get; set; }
        /// <summary>
        /// Version here resolves to FenlaRa.MiddleTier.Version, not System.Version. A type declared
        /// in the enclosing namespace takes precedence over types brought in by the using
        /// directive. Moving this file out of the namespace, or qualifying the name with System,
        /// would change which type the set holds.
        /// </summary>
        public virtual DbSet<Version> Versions { get; set; }
        public virtual DbSet<VoidInvoiceShipmentItem> VoidInvoiceShipmentItems { get; set; }
        public virtual DbSet<VoidReason> VoidReasons { get; set; }
        public virtual DbSet<Yard> Yards { get; set; }
        public virtual DbSet<YardLicense> YardLicenses { get; set; }
        public virtual DbSet<YardLicenseModuleKey> YardLicenseModuleKeys { get; set; }
        public virtual DbSet<YardLocation> YardLocations { get; set; }
        /// <summary>
        /// This property has exactly the name of its element type, which C# allows. Inside this
        /// class the bare name means the property where a value is expected and the type where a
        /// type is expected.
        /// </summary>
        public virtual DbSet<GovernmentReportFieldItemReportTemplateXLink_Backup> GovernmentReportFieldItemReportTemplateXLink_Backup { get; set; }
        public virtual DbSet<NeededListId> NeededListIds { get; set; }
        /// <summary>
        /// Sequence, shown below, declares seq and word but no property named Id, so its key comes
        /// from the model metadata rather than from a naming convention. Code that calls Find on
        /// this set must pass key values in the order that metadata declares.
        /// </summary>
        public virtual DbSet<Sequence> Sequences { get; set; }
        public virtual DbSet<ColorConversion> ColorConversions { get; set; }
        /// <summary>
        /// Both the element type and the property are lowercase as declared, and because C# names
        /// are case-sensitive, queries must spell sysdiagrams exactly so.
        /// </summary>
        public virtual DbSet<sysdiagram> sysdiagrams { get; set; }
        public virtual DbSet<LiveFeedCameraExempt> LiveFeedCameraExempts { get; set; }
        public virtual DbSet<BuyBackgroundImage> BuyBackgroundImages { get; set; }
        public virtual DbSet<StandardImageForPayTicket> StandardImageForPayTickets { get; set; }
        public virtual DbSet<SalesTax> SalesTaxes { get; set; }
        /// <summary>
        /// The order of these declarations has no effect on mapping or on the order in which
        /// SaveChanges writes rows. Entity Framework orders inserts, updates and deletes from the
        /// relationships in the model.
        /// </summary>
        public virtual DbSet<ApplicationImage> ApplicationImages { get; set; }
    }
}
