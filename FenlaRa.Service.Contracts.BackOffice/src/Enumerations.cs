/*
 * Declares only enumerations, with no methods, fields or shared state, so each type here is a
 * closed set of named Int32 values that other code compares, switches on or stores. Where no value
 * is given, members count up from zero in declaration order, so inserting or reordering a member
 * changes the stored number of every member after it. A number of enums fix their values
 * explicitly, some with gaps or negative sentinels, and one uses power-of-two values that combine
 * as bits. DrawerLoad and UserDefinedCommodityGroupBy carry DataContract, and the early
 * RuleEventType members carry Description text that can be read through reflection. For every
 * enum, default(T) is the member whose value is zero, or an unnamed zero where no member has that
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ComponentModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    #region Receipt Description

    /// <summary>
    /// receipt can be printed by: (0)Ticket or by (1)Button
    /// </summary>
    public enum ReceiptDescription
    {
        /// <summary>
        /// An unset field of this type holds 0 and so reads as Ticket.
        /// </summary>
        Ticket,
        Button,
        /// <summary>
        /// DisplayReceiptDescription takes the next implicit value, 2, which the two-way split in
        /// the summary does not cover.
        /// </summary>
        DisplayReceiptDescription
    }

    #endregion

    #region User Defined Lists

    public enum MobileUpdateType
    {
        /// <summary>
        /// Add is 0, Update 1 and Delete 2, so a default value means Add and cannot be told apart
        /// from an explicit Add by value alone.
        /// </summary>
        Add,
        Update,
        Delete
    }

    public enum PriorityType
    {
        A,
        B,
        C,
        /// <summary>
        /// Unknown is declared last with value 3, so default(PriorityType) is A rather than
        /// Unknown.
        /// </summary>
        Unknown
    }

    #endregion

    /// <summary>
    /// Unknown is pinned at -1 so no real status uses it, but default(PaymentStatus) is still 0,
    /// which is Closed; a field never assigned therefore reads as Closed, not Unknown.
    /// </summary>
    public enum PaymentStatus
    {
        /// <summary>
        /// Indicates the returned value isn't valid.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The payment (ticket) hasn't been paid.
        /// </summary>
        Closed = 0,

        /// <summary>
        /// The payment (ticket) has been paid.
        /// </summary>
        Paid = 1,

        /// <summary>
        /// indicates the payment (ticket) is void.
        /// The payment is no longer valid.
        /// </summary>
        Void = 2,
        /// <summary>
        /// Members from Open onward carry explicit values 3 to 10 with no gaps, continuing after
        /// Void (2); values stored as integers stay tied to these numbers.
        /// </summary>
        Open = 3,
        Created = 4,
        InProcess = 5,
        NoStatus = 6,
        Ak = 7,
        NotIntiated = 8,
        Pending = 9,
        /// <summary>
        /// OpenHold is the highest value, 10; the trailing comma after it adds no member.
        /// </summary>
        OpenHold = 10,
    }

    /// <summary>
    /// Shares Closed, Paid and Void (0, 1, 2) with PaymentStatus, but Pending here is 3, which in
    /// PaymentStatus is Open, while PaymentStatus.Pending is 9; an integer cast between the two
    /// keeps the number, not the name.
    /// </summary>
    public enum SettlementStatus
    {
        Closed = 0,
        Paid = 1,
        Void = 2,
        /// <summary>
        /// Pending is explicitly 3, and an unset SettlementStatus reads as Closed (0).
        /// </summary>
        Pending = 3,
    }

    /// <summary>
    /// Values are explicit and skip 2 and 6, so casting either number to this type gives a value
    /// that matches no member, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum PaymentMethod
    {
        // Number of these enumerations must remain the same. This is a way to increase dropdwon indexing
        None = -1,
        Cash = 0,
        Check = 1,
        /// <summary>
        /// EZCash is 3 because 2 is unused; the next gap falls between WriteOff (5) and
        /// TransferredToAccounting (7).
        /// </summary>
        EZCash = 3,
        Invoice = 4,
        WriteOff = 5,
        TransferredToAccounting = 7,
        CreditCard = 8,
        CheckCash = 9,
        CCDebit = 10,
        Adjustment = 11,
        Coupon = 12,
        EPayables = 13,
        IxnorelPrepayCreditCard = 14,
        PayByOffice = 15,
        ServiceCharge = 16,
        /// <summary>
        /// CheckPayment is the highest value, 17, while Check (1) and CheckCash (9) are separate
        /// members with their own numbers.
        /// </summary>
        CheckPayment = 17
    }

    /// <summary>
    /// Desktop is 0 and Mobile is 1 by declaration order; User_Application_Type declares the same
    /// two members in the same order, so a cast between the two types keeps both name and number.
    /// </summary>
    public enum UserApplicationType
    {
        /// <summary>
        /// Regular Desktop version of Fenlara
        /// </summary>
        Desktop,

        /// <summary>
        /// Yard specific User
        /// </summary>
        Mobile
    }

    /// <summary>
    /// Identifies what is used to drive the scale display.
    /// </summary>
    public enum ScaleStyle
    {
        /// <summary>
        /// Members are numbered implicitly from Gross_Weight (0) to Pre_Weigh (22); a style stored
        /// as a number depends on this order, so new styles go at the end to keep existing numbers.
        /// </summary>
        Gross_Weight,
        Tare_Weight,
        Deduct_Weight,
        Deduct_Dollar,
        Truck_weight,
        Quantity,
        Ticket_Number,
        Bill_Count,
        Truck_Gross,
        Truck_Tare,
        Accurate,
        Bucket,
        GrossFinancialInterest,
        GrossOnly,
        GrossTare,
        NoQuantity,
        SetWeight,
        TareOnly,
        Unit,
        Disposition_Deduction,
        Net,
        Percent_Deduction,
        /// <summary>
        /// Pre_Weigh is 22; the trailing comma after it adds no member.
        /// </summary>
        Pre_Weigh,
    }

    /// <summary>
    /// Describes the source of a pay rule event.
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// Customer is 0, Sales 1 and Operations 2.
        /// </summary>
        Customer,
        Sales,
        Operations
    }

    /// <summary>
    /// Defines the type of pricing data source to use.
    /// </summary>
    public enum PriceType
    {
        /// <summary>
        /// Runs from Scale (0) to Special (6), so default(PriceType) is Scale.
        /// </summary>
        Scale,
        PriceList,
        Tier,
        PurchaseOrder,
        Quote,
        Normal,
        Special
    }

    /// <summary>
    /// None is last with value 2, so default(PayBalanceType) is Cash, not None.
    /// </summary>
    public enum PayBalanceType
    {
        Cash,
        WriteOff,
        None
    }

    public enum CheckFilterOption
    {
        /// <summary>
        /// NoException is 0 and therefore the default filter; UnmatchedOnly is 3.
        /// </summary>
        NoException,
        ExceptionsOnly,
        OutOfBalanceOnly,
        UnmatchedOnly
    }

    public enum SortOrderType
    {
        /// <summary>
        /// Ascending is 0, so an unset sort order means ascending.
        /// </summary>
        Ascending,
        Descending
    }

    public enum CommonCacheItemType
    {
        /// <summary>
        /// The only member, with value 0; any other number cast to this type matches no member.
        /// </summary>
        Unit_Of_Measures,
    }

    public enum ScaleManualEntry
    {
        /// <summary>
        /// Always_Allowed is 0 and so the default manual-entry mode; When_Scale_Reads_Zero is 3.
        /// </summary>
        Always_Allowed,
        Read_Scale_Then_Allow,
        Only_if_No_Scale_Response,
        When_Scale_Reads_Zero,
    }

    public enum CompanyInformationPrintOption
    {
        /// <summary>
        /// PrintName 0, PrintCharitableName 1 and PrintBoth 2 sit in the same positions as Normal,
        /// Charity and Both in CompanyType.
        /// </summary>
        PrintName,
        PrintCharitableName,
        PrintBoth
    }

    /// <summary>
    /// Available modules.
    /// </summary>
    public enum SoftwareModule
    {
        /// <summary>
        /// Module values are explicit and sparse: 0 to 2, 7 and 9 to 18 have no member, so
        /// default(SoftwareModule) is 0, which names no module, and a cast such as
        /// (SoftwareModule)7 matches nothing.
        /// </summary>
        Buy = 3,
        Sell = 4,
        Dispatch = 5,
        MultiYard = 6,
        Accounting = 8,
        /// <summary>
        /// Mapping jumps from 8 to 19; from here the values rise by one through Yardscape (30).
        /// </summary>
        Mapping = 19,
        BackOfficeMultiYardReports = 20,
        Dock = 21,
        FenlaRa = 22,
        Inventory = 23,
        InventoryMultiYard = 24,
        Multiple_Scale = 25,
        MultipleDatabaseSupport = 26,
        MultipleYardsManagement = 27,
        Vendor = 28,
        Yard = 29,
        Yardscape = 30,
    }

    public enum QuoteCommodityUpdateType
    {
        /// <summary>
        /// AddWeight is 0 and the default; UpdateExisting is 3.
        /// </summary>
        AddWeight,
        DeductWeight,
        AddNewDeductOld,
        UpdateExisting
    }

    public enum ParameterDateFilter
    {
        /// <summary>
        /// Ticket_Date is 0 and so the default date filter; Void_Date is 3.
        /// </summary>
        Ticket_Date,
        Closed_Date,
        Paid_Date,
        Void_Date
    }

    public enum BelmeVexServiceFilter
    {
        /// <summary>
        /// Receipt_Number is 0 and None is 3, so an unset filter selects Receipt_Number rather than
        /// None.
        /// </summary>
        Receipt_Number,
        Ticket_Number,
        Date,
        None,
    }

    public enum ParameterCustomerFilter
    {
        /// <summary>
        /// Buy_From_Customer is 0 and the default; Pay_To_Customer is 1.
        /// </summary>
        Buy_From_Customer,
        Pay_To_Customer
    }

    public enum ParameterCustomerRankingValue
    {
        /// <summary>
        /// Dollars is 0 and Weight 1.
        /// </summary>
        Dollars,
        Weight
    }

    public enum ParameterServiceHistoryValue
    {
        /// <summary>
        /// Values run 0 to 4 in declaration order, so the default is Last_service_date.
        /// </summary>
        Last_service_date,
        Most_recently_serviced_customers,
        Customers_not_serviced_since_end_date,
        Most_serviced_customers_in_date_range,
        Least_serviced_customers_in_date_range
    }

    public enum ParameterScalePurchaseFilter
    {
        /// <summary>
        /// Commodity_Type is 0 and Commodity_Group 1.
        /// </summary>
        Commodity_Type,
        Commodity_Group
    }

    public enum BelmeVexServiceType
    {
        Ohio_Dps,
        Leads_Online,
        /// <summary>
        /// None is last with value 2, so an unset value selects the first service type, not None.
        /// </summary>
        None,
    }

    public enum LeadsOnlineTransferOptions
    {
        /// <summary>
        /// Website is 0 and the default; Unsecure_FTP is 2.
        /// </summary>
        Website,
        Secure_FTP,
        Unsecure_FTP
    }

    /// <summary>
    /// States of a printer.
    /// </summary>
    public enum PrinterState
    {
        /// <summary>
        /// Values are explicit and run without gaps from Idle (0) to Unknown (26), so Idle is also
        /// the default and Unknown sits at the top rather than at zero.
        /// </summary>
        Idle = 0,
        Paused = 1,
        Error = 2,
        PendingDeletion = 3,
        PaperJam = 4,
        PaperOut = 5,
        ManualFeed = 6,
        PaperProblem = 7,
        Offline = 8,
        IOActive = 9,
        Busy = 10,
        Printing = 11,
        OutputBinFull = 12,
        NotAvailable = 13,
        Waiting = 14,
        Processing = 15,
        Initialization = 16,
        WarmingUp = 17,
        TonerLow = 18,
        NoToner = 19,
        PagePunt = 20,
        UserInterventionRequired = 21,
        OutofMemory = 22,
        DoorOpen = 23,
        ServerUnknown = 24,
        PowerSave = 25,
        /// <summary>
        /// Unknown is 26, one past PowerSave (25).
        /// </summary>
        Unknown = 26
    }

    /// <summary>
    /// Members count up implicitly except for one explicit value partway down, which resets the
    /// count, so each member's number depends on where it sits relative to SameAsStartDate.
    /// </summary>
    public enum ReportParameterControlTypes
    {
        /// <summary>
        /// StartDate is 0 and the default; the members through ComparativeEndDate take 0 to 34.
        /// </summary>
        StartDate,
        EndDate,
        SelectOne,
        YesNo,
        PickCustomer,
        PickCommodity,
        PickYard,
        PickAccountManager,
        PickAccountType,
        PickPaymentMethod,
        Text,
        MultiLine,
        MultiSelectList,
        MultiCommodityPicker,
        DrawerType,
        DateFilter,
        PickMenu,
        ScalePurchaseOption,
        PickTransactionType,
        PickDrawer,
        PickUser,
        Image,
        PickCheckAccount,
        CustomerFilter,
        SearchCustomerbyState,
        AgedPayablesFilter,
        AgedPayablesDateFilter,
        CompanyType,
        PickSingleInventory, //this will allow you pick a specific inventory item from a pick list
        PickSingleYard, //this will allow you to pick a yard from a pick list
        CurrentInventoryDate,
        CommodityGroup,
        PeriodicTotalsGroup,
        ComparativeStartDate,
        ComparativeEndDate,
        /// <summary>
        /// SameAsStartDate is forced to 36, leaving 35 unused; SameAsEndDate is then 37,
        /// CurrentUser 38, and counting continues from there, so PickCustomerIndustry lands on 91.
        /// </summary>
        SameAsStartDate = 36,
        SameAsEndDate,
        CurrentUser,
        CurrentYard,
        CommoditySort,
        GroupYardParent,
        PackStatusFilter,
        MultiInventoryPicker,
        PickInventoryGroup,
        PickInventoryPeriod,
        InventoryActivityFilter,
        ShipmentInvoiceStatusFilter,
        GlPostPurchasesTo,
        GlPostPurchasesBy,
        GlChecks,
        InvoiceTransferStatusFilter,
        GraphTimeScaleFilter,
        PickSingleBooking,
        GenericObject,
        PackStatusList,
        PickVoidType,
        IsCsv,
        PickContainerType,
        TruckGroupByFilter,
        TruckOrderByFilter,
        TruckDateFilter,
        PickTruck,
        PickTruckType,
        PickTruckStatus,
        PickWorkOrder,
        WorkOrderStatusList,
        ContainerStatusList,
        ContainerOrderByFilter,
        ContainerDateFilter,
        PickContainer,
        PickYardLocation,
        PickSingleContainer,
        Currency,
        PickDriver,
        DriverDateFilter,
        DisclosureMultiLine,
        PickCertificateType,
        CustomerRankingValue,
        EndDateNoFilter,
        CustomerListDateFilter,
        StartMonth,
        StartDay,
        EndMonth,
        EndDay,
        DateRange1,
        DateRange2,
        DateRange3,
        ScaleId,
        ServiceHistoryValue,
        BuyCustomerType,
        PickCustomerIndustry,
        // control types of the rules' parameter lists
        CheckBox, CheckBoxBool, CheckBoxItem, CheckBoxList, CheckboxSelectMultipleRuleCommodity,
        /// <summary>
        /// Members listed several to a line continue the same count: CheckBox is 92, so Commodities
        /// on this line is 97.
        /// </summary>
        Commodities, Commodity, Description, DescriptionTextBox, DescriptionTextBoxMulti, DropDown,
        Enumeration, GridList, Label, LabelDetailMultiLinedReadOnly, LabelReadOnly, Multi, MultiLineText,
        MultiSelectDropdown, MultiSelectGridItem, RadioButton, RadioButtonSelectSingleValueList,
        RuleMultiYardSelect, Selector, String, TextBox, TextBoxItem, TextBoxItemMultiLine, TextValue, Yard,
        /// <summary>
        /// Every member from here on is numbered by position after the multi-member lines, so
        /// inserting any name in this list shifts the number of every member below it.
        /// </summary>
        AccountingAccountType,
        AccountingManagerSelector,
        AccountManager,
        AccountType,
        ActualDate,
        ActualEndDate,
        ActualMultipleEntities,
        AddDelete,
        AdHocControl,
        BookingNumber,
        BookingsSelector,
        Bool,
        Boolean,
        BooleanBox,
        BooleanValue,
        ButtonEndDate,
        ButtonStartDate,
        BuyParameterPostAsRadioButton,
        BuyParameterPostToRadioButton,
        Calendar,
        CalendarEnd,
        CashDrawerControl,
        Cashier,
        CertificateTypeSelector,
        CheckCommodities,
        CheckingAccountId,
        CheckingAccountSelector,
        CheckInventory,
        CheckList,
        CheckYards,
        ColorPicker,
        ComboboxList,
        CommodityGroupPick,
        CommodityGroupSelector,
        Container,
        ContainerSelector,
        ContainerStatusSelector,
        ContainerTypeSelector,
        ContractSelect,
        CurrentMonth,
        CustomerDateFilter,
        CustomerIndustryPick,
        CustomerIndustrySelector,
        CustomerList,
        CustomerSelector,
        CustomerState,
        CustomerStatisticsFilter,
        CustomerTypeFilter,
        DatabaseList,
        Date,
        Date1,
        Date2,
        Date3,
        DateBox,
        DateEnd,
        DateEndControl,
        DateFieldControl,
        DatePicker,
        DateRangeControl1,
        DateRangeControl2,
        DateRangeControl3,
        DateStartControl,
        DateTime,
        DateTimeBox,
        DateTimeMax,
        DateTimeMin,
        DateTimePicker,
        DateTimePicker2,
        DateTimePickerBefore,
        DateTimePickerSince,
        DateTypeFilter,
        ddlInventoryGroup,
        ddlMenu,
        ddlMultipleCertificateType,
        ddlMultipleCommodity,
        ddlMultipleContainerTypes,
        ddlMultipleInventory,
        ddlMultiplePackStatus,
        ddlMultiplePaymentType,
        ddlMultipleVoidTypes,
        ddlTransactionType,
        ddlTruck,
        ddlTruckStatus,
        ddlTruckType,
        DefaultYard,
        DisabledTextBox,
        DispatchContainerId,
        DisplayImage,
        DisplayText,
        Drawer,
        DrawerId,
        Drawers,
        DrawerSelector,
        DrawerTypes,
        Driver,
        DriverSelector,
        DropDownButtonList,
        EndDateFieldControl,
        EndDatePicker,
        Enum,
        FilteredDateFieldControl,
        FilteredIdList,
        FixedValueSelected,
        FreeformList,
        FromToDates,
        GenericList,
        GraphTime,
        Guid,
        GuidControl,
        GuidEdit,
        GuidValue,
        Hidden,
        HiddenControl,
        HiddenField,
        HiddenFilter,
        HiddenGuid,
        HiddenImage,
        HiddenMemo,
        HiddenReportHack,
        HiddenTextBox,
        InformationSelector,
        Inventory,
        InventoryActivityDateBetweenControl,
        InventoryActivityDateBetweenCurrentControl,
        InventoryGroupList,
        InventoryGroupMultiOptionsControl,
        InventoryGroupSelector,
        InventoryId,
        InventoryList,
        InventoryLookup,
        InventoryMonth,
        InventoryMonthList,
        InventoryMonths,
        InventoryMultiOptionsControl,
        InventorySearchType,
        InventorySelector,
        InventoryType,
        InvoiceTransferStatus,
        InvoiceView,
        ListViewSelection,
        Memo,
        MemoBox,
        MemoField,
        MenuSelector,
        MultiCertificateType,
        MultiDropDownList,
        MultiLineString,
        MultiLineTextBox,
        MultipleLineTextBox,
        MultiRequiredList,
        MultiSelect,
        MultiSelectCheckBoxes,
        MultiSelectIdBox,
        MultiValues,
        /// <summary>
        /// None is an ordinary member in the middle of the list, not zero;
        /// default(ReportParameterControlTypes) is StartDate.
        /// </summary>
        None,
        Notes,
        NotVisible,
        Number,
        NumBox,
        OptionPicker,
        PACKGUID,
        PackingList,
        PackStatus,
        PackStatusControl,
        PaymentTypeSelector,
        PeriodicTotalsFilt,
        Printer,
        PrinterName,
        QuickDates,
        QuickDates1,
        QuickDates2,
        QuickDates3,
        QuickDatesMonth,
        QuickDatesPredefined,
        RangeDateTimePicker,
        ReportData,
        RichText,
        ScaleLocation,
        ScalePurchaseFilter,
        SelectYard,
        ServiceHistoryFilter,
        ShipmentInvoiceStatus,
        ShipmentListView,
        SingleSelectYard,
        SlicerDropdown,
        SortFilter,
        StandardDatePicker,
        StringList,
        TextBlock,
        TextBoxSingleLineCannotEdit,
        TextControl,
        TextMultiline,
        TextMultiLinebyPoint,
        TextOnly,
        TextType,
        TicketNumberBox,
        TicketNumberList,
        ToDate,
        TransactionTypeFilter,
        TruckSelector,
        TruckStatusSelector,
        TruckTypeSelector,
        UnReferencedText,
        User,
        UserSelector,
        VoidFilter,
        WorkOrderStatus,
        WorkOrderStatusSelector,
        YardCheckbox,
        YardId,
        YardList,
        YardLocation,
        YardLocations,
        YardLocationSelector,
        YardName,
        YardOptionsControl,
        YardPicker,
        /// <summary>
        /// YardSelector is the last member and so holds the highest value.
        /// </summary>
        YardSelector,
    }

    public enum InvoiceStatus
    {
        /// <summary>
        /// Closed 0, Void 1, Open 2; the default is Closed.
        /// </summary>
        Closed,
        Void,
        Open
    }

    public enum WorkOrderStatus
    {
        /// <summary>
        /// Closed 0 and Void 1 as in InvoiceStatus and PurchaseOrderStatus; Scheduled is 5.
        /// </summary>
        Closed,
        Void,
        Inactive,
        Verified,
        Completed,
        Scheduled,
    }

    public enum PosiPayReportRangeType
    {
        /// <summary>
        /// Date_Range is 0 and the default; Check_Number_Range is 1.
        /// </summary>
        Date_Range,
        Check_Number_Range,
    }

    public enum PurchaseOrderStatus
    {
        Closed,
        Void,
        /// <summary>
        /// Unknown is 2, so the default is Closed, not Unknown.
        /// </summary>
        Unknown
    }

    public enum TimePeriod
    {
        /// <summary>
        /// Members 0 to 10, from AllDates to FiveDays, in the same order as the first eleven
        /// members of QuickDateType.
        /// </summary>
        AllDates,
        Today,
        Yesterday,
        ThisWeek,
        LastWeek,
        ThisMonth,
        LastMonth,
        ThisYear,
        LastYear,
        ThreeDays,
        FiveDays
    }

    public enum QuickDateType
    {
        /// <summary>
        /// Repeats the first eleven TimePeriod members with the same values, so a cast from
        /// TimePeriod keeps the name; it then adds CurrentQuarter (11) through None (24).
        /// </summary>
        AllDates,
        Today,
        Yesterday,
        ThisWeek,
        LastWeek,
        ThisMonth,
        LastMonth,
        ThisYear,
        LastYear,
        ThreeDays,
        FiveDays,
        CurrentQuarter,
        Custom,
        Last10,
        Last30,
        Last60,
        Last7,
        Last90,
        LastQuarter,
        Next3Days,
        NextWeek,
        Open,
        ToDate,
        YearToDate,
        /// <summary>
        /// None is the last value, 24, so default(QuickDateType) is AllDates.
        /// </summary>
        None,
    }

    public enum RoleType
    {
        /// <summary>
        /// Each permission's value is its position counted from Assign_Role (0), Unlock_Ticket (1)
        /// and Back_Office_Menu (2) onward; stored role numbers depend on this order, so new roles
        /// belong at the end.
        /// </summary>
        Assign_Role,
        Unlock_Ticket,
        Back_Office_Menu,
        User_Menu,
        Add_Users,
        Add_Role,
        Add_Assign_Permissions,
        Cashier_Reports,
        Change_Checking_Account,
        Commodity_Maintenance,
        Commodity_Reports,
        Yard_Information,
        Create_New_Tickets,
        Customer_Master_File,
        Customer_Reports,
        Daily_Close_Out,
        Exception_Reports,
        Inventory_Menu,
        Move_Inventory,
        Override_Shipment_Cost,
        Purchase_Reports,
        ReIndex_Files,
        Roll_History,
        Scrap_Buying,
        Shipping_Menu,
        Shipping_Reports,
        See_Admin_Menu,
        Ticket_Reports,
        User_Information,
        View_Paid_Tickets,
        Void_Payments,
        Void_Tickets,
        Edit_Users,
        System_Variables_Menu,
        User_Defined_List_Display,
        User_Defined_List_Edit,
        Button_Menu_Designer,
        Drawer_Maintenance,
        Export_And_Import_Purchase_Price,
        Edit_Hold_Descriptions,
        Units_Of_Measure_Edits,
        Disclaimer_Rules,
        Payment_Rules,
        Reward_Maintenance,
        Edit_Languages,
        Create_New_Pack,
        Unlock_Pack,
        Void_Pack,
        Roll_Inventory,
        Correct_Inventory_Negatives,
        Inventory_Adjustments,
        Inventory_Processing,
        Inventory_Master,
        Contract_Maintenance,
        Shipment_Maintenance,
        Unlock_Shipment,
        Void_Shipment,
        Spot_Contract,
        Yard_to_Yard_Transfer,
        Currency_Maintenance,
        Export_And_Import_Inventory_Price,
        Unlock_Transfer,
        Void_Transfer,
        Ticket_Item_Rules,
        Contract_List,
        Booking_Maintenance,
        Container_Maintenance,
        Clear_Container_Shipments,
        Unlock_Booking,
        Void_Booking,
        Void_Container,
        Unlock_PackList,
        PackList_Maintenance,
        Sales_Reports,
        Price_List_Reports,
        Rewards_Reports,
        Inventory_Reports,
        Corporate,
        Edit_Forms,
        Transfer_Wizard,
        Edit_Ship_From,
        See_All_Sell_To_Customers,
        Bypass_Void_Reasons,
        Void_Contract,
        Void_Invoice,
        View_Buy_Dashboard,
        Dispatch_Menu,
        Yard_Location_Maintenance,
        Dispatch_Master,
        Dispatch_Processing,
        Dispatch_Task_Functions,
        Trip_Planning,
        Dispatch_Mapping,
        Local_Computer_Settings,
        Can_Change_Prices,
        Void_Trip,
        Void_Work_Order,
        Unlock_WorkOrder,
        Unlock_Trip,
        Dispatch_Reports,
        Pay_Tickets,
        Transfer_Pricing,
        Customer_User,
        Can_View_Only_Assigned_Settings,
        User_Reports,
        Modify_Ticket_Approval,
        Remove_Ticket_Approval,
        Merge_Trips,
        Sales_Tax,
        Delete_Customer_Id_Images,
        Mobile_Sell,
        Mobile_Buy,
        Mobile_Reports,
        Mobile_Dispatch,
        Mobile_Admin,
        Admin,
        AllowDeductDollarAmount,
        AllowDeductPercentage,
        BackOfficeProcessing,
        BuyerCanAddPacks,
        CreateContract,
        DeductionWeight,
        ModifyWOFlag,
        OpenShipmentChangeAfterExportFile,
        RestrictAddingInventoryPacks,
        ShipmentAddEdit,
        TransferCreationApprove,
    }

    public enum SpecialPricingBasis
    {
        /// <summary>
        /// CustNo 0, PayTo 1, Customer 2.
        /// </summary>
        CustNo,
        PayTo,
        Customer
    }

    public enum GetCommodityWithMenuItems
    {
        /// <summary>
        /// Commodity 0, MenuItems 1, Both 2; Both is its own value, not a bit combination of the
        /// other two.
        /// </summary>
        Commodity,
        MenuItems,
        Both
    }

    /// <summary>
    /// Identifies whether this is a ticket for a purchse or a sale
    /// </summary>
    public enum SpecialPriceType
    {
        /// <summary>
        /// Buy is 0, so an unset value means Buy.
        /// </summary>
        Buy,
        Sell,
    }

    public enum SelectionOutputType
    {
        /// <summary>
        /// Text 0 through XML 4; the default is Text.
        /// </summary>
        Text,
        TextWithFixedFields,
        Excel,
        CSV,
        XML,
    }

    #region System Variable Enumarations

    //FenlaRa BackOffice Settings System Variables Enumeration Type
    //Use these enumeration types to request system variables when calling:
    //SettingsGetSystemVariable or SettingsGetSystemVariableCollection
    public enum SystemVariableType
    {
        #region Custom User Settings

        /// <summary>
        /// Database_Name is 0; the region blocks do not affect numbering, so values run 0 to 14
        /// across all regions, for example EmailServer is 7 and Renumber_Packs_Off 11.
        /// </summary>
        Database_Name,
        Update_Path,
        Update_Url,
        Install_Version,

        /// <summary>
        /// The next generated Yard GUID value.
        /// </summary>
        NewYardGuid,

        /// <summary>
        /// short-term (in-memory) lock (Possible values: True, False), default=False
        /// server compares with global
        /// </summary>
        SystemLock,

        /// <summary>
        /// Indicates the accounting database provider (automatically retrieved & set):
        /// <br />@"udl=J:\company.udl"
        /// <br />-or-
        /// <br />@"mdb=J:\company.mdb"
        /// </summary>
        General_Ledger_FileName,

        #endregion

        #region //system settings

        /// <summary>
        /// email server for SMTP, replacement for CDONTS
        /// </summary>
        EmailServer,

        /// <summary>
        /// email port for SMTP replacement for CDONTS
        /// </summary>
        EmailPort,

        /// <summary>
        /// email username for SMTP
        /// </summary>
        EmailUsername,

        /// <summary>
        /// email password for SMTP
        /// </summary>
        EmailPassword,

        #endregion

        #region Database Settings

        /// <summary>
        /// Indicates whether the database renumbering is disabled.
        /// </summary>
        /// <remarks>If True: Does not attempt to renumber ticket line items as they change.</remarks>
        Renumber_Packs_Off,

        /// <summary>
        /// identify wether this is a replicated environment determines whether we use filescata2 or filescata1
        /// </summary>
        Is_Replicated_Environment,
        /// <summary>
        /// AccountingSystemFileName is 13 and DataBaseVersion 14, continuing after
        /// Is_Replicated_Environment (12).
        /// </summary>
        AccountingSystemFileName,
        DataBaseVersion,

        #endregion

    }

    #endregion

    #region Service Enumarations

    public enum PictureType
    {
        /// <summary>
        /// Image 0 through Certificate 4; the default is Image.
        /// </summary>
        Image,
        Thumbprint,
        Signature,
        Document_Scan,
        Certificate
    }

    #endregion Service Enomerations

    #region Pick List Procedures

    public enum ProcedureType
    {
        /// <summary>
        /// Close 0, Buy 1.
        /// </summary>
        Close,
        Buy
    }

    #endregion Pick List Procedures

    #region Drawer Transaction Methods

    public enum NextNumberType
    {
        /// <summary>
        /// None is 0, so default(NextNumberType) is None; Ticket starts the named types at 1 and
        /// Settlement ends them at 22.
        /// </summary>
        None,
        Ticket,
        Quote,
        Receipt,
        Customer,
        InventoryAdjustment,
        Tag,
        Shipment,
        Contract,
        PackingList,
        Invoice,
        BillOfLading,
        Transfer,
        Container,
        Trip,
        DispatchContainer,
        WorkOrder,
        Agreement,
        YardLocation,
        Certificate,
        PurchaseOrder,
        Movement,
        Settlement,
    }

    #endregion DrawerTransaction Methods

    #region Dock Queue Methods Enumerations

    public enum DockTicketType
    {
        /// <summary>
        /// Open 0, Commit 1, Rollback 2.
        /// </summary>
        Open,
        Commit,
        Rollback
    }

    #endregion Dock Queue

    #region Business Transaction Methods Enumerations

    public enum RoundTicket
    {
        /// <summary>
        /// Up is 0 and NoDirection 4, so the default is Up, not NoDirection.
        /// </summary>
        Up,
        Down,
        Half,
        ToNearest,
        NoDirection
    }

    #endregion BusinessTransaction

    #region User Verify Methods

    /// <summary>
    /// State primitive of a user
    /// </summary>
    public enum UserState
    {
        /// <summary>
        /// None is 0 and the default; Unknown is a separate value, 3.
        /// </summary>
        None,
        Yes,
        No,
        Unknown
    }

    #endregion User Verify Methods

    #region Yard Methods
    /// <summary>
    /// Describes where the parent is stored. In which table
    /// </summary>
    public enum ParentType
    {
        /// <summary>
        /// Commodity 0, Inventory 1.
        /// </summary>
        Commodity,
        Inventory
    }
    #endregion Yard Methods

    #region Voiding

    public enum TransactionType
    {
        /// <summary>
        /// Ticket 0 through ServiceAgreement 11; LockingItems names some of the same things in
        /// another order, so their numbers do not line up, for example Shipment is 1 here and
        /// Shipments is 2 there.
        /// </summary>
        Ticket,
        Shipment,
        Container,
        Transfer,
        Booking,
        Pack,
        PackList,
        Contract,
        Invoice,
        WorkOrder,
        Trip,
        ServiceAgreement
    }

    #endregion

    #region Pay Tickets

    public enum MessagePriorty
    {
        /// <summary>
        /// Low 0, Medium 1, High 2, so comparing values orders them Low &lt; Medium &lt; High.
        /// </summary>
        Low,
        Medium,
        High,
    }

    #endregion

    #region Scalar Session methods Enumerations

    public enum SessionTypePartialType
    {
        /// <summary>
        /// Values are explicit 0, 1, 2 and match the implicit ones, so reordering the members would
        /// not change their numbers.
        /// </summary>
        Header_Items = 0,

        Shipment = 1,

        PackList = 2
    }

    /// <summary>
    /// Flag describing the type of info in a session.
    /// </summary>
    public enum SessionType
    {
        /// <summary>
        /// Full session.
        /// </summary>
        Edit = 0,

        /// <summary>
        /// Commit changes and create full session.
        /// </summary>
        Edit_Release = 1,

        /// <summary>
        /// Partial session.
        /// </summary>
        Edit_Partial = 2,
    }

    public enum SessionItemType
    {
        /// <summary>
        /// Every member has an explicit value from 0 to 23 in sequence. Keep each number fixed so
        /// that a session item type sent as an integer resolves to the same kind on client and
        /// server.
        /// </summary>
        TicketHead = 0,
        ContractHead = 1,
        ShipmentHead = 2,
        Booking = 3,
        Pack = 4,
        PackList = 5,
        TransferSent = 6,
        Invoice = 7,
        WorkOrder = 8,
        Trip = 9,
        ServiceAgreement = 10,
        Container = 11,
        Commodity = 12,
        Inventory = 13,
        Customer = 14,
        Yard = 15,
        DispatchContainer = 16,
        TransferPackList = 17,
        CommodityDemotedToChild = 18,
        InventoryDemotedToChild = 19,
        BatchPayment = 20,
        CommodityOption = 21,
        TripPlanning = 22,
        /// <summary>
        /// Empty is 23, the highest value, while default(SessionItemType) is TicketHead (0), not
        /// Empty.
        /// </summary>
        Empty = 23
    }

    #endregion Scalar Session

    #region Global Filters

    public enum CustomerListFilter
    {
        /// <summary>
        /// LastFirst is 0 and the default.
        /// </summary>
        LastFirst,
        FirstLast,
        GroupBy
    }

    #endregion

    #region USD Dashboard

    public enum ContractSubmissionRange
    {
        /// <summary>
        /// The five ranges take 0 to 4 in ascending order of days.
        /// </summary>
        A_day_and_thirty_days,
        Two_days_to_three_days,
        Four_days_to_nine_days,
        Ten_days_to_twenty_days,
        Twenty_plus_days,
    }

    public enum HoldDaysRange
    {
        /// <summary>
        /// Declares the same four members in the same order as ClosedDaysRange, so their values 0
        /// to 3 match.
        /// </summary>
        A_day_to_four_days,
        Five_days_to_nine_days,
        Ten_days_to_nineteen_days,
        Twenty_plus_days,
    }

    public enum ClosedDaysRange
    {
        /// <summary>
        /// Same names and values as HoldDaysRange, so a cast between the two keeps the name.
        /// </summary>
        A_day_to_four_days,
        Five_days_to_nine_days,
        Ten_days_to_nineteen_days,
        Twenty_plus_days,
    }

    public enum ClosedDateRange
    {
        /// <summary>
        /// One_month_or_less 0 through Six_months_or_more 2.
        /// </summary>
        One_month_or_less,
        One_month_to_six_months,
        Six_months_or_more,
    }

    #endregion USD Dashboard

    public enum ShipmentItemStatus
    {
        /// <summary>
        /// Closed 0 and Void 1 as in InvoiceStatus; Inactive is 5.
        /// </summary>
        Closed,
        Void,
        Active,
        Pending,
        Shipped,
        Inactive
    }
    #region Main.vb Drawer Transactions 
    /// <summary>
    /// DataContract places this enum in the WCF data-contract model; Update_Sql is 0 through
    /// Catch_Error 3.
    /// </summary>
    [DataContract()]
    public enum DrawerLoad
    {
        Update_Sql,
        Remove_Sql,
        Update_Screen,
        Catch_Error
    }
    #endregion

    #region OIS operation Import Method enumerations

    public enum DocumentExtension
    {
        /// <summary>
        /// xls 0, csv 1.
        /// </summary>
        xls,
        csv
    }

    #endregion

    #region User Defined List Enumerations
    /// <summary>
    /// Describes the Engine Used in the Display.
    /// </summary>
    public enum DataGridStyle
    {
        /// <summary>
        /// SystemGrid is 0 and the default.
        /// </summary>
        SystemGrid,
        CanvasGrid
    }

    /// <summary>
    /// Identifies what the Sales List is grouped by
    /// </summary>
    [DataContract()]
    public enum UserDefinedCommodityGroupBy
    {
        /// <summary>
        /// Values are explicit 0 to 9 with the same names and numbers as
        /// UserDefinedCommoditySortBy, so a cast between the two keeps the name; only this one
        /// carries DataContract.
        /// </summary>
        Line_Descripton = 0,
        Ticket_Ledger_Account = 1,
        Payment_Method = 2,
        Ticket_Date = 3,
        Closed_Date = 4,
        Closed_By = 5,
        Paid_Date = 6,
        Paid_By = 7,
        Payment_Number = 8,
        Alternate_Dock_Number = 9,
    }

    /// <summary>
    /// Identifies what the Sales List is sorted by.
    /// </summary>
    public enum UserDefinedCommoditySortBy
    {
        Line_Descripton = 0,
        Ticket_Ledger_Account = 1,
        Payment_Method = 2,
        Ticket_Date = 3,
        Closed_Date = 4,
        Closed_By = 5,
        Paid_Date = 6,
        Paid_By = 7,
        Payment_Number = 8,
        /// <summary>
        /// Alternate_Dock_Number is 9, as in UserDefinedCommodityGroupBy.
        /// </summary>
        Alternate_Dock_Number = 9
    }

    #endregion User Defined List Enumerations

    #region Shipment Methods Enumerations

    public enum ShippingContactType
    {
        /// <summary>
        /// ShipTo 0 through Sold 4.
        /// </summary>
        ShipTo,
        ShipFrom,
        BillTo,
        Carrier,
        Sold,
    }

    #endregion Shipment Methods

    public enum ContractStatus
    {
        /// <summary>
        /// Closed 0, Void 4, New 7; the default is Closed.
        /// </summary>
        Closed,
        Held,
        Completed,
        Billed,
        Void,
        Active,
        Confirmed,
        New,
    }

    public enum ShipmentStatus
    {
        /// <summary>
        /// Shipment has been finalized
        /// </summary>
        Closed,

        /// <summary>
        /// Shipment is not Completed
        /// </summary>
        Held,

        /// <summary>
        /// Checks have been processed for this purchase order.
        /// </summary>
        Billed,

        /// <summary>
        /// Shipment is Void
        /// </summary>
        Void,
        /// <summary>
        /// Continues after Void (3): Active is 4 through Started at 20.
        /// </summary>
        Active,
        Complete,
        Confirmed,
        Inbound,
        NotShipped,
        Open,
        Preview,
        Printed,
        Probable,
        Shipped,
        AwaitingFinalFreight,
        In_Progress,
        New,
        Out,
        Pending,
        Saved,
        Started,
    }

    public enum PackListStatus
    {
        /// <summary>
        /// Pack List is ready for use;
        /// it has not been used on a Shipment.
        /// </summary>
        Held,

        /// <summary>
        /// It has been assigned to a shipment, but the shipment has 
        /// not yet been closed.
        /// </summary>
        OnShipment,

        /// <summary>
        /// It has been attached to a shipment, and the shipment has
        /// been closed.
        /// </summary>
        Shipped,

        /// <summary>
        /// It cannot be used on a shipment or deleted.
        /// </summary>
        Void,
        /// <summary>
        /// Active 4, Complete 5, OPEN 6; OPEN is a separate member in capitals with no tie to any
        /// Open member elsewhere.
        /// </summary>
        Active,
        Complete,
        OPEN
    }

    public enum PackStatus
    {
        /// <summary>
        /// Closed 0, Void 1, Held 2; Held here is 2 while PackListStatus.Held is 0, so an integer
        /// cast between the two types does not keep the name.
        /// </summary>
        Closed,

        /// <summary>
        /// It cannot be used on a shipment or deleted.
        /// </summary>
        Void,

        Held,

        /// <summary>
        /// It has been assigned to a shipment, but the shipment has 
        /// not yet been closed.
        /// </summary>
        Manifest,

        /// <summary>
        /// It has been attached to a shipment, and the shipment has been closed.
        /// </summary>
        Shipped,

        /// <summary>
        /// It has been attached to a transfer.
        /// </summary>
        Transferred,
        /// <summary>
        /// Active is 6 through Sold at 11.
        /// </summary>
        Active,
        Available,
        OnHand,
        Pending,
        Processed,
        Sold,
    }

    public enum ShipmentInvoiceStatusFilter
    {
        /// <summary>
        /// Invoiced_Only is 0 and the default.
        /// </summary>
        Invoiced_Only,
        Invoiced_and_UnInvoiced,
        UnInvoiced_Only
    }

    public enum SignatureType
    {
        /// <summary>
        /// USB is 0 and the default.
        /// </summary>
        USB,
        Mobile,
    }

    public enum CompanyType
    {
        /// <summary>
        /// Normal 0, Charity 1, Both 2.
        /// </summary>
        Normal,
        Charity,
        Both
    }

    /// <summary>
    /// Same members, order and values as UserApplicationType.
    /// </summary>
    public enum User_Application_Type
    {
        /// <summary>
        /// Regular Desktop version of Fenlara
        /// </summary>
        Desktop,
        /// <summary>
        /// Yard specific User
        /// </summary>
        Mobile
    }

    public enum InternalTaskType
    {
        /// <summary>
        /// Pickup_container is 0 and None is 9, so the default is Pickup_container, not None.
        /// </summary>
        Pickup_container,
        Dropoff_container,
        No_container,
        Dump_container,
        Empty_container,
        Cross_state_lines,
        Load_container,
        Travel,
        TruckMovement,
        None,
    }

    public enum InventoryActivityReportFilter
    {
        /// <summary>
        /// Include_items_with_no_activity is 0 and the default.
        /// </summary>
        Include_items_with_no_activity,
        Exclude_items_with_no_activity,
        Only_items_with_no_activity
    }

    public enum InventoryTagPrintOptionType
    {
        /// <summary>
        /// Contract_Description 0, None 3, ResetOnEachShipment 5.
        /// </summary>
        Contract_Description,
        Item_Description,
        Tag_Description,
        None,
        OneAtATime,
        ResetOnEachShipment,
    }

    public enum InvoiceTransferStatusFilter
    {
        /// <summary>
        /// Transferred_and_Untransferred is 0 and the default.
        /// </summary>
        Transferred_and_Untransferred,
        Untransferred_Only,
        Transferred_Only
    }

    public enum InvoiceType
    {
        /// <summary>
        /// Add 0 through Regular 4.
        /// </summary>
        Add,
        Update,
        Void,
        Purchase,
        Regular
    }

    public enum ItemLockEnum
    {
        /// <summary>
        /// The members are numbered 0 to 6 in order, so ItemDoesNotExist is the default for an
        /// unset field. Values 5 and 6 separate a lock held by the current user on the same
        /// workstation from one held on a different workstation.
        /// </summary>
        ItemDoesNotExist,
        /// <summary>
        /// ItemIsNotLocked is 1, ItemIsLocked 3 and ItemUnlockedByAdministrator 4.
        /// </summary>
        ItemIsNotLocked,
        ItemLockWasExpired,
        ItemIsLocked,
        ItemUnlockedByAdministrator,
        ItemIsLockedByCurrentUserOnSameWorkstation,
        ItemIsLockedByCurrentUserOnDifferentWorkstation,
    }

    public enum JoinType
    {
        /// <summary>
        /// Inner_Join is 0 and the default.
        /// </summary>
        Inner_Join,
        Right_Outer_Join,
        Left_Outer_Join
    }

    public enum JpeggerReferenceType
    {
        /// <summary>
        /// Ticket 0 through Document 3.
        /// </summary>
        Ticket,
        Receipt,
        Shipment,
        Document
    }

    public enum LockingItems
    {
        /// <summary>
        /// Tickets 0 through Trips 7.
        /// </summary>
        Tickets,
        Packs,
        Shipments,
        Transfer_Sent,
        Bookings,
        PackList,
        Work_Orders,
        Trips,
    }

    public enum LogAction
    {
        /// <summary>
        /// Insert 0, Update 1, Delete 2.
        /// </summary>
        Insert,
        Update,
        Delete
    }

    public enum LogableType
    {
        /// <summary>
        /// Yes is 0, so the default is Yes, not No.
        /// </summary>
        Yes,
        No
    }

    public enum MenuType
    {
        Commodity,
        Inventory,
        ButtonMenu,
        Point,
        /// <summary>
        /// Unset is last with value 4, so the default is Commodity, not Unset.
        /// </summary>
        Unset,
    }

    public enum PackAction
    {
        /// <summary>
        /// Pack_Added is 0 and the default.
        /// </summary>
        Pack_Added,
        Pack_Changed,
        Pack_Voided
    }

    public enum PaymentRule
    {
        /// <summary>
        /// COD is 0 and the default; DaysBackFromEndOfMonth is 7.
        /// </summary>
        COD,
        Number_of_Days,
        Day_of_Week,
        Day_of_Month,
        End_of_Month,
        Hold_For_Payment,
        DaysBack,
        DaysBackFromEndOfMonth,
    }

    public enum PeriodicTotalsGroup
    {
        /// <summary>
        /// Account_Manager 0 through Vendor_ZipCode 7.
        /// </summary>
        Account_Manager,
        Account_Type,
        Commodity,
        Vendor,
        Vendor_City,
        Vendor_County,
        Vendor_State,
        Vendor_ZipCode
    }

    public enum RentalPeriodType
    {
        Day,
        Week,
        Month,
        Quarter,
        Year,
        /// <summary>
        /// Unknown is 5, so the default is Day.
        /// </summary>
        Unknown
    }

    public enum RewardPointsLogAction
    {
        /// <summary>
        /// Add 0 through RecalculateOverride 4.
        /// </summary>
        Add,
        Update,
        Void,
        BalanceOverride,
        RecalculateOverride
    }

    public enum RuleCategory
    {
        /// <summary>
        /// Payment is 0 and the default; None is 11 and SaleCommodity 19.
        /// </summary>
        Payment,
        Message,
        Printing,
        Disclaimer,
        System,
        TicketItem,
        Close,
        Disclosure,
        Extended,
        Information,
        MiscellaneousRuleRequirements,
        None,
        PrintDocument,
        PurchaseItem,
        TransactionChecking,
        User,
        Warning,
        CompositeCommodity,
        Parking,
        SaleCommodity,
    }

    /// <summary>
    /// Each member other than None is a distinct power of two from 1 to 16384, so several targets
    /// can share one value through bitwise OR and be tested with bitwise AND or HasFlag; for
    /// example Form | Screen is 1 | 4 = 5.
    /// </summary>
    public enum RuleDisplayOn
    {
        Form = 1,
        SignaturePad = 2,
        Screen = 4,
        Documents = 8,
        Weigh = 16,
        Ticket = 32,
        TareWeight = 64,
        GradeWeight = 128,
        BillOfLading = 256,
        Capture = 512,
        ClosingTicket = 1024,
        /// <summary>
        /// None is 0 though declared mid-list; its explicit value, not its position, makes it the
        /// empty combination, and HasFlag(None) returns true for every value.
        /// </summary>
        None = 0,
        Receipt = 2048,
        Report = 4096,
        TransactionReceipt = 8192,
        /// <summary>
        /// No Flags attribute is applied, so ToString on a combined value such as 5 returns "5"
        /// rather than a list of names.
        /// </summary>
        ValueReceipt = 16384
    }

    public enum RuleEvaluationStatus
    {
        /// <summary>
        /// Ok is 0 and the default; Valid is 24.
        /// </summary>
        Ok,
        Warning,
        StopTransaction,
        FormAction,
        CertificateRequired,
        Success,
        SpecialCase,
        EvaluationFailed,
        Failed,
        Pass,
        Allow,
        Deny,
        ManagerApproval,
        Issue,
        AcceptAndContinue,
        ActionFailed,
        BlockAndResolve,
        DoNothing,
        Error,
        Hold,
        Might,
        Must,
        NoRulesToEvaluateError,
        RuleBreakError,
        Valid,
    }

    /// <summary>
    /// Values are explicit and spaced by ten, with AddNewLineItem at 5, leaving unused numbers
    /// between members; default(RuleEventType) is All (0), not None (500).
    /// </summary>
    public enum RuleEventType
    {
        /// <summary>
        /// The System.ComponentModel Description attribute holds display text that code can read by
        /// reflection; only the members from All through ApLineItemsCreation carry it.
        /// </summary>
        [Description("All Events That Evaluate Rules")]
        All = 0,

        [Description("Adding a New Line Item")]
        AddNewLineItem = 5,

        [Description("Before Recalling a Ticket")]
        BeforeRecallTicket = 10,

        [Description("After Recalling a Ticket")]
        AfterRecallTicket = 20,

        [Description("Before Holding a Ticket")]
        BeforeHoldTicket = 30,

        [Description("After Holding a Ticket")]
        AfterHoldTicket = 40,

        [Description("Before Closing a Ticket")]
        BeforeCloseTicket = 50,

        [Description("After Closing a Ticket")]
        AfterCloseTicket = 60,

        [Description("Before Paying a Line Item")]
        BeforePayLineItem = 70,

        [Description("After Paying a Line Item")]
        AfterPayLineItem = 80,

        [Description("Before Paying multiple Line Items (batch)")]
        BeforePayMultiLineItem = 90,

        [Description("After Paying multiple Line Items (batch)")]
        AfterPayMultiLineItem = 100,

        [Description("Event responsible for AP Line Item creation")]
        ApLineItemsCreation = 110,

        /// <summary>
        /// From BeforeSavingTicket (120) onward no member has a Description, so a lookup of that
        /// attribute on them finds nothing.
        /// </summary>
        BeforeSavingTicket = 120,
        SaveTicket = 130,
        SaveTransaction = 140,
        HoldTransaction = 150,
        CloseTransaction = 160,
        CloseTicket = 170,
        EvaluateClose = 180,
        CashReceived = 190,
        CheckReceived = 200,
        OnPay = 210,
        ChangeDeliveryVehicle = 220,
        WeighTicketOut = 230,
        EvaluatePurchaseItemRules = 240,
        EvaluateSaleItemRules = 250,
        EvaluatePurchaseTicketPrintRules = 260,
        EvaluateSaleTicketPrintingRules = 270,
        EvaluateCertificatePaymentType = 280,
        AfterApTicketHeadMaintenanceScreenLoaded = 290,
        AllowCertificatesStatus = 300,
        AtPrintOrSign = 310,
        CertificateAllowed = 320,
        CloseFreightTicket = 330,
        CustomerReceiptAfterHoldTicket = 340,
        DeleteAP = 350,
        LoadTicket = 360,
        OnPrintReceipt = 370,
        OnReceiptExisting = 380,
        OnSettle = 390,
        PayTicketDisclaimer = 400,
        ProcessTicketList = 410,
        ProcessToCompletion = 420,
        ReceiptTicket = 430,
        SalesClose = 440,
        SignatureDisclaimer = 450,
        TicketItemValidate = 460,
        TicketPayBeforeTransactionSave = 470,
        TransactionReceipt = 480,
        CommodityBasedTransactionFee = 490,
        /// <summary>
        /// None is 500, an ordinary step in the sequence rather than a zero sentinel.
        /// </summary>
        None = 500,
        ParkingTransactionFee = 510,
        /// <summary>
        /// SaleCommodity is 520, the highest value.
        /// </summary>
        SaleCommodity = 520,
    }

    public enum ScanMobilePacksOptions
    {
        /// <summary>
        /// Pack_Found is 0 and the default.
        /// </summary>
        Pack_Found,
        Pack_Found_But_Voided,
        Pack_Found_But_Shipped,
        Pack_Not_Found
    }

    public enum SettingsCameraType
    {
        /// <summary>
        /// DocumentCamera 0 through MobilePicturesCamera 6.
        /// </summary>
        DocumentCamera,
        IdentificationCamera,
        CameraPdf,
        CloseTicketCamera,
        PayTicketCamera,
        CustomerFaceImageCamera,
        MobilePicturesCamera,
    }

    /// <summary>
    /// System.Threading.Tasks also declares a TaskStatus, so code outside this namespace that
    /// imports both namespaces must qualify the name; here In_queue is 0 and the default.
    /// </summary>
    public enum TaskStatus
    {
        In_queue,
        Started,
        Completed,
        Void,
        Delayed,
        Pending,
        Cancelled,
        Future_Scheduled,
    }
}
