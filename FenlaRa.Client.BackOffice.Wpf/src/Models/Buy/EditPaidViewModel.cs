/*
 * Drives a tabbed screen for viewing and editing a ticket that has already been paid. It can also
 * reprint the ticket, receipt or invoice, capture or view pictures, and start a payment edit. The
 * constructor builds the four tabs, reads the unlock permission, registers the actions, and then
 * requests transport types. Only when that request succeeds is the ticket itself fetched.
 * LoadTicketImplementation fills this model, sets _isLoaded and re-evaluates every action, and
 * most actions stay disabled until then. Saving sends each line item one at a time, then the
 * header, and closing the view clears the server session unless _leaveLocked is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using Telerik.Reporting;
using Color = System.Drawing.Color;
using Microsoft.Office.Interop.Excel;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class EditPaidViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// Backing field for MainView; SetView writes it through the property so the view-switching
        /// binding receives a change notification.
        /// </summary>
        private string _mainView;
        private TicketTabItem _selectedTicketTabItem;
        /// <summary>
        /// Read only by the Closed handler in the constructor: while it is false, closing the view
        /// posts a session-clear request for this model's session.
        /// </summary>
        private bool _leaveLocked;
        /// <summary>
        /// Stays false until LoadTicketImplementation has mapped a ticket in; the can-execute
        /// lambdas of Save Doc Scans, Take Manual Pix, Edit Payments, both reprints, View Pix and
        /// Save all test it.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Chooses the PayTicket path: false closes this view and leaves the flag set, true loads
        /// the cash drawer and opens the payment view.
        /// </summary>
        private bool _isFromUserMenu;
        /// <summary>
        /// Copied from the selected line item whenever SelectedLineItem is set to a non-null value;
        /// it is the only condition of the Edit VIN action.
        /// </summary>
        private bool _needsVinEdit;
        private bool _canUnlock;
        private string _commodityCode;
        private string _printDescription;
        private decimal _totalExtendedAmount;
        private Guid? _currencyId;
        private ObservableCollection<TicketTabItem> _ticketTabItems = new ObservableCollection<TicketTabItem>();
        private List<string> _receiptNumbers = new List<string>();
        private ObservableCollection<UserDefinedComboListViewModel> _transportType = new ObservableCollection<UserDefinedComboListViewModel>();
        /// <summary>
        /// Barcode text sent to the receipt report; ReprintReceipt resets it to "0" before each
        /// attempt.
        /// </summary>
        private string _barcode = "0";
        /// <summary>
        /// Starts as an empty instance rather than null, so PrintDescription's setter and
        /// GetCommodity can dereference SelectedLineItem before any row has been chosen.
        /// </summary>
        private LineItemDataViewModel _selectedLineItem = new LineItemDataViewModel();

        /// <summary>
        /// Order matters here: LoadTabItems selects the General tab, which sets MainView through
        /// SetView. TicketId must be set before GetTypes, whose callback goes on to load the
        /// ticket. LoadActions registers actions that stay disabled until that asynchronous load
        /// finishes.
        /// </summary>
        public EditPaidViewModel(Guid ticketId, bool isFromUserMenu = false)
        {
            LoadTabItems();
            _isFromUserMenu = isFromUserMenu;
            TicketId = ticketId;
            LoadRolePermissions();
            GetTypes(ticketId);
            LoadActions();
            DeliveryVehicle = new DeliveryVehicleDataViewModel();
            // Runs on every close of this view, including the closes done by PayTicket and by a
            // successful UpdateTicket, so the session for CurrentSession.ModelId and SessionId is
            // released unless _leaveLocked was set.
            Closed += (sender, args) =>
                      {
                          if (!_leaveLocked)
                          {
                              var updateRequest = new SaveTicketRequest();
                              updateRequest.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
                              SessionHelper.PostServiceClearSession(updateRequest, CurrentSession.ModelId, CurrentSession.SessionId);
                          }
                      };
        }

        /// <summary>
        /// Camera, payment and picture settings are checked twice. The outer ifs decide whether an
        /// action is added at all when the view is built. The can-execute lambdas repeat the same
        /// test together with _isLoaded each time the actions are invalidated.
        /// </summary>
        private void LoadActions()
        {
            // Edit VIN is enabled only when the selected line item needs a VIN; it does not wait
            // for _isLoaded.
            Actions.Add(new ViewAction("Edit VIN", false, (a, o) => EditVin(),
                                       (a, o) => _needsVinEdit));
            if (!string.IsNullOrEmpty(ComputerSettings.DocumentCamera))
            {
                Actions.Add(new ViewAction("Save Doc Scans", false, (a, o) => SaveDocScans(),
                                           (a, o) => (!string.IsNullOrEmpty(ComputerSettings.DocumentCamera)) && _isLoaded,
                                           null, null, null, 0, false, false, ViewActionSignificance.Normal, null, StandardIcons.OpenFile));
            }
            if (ComputerSettings.MobilePicturesEnabled && !string.IsNullOrEmpty(ComputerSettings.MobilePicturesCamera))
            {
                Actions.Add(new ViewAction("Take Manual Pix", false, (a, o) => ManualPictures(),
                                           (a, o) => (ComputerSettings.MobilePicturesEnabled) && (!string.IsNullOrEmpty(ComputerSettings.MobilePicturesCamera)) && _isLoaded,
                                           null, null, null, 0, false, false, ViewActionSignificance.Normal, null, StandardIcons.Photo));
            }

            if (ComputerSettings.AllowPayTickets)
            {
                Actions.Add(new ViewAction("Edit Payments", false, (a, o) => PayTicket(),
                                           (a, o) => (ComputerSettings.AllowPayTickets) && _isLoaded));
            }

            Actions.Add(new ViewAction("Reprint Ticket", false, (a, o) => ReprintTicket(),
                                       (a, o) => _isLoaded));
            // The receipt reprint first asks the service for the payment method of
            // SelectedReceiptNumber, and the answer decides between a receipt and an invoice.
            Actions.Add(new ViewAction("Reprint Receipt", false, (a, o) => SetPaymentMethod(),
                                       (a, o) => _isLoaded));
            if (ComputerSettings.AllowBuyPictureAccess)
            {
                Actions.Add(new ViewAction("View Pix", false, (a, o) => DisplayPix(),
                                           (a, o) => _isLoaded,
                                           null, null, null, 0, false, false, ViewActionSignificance.Normal, null, StandardIcons.Pictures));
            }

            // Save writes every line item and then the header; see UpdatePaidTicket.
            Actions.Add(new ViewAction("Save", false, (a, o) => UpdatePaidTicket(),
                                       (a, o) => _isLoaded));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));

            // These commands are not added to Actions, so they appear only where the view binds to
            // these properties.
            EditCustomerCommand = new ViewAction("Edit Customer", false, (a, o) => EditCustomer());
            GetCommodityCmd = new ViewAction("Get Commodity", false, (a, o) => GetCommodity());
            GetVehicleCmd = new ViewAction("Vehicle", false, (a, o) => ShowVehicleInfoView());
            LookupCustomerCmd = new ViewAction("Edit Ticket Customer", false, (a, o) => EditCustomer(ContactLookupType.Customer));
            LookupPayToCmd = new ViewAction("Edit Pay To Customer", false, (a, o) => EditCustomer(ContactLookupType.PayTo));
            LookupCarrierCmd = new ViewAction("Edit Ticket Carrier", false, (a, o) => EditCustomer(ContactLookupType.Carrier));
        }

        /// <summary>
        /// Opens the customer editor as a modal for the contact that matches the lookup type, and
        /// refreshes the matching display fields when that editor closes.
        /// </summary>
        public void EditCustomer(ContactLookupType contactLookupType)
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            // The lookup type is captured by the lambda, so RefreshCustomerInfo knows which block
            // of fields to update when the modal closes.
            sinks.ViewClosed += (a, o) => RefreshCustomerInfo(contactLookupType, o);

            // Carrier gives CarrierId and Customer gives CustomerId; any other value, such as
            // PayTo, falls through to PayToId.
            var contactId = contactLookupType == ContactLookupType.Carrier ? CarrierId : (contactLookupType == ContactLookupType.Customer ? CustomerId : PayToId);

            Controller.Action("Customer", "EditModal", new { id = contactId }, sinks);
        }

        /// <summary>
        /// Updates only display fields, and only when the editor returns a CustomerEditViewModel
        /// whose IsSaved is true; a cancelled or unsaved edit leaves this model unchanged.
        /// </summary>
        private void RefreshCustomerInfo(ContactLookupType contactType, ViewResultEventArgs args)
        {
            CustomerEditViewModel model = args.ViewResult.Model as CustomerEditViewModel;

            if (model == null || !model.IsSaved)
            {
                return;
            }
            // The carrier test is a separate if, while PayTo and Customer form an if/else-if
            // chain; a value can match only one of them, so exactly one block runs for these three
            // types.
            if (contactType == ContactLookupType.Carrier)
            {
                CarrierCompany = model.Company;
                NotifyChanged("CarrierCompany");
            }

            if (contactType == ContactLookupType.PayTo)
            {
                PayToCompany = model.Company;
                NotifyChanged("PayToCompany");
            }
            else if (contactType == ContactLookupType.Customer)
            {
                CustomerNumber = model.CustomerNumber;
                Company = model.Company;
                // Rebuilds the display as "LastName, FirstName"; for example, LastName "Lee" and
                // FirstName "Sam" give "Lee, Sam".
                NameDisplay = model.LastName + ", " + model.FirstName;
                NotifyChanged("CustomerNumber");
                NotifyChanged("Company");
                NotifyChanged("NameDisplay");
            }
        }

        /// <summary>
        /// Opens the VIN editor for the selected line item, passing that item's Id as
        /// ticketItemsId; with no selection it does nothing.
        /// </summary>
        private void EditVin()
        {
            if (SelectedLineItem == null)
            {
                return;
            }
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += VinEditClose;
            Controller.Action("Buy", "VinEditPaid", new { ticketItemsId = SelectedLineItem.Id }, sinks);
        }

        /// <summary>
        /// Handles the VIN editor closing: a cancelled editor, or a model of another type, saves
        /// nothing.
        /// </summary>
        private void VinEditClose(Object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as VehicleIdentificationNumberEditViewModel;

            if (model == null || model.IsCancel)
                return;

            // SaveData is called only when at least one VIN entry has a non-empty Id. If every
            // entry still has Guid.Empty, the editor's data is not saved from here.
            if (model.VinList.Any(v => v.Id != Guid.Empty))
            {
                model.SaveData();
            }
        }

        public ViewAction LookupPayToCmd { get; set; }
        public ViewAction LookupCustomerCmd { get; set; }
        public ViewAction LookupCarrierCmd { get; set; }

        public string MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                NotifyChanged("MainView");
            }
        }

        public ObservableCollection<TicketTabItem> TicketTabItems
        {
            get { return _ticketTabItems; }
            set
            {
                _ticketTabItems = value;
                NotifyChanged("TicketTabItems");
            }
        }

        /// <summary>
        /// Setting the tab re-evaluates all actions and then swaps the main view, so every tab
        /// change goes through SetView.
        /// </summary>
        public TicketTabItem SelectedTicketTabItem
        {
            get { return _selectedTicketTabItem; }
            set
            {
                _selectedTicketTabItem = value;
                NotifyChanged("SelectedTicketTabItem");
                InvalidateAllActions();
                SetView();
            }
        }

        /// <summary>
        /// Maps the selected tab type to the name of the sub-view bound to MainView. With no
        /// selected tab, or a tab type not listed in the switch, MainView keeps its previous value.
        /// </summary>
        public void SetView()
        {
            if (SelectedTicketTabItem == null)
            {
                return;
            }

            switch (SelectedTicketTabItem.TicketTabType)
            {
                case TicketTabType.General:
                    MainView = "EditPaidGeneral";
                    break;
                case TicketTabType.LineItem:
                    MainView = "EditPaidItem";
                    break;
                case TicketTabType.Details:
                    MainView = "EditPaidTransportation";
                    break;
                case TicketTabType.Delivery:
                    MainView = "EditPaidDelivery";
                    break;
            }
        }

        /// <summary>
        /// Builds the four tabs in display order, each labelled with text from
        /// Helper.GetTextOptionsText, and then selects General.
        /// </summary>
        private void LoadTabItems()
        {
            TicketTabItems = new ObservableCollection<TicketTabItem>
                                     {
                                         new TicketTabItem
                                             {
                                                 TicketTabType = TicketTabType.General,
                                                 Text1 = Helper.GetTextOptionsText(TextBindingName.TicketHeaderGeneral)
                                             },
                                         new TicketTabItem
                                             {
                                                 TicketTabType = TicketTabType.LineItem,
                                                 Text1 = Helper.GetTextOptionsText(TextBindingName.TicketHeaderLineItem)
                                             },
                                         new TicketTabItem
                                             {
                                                 TicketTabType = TicketTabType.Details,
                                                 Text1 = Helper.GetTextOptionsText(TextBindingName.TicketHeaderDetails)
                                             },
                                         new TicketTabItem
                                             {
                                                 TicketTabType = TicketTabType.Delivery,
                                                 Text1 = Helper.GetTextOptionsText(TextBindingName.TicketHeaderDelivery)
                                             }
                                     };

            // General is always one of the four items built just above, so First finds it, and
            // selecting it sets MainView to "EditPaidGeneral" through the SelectedTicketTabItem
            // setter.
            SelectedTicketTabItem = TicketTabItems.First(t => t.TicketTabType == TicketTabType.General);
        }

        public ViewAction EditCustomerCommand { get; set; }
        public Guid Id { get; set; }
        public Guid TicketId { get; set; }
        public Guid CustomerId { get; set; }
        public Guid VehicleId { get; set; }
        public Guid TrailerId { get; set; }
        public Guid UserId { get; set; }
        /// <summary>
        /// Filled by LoadTicketImplementation with the ticket's non-null receipt numbers;
        /// SelectedReceiptNumber starts as the first of them.
        /// </summary>
        public List<string> ReceiptNumbers
        {
            get { return _receiptNumbers; }
            set { _receiptNumbers = value; }
        }

        public string SelectedReceiptNumber { get; set; }
        public string ReceiptNumberDisplay { get; set; }
        public long TicketNumber { get; set; }
        public string CarrierNumber { get; set; }
        public string Description { get; set; }
        public DateTime DateCreated { get; set; }
        public Guid PayToId { get; set; }
        public Guid CarrierId { get; set; }
        public string IdNumber { get; set; }
        public decimal Freightcost { get; set; }
        public string Source { get; set; }
        public Guid? TransportUdlvId { get; set; }
        public string VehicleColor { get; set; }
        public string VehicleYear { get; set; }
        public string VehicleMake { get; set; }
        public string VehicleModel { get; set; }
        public string VehicleBody { get; set; }
        public string VehiclePlate { get; set; }
        public string VehicleState { get; set; }
        public string TrailerModel { get; set; }
        public string TrailerBody { get; set; }
        public string TrailerPlate { get; set; }
        public string TrailerState { get; set; }
        public int Passengers { get; set; }
        public int NumberOfCars { get; set; }
        public int Tires { get; set; }
        public string Container { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string Contract { get; set; }
        public bool LegalOwner { get; set; }
        public bool PrintPrices { get; set; }
        public string PayToNotes { get; set; }
        public string CarrierNotes { get; set; }
        public string Company { get; set; }
        public string CustomerNumber { get; set; }
        public string IdState { get; set; }
        public string CustomerNote { get; set; }
        public string PayToCompany { get; set; }
        public string PayToNumber { get; set; }
        public string PayToNote { get; set; }
        public string CarrierCompany { get; set; }
        public string TrailerMake { get; set; }
        public decimal TruckGrossWeight { get; set; }
        public decimal TruckTareWeight { get; set; }
        public Guid? VehicleColorId { get; set; }
        public Guid? VehicleMakeId { get; set; }
        public Guid? VehicleModelId { get; set; }
        public Guid? VehicleBodyId { get; set; }
        public Guid? TrailerMakeId { get; set; }
        public Guid? TrailerModelId { get; set; }
        public Guid? TrailerBodyId { get; set; }
        public bool UsePercent { get; set; }
        public string CameraName { get; set; }
        public decimal GrossWeightManual { get; set; }
        public decimal TareWeightManual { get; set; }
        public DateTime? DateClosed { get; set; }
        public string TruckScaleUsed { get; set; }
        public Guid? TruckScaleUsedId { get; set; }
        public Guid? VoidedByUserId { get; set; }
        public DateTime? VoidedDate { get; set; }
        public int AwardBalance { get; set; }
        public int AwardLevel { get; set; }
        public Guid? HomeMenuId { get; set; }
        public Guid YardId { get; set; }
        public string VehicleYearDisplay { get; set; }
        public string VehicleMakeDisplay { get; set; }
        public string VehicleModelDisplay { get; set; }
        public string VehicleBodyDisplay { get; set; }
        public string VehiclePlateDisplay { get; set; }
        public string VehicleStateDisplay { get; set; }

        public string TrailerYearDisplay { get; set; }
        public string TrailerMakeDisplay { get; set; }
        public string TrailerModelDisplay { get; set; }
        public string TrailerBodyDisplay { get; set; }
        public string TrailerPlateDisplay { get; set; }
        public string TrailerStateDisplay { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> TransportType
        {
            get { return _transportType; }
            set { _transportType = value; }
        }

        public bool IsPayticket { get; set; }
        public TicketHeaderStatus TicketStatus { get; set; }
        public string DateDisplay { get; set; }
        public string DateClosedDisplay { get; set; }
        public string DateCreatedDisplay { get; set; }
        /// <summary>
        /// Built from TicketNumber, so it is never empty; the guards that test it together with
        /// TicketNumber == 0 stop only on a zero ticket number.
        /// </summary>
        public string TicketNumberDisplay
        {
            get { return TicketNumber.ToString(); }
        }

        public string NameDisplay { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FilePath { get; set; }

        /// <summary>
        /// Writes through to the selected line item as well as to this model.
        /// CommodityPickerClovedEvent relies on this: after it sets PrintDescription,
        /// SelectedLineItem.PrintDescription already holds the picked text.
        /// </summary>
        public string PrintDescription
        {
            get { return _printDescription; }
            set
            {
                _printDescription = value;
                NotifyChanged("PrintDescription");
                SelectedLineItem.PrintDescription = PrintDescription;
                NotifyChanged("SelectedLineItem");
            }
        }

        /// <summary>
        /// Shows the closing time when DateClosed has a value and the creation time otherwise. For
        /// example, DateClosed at 14:05:30 exactly gives "14:05:30", the TimeSpan.ToString form.
        /// </summary>
        public string TimeIn
        {
            get { return DateClosed.HasValue ? DateClosed.Value.TimeOfDay.ToString() : DateCreated.TimeOfDay.ToString(); }
        }

        public DeliveryVehicleDataViewModel DeliveryVehicle { get; set; }

        public string CommodityCode
        {
            get { return _commodityCode; }
            set
            {
                _commodityCode = value;
                NotifyChanged("CommodityCode");
            }
        }

        /// <summary>
        /// The setter also raises a change for TotalExtendedAmountDisplay, but that string is an
        /// ordinary property that LoadTicketImplementation assigns separately after the total.
        /// </summary>
        public decimal TotalExtendedAmount
        {
            get { return _totalExtendedAmount; }
            set
            {
                _totalExtendedAmount = value;
                NotifyChanged("TotalExtendedAmount");
                NotifyChanged("TotalExtendedAmountDisplay");
            }
        }

        public string TotalExtendedAmountDisplay { get; set; }
        public DateTime Date { get; set; }

        /// <summary>
        /// Selecting a row updates _needsVinEdit, re-evaluates all actions so Edit VIN can turn on
        /// or off, and then notifies the view.
        /// </summary>
        public LineItemDataViewModel SelectedLineItem
        {
            get { return _selectedLineItem; }
            set
            {
                _selectedLineItem = value;
                // A null value is stored, but it skips the VIN flag update and the notifications,
                // so _needsVinEdit keeps the value from the previous row.
                if (_selectedLineItem == null)
                {
                    return;
                }
                _needsVinEdit = _selectedLineItem.NeedsVehicleIdentificationNumber;
                InvalidateAllActions();
                NotifyChanged("SelectedLineItem");
            }
        }

        public ObservableCollection<LineItemDataViewModel> LineItems { get; set; }
        public ViewAction GetCommodityCmd { get; set; }
        public ViewAction GetVehicleCmd { get; set; }

        public Telerik.Reporting.Report Report
        { get; set; }

        public List<TicketReprintDataViewModel> TicketReprintDataSource { get; set; }

        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        /// <summary>
        /// Any exception from the picture viewer is caught and shown as a short notification, so a
        /// failing picture service never escapes this action.
        /// </summary>
        public void DisplayPix()
        {
            try
            {
                Jpegger.ViewPictureByTicketNumber(TicketNumber, YardId);
            }
            catch (Exception)
            {
                Controller.Notification("View Pix unavailable.");
            }
        }

        /// <summary>
        /// Bound through EditCustomerCommand; always edits the ticket's customer and copies the
        /// name, company and ID fields back on save.
        /// </summary>
        private void EditCustomer()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditCustomerClosed;
            Controller.Action("Customer", "EditModal", new { id = CustomerId }, sinks);
        }

        /// <summary>
        /// Two paths, chosen by _isFromUserMenu. Opened from elsewhere, it marks the model as a pay
        /// request, clears the session and closes this view. Opened from the user menu, it first
        /// loads the cash drawer for the ticket's currency and pays from this screen once the
        /// drawer is ready.
        /// </summary>
        private void PayTicket()
        {
            if (!_isFromUserMenu)
            {
                // IsPayticket is set before the session is cleared and the view is closed, so it
                // is already true when the close happens.
                IsPayticket = true;
                var updateRequest = new SaveTicketRequest();
                updateRequest.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
                SessionHelper.PostServiceClearSession(updateRequest, CurrentSession.ModelId, CurrentSession.SessionId);
                Controller.CloseViewForModel(this);
            }
            else
            {
                // The callback receives only a success flag, and HandleLoadCashDrawerResponse goes
                // on to pay only when that flag is true.
                DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse, CurrencyId);
            }
        }

        private void HandleLoadCashDrawerResponse(bool success)
        {
            if (success)
            {
                ProcessPayTicket();
            }
        }

        /// <summary>
        /// Releases this screen's session before opening the payment view, so the payment view is
        /// not working on a ticket that this session still holds.
        /// </summary>
        private void ProcessPayTicket()
        {
            var updateRequest = new SaveTicketRequest();
            updateRequest.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
            SessionHelper.PostServiceClearSession(updateRequest, CurrentSession.ModelId, CurrentSession.SessionId);

            // Opens the TicketPay view for this ticket; nothing in this method waits for its
            // result.
            Controller.Action("TicketPay", "PayTicket", new { ticketId = TicketId });
        }

        /// <summary>
        /// Applies the saved customer's name, company and ID fields to this model; a cancelled or
        /// unsaved edit changes nothing.
        /// </summary>
        private void EditCustomerClosed(Object sender, ViewResultEventArgs args)
        {
            CustomerEditViewModel model = args.ViewResult.Model as CustomerEditViewModel;

            if (model != null && model.IsSaved)
            {
                FirstName = model.FirstName;
                LastName = model.LastName;
                Company = model.Company;
                IdNumber = model.IdNumber;
                IdState = model.IdState;
                // An empty property name in a WPF property-change notification tells bindings that
                // every property may have changed, so all the copied fields refresh at once.
                NotifyChanged("");
            }
        }

        /// <summary>
        /// Service wrapper pattern, repeated for each call below. The result is cast with 'as', so
        /// a null reply or a reply of another type both become null, and that null is replaced by
        /// ServiceHelper.PopulateNullResponse so the callers can read Success without a null check.
        /// </summary>
        static GetPaymentMethodFromReceiptNumberResponse GetPaymentMethodFromReceiptNumber(GetPaymentMethodFromReceiptNumberRequest request)
        {
            var helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService, BaseResponse>(service => service.GetPaymentMethodFromReceiptNumber(request)) as GetPaymentMethodFromReceiptNumberResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetPaymentMethodFromReceiptNumberResponse>();
            }

            return response;
        }

        /// <summary>
        /// Looks up the payment method, amount and date paid for SelectedReceiptNumber at the
        /// station's yard (YardOptions.YardId, not the ticket's YardId), then prints from the reply
        /// or shows its failure text.
        /// </summary>
        private void SetPaymentMethod()
        {
            AsyncWorker.Execute(() => GetPaymentMethodFromReceiptNumber(new GetPaymentMethodFromReceiptNumberRequest
                                                                                  {
                                                                                      YardId = YardOptions.YardId,
                                                                                      ReceiptNumber = SelectedReceiptNumber
                                                                                  }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            ReprintReceipt(response.PaymentMethod, response.AmountPaid, response.DatePaid);
                                        }
                                        else
                                        {
                                            MessageBoxHelper.ShowError(response.FailureInformation);
                                        }
                                    }, this);
        }

        /// <summary>
        /// Guards run in this order: a zero ticket number returns silently; a missing receipt
        /// selection shows a notification; an invoice payment is handed to PrintInvoice; a Hold
        /// from the rules stops silently. After that, a missing report template or receipt printer
        /// shows a message.
        /// </summary>
        private void ReprintReceipt(PaymentMethod paymentMethod, decimal amountPaid, DateTime paidDate)
        {
            // Since TicketNumberDisplay is never empty, this stops only when TicketNumber is 0, as
            // before any ticket has been mapped in.
            if (string.IsNullOrEmpty(TicketNumberDisplay) || TicketNumber == 0)
            {
                return;
            }

            // SelectedReceiptNumber is null when the loaded ticket had no non-null receipt
            // numbers, because LoadTicketImplementation then sets it from an empty list.
            if (SelectedReceiptNumber == null)
            {
                Controller.Notification("Select a Receipt Number");
                return;
            }

            // This check comes before the rule evaluation, so for invoices the rules run inside
            // PrintInvoice instead, and PrintInvoice gets a receipt number that is known not to be
            // null.
            if (paymentMethod == PaymentMethod.Invoice)
            {
                PrintInvoice();
                return;
            }

            TicketInformation ticketInformation = new TicketInformation();

            Mapper.Map(this, ticketInformation);
            // Rules are evaluated against a TicketInformation filled from this model, and a Hold
            // result stops the print without any message.
            var rule = RulesHelper.EvaluateRules(RuleEventType.ProcessToCompletion, ticketInformation);
            if (rule.StatusLevel == RuleEvaluationStatus.Hold)
            {
                return;
            }

            // Joins the messages of the rules marked for documents, each followed by a newline.
            // For example, two rules with messages "A" and "B" give "A", newline, "B", newline;
            // with no such rules the disclaimer is an empty string.
            var message = rule.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Documents)).
                                  Aggregate(string.Empty, (current, item) => current + (item.RuleMessage + Environment.NewLine));

            // The template and printer checks come after the rules and before the check-cashing
            // lookup, so a missing template or printer means no lookup is made.
            Guid? reportId = ComputerSettings.CashierReceiptReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No receipt form template selected to print");
                return;
            }

            string receiptPrinterPath = ComputerSettings.CashierReceiptPrinter;
            if ((receiptPrinterPath == null) || (string.IsNullOrEmpty(receiptPrinterPath)))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid");
                return;
            }

            int myReceiptNumber;
            _barcode = "0";


            // The EzCash lookup is only attempted for check payments when direct EzCash is off and
            // the receipt number parses as an int. A barcode replaces _barcode only when the
            // response is successful and marked as a reprint. Otherwise the field stays "0", the
            // value set just above.
            if (((paymentMethod == PaymentMethod.Check) && (!ComputerSettings.EzCashDirectEnabled)) && int.TryParse(SelectedReceiptNumber, out myReceiptNumber))
            {
                var ezCashResponse = Jpegger.EzCash(myReceiptNumber, amountPaid, paidDate);

                if (ezCashResponse.Success && ezCashResponse.Reprint)
                {
                    // _barcode is set back to "0" before each reprint, so a barcode fetched for
                    // one receipt does not carry over to later reprints from this screen.
                    _barcode = ezCashResponse.Barcode;
                }
            }

            // The Yard parameter uses the ticket's YardId and falls back to the station's
            // YardOptions.YardId when the ticket has Guid.Empty. TicketNumbers is sent as a string
            // list holding this single ticket number.
            List<ReportParameterViewModel> parameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                        {
                            ParameterName = "ReceiptNumber",
                            TextValue = SelectedReceiptNumber,
                            IsFilter = true,
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Printer",
                            TextValue = receiptPrinterPath,
                            Text1 = "receipt",
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "IsReprint",
                            BoolValue = true,
                            ParameterType = ReportParameterControlTypes.Boolean
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "TicketNumbers",
                            TextValue = TicketNumber.ToString(),
                            ParameterType = ReportParameterControlTypes.StringList
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "MobileSignature",
                            BoolValue = ComputerSettings.MobileSignatureEnabled,
                            ParameterType = ReportParameterControlTypes.Boolean
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Disclaimer",
                            TextValue = message,
                            ParameterType = ReportParameterControlTypes.Notes
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Yard",
                            GuidValue = (YardId == Guid.Empty) ? YardOptions.YardId : YardId,
                            ParameterType = ReportParameterControlTypes.Text,
                            IsFilter = true
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "YardMemo",
                            TextValue = YardOptions.YardMemo,
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Barcode",
                            TextValue = _barcode,
                            ParameterType = ReportParameterControlTypes.Text
                        },
                };

            // Hands the chosen template and parameters to Helper.PreviewReportByIdPopUp; the
            // printer name travels as the "Printer" parameter, tagged "receipt" in Text1.
            Helper.PreviewReportByIdPopUp(reportId.Value, parameters);
        }

        /// <summary>
        /// Reached only from ReprintReceipt for invoice payments. When InvoiceIsPrint is off it
        /// returns without any message; otherwise it checks the template and printer, then the
        /// rules, and sends IsReprint as false.
        /// </summary>
        private void PrintInvoice()
        {
            // Unlike ReprintReceipt, the configuration checks here come before the rules, so a
            // missing template or printer is reported even when the rules would hold the ticket.
            if (!ComputerSettings.InvoiceIsPrint)
            {
                return;
            }

            Guid? reportId = ComputerSettings.InvoiceReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No receipt form template selected to print");
                return;
            }

            string receiptPrinterPath = ComputerSettings.InvoicePrinter;
            if ((receiptPrinterPath == null) || (string.IsNullOrEmpty(receiptPrinterPath)))
            {
                MessageBoxHelper.Show("Printer configuration for Invoice is invalid");
                return;
            }

            TicketInformation ticketInformation = new TicketInformation();

            Mapper.Map(this, ticketInformation);
            var rule = RulesHelper.EvaluateRules(RuleEventType.ProcessToCompletion, ticketInformation);

            if (rule.StatusLevel == RuleEvaluationStatus.Hold)
            {
                return;
            }

            var message = rule.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Documents)).
                                                  Aggregate(string.Empty, (current, item) => current + (item.RuleMessage + Environment.NewLine));

            // The seal image is loaded only when UseUserSeal is on; otherwise the UserSeal
            // parameter carries null.
            byte[] imageSignature = null;
            if (ComputerSettings.UseUserSeal)
            {
                imageSignature = Helper.LoadUserSeal();
            }

            // SelectedReceiptNumber is not null here, because ReprintReceipt returns before
            // calling this method when it is null. NumberPrintCopies is passed as text from
            // InvoicePrintCopies.
            List<ReportParameterViewModel> parameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                        {
                            ParameterName = "ReceiptNumber",
                            TextValue = SelectedReceiptNumber.ToString(),
                            IsFilter = true,
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Printer",
                            TextValue = receiptPrinterPath,
                            Text1 = "invoice",
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "IsReprint",
                            BoolValue = false,
                            ParameterType = ReportParameterControlTypes.Boolean
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "TicketNumber",
                            TextValue = TicketNumber.ToString(),
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "NumberPrintCopies",
                            TextValue = ComputerSettings.InvoicePrintCopies.ToString(),
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Disclaimer",
                            TextValue = message,
                            ParameterType = ReportParameterControlTypes.Notes
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Yard",
                            GuidValue = (YardId == Guid.Empty) ? YardOptions.YardId : YardId,
                            ParameterType = ReportParameterControlTypes.Text,
                            IsFilter = true
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "YardMemo",
                            TextValue = YardOptions.YardMemo,
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "UserSeal",
                            ImageValue = imageSignature,
                            ParameterType = ReportParameterControlTypes.Image,
                        },
                };

            Helper.PreviewReportByIdPopUp(reportId.Value, parameters);
        }

        /// <summary>
        /// Reprints the scale purchase ticket. It follows the same flow as the receipt: a zero
        /// ticket number returns silently, a Hold from the rules stops silently, and a missing
        /// template or printer shows a message. The report is filtered by both ticket number and
        /// ticket head id.
        /// </summary>
        private void ReprintTicket()
        {
            if (string.IsNullOrEmpty(TicketNumberDisplay) || TicketNumber == 0)
            {
                return;
            }
            TicketInformation ticketInformation = new TicketInformation();
            Mapper.Map(this, ticketInformation);
            // The TicketInformation built here is reused below: ArePricesIncluded reads its
            // PrintPrices after mapping, not this model's PrintPrices directly.
            var rule = RulesHelper.EvaluateRules(RuleEventType.ProcessToCompletion, ticketInformation);
            if (rule.StatusLevel == RuleEvaluationStatus.Hold)
            {
                return;
            }
            var message = rule.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Documents)).
                                                  Aggregate(string.Empty, (current, item) => current + (item.RuleMessage + Environment.NewLine));

            // The ticket form and printer come from the ScalePurchaseTicket settings, while the
            // copy count further down comes from CashierReceiptPrintCopies.
            Guid? reportId = ComputerSettings.ScalePurchaseTicketReportId;
            if (!reportId.HasValue)
            {
                MessageBoxHelper.Show("No ticket form template configured");
                return;
            }

            string receiptPrinterPath = ComputerSettings.ScalePurchaseTicketPrinter;
            if ((receiptPrinterPath == null) || (string.IsNullOrEmpty(receiptPrinterPath)))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid");
                return;
            }

            // TicketNumbers is sent here as Text with IsFilter set, unlike the receipt, which
            // sends a StringList; TicketHeadId adds a Guid filter on TicketId.
            List<ReportParameterViewModel> parameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                        {
                            ParameterName = "TicketNumbers",
                            TextValue = TicketNumber.ToString(),
                            IsFilter = true,
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "IsReprint",
                            BoolValue = true,
                            ParameterType = ReportParameterControlTypes.Boolean
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "TicketHeadId",
                            GuidValue = TicketId,
                            IsFilter = true,
                            ParameterType = ReportParameterControlTypes.Guid
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Printer",
                            TextValue = receiptPrinterPath,
                            Text1 = "scaleticket",
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "MobileSignature",
                            BoolValue = ComputerSettings.MobileSignatureEnabled,
                            ParameterType = ReportParameterControlTypes.Boolean
                        },                    
                    new ReportParameterViewModel
                        {
                            ParameterName = "Disclaimer",
                            TextValue = message,
                            ParameterType = ReportParameterControlTypes.Notes
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "Yard",
                            GuidValue = YardId == Guid.Empty? YardOptions.YardId : YardId,
                            ParameterType = ReportParameterControlTypes.Text,
                            IsFilter = true
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "YardMemo",
                            TextValue = YardOptions.YardMemo,
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "NumberPrintCopies",
                            TextValue = ComputerSettings.CashierReceiptPrintCopies.ToString(),
                            ParameterType = ReportParameterControlTypes.Text
                        },
                    new ReportParameterViewModel
                        {
                            ParameterName = "ArePricesIncluded",
                            BoolValue = ticketInformation.PrintPrices,
                            ParameterType = ReportParameterControlTypes.Boolean
                        }
                };
            Helper.PreviewReportByIdPopUp(reportId.Value, parameters);
        }

        private void LoadReportFromDisk()
        {

            var readerSettings = new System.Xml.XmlReaderSettings { IgnoreWhitespace = true };
            using (var reader = System.Xml.XmlReader.Create(FilePath, readerSettings))
            {
                var xmlSerializer = new Telerik.Reporting.XmlSerialization.ReportXmlSerializer();
                Report = (Telerik.Reporting.Report)xmlSerializer.Deserialize(reader);
            }

            var objectDataSource = new ObjectDataSource
            {
                DataSource = typeof(TicketReprintReportModel),
                DataMember = "GetTicketHeaderData"
            };

            Report.DataSource = objectDataSource;

            var items = Report.Items.Find("table1", true);
            foreach (var item in items)
            {
                var table = item as Table;
                if (table != null)
                    table.DataSource = objectDataSource;
            }

            Report.ReportParameters["TicketId"].Value = Id.ToString();
        }

        /// <summary>
        /// A non-empty PrintDescription on the selected line item serves as the sign that a row is
        /// chosen, because SelectedLineItem starts as an empty instance rather than null.
        /// </summary>
        private void GetCommodity()
        {
            if (string.IsNullOrEmpty(SelectedLineItem.PrintDescription))
            {
                Controller.Notification("Select a Line Item");
                return;
            }
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += CommodityPickerClovedEvent;
            Controller.Action("Buy", "CommodityPicker", null, sinks);
        }

        /// <summary>
        /// Applies the picked commodity. A cancelled picker, a model of another type, or a picker
        /// with no CommodityDetails changes nothing.
        /// </summary>
        public void CommodityPickerClovedEvent(Object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CommodityPickerViewModel;

            if (model == null || model.IsCancel)
            {
                return;
            }
            if (model.CommodityDetails == null)
            {
                return;
            }

            // The PrintDescription setter already pushes the description into SelectedLineItem, so
            // the check below tests the picked description. The block runs whenever the picked
            // commodity has a non-empty description and is skipped when it is empty.
            PrintDescription = model.CommodityDetails.PrintDescription;
            CommodityCode = model.CommodityDetails.Code;

            // The commodity Id and Code are written only inside this block, so a picked commodity
            // with an empty description changes the description and this model's CommodityCode,
            // but not the line item's Commodity.
            if (!string.IsNullOrEmpty(SelectedLineItem.PrintDescription))
            {
                SelectedLineItem.Commodity.Id = model.CommodityDetails.Id;
                SelectedLineItem.Commodity.Code = model.CommodityDetails.Code;
                SelectedLineItem.PrintDescription = model.CommodityDetails.PrintDescription;
                SelectedLineItem.CommodityDescription = model.CommodityDetails.PrintDescription;
                SelectedLineItem.Commodity.PrintDescription = model.CommodityDetails.PrintDescription;
            }
            NotifyChanged("SelectedLineItem");
        }

        /// <summary>
        /// DeliveryVehicle is refreshed from this model's current values before the editor opens,
        /// so the editor starts from what the ticket shows now.
        /// </summary>
        private void ShowVehicleInfoView()
        {
            var sinks = new ViewResultEventSinks();

            Mapper.Map(this, DeliveryVehicle);
            sinks.ViewClosed += EditVehicleViewModelClosed;
            Controller.Action("Buy", "EditVehicle", new { transportationInfo = DeliveryVehicle }, sinks);
        }

        /// <summary>
        /// Copies the vehicle and trailer chosen in the editor back to this model; a cancelled
        /// editor, or a model of another type, changes nothing.
        /// </summary>
        private void EditVehicleViewModelClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as EditVehicleViewModel;

            if(model != null && !model.IsCancel)
            {
                // A vehicle counts as chosen only when it exists and has a non-empty Id. Missing
                // nullable Ids become Guid.Empty and missing text becomes an empty string, so no
                // field is left null.
                if (model.Model != null && model.Model.SelectedVehicle != null && model.Model.SelectedVehicle.Id != Guid.Empty)
                {
                    var vehicle = model.Model.SelectedVehicle;
                    VehicleId = vehicle.Id;
                    VehicleModelId = vehicle.ModelId ?? Guid.Empty;
                    VehicleMakeId = vehicle.MakeId ?? Guid.Empty;
                    VehicleColorId = vehicle.ColorId ?? Guid.Empty;
                    VehicleBodyId = vehicle.BodyId ?? Guid.Empty;
                    VehicleColor = vehicle.Color ?? "";
                    VehicleYear = vehicle.Year ?? "";
                    VehicleMake = vehicle.Make ?? "";
                    VehicleModel = vehicle.Model ?? "";
                    VehicleBody = vehicle.Body ?? "";
                    VehiclePlate = vehicle.Plate ?? "";
                    VehicleState = vehicle.State ?? "";
                }
                else
                {
                    // With no vehicle chosen, every vehicle field is cleared, which removes the
                    // vehicle from the ticket rather than keeping the old one.
                    VehicleId = Guid.Empty;
                    VehicleModelId = Guid.Empty;
                    VehicleMakeId = Guid.Empty;
                    VehicleColorId = Guid.Empty;
                    VehicleBodyId = Guid.Empty;
                    VehicleColor = string.Empty;
                    VehicleYear = string.Empty;
                    VehicleMake = string.Empty;
                    VehicleModel = string.Empty;
                    VehicleBody = string.Empty;
                    VehiclePlate = string.Empty;
                    VehicleState = string.Empty;
                }

                // Same rule for the trailer, which has no color or year fields; with no trailer
                // chosen, every trailer field is cleared.
                if (model.Model != null && model.Model.SelectedTrailer != null && model.Model.SelectedTrailer.Id != Guid.Empty)
                {
                    var trailer = model.Model.SelectedTrailer;
                    TrailerId = trailer.Id;
                    TrailerBodyId = trailer.BodyId ?? Guid.Empty;
                    TrailerModelId = trailer.ModelId ?? Guid.Empty;
                    TrailerMakeId = trailer.MakeId ?? Guid.Empty;
                    TrailerMake = trailer.Make ?? "";
                    TrailerModel = trailer.Model ?? "";
                    TrailerBody = trailer.Body ?? "";
                    TrailerPlate = trailer.Plate ?? "";
                    TrailerState = trailer.State ?? "";
                }
                else
                {
                    TrailerId = Guid.Empty;
                    TrailerModelId = Guid.Empty;
                    TrailerMakeId = Guid.Empty;
                    TrailerBodyId = Guid.Empty;
                    TrailerMake = string.Empty;
                    TrailerModel = string.Empty;
                    TrailerBody = string.Empty;
                    TrailerPlate = string.Empty;
                    TrailerState = string.Empty;
                }
                // Notifications go out only for the text fields the view shows; the Id properties
                // change without a notification.
                NotifyChanged("VehicleColor");
                NotifyChanged("VehicleYear");
                NotifyChanged("VehicleMake");
                NotifyChanged("VehicleModel");
                NotifyChanged("VehicleBody");
                NotifyChanged("VehiclePlate");
                NotifyChanged("VehicleState");

                NotifyChanged("TrailerMake");
                NotifyChanged("TrailerModel");
                NotifyChanged("TrailerBody");
                NotifyChanged("TrailerPlate");
                NotifyChanged("TrailerState");
            }
        }

        private void ReCalculateTicket()
        {
            TotalExtendedAmount = 0;
            foreach (var item in LineItems)
            {
                TotalExtendedAmount += item.ExtendedAmount;
            }
        }

        static GetTransportTypesResponse GetTransportTypes(GetTransportTypesRequest request)
        {
            var helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService, BaseResponse>(service => service.GetTransportTypes(request)) as GetTransportTypesResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTransportTypesResponse>();
            }

            return response;
        }

        /// <summary>
        /// Fills TransportType from the service and only then loads the ticket. If this request
        /// fails, the error is shown, the ticket is never requested, and _isLoaded stays false, so
        /// the actions gated on it stay disabled.
        /// </summary>
        private void GetTypes(Guid ticketId)
        {
            AsyncWorker.Execute(() => GetTransportTypes(
                new GetTransportTypesRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var item in response.TransportTypes)
                        {
                            // Each type is appended to the existing collection and keeps only its
                            // Id and CodeValue.
                            TransportType.Add(new UserDefinedComboListViewModel { Id = item.Id, CodeValue = item.CodeValue });
                        }
                        LoadTicket(ticketId);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, null);
        }

        /// <summary>
        /// Stores whether the current user holds the Unlock_Ticket role, passing the enum's integer
        /// value to the permission lookup.
        /// </summary>
        private void LoadRolePermissions()
        {
            _canUnlock = Helper.LoadRolePermission((int)RoleType.Unlock_Ticket);
        }

        static GetTicketWithReceiptsResponse GetTicketWithReceipts(GetTicketWithReceiptsRequest request)
        {
            ServiceHelper helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService, BaseResponse>(service => service.GetTicketWithReceipts(request)) as GetTicketWithReceiptsResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketWithReceiptsResponse>();
            }

            return response;
        }

        /// <summary>
        /// Requests the ticket with its receipt numbers and passes the current session for this
        /// ticket id. On failure the error is shown unless the reply sets SuppressMessage.
        /// </summary>
        private void LoadTicket(Guid id)
        {
            AsyncWorker.Execute(() => GetTicketWithReceipts(
            new GetTicketWithReceiptsRequest { Id = id, CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this) }),
            response =>
            {
                if (response.Success)
                {
                    LoadTicketImplementation(response);
                }
                else
                {
                    if (!response.SuppressMessage)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
            }, this);
        }

        private void AdminOverrideClose(Object parameter, ViewResultEventArgs args)
        {
            var oldResponse = parameter as GetTicketWithReceiptsResponse;

            if (oldResponse == null)
            {
                return;
            }
            var model = args.ViewResult.Model as OverrideViewModel;

            if (model == null)
            {
                return;
            }
            if (model.Permission)
            {
                var newResponse = new GetTicketWithReceiptsResponse();
                Mapper.Map(oldResponse, newResponse);

                LockTicket(oldResponse.Ticket.Id);
                LoadTicketImplementation(newResponse);
            }
            else
            {
                Controller.Notification("Ticket could not be unlocked.");
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Fills the whole model from a successful reply. Setting _isLoaded and invalidating the
        /// actions comes last, so no gated action can run against a half-filled model.
        /// </summary>
        private void LoadTicketImplementation(GetTicketWithReceiptsResponse response)
        {
            // The reply's ticket is mapped onto this model first, so the date, name and id
            // properties read below come from the loaded ticket.
            Mapper.Map(response.Ticket, this);
            // Null receipt numbers are skipped. Each kept number is appended with a trailing
            // space, so "R1" and "R2" give "R1 R2 " (the display starts as null, and appending to
            // null in C# yields just the added text).
            foreach (var item in response.ReceiptNumbers.Where(r => r != null))
            {
                ReceiptNumbers.Add(item);
                ReceiptNumberDisplay += item + " ";
            }

            // FirstOrDefault leaves the selection null when no receipt numbers remain, and
            // ReprintReceipt then asks the user to select one.
            SelectedReceiptNumber = ReceiptNumbers.FirstOrDefault();
            // Short date plus TimeSpan text; for example, 3 March at 14:05:30 exactly shows the
            // culture's short date followed by "14:05:30". DateClosedDisplay is set only when the
            // ticket has a closing date.
            DateCreatedDisplay = DateCreated.ToShortDateString() + " " + DateCreated.TimeOfDay.ToString();
            if (DateClosed.HasValue)
            {
                DateTime d = DateClosed.Value;
                var time = d.TimeOfDay.ToString();
                DateClosedDisplay = d.ToShortDateString() + " " + time;
            }

            NameDisplay = LastName + ", " + FirstName;

            // With no line items in the reply, the total keeps its previous value, which is 0 on a
            // first load.
            if (response.Ticket.LineItems != null)
                TotalExtendedAmount = response.Ticket.LineItems.Sum(l => l.ExtendedAmount);

            // Rounds to two places with the decimal default, round-half-to-even, before currency
            // formatting. For example, 12.345 becomes 12.34 and, under en-US, shows as "$12.34".
            TotalExtendedAmountDisplay = Math.Round(TotalExtendedAmount, 2).ToString("c", System.Globalization.CultureInfo.CurrentCulture);
            // A new collection replaces any earlier one. Each line item and its commodity are
            // mapped separately, and CommodityDescription is taken from the commodity's
            // PrintDescription.
            LineItems = new ObservableCollection<LineItemDataViewModel>();
            if (response.Ticket.LineItems != null) 
                foreach (LineItemInformation item in response.Ticket.LineItems)
                {
                    LineItemDataViewModel li = new LineItemDataViewModel();
                    Mapper.Map(item, li);
                    Mapper.Map(item.Commodity, li.Commodity);
                    li.CommodityDescription = li.Commodity.PrintDescription;
                    LineItems.Add(li);
                }

            _isLoaded = true;
            InvalidateAllActions();
            NotifyChanged("");
        }

        /// <summary>
        /// Line items are saved one at a time before the header. A failed item save shows its
        /// error, but the loop continues and the header is still sent.
        /// </summary>
        private void UpdatePaidTicket()
        {
            foreach (var item in LineItems)
            {
                SaveLineItem(item);
            }
            // The header save runs after every item call has returned, because SaveLineItem calls
            // the service directly rather than through AsyncWorker.
            UpdateTicket();
        }

        /// <summary>
        /// Builds and sends one line-item save. A null argument falls back to SelectedLineItem, and
        /// every request is logged with the VehicleIdentificationChanged status.
        /// </summary>
        private void SaveLineItem(LineItemDataViewModel lineitem)
        {
            LineItemInformation item = new LineItemInformation();

            if (lineitem != null)
            {
                Mapper.Map(lineitem, item);
                Mapper.Map(lineitem.Commodity, item.Commodity);

                // Only deductions marked IsEdited go into the request; unedited deductions are
                // left out.
                foreach (var d in lineitem.ItemDeductions.Where(d => d.IsEdited))
                {
                    LineItemDeductionInformation lineItemDeduction = new LineItemDeductionInformation();
                    Mapper.Map(d, lineItemDeduction);

                    item.LineItemDeduction.Add(lineItemDeduction);
                }
            }
            else
            {
                Mapper.Map(SelectedLineItem, item);
                Mapper.Map(SelectedLineItem.Commodity, item.Commodity);

                foreach (var d in SelectedLineItem.ItemDeductions.Where(d => d.IsEdited))
                {
                    LineItemDeductionInformation lineItemDeduction = new LineItemDeductionInformation();
                    Mapper.Map(d, lineItemDeduction);

                    item.LineItemDeduction.Add(lineItemDeduction);
                }
            }

            var request = new SaveTicketItemRequest
                              {
                                  TicketHeadId = TicketId,
                                  TicketItem = item,
                                  TicketItemLogStatus = TicketItemLogStatus.VehicleIdentificationChanged,
                                  CurrentSession = SessionHelper.ProcessSession(CurrentSession, TicketId, this)
                              };

            // A blocking call that returns the reply to this method. Errors are shown unless the
            // reply sets SuppressMessage.
            var response = SaveTicketItem(request);
            if (!response.Success && !response.SuppressMessage)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        static SaveTicketItemResponse SaveTicketItem(SaveTicketItemRequest request)
        {
            var helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService, BaseResponse>(service => service.SaveTicketItem(request)) as SaveTicketItemResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTicketItemResponse>();
            }

            return response;
        }

        static SaveTicketHeadResponse SaveTicketHead(SaveTicketHeadRequest request)
        {
            var helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService, BaseResponse>(service => service.SaveTicketHead(request)) as SaveTicketHeadResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTicketHeadResponse>();
            }

            return response;
        }

        /// <summary>
        /// Sends the header together with every line item and its commodity; deductions are not
        /// part of this request. A successful save closes the view, which in turn runs the Closed
        /// handler.
        /// </summary>
        private void UpdateTicket()
        {
            TicketInformation ticketInfo = new TicketInformation();
            Mapper.Map(this, ticketInfo);
            // The station's yard replaces whatever yard was mapped from the model, so the header
            // is saved under YardOptions.YardId.
            ticketInfo.YardId = YardOptions.YardId;
            foreach (var item in LineItems)
            {
                LineItemInformation li = new LineItemInformation();

                Mapper.Map(item, li);
                Mapper.Map(item.Commodity, li.Commodity);
                ticketInfo.LineItems.Add(li);
            }
            AsyncWorker.Execute(() => SaveTicketHead(new SaveTicketHeadRequest { Ticket = ticketInfo, CurrentSession = SessionHelper.ProcessSession(CurrentSession, ticketInfo.Id, this) }),
                response =>
                {
                    if (response.Success)
                    {
                        // Closing here triggers the Closed handler, which clears the session
                        // unless _leaveLocked is set.
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        if (!response.SuppressMessage)
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }
                }, this);
        }

        static UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
        {
            var helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService, BaseResponse>(service => service.UnlockTicket(request)) as UnlockTicketResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UnlockTicketResponse>();
            }

            return response;
        }

        private void UnlockTicket(Guid ticketId)
        {
            AsyncWorker.Execute(() => UnlockTicket(new     UnlockTicketRequest { TicketId = ticketId }),
            response =>
            {
                if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, null);
        }

        static LockTicketResponse LockTicket(LockTicketRequest request)
        {
            ServiceHelper helper = new ServiceHelper();

            var response = helper.Call<IBackOfficeService, BaseResponse>(service => service.LockTicket(request)) as LockTicketResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<LockTicketResponse>();
            }

            return response;
        }

        private void LockTicket(Guid ticketId)
        {
            AsyncWorker.Execute(() => LockTicket(new LockTicketRequest { TicketId = ticketId }),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, null);
        }

        /// <summary>
        /// Captures document images from the configured document camera into the "Images" table,
        /// keyed by TicketId, for tickets with a non-zero number. A false return from the capture
        /// shows a message.
        /// </summary>
        private void SaveDocScans()
        {
            if (string.IsNullOrEmpty(TicketNumberDisplay) || TicketNumber == 0)
            {
                return;
            }

            // The customer name joins first and last name with no space, so "Sam" and "Lee" give
            // "SamLee". If either name is empty, Company is used instead.
            var captureInformation = new JpeggerCameraCaptureInformation
                {
                    SpecifyJpeggerTable = "Images",
                    ReferenceId = TicketId,
                    CameraName = ComputerSettings.DocumentCamera,
                    IpAddress = YardOptions.JpeggerIpAddress,
                    IpPort = YardOptions.JpeggerIpPort,
                    TicketNumber = Convert.ToInt64(TicketNumber).ToString(),
                    Location = YardOptions.JpeggerLocationCode,
                    EventCode = "DOCUMENT SCAN",
                    CustomerName = (!String.IsNullOrEmpty(FirstName) && !String.IsNullOrEmpty(LastName)) ? FirstName + LastName : Company
                };

            if (!Jpegger.JpeggerCamera(captureInformation))
            {
                MessageBoxHelper.Show("Jpegger Camera Capture failed.");
            }
        }

        private void ScanLicense()
        {
            if (string.IsNullOrEmpty(TicketNumberDisplay) || TicketNumber == 0)
            {
                return;
            }

            var captureInformation = new JpeggerCameraCaptureInformation
            {
                CameraName = ComputerSettings.IdentificationCamera,
                ReferenceId = CustomerId,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                CustomerNumber = CustomerNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "LICENSE SCAN",
                SpecifyJpeggerTable = "cust_certs",
                CustomerFirstName = FirstName,
                CustomerLastName = LastName,
                CertificateDescription = Description
            };

            if (!Jpegger.JpeggerCameraScan(captureInformation))
            {
                MessageBoxHelper.Show("Jpegger Camera Capture failed.");
            }
        }

        /// <summary>
        /// Opens the manual capture view with the same picture service address, location, ticket
        /// number and name rule as SaveDocScans, but with Description as the event code.
        /// </summary>
        private void ManualPictures()
        {
            if (string.IsNullOrEmpty(TicketNumberDisplay) || TicketNumber == 0)
            {
                return;
            }
            Controller.Action("Buy", "ManualCameraCapture", new { capturedata = new JpeggerCameraCaptureInformation
                {
                    IpAddress = YardOptions.JpeggerIpAddress,
                    ReferenceId = TicketId,
                    IpPort = YardOptions.JpeggerIpPort,
                    TicketNumber = Convert.ToInt64(TicketNumber).ToString(),
                    Location = YardOptions.JpeggerLocationCode,
                    EventCode = Description,
                    CustomerName = (!String.IsNullOrEmpty(FirstName) && !String.IsNullOrEmpty(LastName)) ? FirstName + LastName : Company
                } });
        }
    }
}
