/*
 * Holds the header data of a contract being built in a wizard, as a WPF view model where only some
 * setters raise change notifications. Each Selected... combo property copies the chosen item's Id
 * and CodeValue into a matching Id and text property. Other code can then read those flat pairs,
 * while the combo objects back the bindings. The two invoice-on-mill flags are kept opposite
 * through their setters. The city/state/zip display strings are rebuilt from their parts on every
 * read. The constructor starts a new Id, fills the stored string properties with empty strings,
 * and takes yard, currency and user from YardOptions and FenlaRaPrincipal.
 */
using System;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;



namespace FenlaRa.Client.BackOffice.Wpf
{
    public class ContractWizardHeadDataModel : ViewModel
    {
        #region Contract Head
        public bool IsBillable { get; set; }
        public VoidReasonDataModel VoidReason { get; set; }
        /// <summary>
        /// Gets or Sets IsFinished flag
        /// </summary>
        public bool IsFinished { get; set; }
        /// <summary>
        /// Gets or Sets IsSaved flag
        /// </summary>
        public bool IsSaved { get; set; }

        private bool _invoiceOnMillOn;
        /// <summary>
        /// Setting this also writes the opposite value straight into the Off field, bypassing its
        /// setter, and raises InvoiceOnMillOff so a control bound to the other flag refreshes. For
        /// example, setting true leaves InvoiceOnMillOff false.
        /// </summary>
        public bool InvoiceOnMillOn
        {
            get { return _invoiceOnMillOn; }
            set
            {
                _invoiceOnMillOn = value;
                _invoiceOnMillOff = !value;
                NotifyChanged("InvoiceOnMillOff");
            }
        }
        private bool _invoiceOnMillOff;
        /// <summary>
        /// Mirror of InvoiceOnMillOn: the value goes into the Off field, its negation into the On
        /// field, and InvoiceOnMillOn is raised.
        /// </summary>
        public bool InvoiceOnMillOff
        {
            get { return _invoiceOnMillOff; }
            set
            {
                _invoiceOnMillOff = value;
                _invoiceOnMillOn = !value;
                NotifyChanged("InvoiceOnMillOn");
            }
        }

        public bool AllowAddMaterials { get; set; }
        private UserDefinedComboListViewModel _selectedUnit;
        /// <summary>
        /// Picking a unit copies its Id and CodeValue into UnitOfMeasureId and UnitOfMeasure. A
        /// null selection is still stored, but the setter returns before the copy, so both keep the
        /// last chosen unit's values and no notification is raised.
        /// </summary>
        public UserDefinedComboListViewModel SelectedUnit
        {
            get
            {
                return _selectedUnit;
            }
            set
            {
                _selectedUnit = value;
                if (_selectedUnit == null) return;
                UnitOfMeasureId = _selectedUnit.Id;
                UnitOfMeasure = _selectedUnit.CodeValue;
                NotifyChanged("SelectedUnit");
            }
        }

