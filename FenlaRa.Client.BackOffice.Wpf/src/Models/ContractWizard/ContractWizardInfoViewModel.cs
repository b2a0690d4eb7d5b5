/*
 * Backs the information page of a contract wizard. It shows localized labels, lets the user pick
 * bill-to, ship-to, ship-from and carrier customers, a booking and a container through lookup
 * views, takes a tare weight from a scale, and saves the contract together with its shipment. The
 * constructor takes Contract and Shipment from the data model, starts an asynchronous load of the
 * combo lists, and wires each command to a lookup or scale method. Each lookup opens a view
 * through Controller.Action, and a ViewClosed handler copies the selection into Contract or
 * Shipment. When the wizard calls Update, SaveData copies contract-level settings onto the
 * shipment, maps both into service objects and saves them in one synchronous service call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    /// <summary>
    /// Wizard page of type Information. IsValid requires five ids on Contract, CanSkip always
    /// returns false, and Update saves through the back-office service.
    /// </summary>
    public class ContractWizardInfoViewModel : ContractWizardPageViewModelBase, IViewModelExtended
    {
        public ContractWizardInfoViewModel(ContractWizardInfoDataModel info) : base(info)
        {
            // Contract and Shipment are assigned before LoadComboLists runs, because its
            // completion callback writes SelectedUnit, SelectedPaymentTerm and
            // SelectedContractType onto Contract and would otherwise find it null.
            Contract = info.Contract;
            Shipment = info.Shipment;
            LoadComboLists();

            // Every command is built the same way: its caption is looked up in
            // TextOptions.TextList by binding code, and its delegate ignores both of its
            // arguments. The four customer lookups share the ActionSelect caption.
            BillToCustomerSearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActionSelect).Text,
                false,
                (a, o) => GetBillToCustomer());

            CarrierCustomerSearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActionSelect).Text,
                false,
                (a, o) => GetCarrierCustomer());

            ShipFromCustomerSearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActionSelect).Text,
                false,
                (a, o) => GetShipFromCustomer());

            ShipToCustomerSearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActionSelect).Text,
                false,
                (a, o) => GetShipToCustomer());

            // Booking search uses the ActionSearch caption, the container search uses
            // ActionContainer, and the tare weight command uses ActionScale.
            BookingSearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActionSearch).Text,
                false,
                (a, o) => GetBooking());

            ContainerSearchCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActionContainer).Text,
                false,
                (a, o) => GetContainer());

            // Only the tare style is wired to a command on this page, so the Gross_Weight branch
            // of GetScaleInputValue is never reached from here.
            TareWeightCmd = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActionScale).Text,
                false,
                (a, o) => GetScaleInput(ScaleStyle.Tare_Weight));

        }

        #region Interface

        /// <summary>
        /// Each label property searches TextOptions.TextList on every read. First throws
        /// InvalidOperationException when no entry has the requested binding code, so a missing
        /// text entry fails at binding time rather than showing an empty label.
        /// </summary>
        public string UnitsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Units).Text;
        /// <summary>
        /// Appends " #" to the shipment number text. ShipmentDisplay reads the same entry without
        /// the suffix.
        /// </summary>
        public string ShipmentNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentNumber).Text + " #";
        public string VehicleNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VehicleNumber).Text;
        public string NameDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Name).Text;
        public string DescriptionDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text;
        public string Address1Display => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Address1).Text;
        public string ContractDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Contract).Text;
        public string ContractInfoDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractInformation).Text;
        public string ContractNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractNumber).Text;
        public string ContractTypeDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractType).Text;
        public string ContractDateDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractDate).Text;
        public string ShipWeightDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipWeight).Text;
        public string CompanyDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Company).Text;
        public string CityDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text;
        public string StateDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text;
        public string ZipDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text;
        /// <summary>
        /// Joins three separate lookups with single spaces. If the texts are "City", "State" and
        /// "Zip", the result is "City State Zip".
        /// </summary>
        public string CityStateZipDisplay => CityDisplay + " " + StateDisplay + " " + ZipDisplay;
        public string CountryDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Country).Text;
        public string OrderNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderNumber).Text;
        public string ContactDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Contact).Text;
        public string ShipViaDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipVia).Text;
        public string FreightOnBoardDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightOnBoard).Text;
        public string CarrierDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Carrier).Text;
        public string BillOfLadingDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillOfLading).Text;
        public string FreightTermsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FreightTerms).Text;
        public string InvoiceOnMillDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnMill).Text;
        public string InvoiceOnShipDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InvoiceOnShip).Text;
        public string ShipmentsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text;
        public string ShipLooseDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipLoose).Text;
        public string ShipPackedDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipPacked).Text;
        public string InventoryTagsPrintDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintTags).Text;
        public string ItemDescriptionDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ItemDescription).Text;
        public string TagDescriptionDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagDescription).Text;
        public string ContractDescriptionDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContractDescription).Text;
        public string MaterialDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Material).Text;
        public string PriceDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Price).Text;
        public string WeightDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Weight).Text;
        public string ExtendedDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Extended).Text;
        public string OverallValueDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OverallValue).Text;
        public string UnitOfMeasureDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasure).Text;
        public string UnitOfMeasureAbbreviationDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnitOfMeasureAbbreviation).Text;
        public string ShipDateDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipDate).Text;
        /// <summary>
        /// ShipDisplay reads the ShipTo entry, while ShipToDisplay reads ShipToCompany and
        /// ShipFromDisplay reads Origin, so the property names do not match their text keys one to
        /// one.
        /// </summary>
        public string ShipDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipTo).Text;
        public string ShipmentListDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentList).Text;
        public string SellCustomersDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Customers).Text;
        /// <summary>
        /// The customer number label uses the generic Number text entry.
        /// </summary>
        public string CustomerNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Number).Text;
        public string BillToCompanyDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillToCompany).Text;
        public string BillToDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillTo).Text;
        public string ShipToDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipToCompany).Text;
        public string SealDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Seal).Text;
        public string DriverDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Driver).Text;
        public string BookingNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BookingNumber).Text + " #";
        public string ShipFromDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Origin).Text;
        public string ShipmentDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentNumber).Text;
        public string ShipmentTypeDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Type).Text;
        public string PaymentTermsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PaymentTerms).Text;
        public string ContainerNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerNumber).Text;
        /// <summary>
        /// Combines the ShipmentNumber text and the Tare text with one space between them,
        /// searching the list twice.
        /// </summary>
        public string TareDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentNumber).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text ;

        public ViewAction TareWeightCmd { get; set; }
        public ViewAction BookingSearchCommand { get; set; }
        public ViewAction ContainerSearchCommand { get; set; }
        public ViewAction BillToCustomerSearchCommand { get; set; }
        /// <summary>
        /// Shared with the data model passed to the constructor, so changes made on this page are
        /// visible to the other pages that hold the same data model.
        /// </summary>
        public ContractWizardHeadDataModel Contract { get; set; }
        public ContractWizardShipmentHeadDataModel Shipment { get; set; }
        public bool InvoiceOnMillOn { get; set; }
        public ObservableCollection<Models.Customer.CustomerAddressDataViewModel> AddressList { get; set; }
        /// <summary>
        /// A new list is built from the enum through EnumSupport on every read, so bindings that
        /// read it again receive a fresh instance.
        /// </summary>
        public List<EnumsForBinding<ContractShipmentType>> ContractShipmentTypeList => EnumSupport.GetEnumForBinding<ContractShipmentType>();
        public ViewAction CarrierCustomerSearchCommand { get; set; }
        #region Lists

        /// <summary>
        /// Each combo list starts as an empty collection, so bindings have a target before
        /// LoadComboLists fills it asynchronously. Being observable, items added later show up in
        /// the bound controls.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            // The setter replaces the reference without raising a change notification, and
            // LoadComboLists adds to whichever collection is current when its callback runs.
            get => _commodityUnitList;
            set => _commodityUnitList = value;
        }

        private ObservableCollection<UserDefinedComboListViewModel> _contractTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        public ObservableCollection<UserDefinedComboListViewModel> ContractTypeList
        {
            get => _contractTypeList;
            set => _contractTypeList = value;
        }

        private ObservableCollection<UserDefinedComboListViewModel> _freightTermsList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> FreightTermsList
        {
            get => _freightTermsList;
            set => _freightTermsList = value;
        }

        private ObservableCollection<UserDefinedComboListViewModel> _freightOnBoardList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> FreightOnBoardList
        {
            get => _freightOnBoardList;
            set => _freightOnBoardList = value;
        }

        private ObservableCollection<UserDefinedComboListViewModel> _shipViaList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> ShipViaList
        {
            get => _shipViaList;
            set => _shipViaList = value;
        }

        private ObservableCollection<UserDefinedComboListViewModel> _billOfLadingList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> BillOfLadingList
        {
            get => _billOfLadingList;
            set => _billOfLadingList = value;
        }

        private ObservableCollection<UserDefinedComboListViewModel> _paymentTermsList = new ObservableCollection<UserDefinedComboListViewModel>();

        public ObservableCollection<UserDefinedComboListViewModel> PaymentTermsList
        {
            get => _paymentTermsList;
            set => _paymentTermsList = value;
        }

        #endregion

        private Guid? _freightOnBoardUdlvId;
        private Guid? _billOfLadingNameUdlvId;
        private Guid? _freightTermsUdlvId;
        private Guid? _shipViaUdlvId;
        private ShippingContactType _lookupType;
        private Guid _contractItemUnitOfMeasureId;
        private string _contractItemUnitOfMeasure;
        /// <summary>
        /// Public field rather than a property, so it does not take part in WPF property binding.
        /// </summary>
        public Guid SelectedContractItemId;
        /// <summary>
        /// Like ContractShipmentTypeList, this list is rebuilt from the enum on every read.
        /// </summary>
        public List<EnumsForBinding<InventoryTagPrintOptionType>> InventoryTagPrintOptionList => EnumSupport.GetEnumForBinding<InventoryTagPrintOptionType>();
        public ViewAction ShipToCustomerSearchCommand { get; set; }
        public ViewAction ShipFromCustomerSearchCommand { get; set; }

        /// <summary>
        /// Opens the scale for the given style, seeded with the shipment's ticket data and its
        /// current weight. The scale view reports back through ScaleCallback.
        /// </summary>
        private void GetScaleInput(ScaleStyle scaleStyle)
        {
            // With no scale configured, the user gets the ScaleNotSetup text, with each "<br>"
            // turned into a line break, and nothing else happens.
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ScaleNotSetup).Text.Replace("<br>", Environment.NewLine));
                return;
            }

            // Ticket data carries the shipment number, description, container and booking. The
            // company falls back to an empty string when BillToCompany is null. The weight
            // reference ties the reading to this shipment head by Shipment.Id.
            var parms = new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel()
                {
                    TicketNumber = Shipment.ShipmentNumber,
                    CommodityName = Shipment.Description,
                    CompanyName = Contract.BillToCompany ?? "",
                    Table = "Shipments",
                    ContainerNumber = Shipment.ContainerNumber,
                    BookingNumber = Shipment.BookingNumber,
                },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel()
                {
                    ReferenceType = WeightLogReferenceType.ShipmentHead,
                    ReferenceId = Shipment.Id,
                }
            };
            // The call returns before the reading arrives; the callback updates the shipment
            // later.
            ScaleHelperViewModel.CallScale(parms, ScaleCallback);
        }

        /// <summary>
        /// Results from any view model other than ScaleViewModel are ignored, leaving the shipment
        /// unchanged.
        /// </summary>
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            if (!(viewModel is ScaleViewModel scaleViewModel)) return;
            SetScaleInput(scaleViewModel);
        }

        /// <summary>
        /// ScaleTareWeight takes the raw ScaleWeight while TareWeight takes TotalWeight. Net weight
        /// is then recomputed from the stored gross: a gross of 12000 and a total of 4500 give a
        /// net of 7500. Nothing here prevents a negative net when tare exceeds gross.
        /// </summary>
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            Shipment.UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
            Shipment.UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
            Shipment.ScaleTareWeight = scaleViewModel.ScaleWeight;
            Shipment.TareWeight = scaleViewModel.TotalWeight;
            Shipment.NetWeight = Shipment.GrossWeight - Shipment.TareWeight;
        }

        /// <summary>
        /// Returns the weight already on the shipment for the requested style, so the scale view
        /// opens with the current value.
        /// </summary>
        private decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            // new decimal() is zero, so the method returns 0 when Shipment is null or the style is
            // neither gross nor tare.
            var value = new decimal();
            if (Shipment == null) return value;
            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    value = Shipment.GrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:
                    value = Shipment.TareWeight;
                    break;
            }
            return value;
        }

        #endregion
        #region Lookups

        /// <summary>
        /// Opens the active-only customer lookup in bill-to mode. GetBillToCustomerResults runs
        /// when that view closes.
        /// </summary>
        private void GetBillToCustomer()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetBillToCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.BillTo }, sinks);
        }

        /// <summary>
        /// Copies the chosen customer into the contract's bill-to fields and the id onto the
        /// shipment. Closing the lookup with nothing selected clears those fields instead.
        /// </summary>
        private void GetBillToCustomerResults(object sender, ViewResultEventArgs args)
        {
            // A closed view whose model is not a CustomerLookupViewModel leaves the contract
            // untouched.
            if (!(args.ViewResult.Model is CustomerLookupViewModel model)) return;
            if (model.SelectedCustomer == null)
            {
                // Clearing bill-to resets the ids to Guid.Empty, which makes IsValid fail until a
                // new bill-to customer is chosen. The ship-to fields are left as they are.
                Contract.BillToId = Guid.Empty;
                Shipment.BillToId = Guid.Empty;
                Contract.BillToCustomerNumber = "";
                Contract.BillToCompany = "";
                Contract.BillToAddress1 = "";
                Contract.BillToAddress2 = "";
                Contract.BillToCity = "";
                Contract.BillToState = "";
                Contract.BillToZip = "";
                Contract.BillToCountry = "";
                // Raising the change for the whole Contract property makes every binding to its
                // fields read them again.
                NotifyChanged(nameof(Contract));
                return;
            }

            Contract.BillToId = model.SelectedCustomer.Id;
            Shipment.BillToId = model.SelectedCustomer.Id;
            // When Company is null or empty, the display name is FirstName and LastName joined by
            // a space. A FirstName of A and a LastName of B give "A B"; if both are null the
            // result is a single space.
            Contract.BillToCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company) ? model.SelectedCustomer.FirstName + " " + model.SelectedCustomer.LastName : model.SelectedCustomer.Company;
            Contract.BillToAddress1 = model.SelectedCustomer.Address1;
            Contract.BillToAddress2 = model.SelectedCustomer.Address2;
            Contract.BillToCity = model.SelectedCustomer.City;
            Contract.BillToState = model.SelectedCustomer.State;
            Contract.BillToZip = model.SelectedCustomer.Zip;
            Contract.BillToCountry = model.SelectedCustomer.Country;
            Contract.BillToCustomerNumber = model.SelectedCustomer.CustomerNumber;

            // If no ship-to customer has been set yet, the same customer becomes ship-to as well,
            // so a single lookup can satisfy both id checks in IsValid. An existing ship-to is
            // never overwritten here.
            if (Contract.ShipToId == Guid.Empty)
            {
                Contract.ShipToId = model.SelectedCustomer.Id;
                Shipment.ShipToId = model.SelectedCustomer.Id;
                Contract.ShipToCustomerNumber = model.SelectedCustomer.CustomerNumber;
                Contract.ShipToCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company) ? model.SelectedCustomer.FirstName + " " + model.SelectedCustomer.LastName : model.SelectedCustomer.Company;
                Contract.ShipToAddress1 = model.SelectedCustomer.Address1;
                Contract.ShipToAddress2 = model.SelectedCustomer.Address2;
                Contract.ShipToCity = model.SelectedCustomer.City;
                Contract.ShipToState = model.SelectedCustomer.State;
                Contract.ShipToZip = model.SelectedCustomer.Zip;
                Contract.ShipToCountry = model.SelectedCustomer.Country;
            }
            NotifyChanged(nameof(Contract));
        }


        /// <summary>
        /// Records the carrier lookup type and opens the customer lookup in carrier mode.
        /// </summary>
        private void GetCarrierCustomer()
        {
            _lookupType = ShippingContactType.Carrier;
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetCarrierCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.Carrier }, sinks);
        }


        /// <summary>
        /// The carrier id goes onto both Contract and Shipment, but the carrier's number, name and
        /// address live only on Shipment. That is why the change is raised for Shipment.
        /// </summary>
        private void GetCarrierCustomerResults(object sender, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is CustomerLookupViewModel model)) return;
            if (model.SelectedCustomer == null)
            {
                // Carrier ids are nullable, so clearing sets them to null rather than Guid.Empty.
                Contract.CarrierId = null;
                Shipment.CarrierId = null;
                Shipment.CarrierCustomerNumber = "";
                Shipment.CarrierCompany = "";
                Shipment.CarrierAddress1 = "";
                Shipment.CarrierAddress2 = "";
                Shipment.CarrierCity = "";
                Shipment.CarrierState = "";
                Shipment.CarrierZip = "";
                Shipment.CarrierCountry = "";
                NotifyChanged(nameof(Shipment));
                return;
            }

            Contract.CarrierId = model.SelectedCustomer.Id;
            Shipment.CarrierId = model.SelectedCustomer.Id;

            Shipment.CarrierCustomerNumber = model.SelectedCustomer.CustomerNumber;
            Shipment.CarrierCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company) ? model.SelectedCustomer.FirstName + " " + model.SelectedCustomer.LastName : model.SelectedCustomer.Company;
            Shipment.CarrierAddress1 = model.SelectedCustomer.Address1;
            Shipment.CarrierAddress2 = model.SelectedCustomer.Address2;
            Shipment.CarrierCity = model.SelectedCustomer.City;
            Shipment.CarrierState = model.SelectedCustomer.State;
            Shipment.CarrierZip = model.SelectedCustomer.Zip;
            Shipment.CarrierCountry = model.SelectedCustomer.Country;
            NotifyChanged(nameof(Shipment));
        }


        /// <summary>
        /// Records the ship-from lookup type and opens the customer lookup in ship-from mode.
        /// </summary>
        private void GetShipFromCustomer()
        {
            _lookupType = ShippingContactType.ShipFrom;
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetShipFromCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.ShipFrom }, sinks);
        }


        /// <summary>
        /// Ship-from data is stored only on Shipment, and the contract is not touched in either
        /// branch.
        /// </summary>
        private void GetShipFromCustomerResults(object sender, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is CustomerLookupViewModel model)) return;
            if (model.SelectedCustomer == null)
            {
                Shipment.ShipFromId = null;
                Shipment.ShipFromCustomerNumber = "";
                Shipment.ShipFromCompany = "";
                Shipment.ShipFromAddress1 = "";
                Shipment.ShipFromAddress2 = "";
                Shipment.ShipFromCity = "";
                Shipment.ShipFromState = "";
                Shipment.ShipFromZip = "";
                Shipment.ShipFromCountry = "";
                NotifyChanged(nameof(Shipment));
                return;
            }
            Shipment.ShipFromId = model.SelectedCustomer.Id;
            Shipment.ShipFromCustomerNumber = model.SelectedCustomer.CustomerNumber;
            Shipment.ShipFromCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company) ? model.SelectedCustomer.FirstName + " " + model.SelectedCustomer.LastName : model.SelectedCustomer.Company;
            Shipment.ShipFromAddress1 = model.SelectedCustomer.Address1;
            Shipment.ShipFromAddress2 = model.SelectedCustomer.Address2;
            Shipment.ShipFromCity = model.SelectedCustomer.City;
            Shipment.ShipFromState = model.SelectedCustomer.State;
            Shipment.ShipFromZip = model.SelectedCustomer.Zip;
            Shipment.ShipFromCountry = model.SelectedCustomer.Country;
            NotifyChanged(nameof(Shipment));
        }

        /// <summary>
        /// Records the Sold lookup type before opening the customer lookup.
        /// GetShipToCustomerResults handles the result.
        /// </summary>
        private void GetShipToCustomer()
        {
            _lookupType = ShippingContactType.Sold;
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetShipToCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.ShipFrom }, sinks);
        }

        /// <summary>
        /// Mirrors GetBillToCustomerResults with the roles swapped: the chosen customer fills the
        /// ship-to fields on the contract and the id on the shipment.
        /// </summary>
        private void GetShipToCustomerResults(object sender, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is CustomerLookupViewModel model)) return;
            if (model.SelectedCustomer == null)
            {
                // Clearing ship-to leaves bill-to intact and sets both ship-to ids to Guid.Empty,
                // which makes IsValid fail.
                Contract.ShipToId = Guid.Empty;
                Shipment.ShipToId = Guid.Empty;
                Contract.ShipToCustomerNumber = "";
                Contract.ShipToCompany = "";
                Contract.ShipToAddress1 = "";
                Contract.ShipToAddress2 = "";
                Contract.ShipToCity = "";
                Contract.ShipToState = "";
                Contract.ShipToZip = "";
                Contract.ShipToCountry = "";
                NotifyChanged(nameof(Contract));
                return;
            }
            Contract.ShipToId = model.SelectedCustomer.Id;
            Shipment.ShipToId = model.SelectedCustomer.Id;
            Contract.ShipToCustomerNumber = model.SelectedCustomer.CustomerNumber;
            Contract.ShipToCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company) ? model.SelectedCustomer.FirstName + " " + model.SelectedCustomer.LastName : model.SelectedCustomer.Company;
            Contract.ShipToAddress1 = model.SelectedCustomer.Address1;
            Contract.ShipToAddress2 = model.SelectedCustomer.Address2;
            Contract.ShipToCity = model.SelectedCustomer.City;
            Contract.ShipToState = model.SelectedCustomer.State;
            Contract.ShipToZip = model.SelectedCustomer.Zip;
            Contract.ShipToCountry = model.SelectedCustomer.Country;

            // If no bill-to customer exists yet, the ship-to customer also becomes bill-to. An
            // existing bill-to is kept.
            if (Contract.BillToId == Guid.Empty)
            {
                Contract.BillToId = model.SelectedCustomer.Id;
                Shipment.BillToId = model.SelectedCustomer.Id;
                Contract.BillToCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company) ? model.SelectedCustomer.FirstName + " " + model.SelectedCustomer.LastName : model.SelectedCustomer.Company;
                Contract.BillToAddress1 = model.SelectedCustomer.Address1;
                Contract.BillToAddress2 = model.SelectedCustomer.Address2;
                Contract.BillToCity = model.SelectedCustomer.City;
                Contract.BillToState = model.SelectedCustomer.State;
                Contract.BillToZip = model.SelectedCustomer.Zip;
                Contract.BillToCountry = model.SelectedCustomer.Country;
                Contract.BillToCustomerNumber = model.SelectedCustomer.CustomerNumber;
            }

            NotifyChanged(nameof(Contract));
        }

        /// <summary>
        /// Looks up selected Booking
        /// </summary>
        private void GetBooking()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetBookingResults;
            // The booking lookup is limited to the shipment's yard.
            Controller.Action("Shipping", "BookingLookup", new { yardId = Shipment.YardId }, sinks);
        }

        /// <summary>
        /// Handles results of a Booking Lookup operation
        /// </summary>
        private void GetBookingResults(object sender, ViewResultEventArgs args)
        {
            // Only a BookingLookupViewModel result is used. No selection clears the booking id to
            // null and the number to an empty string.
            if (!(args.ViewResult.Model is BookingLookupViewModel model)) return;
            if (model.SelectedBooking == null)
            {
                Shipment.BookingId = null;
                Shipment.BookingNumber = "";
                return;
            }
            Shipment.BookingId = model.SelectedBooking.Id;
            Shipment.BookingNumber = model.SelectedBooking.BookingNumber;
        }

        private void GetContainer()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetContainerResults;
            // The container lookup is limited to the shipment's yard, like the booking lookup.
            Controller.Action("Shipping", "ContainerLookup", new {yardId = Shipment.YardId}, sinks);
        }

        private void GetContainerResults(object sender, ViewResultEventArgs args)
        {
            // No selection clears the container number and id but leaves TareWeight as it is.
            if (!(args.ViewResult.Model is Shipping.ContainerLookupViewModel model)) return;
            if (model.SelectedContainer == null)
            {
                Shipment.ContainerNumber = "";
                Shipment.ContainerId = null;
                return;
            }
            // The container number is converted to text with ToString before it is stored on the
            // shipment.
            Shipment.ContainerNumber = model.SelectedContainer.ContainerNumber.ToString();
            Shipment.ContainerId = model.SelectedContainer.Id;
            // The container's NetWeight is added to the current TareWeight rather than replacing
            // it. Selecting a container with net weight 2000 on a shipment with tare 500 gives a
            // tare of 2500, and each later selection adds again. NetWeight on the shipment is not
            // recomputed here.
            Shipment.TareWeight += model.SelectedContainer.NetWeight;
        }

        #endregion
        #region Service Call

        /// <summary>
        /// Calls GetContractComboLists on the back-office service. A null or differently typed
        /// response is replaced with a populated null response, so callers can always read Success
        /// and FailureInformation.
        /// </summary>
        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractComboLists(request)) as GetContractComboListsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
        }
        #endregion

        /// <summary>
        /// Requests units, payment terms and five user-defined list types in one call. The lists
        /// are appended to, not cleared first, so they stay duplicate-free only because the
        /// constructor is the sole caller.
        /// </summary>
        private void LoadComboLists()
        {

            // The service call runs through AsyncWorker, and the second lambda handles the
            // response, so the lists are empty until that callback finishes.
            AsyncWorker.Execute(() => GetContractComboLists(
                new GetContractComboListsRequest()
                {
                    IncludeUnits = true,
                    IncludePaymentTerms = true,
                    RequestList = new List<UserDefinedType>
                    {
                        UserDefinedType.ContractType,
                        UserDefinedType.ShipVia,
                        UserDefinedType.FreightOnBoard,
                        UserDefinedType.BillOfLadingName,
                        UserDefinedType.FreightTerms
                    }
                }),
                response =>
                {
                    // On failure no list is filled and the contract's selections stay unchanged.
                    // The failure details are shown to the user instead.
                    if (response.Success)
                    {

                        foreach (var item in response.ContractTypes)
                        {
                            ContractTypeList.Add(new UserDefinedComboListViewModel()
                            {
                                Id = item.Id,
                                CodeValue = item.CodeValue
                            });
                        }

                        foreach (var item in response.ShipViaTypes)
                        {
                            ShipViaList.Add(new UserDefinedComboListViewModel()
                            {
                                Id = item.Id,
                                CodeValue = item.CodeValue
                            });
                        }

                        // Commodity units supply their Code as the display value, while payment
                        // terms use Name and the other lists use CodeValue.
                        foreach (var item in response.CommodityUnits)
                        {
                            CommodityUnitList.Add(new UserDefinedComboListViewModel()
                            {
                                Id = item.Id,
                                CodeValue = item.Code
                            });
                        }

                        foreach (var item in response.BillOfLadingTypes)
                        {
                            BillOfLadingList.Add(new UserDefinedComboListViewModel()
                            {
                                Id = item.Id,
                                CodeValue = item.CodeValue
                            });
                        }

                        foreach (var item in response.FreightOnBoardTypes)
                        {
                            FreightOnBoardList.Add(new UserDefinedComboListViewModel()
                            {
                                Id = item.Id,
                                CodeValue = item.CodeValue
                            });
                        }

                        foreach (var item in response.FreightTerms)
                        {
                            FreightTermsList.Add(new UserDefinedComboListViewModel()
                            {
                                Id = item.Id,
                                CodeValue = item.CodeValue
                            });
                        }

                        foreach (var item in response.PaymentTerms)
                        {
                            PaymentTermsList.Add(new UserDefinedComboListViewModel()
                            {
                                Id = item.Id,
                                CodeValue = item.Name
                            });


                        }

                        //sets unit of measure to the yard's default scale weight unit
                        Contract.SelectedUnit = CommodityUnitList.FirstOrDefault(nt => nt.CodeValue == YardOptions.DefaultScaleWeight.ToString());

                        // The contract defaults to the first payment term and the first contract
                        // type in service order. Each is null when its list came back empty.
                        Contract.SelectedPaymentTerm = PaymentTermsList.FirstOrDefault();

                        Contract.SelectedContractType = ContractTypeList.FirstOrDefault();
                        

                    }
                    else
                    {
                        response.FailureInformation.ShowError();
                    }
                }, this);
        }

        /// <summary>
        /// Copies the contract-level unit of measure, ship-to contact, order number and the four
        /// user-defined list ids onto the shipment, so the mapped shipment saved by SaveData
        /// carries the same settings as the contract.
        /// </summary>
        private void UpdateShipment()
        {
            Shipment.UnitOfMeasure = Contract.UnitOfMeasure;
            Shipment.UnitOfMeasureId = Contract.UnitOfMeasureId;
            Shipment.ShipToContact = Contract.ShipToContact;
            Shipment.FreightOnBoardUdlvId = Contract.FreightOnBoardUdlvId;
            Shipment.FreightTermsUdlvId = Contract.FreightTermsUdlvId;
            Shipment.ShipViaUdlvId = Contract.ShipViaUdlvId;
            Shipment.BillOfLadingNameUdlvId = Contract.BillOfLadingNameUdlvId;
            Shipment.ShipToOrderNumber = Contract.ShipToOrderNumber;
            
        }

        public override WizardPageType PageType { get; } = WizardPageType.Information;

        /// <summary>
        /// The page counts as valid only when bill-to, ship-to, yard, unit of measure and creating
        /// user are all non-empty ids.
        /// </summary>
        internal override bool IsValid()
        {
            return Contract.BillToId != Guid.Empty 
                && Contract.ShipToId != Guid.Empty 
                && Contract.YardId != Guid.Empty 
                && Contract.UnitOfMeasureId != Guid.Empty 
                && Contract.CreatedByUserId != Guid.Empty;
        }

        /// <summary>
        /// This page can never be skipped in the wizard.
        /// </summary>
        internal override bool CanSkip()
        {
            return false;
        }

        /// <summary>
        /// Saving happens when the wizard leaves this page, and a failed save returns false from
        /// Update.
        /// </summary>
        internal override bool Update()
        {
            return SaveData();
        }

        /// <summary>
        /// Reports the shipment's type back to the wizard, which SaveData also uses to decide
        /// AllowAddMaterials.
        /// </summary>
        internal override ContractShipmentType DataRelatedShipmentType => Shipment.ShipmentType;

        internal override void Refresh()
        {
        }

        public override string DisplayName => TextOptions.TextList.First(t=> t.BindingCodeEnum == TextBindingName.Information).Text;

        /// <summary>
        /// Reads through to Contract, so it shows the number that SaveData stores after a
        /// successful save.
        /// </summary>
        public override long ContractNumber => Contract.ContractNumber;
        public override long ShipmentNumber => Shipment.ShipmentNumber;

        #region Service Call

        /// <summary>
        /// Same null-response pattern as GetContractComboLists, applied to SaveSpotContract.
        /// </summary>
        private static SaveSpotContractResponse SaveSpotContract(SaveSpotContractRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveSpotContract(request)) as SaveSpotContractResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveSpotContractResponse>();
        }

        #endregion
        /// <summary>
        /// UpdateShipment must run before the mapping so the copied settings reach the shipment
        /// sent to the service. The call is synchronous, unlike the combo list load.
        /// </summary>
        private bool SaveData()
        {

            UpdateShipment();
            // Materials may be added only when the shipment type is Sell.
            Contract.AllowAddMaterials = Shipment.ShipmentType == ContractShipmentType.Sell;
            var newContract = new ContractHeadInformation();
            // Contract and Shipment are mapped into new service objects, so the request carries
            // those objects rather than the view models themselves.
            Mapper.Map(Contract, newContract);
            var newShipment = new ShipmentHeadInformation();
            Mapper.Map(Shipment, newShipment);
            // The request carries the contract, the shipment and the yard from yard options. This yard may
            // differ from the contract's own YardId, which IsValid checks.
            var results = SaveSpotContract(new SaveSpotContractRequest()
            {
                Contract = newContract,
                Shipment = newShipment,
                YardId = YardOptions.YardId,
            });

            // On success the contract keeps the number assigned by the service and is marked
            // saved. Raising ContractNumber refreshes bindings to that override.
            if (results.Success)
            {
                Contract.ContractNumber = results.ContractNumber;
                Contract.IsSaved = true;
                NotifyChanged(nameof(ContractNumber));
                return true;
            }

            // On failure the error is shown, and Contract keeps its previous number and saved
            // flag.
            results.FailureInformation.ShowError();
            return false;
        }

        public bool IsCancel { get; set; }
    }
}
