/*
 * Backs a screen that shows one purchase ticket, with its weights, prices, vehicle, line items,
 * accounts-payable lines, cashier transactions and check register entries, and lets the user move
 * between tickets, edit the linked contacts and reprint receipts, remittance advice, police forms,
 * ticket copies and images. Either constructor ends in CommonLoadActions, which resets the fields
 * and then starts the role-permission read, the ticket load and the payables load; the payables
 * load chains into the cashier and check load. Each of these four steps increments _loadCount
 * whether it succeeds or fails. When the count reaches _totalLoads, a single
 * NotifyChanged(string.Empty) refreshes every binding. That refresh matters because most display
 * properties are computed on read and raise no change notice of their own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using Helper = FenlaRa.Client.BackOffice.Wpf.Classes.Helper;
using SessionUpdateRequest = FenlaRa.Service.Contracts.BackOffice.SessionUpdateRequest;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// A view model built on the CODE.Framework ViewModel base. Its display properties read the
    /// plain auto-properties that Mapper fills from service responses.
    /// </summary>
    public class PurchaseTicketViewModel: ViewModel
    {
        /// <summary>
        /// Fixed captions for the section headings; the read-only properties in the LABELS region
        /// expose them to the view.
        /// </summary>
        private const string CUSTOMER_LABEL = "Customer:";
        private const string TICKET_INFORMATION_LABEL = "Ticket Information: ";
        private const string WEIGHTS_LABEL = "Weights:";
        private const string VEHICLE_LABEL = "Delivery Vehicle:";
        private const string MISC_LABEL = "Misc:";
        private const string PRICES_LABEL = "Prices:";
        
        /// <summary>
        /// Fixed headers for the four line-item grids, exposed through the matching header
        /// properties.
        /// </summary>
        private const string TICKET_LINE_ITEMS_HEADER = "Ticket Line Items";
        private const string ACCT_PAYABLE_LINE_ITEMS_HEADER = "Accounts Payable Line Items";
        private const string CASHIER_XACT_LINE_ITEMS_HEADER = "Cashier Transaction Line Items";
        private const string CHECK_REGISTER_HEADER = "Check Register";

        /// <summary>
        /// Set from Helper.LoadRolePermission for the Unlock_Ticket role each time
        /// LoadRolePermissions runs.
        /// </summary>
        private bool _canUnlockTicket;

        /// <summary>
        /// Counts the load steps finished for the current ticket, on success and on failure alike.
        /// GetNewTicket resets it to zero before reloading. Once it equals _totalLoads, the whole
        /// view is refreshed.
        /// </summary>
        private int _loadCount;
        private string _vehicleColor;
        private string _vehicleMake;
        private string _vehicleModel;
        private string _vehiclePlate;
        private string _vehicleState;
        private string _vehicleYear;
        /// <summary>
        /// The four steps counted are the role permissions, the ticket, the payables, and the
        /// cashier and check lines. A step added to the load chain must also be counted here, or
        /// the final refresh either never fires or fires early.
        /// </summary>
        private int _totalLoads = 4;
        private long _ticketNumber;
        private string _customerDisplay;
        private string _payToDisplay;
        private string _carrierDisplay;
        private string _dateInDisplay;
        private string _timeInDisplay;
        private string _dateOutDisplay;
        private string _timeOutDisplay;
        private decimal _truckNet;
        private string _materialDollarsDisplay;
        private string _taxDollarsDisplay;
        private string _totalDollarsDisplay;
        private string _paidDollarsDisplay;

        #region Constructor
        /// <summary>
        /// The parameterless form has no ticket yet. It asks the service for the most recent ticket
        /// of the current yard, and the load begins only after that reply arrives.
        /// </summary>
        public PurchaseTicketViewModel()
        {
            GetFirstTicket();
        }

        /// <summary>
        /// Loads straight away from the given ticket id, skipping the most-recent-ticket lookup.
        /// </summary>
        public PurchaseTicketViewModel(Guid ticketId)
        {
            TicketId = ticketId;
            CommonLoadActions();
        }
        #endregion

        #region GENERAL INFORMATION

        /// <summary>
        /// Each read returns a new label object; nothing is cached or shared.
        /// </summary>
        public TicketInfoLabels TicketLabels
        {
            get
            {
                return new TicketInfoLabels();
            }
        }

        public TicketLineLabels LineLabels
        {
            get
            {
                return new TicketLineLabels();
            }
        }

        public APLineLabels APLabels
        {
            get
            {
                return new APLineLabels();
            }
        }

        public Guid UserId { get; set; }

        public Guid TicketId { get; set; }

        /// <summary>
        /// The only general-information property that raises its own change notice. GetNewTicket
        /// reads and writes it to step between ticket numbers.
        /// </summary>
        public long TicketNumber
        {
            get
            {
                return _ticketNumber;
            }

            set
            {
                _ticketNumber = value;
                NotifyChanged(nameof(TicketNumber));
            }
        }

        /// <summary>
        /// For example, ticket number 1500 gives "Ticket #: 1500".
        /// </summary>
        public string TicketNoDisplay
        {
            get
            {
                return "Ticket #: " + TicketNumber;
            }
        }

        public Guid CustomerId { get; set; }

        /// <summary>
        /// Built from the customer fields on each read, with the company preferred over the
        /// person's name. For example, CustomerNumber "1042" with no company, FirstName "First" and
        /// LastName "Last" gives "1042 First Last"; with Company "Acme" it gives "1042 Acme".
        /// </summary>
        public string CustomerDisplay
        {
            get
            {
                return string.Format("{0} {1}", CustomerNumber, string.IsNullOrEmpty(Company) ? FirstName + " " + LastName : Company);
            }

            set
            {
                _customerDisplay = value;
            }
        }

        public Guid PayToId { get; set; }

        /// <summary>
        /// Looked up by PayToId on every read through GetCustomerListInfo, so after an edit a
        /// change notice is enough to show fresh data.
        /// </summary>
        public string PayToDisplay
        {
            get
            {
                return GetCustomerDisplay(PayToId);
            }

            set
            {
                _payToDisplay = value;
            }
        }

        public Guid CarrierId { get; set; }

        /// <summary>
        /// Same lookup as PayToDisplay, keyed by CarrierId.
        /// </summary>
        public string CarrierDisplay
        {
            get
            {
                return GetCustomerDisplay(CarrierId);
            }

            set
            {
                _carrierDisplay = value;
            }
        }

        /// <summary>
        /// Builds the same "number then company or first and last name" text as CustomerDisplay,
        /// but from the customer record that Helper.GetCustomerListInfo returns for the given id
        /// rather than from this view model's own fields.
        /// </summary>
        private string GetCustomerDisplay(Guid id)
        {
            var cust = Helper.GetCustomerListInfo(id);
            return string.Format("{0} {1}", cust.CustomerNumber, string.IsNullOrEmpty(cust.Company) ? cust.FirstName + " " + cust.LastName : cust.Company);
        }

        public string CustomerNumber { get; set; }

        /// <summary>
        /// Gives one line when the customer and pay-to numbers match, and two lines otherwise. For
        /// example, "1042" and "1042" give "Customer &amp; Pay To Number: 1042". "1042" and "2077"
        /// give "Customer Number: 1042" and "Pay To Number: 2077" on separate lines, each ending in
        /// a newline. If either number is null the result is empty. LoadDefaults sets both to empty
        /// strings, which counts as equal.
        /// </summary>
        public string CustomerNumberDisplay
        {
            get
            {
                if (CustomerNumber != null && PayToNumber != null)
                {
                    if (CustomerNumber == PayToNumber)
                    {
                        return "Customer & Pay To Number: " + CustomerNumber.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        var strBuilder = new System.Text.StringBuilder();
                        strBuilder.AppendLine("Customer Number: " + CustomerNumber.ToString(CultureInfo.InvariantCulture));
                        strBuilder.AppendLine("Pay To Number: " + PayToNumber.ToString(CultureInfo.InvariantCulture));
                        return strBuilder.ToString();
                    }
                }

                return string.Empty;
            }
        }

        public string PayToNumber { get; set; }

        public TicketHeaderStatus TicketStatus { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string Company { get; set; }

        /// <summary>
        /// Joins the company and FullName onto separate lines, leaving out either part when it is
        /// empty. Because FullName already ends with a newline, AppendLine here adds a second one
        /// after the name.
        /// </summary>
        public string FullDisplayName
        {
            get
            {
                var fullDisplay = new System.Text.StringBuilder();

                if (!string.IsNullOrEmpty(Company)) fullDisplay.AppendLine(Company);

                var name = FullName;

                if (!string.IsNullOrEmpty(name)) fullDisplay.AppendLine(name);

                return fullDisplay.ToString();
            }
        }

        /// <summary>
        /// Trims each part and joins them with one space when both are present; otherwise it uses
        /// whichever part exists. For example, " First " and "Last" give "First Last" plus a
        /// newline. If both are empty the result is an empty string.
        /// </summary>
        public string FullName
        {
            get
            {
                var name = new System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(FirstName) && !string.IsNullOrEmpty(LastName)) name.AppendLine(FirstName.Trim() + " " + LastName.Trim());
                else if (!string.IsNullOrEmpty(FirstName)) name.AppendLine(FirstName.Trim());
                else if (!string.IsNullOrEmpty(LastName)) name.AppendLine(LastName.Trim());

                return name.ToString();
            }
        }

        public string Operator { get; set; }

        /// <summary>
        /// Shows the yard name under a site caption; nothing else feeds it.
        /// </summary>
        public string SiteNo
        {
            get
            {
                return YardName;
            }
        }

        public Guid YardId { get; set; }

        public string YardName { get; set; }

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// DateInDisplay and TimeInDisplay are derived from DateCreated on each read using the
        /// current culture's short formats.
        /// </summary>
        public string DateInDisplay
        {
            get
            {
                return DateCreated.ToShortDateString();
            }

            set
            {
                _dateInDisplay = value;
            }
        }

        public string TimeInDisplay
        {
            get
            {
                return DateCreated.ToShortTimeString();
            }

            set
            {
                _timeInDisplay = value;
            }
        }

        /// <summary>
        /// The out date and time come from DateClosed. An unset DateClosed is DateTime.MinValue and
        /// is formatted like any other date.
        /// </summary>
        public string DateOutDisplay
        {
            get
            {
                return DateClosed.ToShortDateString();
            }

            set
            {
                _dateOutDisplay = value;
            }
        }

        public string TimeOutDisplay
        {
            get
            {
                return DateClosed.ToShortTimeString();
            }

            set
            {
                _timeOutDisplay = value;
            }
        }

        /// <summary>
        /// Uses the configured SystemSettings.StandardDateFormat, unlike DateInDisplay, which uses
        /// the culture's short date.
        /// </summary>
        public string DateCreatedDisplay
        {
            get
            {
                return "Date In: " + DateCreated.ToString(SystemSettings.StandardDateFormat);
            }
        }

        public DateTime DateClosed { get; set; }

        /// <summary>
        /// Stays empty while DateCreated is unset. If the ticket closed on the day it was created,
        /// only the two times are shown, for example "08:15" and "09:40" on two lines. Otherwise
        /// the formatted "Date In:" text is shown over the short out date, and this branch also
        /// covers a ticket that has not closed.
        /// </summary>
        public string DateInOutDisplay
        {
            get
            {
                var dateInOutDisplay = string.Empty;

                if (DateCreated.Date != DateTime.MinValue)
                {
                    if (DateClosed.Date != DateTime.MinValue && DateClosed.Date == DateCreated.Date) dateInOutDisplay = TimeInDisplay + "\r\n" + TimeOutDisplay;
                    else dateInOutDisplay = DateCreatedDisplay + "\r\n" + DateOutDisplay;
                }

                return dateInOutDisplay;
            }
        }

        /// <summary>
        /// The three truck weight displays sum their field across every loaded line item, round to
        /// 2 places with midpoints away from zero, and format with "#,#.##". For example, 12345.505
        /// becomes 12345.51 and shows as "12,345.51". The custom format gives an empty string for
        /// zero, which is why zero is returned as "0" instead.
        /// </summary>
        public string TruckGrossWeightDisplay
        {
            get
            {
                var value = Math.Round(LineItems.Sum(i => i.GrossWeight), 2, MidpointRounding.AwayFromZero);
                return !value.Equals(decimal.Zero) ? value.ToString("#,#.##", CultureInfo.InvariantCulture) : 0.ToString();
            }
        }

        public string TruckTareWeightDisplay
        {
            get
            {
                var value = Math.Round(LineItems.Sum(i => i.TareWeight), 2, MidpointRounding.AwayFromZero);
                return !value.Equals(decimal.Zero) ? value.ToString("#,#.##", CultureInfo.InvariantCulture) : 0.ToString();
            }
        }

        public string TruckNetWeightDisplay
        {
            get
            {
                var value = Math.Round(LineItems.Sum(i => i.NetWeight), 2, MidpointRounding.AwayFromZero);
                return !value.Equals(decimal.Zero) ? value.ToString("#,#.##", CultureInfo.InvariantCulture) : 0.ToString();
            }
        }

        /// <summary>
        /// TruckGrossWeight and TruckTareWeight are set directly, not summed from line items. They
        /// therefore feed TruckNet and WeightsDisplay separately from the Truck...WeightDisplay
        /// strings above.
        /// </summary>
        public decimal TruckGrossWeight { get; set; }

        public decimal TruckTareWeight { get; set; }

        /// <summary>
        /// Computed on read as gross minus tare; for example, 30000 - 12000 gives 18000.
        /// </summary>
        public decimal TruckNet
        {
            get
            {
                return TruckGrossWeight - TruckTareWeight;
            }

            set
            {
                _truckNet = value;
            }
        }

        public string WeightsDisplay
        {
            get
            {
                // Joins the raw decimals with no formatting, so they print in the current
                // culture's default decimal form.
                return "Gross: " + TruckGrossWeight + " - Tare: " + TruckTareWeight;
            }
        }

        public string WeightsNetDisplay
        {
            get
            {
                return "Truck Net: " + TruckNet;
            }
        }

        public Guid CurrencyId { get; set; }

        public string Currency { get; set; }

        public decimal MaterialDollars { get; set; }

        /// <summary>
        /// MaterialDollars and TaxDollars are set by LoadTicket from the line items; their displays
        /// apply SystemSettings.StandardCurrencyFormat on each read.
        /// </summary>
        public string MaterialDollarsDisplay
        {
            get
            {
                return string.Format(SystemSettings.StandardCurrencyFormat, MaterialDollars);
            }

            set
            {
                _materialDollarsDisplay = value;
            }
        }

        public decimal TaxDollars { get; set; }

        public string TaxDollarsDisplay
        {
            get
            {
                return string.Format(SystemSettings.StandardCurrencyFormat, TaxDollars);
            }

            set
            {
                _taxDollarsDisplay = value;
            }
        }

        /// <summary>
        /// Set from the payable ticket head in LoadAccountsPayable. It is separate from
        /// TotalDollars, which is computed from the line items.
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// For example, material 100.00 plus tax 8.25 gives 108.25.
        /// </summary>
        public decimal TotalDollars
        {
            get
            {
                return MaterialDollars + TaxDollars;
            }
        }

        public string TotalDollarsDisplay
        {
            get
            {
                return "Total: " + string.Format(SystemSettings.StandardCurrencyFormat, TotalDollars);
            }

            set
            {
                _totalDollarsDisplay = value;
            }
        }

        /// <summary>
        /// Set from the payable ticket head in LoadAccountsPayable.
        /// </summary>
        public decimal AmountPaid { get; set; }

        public string PaidDollarsDisplay
        {
            get
            {
                return string.Format(SystemSettings.StandardCurrencyFormat, AmountPaid);
            }

            set
            {
                _paidDollarsDisplay = value;
            }
        }

        public string Description { get; set; }

        /// <summary>
        /// Combines the three formatted amounts on one line, for example "Material: ... - Tax: ...
        /// - Paid: ...".
        /// </summary>
        public string PricesDisplay
        {
            get
            {
                return "Material: " + MaterialDollarsDisplay + " - Tax: " + TaxDollarsDisplay + " - Paid: " + PaidDollarsDisplay;
            }
        }

        public string DeliveryVehicleModelDisplay
        {
            get
            {
                return VehicleMake + " " + VehicleModel;
            }
        }

        /// <summary>
        /// Uses the vehicle getters below, so missing parts appear as their "&lt;no ...&gt;"
        /// placeholders; for example, an empty plate gives "License Plate: &lt;no plate&gt; (&lt;no
        /// state&gt;)".
        /// </summary>
        public string DeliveryVehicleOtherDisplay
        {
            get
            {
                return "Color: " + VehicleColor + "\r\nYear: " + VehicleYear + "\r\nLicense Plate: " + VehiclePlate + " (" + VehicleState + ")";
            }
        }

        /// <summary>
        /// Each vehicle property returns a fixed placeholder when its backing field is null or
        /// empty. LoadDefaults clears them all to empty, so an unloaded ticket shows placeholders
        /// rather than blanks.
        /// </summary>
        public string VehicleColor
        {
            get
            {
                return string.IsNullOrEmpty(_vehicleColor) ? "<no color>" : _vehicleColor;
            }

            set
            {
                _vehicleColor = value;
            }
        }

        public string VehicleYear
        {
            get
            {
                return string.IsNullOrEmpty(_vehicleYear) ? "<no year>" : _vehicleYear;
            }

            set
            {
                _vehicleYear = value;
            }
        }

        public string VehicleMake
        {
            get
            {
                return string.IsNullOrEmpty(_vehicleMake) ? "<no make>" : _vehicleMake;
            }

            set
            {
                _vehicleMake = value;
            }
        }

        public string VehicleModel
        {
            get
            {
                return string.IsNullOrEmpty(_vehicleModel) ? "<no model>" : _vehicleModel;
            }

            set
            {
                _vehicleModel = value;
            }
        }

        public string VehiclePlate
        {
            get
            {
                return string.IsNullOrEmpty(_vehiclePlate) ? "<no plate>" : _vehiclePlate;
            }

            set
            {
                _vehiclePlate = value;
            }
        }

        public string VehicleState
        {
            get
            {
                return string.IsNullOrEmpty(_vehicleState) ? "<no state>" : _vehicleState;
            }

            set
            {
                _vehicleState = value;
            }
        }

        public int Passengers { get; set; }

        public int NumberOfCars { get; set; }

        public int Tires { get; set; }

        public string Container { get; set; }

        public string PurchaseOrderNumber { get; set; }

        public string Contract { get; set; }

        public decimal AwardedPoints { get; set; }

        public TransferSentListInformation Transfer { get; set; }

        public ShipmentListInformation Shipment { get; set; }

        public long? RelatedTicketNumber { get; set; }

        public long? WorkOrderNumber { get; set; }

        /// <summary>
        /// Each visibility property collapses its section while the related value is absent: an
        /// empty PO number, a null transfer or shipment, or a null related-ticket or work-order
        /// number.
        /// </summary>
        public Visibility PurchaseOrderVisibility
        {
            get
            {
                return !string.IsNullOrEmpty(PurchaseOrderNumber) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility TransferVisibility
        {
            get
            {
                return Transfer != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility ShipmentVisibility
        {
            get
            {
                return Shipment != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility RelatedTicketVisibility
        {
            get
            {
                return RelatedTicketNumber != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility WorkOrderVisibility
        {
            get
            {
                return WorkOrderNumber != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        #region LABELS
        public string CustomerLabel
        {
            get
            {
                return CUSTOMER_LABEL;
            }
        }

        /// <summary>
        /// Appends the status enum's name, for example "Ticket Information: Open".
        /// </summary>
        public string TicketInformationLabel
        {
            get
            {
                return TICKET_INFORMATION_LABEL + TicketStatus.ToString();
            }
        }

        public string WeightsLabel
        {
            get
            {
                return WEIGHTS_LABEL;
            }
        }

        public string VehicleLabel
        {
            get
            {
                return VEHICLE_LABEL;
            }
        }

        public string MiscLabel
        {
            get
            {
                return MISC_LABEL;
            }
        }

        public string PricesLabel
        {
            get
            {
                return PRICES_LABEL;
            }
        }

        public string TicketLineItemsHeader
        {
            get
            {
                return TICKET_LINE_ITEMS_HEADER;
            }
        }

        public string AcctPayableLineItemsHeader
        {
            get
            {
                return ACCT_PAYABLE_LINE_ITEMS_HEADER;
            }
        }

        public string CashierXactLineItemsHeader
        {
            get
            {
                return CASHIER_XACT_LINE_ITEMS_HEADER;
            }
        }

        public string CheckRegisterHeader
        {
            get
            {
                return CHECK_REGISTER_HEADER;
            }
        }
        #endregion

        #region LINE ITEMS
        /// <summary>
        /// Holds the grid selection that ViewTicketItemLogs reads.
        /// </summary>
        public LineItemDataViewModel SelectedLineItem { get; set; }

        /// <summary>
        /// LoadTicket clears and refills this collection in Sequence order. The truck weight
        /// displays and the material and tax totals are all summed from it.
        /// </summary>
        private ObservableCollection<LineItemDataViewModel> _lineItems = new ObservableCollection<LineItemDataViewModel>();

        public ObservableCollection<LineItemDataViewModel> LineItems
        {
            get
            {
                return _lineItems;
            }

            set
            {
                _lineItems = value;
            }
        }

        /// <summary>
        /// LoadAccountsPayable clears and refills this collection, ordered by paid date.
        /// LoadAccountInformation reads its cashier ids.
        /// </summary>
        private ObservableCollection<AccountsPayableLineItem> _accountsPayableLineItems = new ObservableCollection<AccountsPayableLineItem>();
        public ObservableCollection<AccountsPayableLineItem> AccountsPayableLineItems
        {
            get
            {
                return _accountsPayableLineItems;
            }

            set
            {
                _accountsPayableLineItems = value;
            }
        }

        /// <summary>
        /// LoadAccountInformation only appends to this collection; GetNewTicket clears it before a
        /// reload.
        /// </summary>
        private ObservableCollection<CashierTransactionLineItem> _cashierTransactionLineItems = new ObservableCollection<CashierTransactionLineItem>();
        public ObservableCollection<CashierTransactionLineItem> CashierTransactionLineItems
        {
            get
            {
                return _cashierTransactionLineItems;
            }

            set
            {
                _cashierTransactionLineItems = value;
            }
        }

        private CashierTransactionLineItem _selectedCashierTransactionLineItem;

        /// <summary>
        /// Changing the selection re-evaluates every action and raises a change notice for
        /// ViewButtonEnabled, because that property is derived from this selection and has no
        /// notice of its own.
        /// </summary>
        public CashierTransactionLineItem SelectedCashierTransactLineItem
        {
            get
            {
                return _selectedCashierTransactionLineItem;
            }

            set
            {
                _selectedCashierTransactionLineItem = value;
                InvalidateAllActions();
                NotifyChanged(nameof(SelectedCashierTransactLineItem));
                NotifyChanged(nameof(ViewButtonEnabled));
            }
        }

        /// <summary>
        /// Filled by LoadAccountInformation and filtered by ViewCheck against the selected cashier
        /// line's Id.
        /// </summary>
        private ObservableCollection<CheckRegisterItem> _checkRegisterLineItems = new ObservableCollection<CheckRegisterItem>();
        public ObservableCollection<CheckRegisterItem> CheckRegisterLineItems
        {
            get
            {
                return _checkRegisterLineItems;
            }

            set
            {
                _checkRegisterLineItems = value;
            }
        }

        /// <summary>
        /// Holds one of the display texts from PayableReprintList; ReprintSelectedReceipt matches
        /// on that text to choose which report to print.
        /// </summary>
        public string SelectedPayableReprint { get; set; }

        /// <summary>
        /// Builds a new list of four option texts on each read. CommonLoadActions preselects the
        /// first one, the receipt.
        /// </summary>
        public List<string> PayableReprintList
        {
            get
            {
                return new List<string> {
                    Helper.GetTextOptionsText(TextBindingName.Receipt),
                    Helper.GetTextOptionsText(TextBindingName.RemittanceAdvice),
                    Helper.GetTextOptionsText(TextBindingName.PoliceTicket),
                    Helper.GetTextOptionsText(TextBindingName.Images),
                };
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// True only when a cashier line is selected and that line is not void.
        /// </summary>
        public bool ViewButtonEnabled
        {
            get
            {
                return SelectedCashierTransactLineItem != null && SelectedCashierTransactLineItem.IsVoid == false;
            }
        }

        /// <summary>
        /// These commands are built in LoadActions; until the first ticket load succeeds they are
        /// null.
        /// </summary>
        public ViewAction TicketCalculatorCmd { get; set; }

        public ViewAction GetLogsCmd { get; set; }

        public ViewAction NextTicketCmd { get; set; }
        public ViewAction PreviousTicketCmd { get; set; }
        public ViewAction ViewScaleTicketCmd { get; set; }
        public ViewAction ReprintSelectedReceiptCmd { get; set; }
        public ViewAction ViewReceiptCmd { get; set; }
        public ViewAction ViewRemittanceCmd { get; set; }
        public ViewAction ViewPoliceTicketCmd { get; set; }
        public ViewAction ViewImagesCmd { get; set; }

        public ViewAction EditCustomerCmd { get; set; }
        public ViewAction EditPayToCmd { get; set; }
        public ViewAction EditCarrierCmd { get; set; }
        public ViewAction ViewCheckCmd { get; set; }

        /// <summary>
        /// Compares the selected option text against the same four texts that make up
        /// PayableReprintList, so the option's wording is the key. A null selection, or text that
        /// matches none of them, does nothing.
        /// </summary>
        private void ReprintSelectedReceipt()
        {
            if (SelectedPayableReprint == null)
                return;

            if (SelectedPayableReprint == Helper.GetTextOptionsText(TextBindingName.Receipt))
            {
                ReprintReceipt();
            }
            else if (SelectedPayableReprint == Helper.GetTextOptionsText(TextBindingName.RemittanceAdvice))
            {
                ReprintRemitanceAdvice();
            }
            else if (SelectedPayableReprint == Helper.GetTextOptionsText(TextBindingName.PoliceTicket))
            {
                ReprintPoliceTransactionForm();
            }
            else if (SelectedPayableReprint == Helper.GetTextOptionsText(TextBindingName.Images))
            {
                ReprintImages();
            }
        }

        /// <summary>
        /// Requires a selected cashier line that has a receipt number. It then shows the check
        /// register entries whose AccountsPayableCashierId equals that line's Id, or a "No Checks
        /// Found" message when none match.
        /// </summary>
        private void ViewCheck()
        {
            if (SelectedCashierTransactLineItem == null)
                return;

            if (string.IsNullOrEmpty(SelectedCashierTransactLineItem.ReceiptNumber))
                return;

            // The ListView is built in code with a style looked up from application resources.
            // FindResource requires "CheckRegisterItemsListStyle" to exist there.
            var _itemLogList = new ListView
            {
                MinWidth = 900,
                ItemsSource = CheckRegisterLineItems.Where(_ => _.AccountsPayableCashierId == SelectedCashierTransactLineItem.Id),
                Style = (System.Windows.Style)Application.Current.FindResource("CheckRegisterItemsListStyle")
            };

            if (_itemLogList.Items != null && _itemLogList.Items.Count > 0)
            {
                // The view is passed into the message box as its content; the close callback drops
                // the local reference.
                MessageBoxHelper.Show("", string.Format("Showing Check for Receipt #{0}", SelectedCashierTransactLineItem.ReceiptNumber), MessageBoxButtons.OK, MessageBoxImages.Information, (r) => _itemLogList = null, 15, null, _itemLogList, DispatcherPriority.ApplicationIdle);
            }
            else
            {
                MessageBoxHelper.Show("", string.Format("No Checks Found for Receipt #{0}", SelectedCashierTransactLineItem.ReceiptNumber), MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
            }
        }

        #endregion

        #region HELPER METHODS
        /// <summary>
        /// Common actions between NEW and EDIT Ticket
        /// </summary>
        private void CommonLoadActions()
        {
            // Order matters: LoadDefaults clears the fields before the asynchronous loads fill
            // them, and clearing the selection refreshes actions and the view button.
            // SelectedPayableReprint is set last so that the receipt option is preselected.
            LoadRolePermissions();
            LoadDefaults();
            SelectedCashierTransactLineItem = null;
            LoadTicket();
            LoadAccountsPayable();
            SelectedPayableReprint = PayableReprintList.FirstOrDefault();
        }

        /// <summary>
        /// Clears and rebuilds Actions. It runs after every successful ticket load, so repeated
        /// loads do not stack up duplicate entries. Only "View Pix" (when the computer setting
        /// allows it) and the close action go into Actions; the other commands are exposed as
        /// properties for the view to bind.
        /// </summary>
        private void LoadActions()
        {
            Actions.Clear();

            // Reuses GetNewTicket with no step, so the ticket is looked up by whatever
            // TicketNumber currently holds.
            TicketCalculatorCmd = new ViewAction("Ticket #", false, (action, obj) => GetNewTicket());

            GetLogsCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetLog), false, (action, obj) => ViewTicketItemLogs());

            NextTicketCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.NextTicket), false, (action, obj) => GetNewTicket(1));
            PreviousTicketCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PreviousTicket), false, (action, obj) => GetNewTicket(-1));
            ViewScaleTicketCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PrintTicketCopy), false, (action, obj) => ReprintTicket());
            ReprintSelectedReceiptCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ReprintSelectedReceipt), false, (action, obj) => ReprintSelectedReceipt());

            EditCustomerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (action, obj) => EditCustomer(ContactLookupType.Customer));
            EditPayToCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (action, obj) => EditCustomer(ContactLookupType.PayTo));
            EditCarrierCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (action, obj) => EditCustomer(ContactLookupType.Carrier));
            ViewCheckCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewCheck), false, (action, obj) => ViewCheck());

            // The same setting is checked here and in the action's can-execute delegate.
            if (ComputerSettings.AllowBuyPictureAccess)
                Actions.Add(new ViewAction("View Pix", false, (action, obj) => ViewPicture(), (action, obj) => ComputerSettings.AllowBuyPictureAccess, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Pictures"));

            Actions.Add(new CloseCurrentViewAction(this));
        }

        /// <summary>
        /// Opens the customer edit dialog for the contact that matches the lookup type and
        /// refreshes the display when the dialog closes. Carrier uses CarrierId and Customer uses
        /// CustomerId; any other type falls through to PayToId.
        /// </summary>
        public void EditCustomer(ContactLookupType contactLookupType)
        {
            var resultSinks = new ViewResultEventSinks();
            resultSinks.ViewClosed += (a, o) =>
            {
                RefreshCustomerInfo(contactLookupType, o);
            };

            var id = contactLookupType == ContactLookupType.Carrier ? CarrierId : (contactLookupType == ContactLookupType.Customer ? CustomerId : PayToId);
            Controller.Action("Customer", "EditModal", new ActionParameter<Guid>(id), resultSinks);
        }

        /// <summary>
        /// Does nothing unless the closed view's model is a CustomerEditViewModel. Carrier and
        /// pay-to displays re-query on read, so a change notice is enough for them. CustomerDisplay
        /// is built from local fields, so the customer number, company and names are copied over
        /// first.
        /// </summary>
        private void RefreshCustomerInfo(ContactLookupType contactType, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is CustomerEditViewModel customerInfo))
                return;

            if (contactType == ContactLookupType.Carrier)
                NotifyChanged(nameof(CarrierDisplay));

            if (contactType == ContactLookupType.PayTo)
                NotifyChanged(nameof(PayToDisplay));

            if (contactType == ContactLookupType.Customer)
            {
                CustomerNumber = customerInfo.CustomerNumber;
                Company = customerInfo.Company;
                FirstName = customerInfo.FirstName;
                LastName = customerInfo.LastName;
                NotifyChanged(nameof(CustomerDisplay));
            }
        }

        /// <summary>
        /// Returns null when no ticket is loaded; the reprint methods stop silently on null.
        /// </summary>
        private TicketInformation LoadTicketInfo()
        {
            return TicketId != Guid.Empty ? Helper.GetTicketInformation(TicketId) : null;
        }

        /// <summary>
        /// Queries the payables for the ticket by head id, number and the given yard. It returns
        /// null both when no ticket is loaded and when the service reports failure, so callers
        /// cannot tell these cases apart.
        /// </summary>
        private GetAccountPayableResponse LoadPayableInfo(Guid tktYardId)
        {
            if (TicketId == Guid.Empty)
                return null;

            var payableRequest = new GetAccountPayableRequest
            {
                TicketHeadId = TicketId,
                TicketNumber = TicketNumber,
                YardId = tktYardId
            };

            payableRequest.SkipSessionValidation = true;

            var payableResponse = Helper.GetPayable(payableRequest);

            return payableResponse.Success ? payableResponse : null;
        }

        /// <summary>
        /// Each check stops the reprint in turn: no selected cashier line, no ticket information,
        /// no configured receipt report, no receipt printer, or a rule-break error. Only the first
        /// case shows a notification. The missing report and printer cases show a message box, and
        /// the rule-break case stops without any message from here.
        /// </summary>
        private void ReprintReceipt()
        {
            if (SelectedCashierTransactLineItem == null)
            {
                Controller.Notification("No item selected");
                return;
            }

            var ticketInfo = LoadTicketInfo();

            if (ticketInfo == null)
                return;

            string barcode = "0";

            var reportId = ComputerSettings.CashierReceiptReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No receipt form template selected to print", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }
            var printerName = ComputerSettings.CashierReceiptPrinter;

            if (printerName == null || String.IsNullOrEmpty(printerName))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }

            //Check for rules and show messages based on rules settings
            var ruleResponse = RulesHelper.EvaluateRules(RuleEventType.LoadTicket, ticketInfo);


            // A RuleBreakError from the LoadTicket rules blocks the reprint entirely.
            if (ruleResponse.StatusLevel == RuleEvaluationStatus.RuleBreakError)
            {
                return;
            }

            // Joins the messages of every print rule marked for receipts, each followed by a line
            // break; for example, rules "A" and "B" give "A\r\nB\r\n". With no such rules the
            // disclaimer is empty.
            var disclaimer = ruleResponse.PrintDocumentRules
                    .Where(item => item.PrintOn.Contains(RuleDisplayOn.Receipt))
                    .Aggregate(string.Empty, (current, item) => current + item.RuleMessage + "\r\n");

            // The barcode stays "0" unless the line was paid by EZCash, its receipt number parses
            // as an int, and Jpegger reports both success and a reprint. For example, "00123"
            // parses to 123, while a receipt number with letters leaves the barcode at "0".
            if (SelectedCashierTransactLineItem.PaymentMethod == (int)PaymentMethod.EZCash)
            {
                var receiptNo = 0;
                if (int.TryParse(SelectedCashierTransactLineItem.ReceiptNumber, out receiptNo))
                {
                    var resp = Jpegger.EzCash(receiptNo, SelectedCashierTransactLineItem.AmountPaid, SelectedCashierTransactLineItem.PaidDate);

                    if (resp.Success == true)
                    {
                        if (resp.Reprint)
                        {
                            barcode = resp.Barcode;
                        }
                    }
                }
            }

            // The receipt number and yard are passed as filters. The yard here is the current
            // workstation yard from YardOptions, not the ticket's own yard.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "ReceiptNumber",
                    TextValue = SelectedCashierTransactLineItem.ReceiptNumber,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Printer",
                    TextValue = printerName,
                    Text1 = "receipt",
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "IsReprint",
                    BoolValue = true,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "TicketNumbers",
                    TextValue = ticketInfo.TicketNumber.ToString(),
                    ParameterType = ReportParameterControlTypes.TicketNumberBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "MobileSignature",
                    BoolValue = ComputerSettings.MobileSignatureEnabled,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Disclaimer",
                    TextValue = disclaimer,
                    ParameterType = ReportParameterControlTypes.MultiLineTextBox
                },
                 new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    GuidValue = YardOptions.YardId,
                    ParameterType = ReportParameterControlTypes.TextBox,
                    IsFilter = true
                },                        
                new ReportParameterViewModel
                {
                    ParameterName = "YardMemo",
                    TextValue = YardOptions.YardMemo,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Barcode",
                    TextValue = barcode,
                    ParameterType = ReportParameterControlTypes.TextBox
                }

            };
            // Opens a preview of the report with these parameters in a pop-up.
            Helper.PreviewReportByIdPopUp(reportId.Value, parameters);
        }

        /// <summary>
        /// Reprints the scale ticket copy. The ticket is loaded fresh, rules are checked, and then
        /// the configured ticket report and printer are required before the preview opens.
        /// </summary>
        private void ReprintTicket()
        {
            if (TicketStatus == TicketHeaderStatus.Void && TicketStatus != TicketHeaderStatus.WriteOff && TicketStatus == TicketHeaderStatus.Open)
            {
                return;
            }

            var ticketInfo = LoadTicketInfo();
            if (ticketInfo == null)
                return;

            // Copies this view model's values onto the freshly loaded ticket information before
            // the rules are evaluated against it, so the rules see the values currently shown.
            Mapper.Map(this, ticketInfo);

            //Check for rules and show messages based on rules settings
            var ruleResponse = RulesHelper.EvaluateRules(RuleEventType.LoadTicket, ticketInfo);

            if (ruleResponse.StatusLevel == RuleEvaluationStatus.RuleBreakError)
            {
                return;
            }

            var disclaimer = ruleResponse.PrintDocumentRules
                           .Where(item => item.PrintOn.Contains(RuleDisplayOn.Receipt))
                            .Aggregate(string.Empty, (current, item) => current + item.RuleMessage + "\r\n");

            var reportId = ComputerSettings.ScalePurchaseTicketReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No ticket form template configured", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }
            var printerName = ComputerSettings.ScalePurchaseTicketPrinter;
            if (printerName == null || String.IsNullOrEmpty(printerName))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }

            // Filters on both ticket number and ticket head id. ArePricesIncluded follows the
            // ticket's own PrintPrices flag.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "TicketNumbers",
                    TextValue = ticketInfo.TicketNumber.ToString(),
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "IsReprint",
                    BoolValue = true,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "TicketHeadId",
                    GuidValue = ticketInfo.Id,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.NumBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Printer",
                    TextValue = printerName,
                    Text1 = "scaleticket",
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "MobileSignature",
                    BoolValue = ComputerSettings.MobileSignatureEnabled,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Disclaimer",
                    TextValue = disclaimer,
                    ParameterType = ReportParameterControlTypes.MultiLineTextBox
                },
                 new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    GuidValue = YardOptions.YardId,
                    ParameterType = ReportParameterControlTypes.TextBox,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "YardMemo",
                    TextValue = YardOptions.YardMemo,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                 new ReportParameterViewModel
                {
                    ParameterName = "NumberPrintCopies",
                    TextValue = ComputerSettings.CashierReceiptPrintCopies.ToString(),
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "ArePricesIncluded",
                    BoolValue = ticketInfo.PrintPrices,
                    ParameterType = ReportParameterControlTypes.CheckBox
                }
            };

            Helper.PreviewReportByIdPopUp(reportId.Value, parameters);
        }

        /// <summary>
        /// Follows the same checks as ReprintReceipt except that no rules are evaluated. Unlike the
        /// receipt, the yard filter uses the ticket's yard and falls back to the workstation yard
        /// when the ticket has none.
        /// </summary>
        private void ReprintRemitanceAdvice()
        {
            if (SelectedCashierTransactLineItem == null)
            {
                Controller.Notification("No item selected");
                return;
            }

            var ticketInfo = LoadTicketInfo();

            if (ticketInfo == null)
                return;

            var barcode = "0";

            var reportId = ComputerSettings.RemittanceAdviceReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No receipt form template selected to print", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }
            var printerName = ComputerSettings.RemittanceAdvicePrinter;
            if (printerName == null || String.IsNullOrEmpty(printerName))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }

            // The same EZCash barcode lookup as in ReprintReceipt.
            if (SelectedCashierTransactLineItem.PaymentMethod == (int)PaymentMethod.EZCash)
            {
                var receiptNo = 0;
                if (Int32.TryParse(SelectedCashierTransactLineItem.ReceiptNumber, out receiptNo))
                {
                    var resp = Jpegger.EzCash(receiptNo, SelectedCashierTransactLineItem.AmountPaid, SelectedCashierTransactLineItem.PaidDate);

                    if (resp.Success == true)
                    {
                        if (resp.Reprint)
                        {
                            barcode = resp.Barcode;
                        }
                    }
                }
            }

            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "ReceiptNumber",
                    TextValue = SelectedCashierTransactLineItem.ReceiptNumber,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "IsReprint",
                    BoolValue = true,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "TicketNumbers",
                    TextValue = ticketInfo.TicketNumber.ToString(),
                    ParameterType = ReportParameterControlTypes.TicketNumberBox
                },
                 new ReportParameterViewModel
                {
                    ParameterName = "NumberPrintCopies",
                    TextValue = ComputerSettings.RemittanceAdvicePrintCopies.ToString(),
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                 new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    GuidValue = ticketInfo.YardId == Guid.Empty ? YardOptions.YardId : ticketInfo.YardId,
                    ParameterType = ReportParameterControlTypes.TextBox,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Barcode",
                    TextValue = barcode,
                    ParameterType = ReportParameterControlTypes.TextBox
                }
            };

            Helper.PreviewReportByIdPopUp(reportId.Value, parameters);

        }

        /// <summary>
        /// On top of the receipt checks, this also needs a successful payables lookup. The payable
        /// data is only used as a gate and is not passed to the report. The printer check uses the
        /// cashier receipt printer setting.
        /// </summary>
        private void ReprintPoliceTransactionForm()
        {
            if (SelectedCashierTransactLineItem == null)
            {
                Controller.Notification("No item selected");
                return;
            }

            var ticketInfo = LoadTicketInfo();

            if (ticketInfo == null)
                return;

            var payableInfo = LoadPayableInfo(ticketInfo.YardId);

            if (payableInfo == null)
                return;

            var reportId = ComputerSettings.PoliceTicketReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No receipt form template selected to preview", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }
            var printerName = ComputerSettings.CashierReceiptPrinter;

            if (printerName == null || String.IsNullOrEmpty(printerName))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }

            //Check for rules and show messages based on rules settings
            var ruleResponse = RulesHelper.EvaluateRules(RuleEventType.LoadTicket, ticketInfo);

            if (ruleResponse.StatusLevel == RuleEvaluationStatus.RuleBreakError)
            {
                return;
            }

            // Builds the same receipt-marked disclaimer as the other reprints, with one line break
            // after each rule message.
            var disclaimer = ruleResponse.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Receipt)).Aggregate(string.Empty, (current, item) => current + (item.RuleMessage + "\r\n"));

            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "ReceiptNumber",
                    ParameterType = ReportParameterControlTypes.TextBox,
                    TextValue = SelectedCashierTransactLineItem.ReceiptNumber,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Disclaimer",
                    ParameterType = ReportParameterControlTypes.TextBox,
                    TextValue = disclaimer
                },
                new ReportParameterViewModel
                {
                    ParameterName = "YardMemo",
                    ParameterType = ReportParameterControlTypes.TextBox,
                    TextValue = YardOptions.YardMemo
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    GuidValue = ticketInfo.YardId == Guid.Empty ? YardOptions.YardId : ticketInfo.YardId,
                    ParameterType = ReportParameterControlTypes.TextBox,
                    IsFilter = true
                },
                 new ReportParameterViewModel
                {
                    ParameterName = "TicketNumbers",
                    TextValue = ticketInfo.TicketNumber.ToString(),
                    ParameterType = ReportParameterControlTypes.TicketNumberBox
                }
            };

            Helper.PreviewReportByIdPopUp(reportId.Value, parameters);
        }

        /// <summary>
        /// Looks up the internal "TicketImages" report rather than a configured report id, and
        /// opens one preview per entry that passes the filter below. For example, two paid payables
        /// that have cashier ids give two previews.
        /// </summary>
        private void ReprintImages()
        {
            if (SelectedCashierTransactLineItem == null)
            {
                Controller.Notification("No item selected");
                return;
            }

            var ticketInfo = LoadTicketInfo();

            if (ticketInfo == null)
                return;

            var payableInfo = LoadPayableInfo(ticketInfo.YardId);

            if (payableInfo == null)
                return;

            // Only paid payables that have a cashier id produce an image preview. With none,
            // nothing is shown and no message appears.
            var payableCashierIds = payableInfo.ApLineItems.Where(py => py.CashierId.HasValue && py.PaymentStatus == Service.Contracts.BackOffice.PaymentStatus.Paid).ToList();

            // A missing internal report is reported to the user only after the payables lookup has
            // succeeded.
            var imgFormReport = Helper.LoadInternalReport("TicketImages");
            if (imgFormReport == null)
            {
                MessageBoxHelper.Show("Could not find report", "", MessageBoxButtons.OK, MessageBoxImages.Information, null, 15);
                return;
            }

            var imgReportId = imgFormReport.ReportId;

            foreach (var payableCashier in payableCashierIds)
            {
                var parameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                    {
                        ParameterName = "ReceiptNumber",
                        ParameterType = ReportParameterControlTypes.TextBox,
                        TextValue = SelectedCashierTransactLineItem.ReceiptNumber,
                        IsFilter = true
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "YardMemo",
                        ParameterType = ReportParameterControlTypes.TextBox,
                        TextValue = YardOptions.YardMemo
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Yard",
                        GuidValue = ticketInfo.YardId == Guid.Empty ? YardOptions.YardId : ticketInfo.YardId,
                        ParameterType = ReportParameterControlTypes.TextBox,
                        IsFilter = true
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "TicketNumbers",
                        TextValue = ticketInfo.TicketNumber.ToString(),
                        ParameterType = ReportParameterControlTypes.TicketNumberBox
                    }
                };

                Helper.PreviewReportById(imgReportId, parameters);
            }

        }

        /// <summary>
        /// Each static Get... wrapper calls one back-office service operation. A null or wrongly
        /// typed result is replaced with PopulateNullResponse instead of being passed on as null.
        /// </summary>
        private static GetTicketHeadResponse GetTicketHead(GetTicketHeadRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketHead(request)) as GetTicketHeadResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketHeadResponse>();

            return response;
        }

        private static GetMostRecentTicketIdResponse GetMostRecentTicketId(GetMostRecentTicketIdRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetMostRecentTicketId(request)) as GetMostRecentTicketIdResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetMostRecentTicketIdResponse>();

            return response;
        }

        /// <summary>
        /// Used by the parameterless constructor. On success it adopts the returned id and runs the
        /// full load; on failure it shows the error and leaves the view with nothing loaded.
        /// </summary>
        private void GetFirstTicket()
        {
            AsyncWorker.Execute(() => GetMostRecentTicketId(new GetMostRecentTicketIdRequest { YardId = YardOptions.YardId }), (response) =>
            {
                if (response.Success)
                {
                    TicketId = response.TicketId;
                    CommonLoadActions();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private static GetTicketHeaderByTicketNumberResponse GetTicketHeaderByTicketNumber(GetTicketHeaderByTicketNumberRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketHeaderByTicketNumber(request)) as GetTicketHeaderByTicketNumberResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketHeaderByTicketNumberResponse>();

            return response;
        }

        /// <summary>
        /// Needs a selected line item. It shows that item's logs in time order inside a message
        /// box, or a notification when the item has no logs.
        /// </summary>
        private void ViewTicketItemLogs()
        {
            if (SelectedLineItem == null)
                return;

            if (SelectedLineItem.Logs == null || !SelectedLineItem.Logs.Any())
            {
                Controller.Notification("No Logs Available");
                return;
            }

            var _itemLogList = new ListView
            {
                MinWidth = 900,
                ItemsSource = SelectedLineItem.Logs.OrderBy(i => i.ActionDateTime),
                Style = (System.Windows.Style)Application.Current.FindResource("TicketItemLogListStyle")
            };

            // The format arguments are swapped in order: {1} is the ticket number and {0} is the
            // item's print description; for example, "Logs for Ticket #1500 Item-Copper".
            MessageBoxHelper.Show("", string.Format("Logs for Ticket #{1} Item-{0}", SelectedLineItem.PrintDescription, TicketNumber), MessageBoxButtons.OK, MessageBoxImages.Information, (r) => _itemLogList = null, 15, null, _itemLogList, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Steps TicketNumber by the increment before the lookup, so Next from 1500 asks for 1501
        /// and Previous asks for 1499. Because the number is changed first, it still shows the
        /// requested number if the lookup fails.
        /// </summary>
        private void GetNewTicket(int ticketIncrement = 0)
        {
            TicketNumber = TicketNumber + ticketIncrement;

            AsyncWorker.Execute(() => GetTicketHeaderByTicketNumber(new GetTicketHeaderByTicketNumberRequest 
            { 
                YardId = YardOptions.YardId, TicketNumber = TicketNumber.ToString() 
            }), (response) =>
            {
                // On success every collection and the load counter are reset before the four load
                // steps run again, so the final blanket refresh fires once for the new ticket.
                if (response.Success)
                {
                        _loadCount = 0;
                        LineItems.Clear();
                        AccountsPayableLineItems.Clear();
                        CashierTransactionLineItems.Clear();
                        CheckRegisterLineItems.Clear();

                        TicketId = response.TicketHead.Id;
                        LoadRolePermissions();
                        LoadDefaults();
                        LoadTicket();
                        LoadAccountsPayable();
                    
                }
                else
                {
                    // On failure the lists are cleared, the fields are reset while keeping the
                    // requested number, and every binding is refreshed at once, because no load
                    // steps will run to trigger the refresh.
                    Controller.Notification("Ticket Does Not Exist");

                    LineItems.Clear();
                    AccountsPayableLineItems.Clear();
                    CashierTransactionLineItems.Clear();
                    CheckRegisterLineItems.Clear();

                    LoadDefaults(TicketNumber);

                    NotifyChanged(string.Empty);
                }
            }, this);
        }

        /// <summary>
        /// Reads the unlock permission and counts as one of the four load steps. If it finishes
        /// last, it triggers the full refresh.
        /// </summary>
        private void LoadRolePermissions()
        {
            _canUnlockTicket = Helper.LoadRolePermission((int)RoleType.Unlock_Ticket);

            _loadCount++;
            if (_loadCount == _totalLoads)
                NotifyChanged(string.Empty);
        }

        /// <summary>
        /// Clears the ticket fields to empties and zeros and sets the status to Open and the
        /// created date to now. The vehicle strings become empty, so their getters show
        /// placeholders. The optional argument lets a failed lookup keep the requested ticket
        /// number.
        /// </summary>
        private void LoadDefaults(long ticketNumber = 0)
        {
            Company = string.Empty;
            Container = string.Empty;
            Contract = string.Empty;
            CustomerNumber = string.Empty;
            DateCreated = DateTime.Now;            
            DateCreated = DateTime.Now;
            Description = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            NumberOfCars = 0;
            Passengers = 0;
            PayToNumber = string.Empty;
            PurchaseOrderNumber = string.Empty;
            TicketNumber = ticketNumber;
            TicketStatus = TicketHeaderStatus.Open;
            Tires = 0;
            VehicleColor = string.Empty;
            VehicleMake = string.Empty;
            VehicleModel = string.Empty;
            VehiclePlate = string.Empty;
            VehicleState = string.Empty;
            VehicleYear = string.Empty;
        }

        private static GetTicketResponse GetTicket(GetTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicket(request)) as GetTicketResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketResponse>();

            return response;
        }

        /// <summary>
        /// Requests the ticket with voided lines and item logs included and without locking it. On
        /// success it maps the header onto this view model, rebuilds the line items and totals, and
        /// rebuilds the actions. Either outcome counts one load step.
        /// </summary>
        private void LoadTicket()
        {
            AsyncWorker.Execute(() =>  GetTicket(new GetTicketRequest { Id = TicketId, GetVoidedLineItems = true, LockTicket = false, IncludeItemLogs = true, SkipSessionValidation = true }), (response) =>
            {
                if (response.Success)
                {
                    Mapper.Map(response.Ticket, this);

                    LineItems.Clear();
                    // Lines are added in Sequence order. Each line maps its commodity into the
                    // commodity object that the line item already holds.
                    foreach (var responseLineItem in response.Ticket.LineItems.OrderBy(i => i.Sequence))
                    {
                        var lineItem = new LineItemDataViewModel();
                        Mapper.Map(responseLineItem, lineItem);
                        Mapper.Map(responseLineItem.Commodity, lineItem.Commodity);

                        // Adds onto whatever DeductWeight the mapping set, counting only closed
                        // deductions whose description is not an empty string. For example, a
                        // mapped 0 plus closed deductions of 50 and 25 gives 75.
                        foreach (var deduction in responseLineItem.LineItemDeduction.Where(deduction => deduction.TicketItemDeductionStatus == (int)TicketItemDeductionStatus.Closed).Where(deduction => deduction.DeductWeightDescription != string.Empty))
                        {
                            lineItem.DeductWeight += deduction.DeductWeight;
                        }

                        // Logs are copied into a new collection per line for ViewTicketItemLogs.
                        lineItem.Logs = new ObservableCollection<TicketItemLogInformation>();

                        foreach (var log in responseLineItem.Logs)
                        {
                            lineItem.Logs.Add(log);
                        }

                        LineItems.Add(lineItem);
                    }

                    // Material is summed from the lines' amounts in the assigned currency.
                    MaterialDollars = LineItems.Sum(l => l.ExtendedAmountInAssignedCurrency);

                    // Tax is parsed back out of each line's display text by stripping "$" and
                    // "tax" and trimming; for example, "$1.25 tax" becomes "1.25" before it is
                    // converted and summed.
                    TaxDollars = LineItems.Sum(l => Helper.GetDecimalFromString(l.LineItemTaxTotalDisplay.Replace("$", "").Replace("tax", "").Trim()));

                    // Actions are rebuilt only after a successful load, so the command properties
                    // stay null when the first load fails.
                    LoadActions();

                    _loadCount++;

                    if (_loadCount == _totalLoads)
                        NotifyChanged(string.Empty);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);

                    _loadCount++;

                    if (_loadCount == _totalLoads)
                        NotifyChanged(string.Empty);
                }
            }, this);
        }

        private static GetTicketWithReceiptsResponse GetTicketWithReceipts(GetTicketWithReceiptsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketWithReceipts(request)) as GetTicketWithReceiptsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketWithReceiptsResponse>();

            return response;
        }

        /// <summary>
        /// Fetches the ticket with receipts by id, skipping session validation.
        /// </summary>
        private void UnlockTicket()
        {
            AsyncWorker.Execute(() => GetTicketWithReceipts(new GetTicketWithReceiptsRequest { Id = TicketId, SkipSessionValidation = true }), (response) =>
            {
                if (response.Success)
                {
                    if (response.ItemLockEnum != ItemLockEnum.ItemIsLocked)
                    {
                        MessageBoxHelper.Show("Ticket is locked by " + response.TicketLockedBy + " on workstation: " + response.TicketLockedWorkstation, "", MessageBoxButtons.OK, MessageBoxImages.Information);
                        Controller.CloseViewForModel(this);
                    }
                }
                else
                {
                    // A failed lookup shows the error and closes this view.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                    Controller.CloseViewForModel(this);
                }
            }, this);
        }

        private static GetAccountPayableResponse GetAccountPayable(GetAccountPayableRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetAccountPayable(request)) as GetAccountPayableResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetAccountPayableResponse>();

            return response;
        }

        private void LoadAccountsPayable()
        {
            // Uses the workstation yard from YardOptions rather than the ticket's yard.
            AsyncWorker.Execute(() => GetAccountPayable(new GetAccountPayableRequest { TicketHeadId = TicketId, YardId = YardOptions.YardId, SkipSessionValidation = true }), (response) =>
            {
                if (response.Success)
                {
                    // The list is cleared before it is refilled, so a reload does not duplicate
                    // entries.
                    AccountsPayableLineItems.Clear();
                    foreach (var payableResponse in response.ApLineItems.OrderBy(i => i.PaidDate))
                    {
                        var APableLineItem = new AccountsPayableLineItem();
                        Mapper.Map(payableResponse, APableLineItem);
                        AccountsPayableLineItems.Add(APableLineItem);
                    }

                    AmountPaid = response.ApTicketHead.AmountPaid;
                    TotalAmount = response.ApTicketHead.TotalAmount;

                    // This increment fires before LoadAccountInformation, which adds the fourth
                    // count itself. On failure LoadAccountInformation is not called, so both
                    // counts are added here.
                    _loadCount++;

                    if (_loadCount == _totalLoads)
                        NotifyChanged(string.Empty);

                    LoadAccountInformation();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);

                    _loadCount += 2;

                    if (_loadCount == _totalLoads)
                        NotifyChanged(string.Empty);
                }
            }, this);
        }

        private static GetApCashierLinesResponse GetApCashierLines(GetApCashierLinesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetApCashierLines(request)) as GetApCashierLinesResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetApCashierLinesResponse>();

            return response;
        }

        /// <summary>
        /// Collects the cashier ids, plus any void cashier ids, from the payable lines and loads
        /// their cashier transactions and check records. For example, two payables, one of them
        /// voided, give three ids in the request. With no payables, the step is counted and no
        /// service call is made.
        /// </summary>
        private void LoadAccountInformation()
        {
            if (!AccountsPayableLineItems.Any())
            {
                _loadCount++;
                if (_loadCount == _totalLoads)
                    NotifyChanged(string.Empty);

                return;
            }

            var request = new GetApCashierLinesRequest();
            foreach (var item in AccountsPayableLineItems)
            {
                request.CashierIds.Add(item.CashierId);
                if (item.VoidCashierId.HasValue)
                    request.CashierIds.Add(item.VoidCashierId.Value);
            }

            AsyncWorker.Execute(() => GetApCashierLines(request), (response) =>
            {
                if (response.Success)
                {
                    // Cashier lines are appended in paid-date order, and only those paid by check
                    // get IsViewCheckEnabled.
                    foreach (var cashierLineInfo in response.AccountPayableCashierRecords.OrderBy(i => i.PaidDate))
                    {
                        var cashierLine = new CashierTransactionLineItem();
                        Mapper.Map(cashierLineInfo, cashierLine);
                        if (cashierLine.PaymentMethod == (int)PaymentMethod.Check)
                            cashierLine.IsViewCheckEnabled = true;
                        CashierTransactionLineItems.Add(cashierLine);
                    }

                    // Check entries are appended in check-number order. Each one is built with the
                    // current ticket number as text, and its amount and payee are copied
                    // explicitly after mapping.
                    foreach (var checkLineInfo in response.AccountPayableCheckRecords.OrderBy(i => i.CheckNumber))
                    {
                        var checkLine = new CheckRegisterItem(TicketNumber.ToString());
                        Mapper.Map(checkLineInfo, checkLine);
                        checkLine.PaidAmount = checkLineInfo.Amount;
                        checkLine.PayeeName = checkLineInfo.PayToTheOrderOf;

                        CheckRegisterLineItems.Add(checkLine);
                    }

                    _loadCount++;

                    if (_loadCount == _totalLoads)
                        NotifyChanged(string.Empty);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);

                    _loadCount++;
                    if (_loadCount == _totalLoads)
                        NotifyChanged(string.Empty);
                }
            }, this);
        }

        /// <summary>
        /// Opens the pictures for the current ticket number in the ticket's own yard (YardId), not
        /// the workstation yard.
        /// </summary>
        private void ViewPicture()
        {
            Jpegger.ViewPictureByTicketNumber(TicketNumber, YardId);
        }
        #endregion
    }
}