        public Guid? CarrierId { get; set; }
        public Guid? FreightOnBoardUdlvId { get; set; }
        public Guid? BillOfLadingNameUdlvId { get; set; }
        public Guid? FreightTermsUdlvId { get; set; }
        public Guid? ShipViaUdlvId { get; set; }
        public Guid ContractTypeBasedOnCommodityUdlvId { get; set; }
        public ContractStatus ContractStatus { get; set; }
        public Guid Id { get; set; }
        public Guid BillToId { get; set; }
        public Guid ShipToId { get; set; }
        public Guid PaymentTermsId { get; set; }
        public Guid YardId { get; set; }
        public Guid CreatedByUserId { get; set; }
        public Guid UnitOfMeasureId { get; set; }
        public DateTime DateCreated { get; set; }
        public long ContractNumber { get; set; }
        public string ShipToOrderNumber { get; set; }
        public string ShipToContact { get; set; }
        public string ShipToCarrier { get; set; }
        public string ShipToCompany { get; set; }
        public string ShipToAddress1 { get; set; }
        public string ShipToAddress2 { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        public string ShipToCountry { get; set; }
        public string ShipToCustomerNumber { get; set; }
        public string BillToCompany { get; set; }
        public string BillToAddress1 { get; set; }
        public string BillToAddress2 { get; set; }
        public string BillToCity { get; set; }
        public string BillToState { get; set; }
        public string BillToZip { get; set; }
        public string BillToCountry { get; set; }
        public string BillToCustomerNumber { get; set; }
        public string BillToContact { get; set; }
        public string BillToOrderNumber { get; set; }
        public string UnitOfMeasure { get; set; }

        private string _contractDescription;
        public string ContractDescription
        {
            get
            {
                return _contractDescription;
            }
            set
            {
                _contractDescription = value;
                NotifyChanged("ContractDescription");
            }
        }

        /// <summary>
        /// Line items of the contract; the constructor creates an empty collection, so callers can
        /// add to it without a null check.
        /// </summary>
        public ObservableCollection<ContractItemQuickDataModel> ContractItems { get; set; }
        string _shipcityStateZipDisplay;
        /// <summary>
        /// Built on each read by joining city, state and zip with single spaces. For example,
        /// "Springfield", "IL", "62701" gives "Springfield IL 62701", and all-empty parts give two
        /// spaces. Nothing raises a change for this name when the parts change.
        /// </summary>
        public string ShipCityStateZipDisplay
        {
            get
            {
                return ShipToCity + " " + ShipToState + " " + ShipToZip;
            }
            set
            {
                _shipcityStateZipDisplay = value;
            }
        }
        string _billcityStateZipDisplay;
        /// <summary>
        /// Same join as ShipCityStateZipDisplay but over the BillTo city, state and zip, recomputed
        /// on every read.
        /// </summary>
        public string BillCityStateZipDisplay
        {
            get
            {
                return BillToCity + " " + BillToState + " " + BillToZip;
            }
            set
            {
                _billcityStateZipDisplay = value;
            }
        }

        public string PaymentTerms { get; set; }
        public string FreightOnBoard { get; set; }
        public string BillOfLading { get; set; }
        public string FreightTerms { get; set; }
        public string ShipVia { get; set; }
        public string ContractTypeBasedOnCommodity { get; set; }
        private UserDefinedComboListViewModel _selectedPaymentTerm;
        /// <summary>
        /// Same pattern as SelectedUnit: a non-null term sets PaymentTermsId and PaymentTerms and
        /// raises SelectedPaymentTerm. Null is stored without touching the pair.
        /// </summary>
        public UserDefinedComboListViewModel SelectedPaymentTerm
        {
            get
            {
                return _selectedPaymentTerm;
            }
            set
            {
                _selectedPaymentTerm = value;
                if (value == null) return;
                PaymentTermsId = value.Id;
                PaymentTerms = value.CodeValue;
                NotifyChanged("SelectedPaymentTerm");
            }
        }
        private UserDefinedComboListViewModel _selectedFreightOnBoard;

        /// <summary>
        /// Copies into the nullable FreightOnBoardUdlvId and FreightOnBoard. Unlike SelectedUnit,
        /// this setter raises no change notification, so a binding won't see a change made from
        /// code.
        /// </summary>
        public UserDefinedComboListViewModel SelectedFreightOnBoard
        {
            get
            {
                return _selectedFreightOnBoard;
            }
            set
            {
                _selectedFreightOnBoard = value;
                if (value == null) return;
                FreightOnBoardUdlvId = value.Id;
                FreightOnBoard = value.CodeValue;
            }
        }

        private UserDefinedComboListViewModel _selectedBillOfLading;
        /// <summary>
        /// Copies the selection into BillOfLadingNameUdlvId and BillOfLading; null leaves them
        /// unchanged, and no notification is raised.
        /// </summary>
        public UserDefinedComboListViewModel SelectedBillOfLading
        {
            get
            {
                return _selectedBillOfLading;
            }
            set
            {
                _selectedBillOfLading = value;
                if (value == null) return;
                BillOfLadingNameUdlvId = value.Id;
                BillOfLading = value.CodeValue;
            }
        }
        private UserDefinedComboListViewModel _selectedFreightTerms;
        /// <summary>
        /// Copies the selection into FreightTermsUdlvId and FreightTerms; null leaves them
        /// unchanged, and no notification is raised.
        /// </summary>
        public UserDefinedComboListViewModel SelectedFreightTerms
        {
            get
            {
                return _selectedFreightTerms;
            }
            set
            {
                _selectedFreightTerms = value;
                if (value == null) return;
                FreightTermsUdlvId = value.Id;
                FreightTerms = value.CodeValue;
            }
        }

        private UserDefinedComboListViewModel _selectedShipVia;
        /// <summary>
        /// Copies the selection into ShipViaUdlvId and ShipVia; null leaves them unchanged, and no
        /// notification is raised.
        /// </summary>
        public UserDefinedComboListViewModel SelectedShipVia
        {
            get
            {
                return _selectedShipVia;
            }
            set
            {
                _selectedShipVia = value;
                if (value == null) return;
                ShipViaUdlvId = value.Id;
                ShipVia = value.CodeValue;
            }
        }

        private UserDefinedComboListViewModel _selectedContractType;
        /// <summary>
        /// Copies into the non-nullable ContractTypeBasedOnCommodityUdlvId, which stays Guid.Empty
        /// until a type is chosen, and raises SelectedContractType.
        /// </summary>
        public UserDefinedComboListViewModel SelectedContractType
        {
            get
            {
                return _selectedContractType;
            }
            set
            {
                _selectedContractType = value;
                if (value == null) return;
                ContractTypeBasedOnCommodityUdlvId = value.Id;
                ContractTypeBasedOnCommodity = value.CodeValue;
                NotifyChanged("SelectedContractType");
            }
        }

        public InventoryTagPrintOptionType InventoryTagPrintOption { get; set; }

        public Guid CurrencyId { get; set; }

        #endregion
        /// <summary>
        /// ContractWizardHeadDataModel Construct
        /// </summary>
        public ContractWizardHeadDataModel()
        {
            // Each new header gets a fresh Id. The party, payment and unit Ids start as
            // Guid.Empty, and the optional shipping Ids start as null until a combo selection
            // fills them.
            Id = Guid.NewGuid();
            BillToId = Guid.Empty;
            ShipToId = Guid.Empty;
            PaymentTermsId = Guid.Empty;
            PaymentTerms = string.Empty;
            // Yard, user and currency are read once here, so later changes to YardOptions or
            // FenlaRaPrincipal don't reach an existing model.
            YardId = YardOptions.YardId;
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            CurrencyId = YardOptions.CurrencyId;


            UnitOfMeasureId = Guid.Empty;
            CarrierId = null;
            FreightOnBoardUdlvId = null;
            FreightOnBoard = string.Empty;
            BillOfLadingNameUdlvId = null;
            BillOfLading = string.Empty;
            FreightTermsUdlvId = null;
            FreightTerms = string.Empty;
            ShipViaUdlvId = null;
            ShipVia = string.Empty;
            ContractTypeBasedOnCommodityUdlvId = Guid.Empty;
            ContractTypeBasedOnCommodity = string.Empty;
            DateCreated = DateTime.Now;
            // A new contract starts as Confirmed with ContractNumber 0.
            ContractStatus = ContractStatus.Confirmed;
            ContractNumber = 0;
            ShipToOrderNumber = string.Empty;
            ShipToContact = string.Empty;
            ShipToCarrier = string.Empty;
            ShipToCompany = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToZip = string.Empty;
            ShipToCountry = string.Empty;
            ShipToCustomerNumber = string.Empty;
            BillToCompany = string.Empty;
            BillToAddress1 = string.Empty;
            BillToAddress2 = string.Empty;
            BillToCity = string.Empty;
            BillToState = string.Empty;
            BillToZip = string.Empty;
            BillToCountry = string.Empty;
            BillToCustomerNumber = string.Empty;
            BillToContact = string.Empty;
            BillToOrderNumber = string.Empty;
            // Going through the setter, false here already makes InvoiceOnMillOff true.
            InvoiceOnMillOn = false;
            UnitOfMeasure = string.Empty;
            ContractDescription = string.Empty;
            IsFinished = false;
            ContractItems = new ObservableCollection<ContractItemQuickDataModel>();
            InventoryTagPrintOption = InventoryTagPrintOptionType.None;
            AllowAddMaterials = true;
            IsBillable = true;
            // Runs after the earlier InvoiceOnMillOn = false and writes the same pair again (Off
            // true, On false), so the flags end up opposite.
            InvoiceOnMillOff = true;
        }
    }
}
