/*
 * Holds the bindable state of a customer edit screen and the workflow for editing customer account
 * templates. Most properties store a backing field and raise a change notification for the view.
 * Several also refresh values that depend on them: Company updates the pay-to and bill-to labels
 * when the customer pays or bills itself, and SelectedContact rebuilds the filtered contact-number
 * list. LoadTemplateData fetches templates from the back-office service on a worker thread, fills
 * each one with the screen's lookup list items and selects the first. SaveTemplate maps every
 * template back into one request and closes the view on success. The image path opens a crop view,
 * and its close handler passes the cropped bytes on for upload.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using WindowsInput;
using Application = System.Windows.Application;
using DataFormats = System.Windows.DataFormats;
using FlowDirection = System.Windows.FlowDirection;
using Size = System.Windows.Size;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
    {
        /// <summary>
        /// Built fresh from Company, CustomerNumber, FirstName and LastName on every read. It
        /// raises no notification of its own, so the view shows a new value only when a broader
        /// refresh happens, such as the NotifyChanged("") calls in this file.
        /// </summary>
        public string CustomerNumberText
        {
            get { return string.Format("Company: {0}   Customer # {1}   Name: {2} {3}", Company, CustomerNumber, FirstName, LastName); }
        }

        public string CustomerNumber { get; set; }

        /// <summary>
        /// IsActive and IsDisabled share one state in two backing fields, and each setter writes
        /// both. After IsActive = false, IsDisabled reads true. This setter notifies IsActive and
        /// InactiveVisible but not IsDisabled.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                _isDisabled = !value;
                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }
        }

        /// <summary>
        /// Collapsed rather than Hidden, so for an active customer the inactive marker takes no
        /// layout space.
        /// </summary>
        public Visibility InactiveVisible
        {
            get { return !IsActive ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Also writes the inverse into the IsActive field, but only IsDisabled is notified.
        /// Bindings to IsActive or InactiveVisible keep showing their previous value until
        /// something refreshes them.
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                _isActive = !value;
                NotifyChanged("IsDisabled");
            }
        }

        /// <summary>
        /// The new modifier hides the inherited Company member, so code that reaches this object
        /// through its base type gets the base member instead. When the customer is its own pay-to
        /// or bill-to (PayToId or BillToId equals Id), the matching display label follows the name.
        /// For example, renaming a self-billing customer also rewrites BillToDisplay.
        /// </summary>
        public new string Company
        {
            get { return _company; }
            set
            {
                _company = value;
                NotifyChanged("Company");
                NotifyChanged("CustomerDisplayName");
                if (PayToId == Id) PayToDisplay = value;
                if (BillToId == Id) BillToDisplay = value;
            }
        }

        public string Attention
        {
            get { return _attention; }
            set
            {
                _attention = value;
                NotifyChanged("Attention");
            }
        }

        public string Address2
        {
            get { return _address2; }
            set
            {
                _address2 = value;
                NotifyChanged("Address2");
            }
        }

        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                NotifyChanged("Country");
            }
        }

        public string BarCode
        {
            get { return _barCode; }
            set
            {
                _barCode = value;
                NotifyChanged("BarCode");
            }
        }

        public string CreatedByUserName { get; set; }

        public Guid CreatedByUserId { get; set; }

        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                NotifyChanged("Phone");
            }
        }

        public string Extension
        {
            get { return _extension; }
            set
            {
                _extension = value;
                NotifyChanged("Extension");
            }
        }

        public string Fax
        {
            get { return _fax; }
            set
            {
                _fax = value;
                NotifyChanged("Fax");
            }
        }

        public string IdMarks { get; set; }
        public bool BuyFrom { get; set; }
        public bool SellTo { get; set; }
        public bool FreightCarrier { get; set; }
        public bool IsDispatch { get; set; }
        public bool PayTo { get; set; }

        public Guid? GenderUdlvId
        {
            get { return _genderUdlvId; }
            set
            {
                _genderUdlvId = value;
                NotifyChanged("GenderUdlvId");
            }
        }

        public Guid? RaceUdlvId { get; set; }

        public Guid? HairColorUdlvId
        {
            get { return _hairColorUdlvId; }
            set
            {
                _hairColorUdlvId = value;
                NotifyChanged("HairColorUdlvId");
            }
        }

        public Guid? EyeColorUdlvId
        {
            get { return _eyeColorUdlvId; }
            set
            {
                _eyeColorUdlvId = value;
                NotifyChanged("EyeColorUdlvId");
            }
        }

        public bool IsPrepaidRegistration { get; set; }
        public string PrepaidBarCode { get; set; }
        public bool IsRelated { get; set; }
        public string CertificateNumber { get; set; }
        public DateTime? CertificateExpiration { get; set; }
        public string AcctCustomerNumber { get; set; }
        public Guid? ApUdlvId { get; set; }
        public Guid? ArUdlvId { get; set; }
        public Guid? BillingTermsId { get; set; }
        public Guid BillToId { get; set; }

        public string CreatedYardName
        {
            get { return _createdYardName; }
            set
            {
                _createdYardName = value;
                NotifyChanged("CreatedYardName");
            }
        }

        public string HomeYardName
        {
            get { return _homeYardName; }
            set
            {
                _homeYardName = value;
                NotifyChanged("HomeYardName");
            }
        }

        public Guid? HomeYardId { get; set; }
        public bool IsBlockedFromSelling { get; set; }
        public bool RestrictItemsToPriceList { get; set; }
        public Guid? CreatedInYardId { get; set; }

        public string BillToDisplay
        {
            get { return _billToDisplay; }
            set
            {
                _billToDisplay = value;
                NotifyChanged("BillToDisplay");
            }
        }

        public Guid? BrokerUdlvId { get; set; }
        public bool SellSalesTaxGst { get; set; }
        public bool SellSalesTaxPst { get; set; }

        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public string FederalIdNumber { get; set; }
        public decimal SellSalesTaxGstAmount { get; set; }
        public decimal SellSalesTaxPstAmount { get; set; }

        /// <summary>
        /// A non-empty account type id immediately calls LoadTemplateDefaults with it. Null or
        /// Guid.Empty only stores the value. The setter raises no change notification.
        /// </summary>
        public Guid? AccountUdlvId
        {
            get { return _accountUdlvId; }
            set
            {
                _accountUdlvId = value;
                if (!_accountUdlvId.HasValue || _accountUdlvId == Guid.Empty) return;
                LoadTemplateDefaults(_accountUdlvId.Value);
            }
        }

        public Guid? AccountManagerUdlvId { get; set; }
        public Guid? PayTermsId { get; set; }
        public Guid PayToId { get; set; }

        public string PayToDisplay
        {
            get { return _payToDisplay; }
            set
            {
                _payToDisplay = value;
                NotifyChanged("PayToDisplay");
            }
        }

        public bool AccountingTransferCustomer { get; set; }
        public string CheckPayTo { get; set; }
        public string CheckName { get; set; }
        public string CheckAddress1 { get; set; }
        public string CheckAddress2 { get; set; }
        public string CheckCity { get; set; }
        public string CheckState { get; set; }
        public string CheckZip { get; set; }
        public string CheckAccountNumber { get; set; }
        public string CheckRoutingNumber { get; set; }
        public PaymentMethod PaymentMethodId { get; set; }
        public string EmployerName { get; set; }
        public string EmployerAddress1 { get; set; }
        public string EmployerAddress2 { get; set; }
        public string EmployerCity { get; set; }
        public string EmployerState { get; set; }
        public string EmployerZip { get; set; }
        public string EmployerPhone { get; set; }
        public bool ExemptCity { get; set; }
        public bool ExemptPayLimit { get; set; }
        public bool ExemptState { get; set; }
        public int ExtraTicketPriced { get; set; }
        public int ExtraTicketUnpriced { get; set; }
        public int AwardLevel { get; set; }
        public decimal AwardBalance { get; set; }
        public bool BuySalesTaxGst { get; set; }
        public bool BuySalesTaxPst { get; set; }
        public bool ShowPriceOnTicket { get; set; }
        public string SpecialPricingBased { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// CreatedDate is formatted with ToShortDateString, so the text follows the current
        /// culture's short date pattern.
        /// </summary>
        public string DateAddedText
        {
            get { return string.Format("Added: {0}", CreatedDate.ToShortDateString()); }
        }

        public DateTime CreatedDate { get; set; }

        public string LastActiveText
        {
            // When LastActive is null, the label still shows the "Last Active: " prefix with
            // nothing after it. LastActiveDisplay below returns an empty string in that case.
            get { return LastActive.HasValue ? string.Format("Last Active: {0}", LastActive.Value.ToShortDateString()) : "Last Active: "; }
        }

        public string LastActiveDisplay { get { return LastActive.HasValue ? LastActive.Value.ToShortDateString() : ""; } }

        public string CreatedDateDisplay { get { return CreatedDate.ToShortDateString(); } }

        public DateTime? LastActive { get; set; }

        public string LastUpdateText
        {
            get { return string.Format("Last Updated: {0}", LastModifiedDate.ToShortDateString()); }
        }

        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// This and the other plain collection setters raise no notification, so a view bound to
        /// the old instance is not told when the instance is replaced. LoadTemplateData adds into
        /// the existing Templates collection rather than replacing it.
        /// </summary>
        public ObservableCollection<CustomerAddressDataViewModel> AddressCollection
        {
            get { return _addressCollection; }
            set { _addressCollection = value; }
        }

        public ObservableCollection<ContactDataViewModel> ContactCollection
        {
            get { return _contactCollection; }
            set { _contactCollection = value; }
        }

        public System.Windows.Data.CollectionViewSource ContactNumberView { get; set; }

        public ObservableCollection<ContactNumberDataViewModel> ContactNumberCollection
        {
            get { return _contactNumberCollection; }
            set { _contactNumberCollection = value; }
        }

        /// <summary>
        /// Notifies on set because RefreshFilteredContactNumbers replaces this collection with a
        /// new instance each time it runs.
        /// </summary>
        public ICollection<ContactNumberDataViewModel> FilteredContactNumberCollection
        {
            get { return _filteredContactNumberCollection; }
            set
            {
                _filteredContactNumberCollection = value;
                NotifyChanged("FilteredContactNumberCollection");
            }
        }

        public ObservableCollection<VehiclesDataViewModel> VehicleCollection
        {
            get { return _vehicleCollection; }
            set { _vehicleCollection = value; }
        }

        /// <summary>
        /// The two visibility properties are derived from the selection, so both are notified. The
        /// filtered number list is then rebuilt for the new contact.
        /// </summary>
        public ContactDataViewModel SelectedContact
        {
            get { return _selectedContact; }
            set
            {
                _selectedContact = value;
                NotifyChanged("SelectedContact");
                NotifyChanged("ContactInfoVisibility");
                NotifyChanged("ContactInfoPromptVisibility");
                RefreshFilteredContactNumbers();
            }
        }

        /// <summary>
        /// Builds a snapshot and does not track later changes. Numbers added to
        /// ContactNumberCollection afterwards appear only when the selection changes again.
        /// Example: if three numbers exist and two carry the selected contact's Id, the filtered
        /// list holds those two. A null source or no selection yields an empty collection rather
        /// than null.
        /// </summary>
        private void RefreshFilteredContactNumbers()
        {
            if (ContactNumberCollection != null && _selectedContact != null)
            {
                var filteredCollection = ContactNumberCollection.Where(c => c.ContactId == _selectedContact.Id);
                FilteredContactNumberCollection = new ObservableCollection<ContactNumberDataViewModel>(filteredCollection);
            }
            else
            {
                FilteredContactNumberCollection = new ObservableCollection<ContactNumberDataViewModel>();
            }
        }

        /// <summary>
        /// Hidden keeps the element's layout space. ContactInfoPromptVisibility is the exact
        /// inverse, so only one of the two shows at a time.
        /// </summary>
        public Visibility ContactInfoVisibility
        {
            get { return SelectedContact != null ? Visibility.Visible : Visibility.Hidden; }
        }

        public Visibility ContactInfoPromptVisibility
        {
            get { return SelectedContact == null ? Visibility.Visible : Visibility.Hidden; }
        }

        public CustomerLookupDataViewModel SelectedPayTo
        {
            get { return _selectedPayTo; }
            set
            {
                _selectedPayTo = value;
                NotifyChanged("SelectedPayTo");
            }
        }

        public CustomerLookupDataViewModel SelectedBillTo
        {
            get { return _selectedBillTo; }
            set
            {
                _selectedBillTo = value;
                NotifyChanged("SelectedBillTo");
            }
        }

        public bool SpecialPricingBasedOnCustomer
        {
            get
            {
                // The getter recomputes the flag from the SpecialPricingBased string each time, so
                // the backing field only caches the last read. The setter stores "Customer" when
                // true is passed and "PayTo" when false is passed, so clearing this radio option
                // switches the basis to PayTo.
                _specialPricingBasedOnCustomer = (SpecialPricingBased == SpecialPricingBasis.Customer.ToString());
                // If SpecialPricingBased is null or holds any text other than the two enum names,
                // this getter and the PayTo getter both return false, so neither option reads as
                // selected.
                return _specialPricingBasedOnCustomer;
            }
            set
            {
                // Example: passing true stores "Customer", and the PayTo getter then reads false.
                // The notification below lets a control bound to the PayTo option update. Neither
                // SpecialPricingBased nor this property is notified here.
                SpecialPricingBased = value ? SpecialPricingBasis.Customer.ToString() : SpecialPricingBasis.PayTo.ToString();
                _specialPricingBasedOnCustomer = value;
                _specialPricingBasedOnPayTo = !value;
                NotifyChanged("SpecialPricingBasedOnPayTo");
            }
        }

        public bool SpecialPricingBasedOnPayTo
        {
            get
            {
                // This mirrors the Customer flag. The string decides the value, and setting either
                // flag to false writes the other enum name, so turning one flag off selects the
                // other.
                _specialPricingBasedOnPayTo = (SpecialPricingBased == SpecialPricingBasis.PayTo.ToString());
                return _specialPricingBasedOnPayTo;
            }
            set
            {
                // Example: passing false stores "Customer", so SpecialPricingBasedOnCustomer then
                // reads true. Only the Customer flag is notified.
                SpecialPricingBased = value ? SpecialPricingBasis.PayTo.ToString() : SpecialPricingBasis.Customer.ToString();
                _specialPricingBasedOnPayTo = value;
                _specialPricingBasedOnCustomer = !value;
                NotifyChanged("SpecialPricingBasedOnCustomer");
            }
        }

        public Guid? BuyTaxCodeUdlvId
        {
            get { return _buyTaxCodeUdlvId; }
            set
            {
                _buyTaxCodeUdlvId = value;
                NotifyChanged("BuyTaxCodeUdlvId");
            }
        }

        public Guid? SellTaxCodeUdlvId
        {
            get { return _sellTaxCodeUdlvId; }
            set
            {
                _sellTaxCodeUdlvId = value;
                NotifyChanged("SellTaxCodeUdlvId");
            }
        }

        public bool IsValidating
        {
            get { return _isValidation; }
            set
            {
                _isValidation = value;
                NotifyChanged("IsValidating");
            }
        }

        public ICollection<GovernmentReportValidationResultModel> GovernmentReportValidationResultCollection
        {
            get { return _governmentReportValidationResultCollection; }
            set
            {
                _governmentReportValidationResultCollection = value;
                NotifyChanged("GovernmentReportValidationResultCollection");
            }
        }

        /// <summary>
        /// Both brush properties are derived from the result type, so they are notified together
        /// with it.
        /// </summary>
        public GovernmentReportValidationResultType GovernmentReportValidationResultType
        {
            get { return _governmentReportValidationResultType; }
            set
            {
                _governmentReportValidationResultType = value;
                NotifyChanged("GovernmentReportValidationResultType");
                NotifyChanged("ValidationResultBrush");
                NotifyChanged("ValidationResultForegroundBrush");
            }
        }

        /// <summary>
        /// Each listed result type maps to a named application resource. Any other value gives
        /// null, and so does a resource that is a Brush but not a SolidColorBrush, because of the
        /// as cast.
        /// </summary>
        public SolidColorBrush ValidationResultBrush
        {
            get
            {
                switch (GovernmentReportValidationResultType)
                {
                    case GovernmentReportValidationResultType.NotApplicable:
                        return GetBrushFromResource("CompletedBackgroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.Invalid:
                        return GetBrushFromResource("ErrorBackgroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.InvalidButNotRequired:
                        return GetBrushFromResource("WarningBackgroundColor") as SolidColorBrush;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Follows the same case mapping as ValidationResultBrush, but uses the foreground resource
        /// names.
        /// </summary>
        public SolidColorBrush ValidationResultForegroundBrush
        {
            get
            {
                switch (GovernmentReportValidationResultType)
                {
                    case GovernmentReportValidationResultType.NotApplicable:
                        return GetBrushFromResource("CompletedForegroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.Invalid:
                        return GetBrushFromResource("ErrorForegroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.InvalidButNotRequired:
                        return GetBrushFromResource("WarningForegroundColor") as SolidColorBrush;
                    default:
                        return null;
                }
            }
        }

        public bool IsValidationVisible
        {
            get { return _isValidationVisible; }
            set
            {
                _isValidationVisible = value;
                NotifyChanged("IsValidationVisible");
            }
        }

        public ViewAction EditImageCommand { get; set; }

        public ViewAction DeleteImageCommand { get; set; }

        public Visibility FaceImageVisible
        {
            get { return _faceImageVisible; }
            set
            {
                _faceImageVisible = value;
                NotifyChanged("FaceImageVisible");
            }
        }

        public SpecialPriceDataViewModel SelectedSpecialPrice
        {
            get { return _selectedSpecialPrice; }
            set
            {
                _selectedSpecialPrice = value;
                NotifyChanged("SelectedSpecialPrice");
            }
        }

        #region Helpers

        /// <summary>
        /// Every failure path ends in null. WPF's FindResource throws when the key is not found,
        /// and a missing Application.Current throws too; the catch turns both into null. A resource
        /// that is not a Brush also returns null. Clone returns a modifiable copy, even of a frozen
        /// resource brush, so callers do not share the application's instance.
        /// </summary>
        public Brush GetBrushFromResource(string resourceName)
        {
            try
            {
                object resource = Application.Current.FindResource(resourceName);
                if (resource == null) return null;

                Brush brush = resource as Brush;
                if (brush == null) return null;

                return brush.Clone();
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion Helpers

        #region Template Settings

        public string TemplateHeaderDisplay { get; set; }

        public System.Windows.Data.CollectionViewSource TemplatesView { get; set; }

        public ObservableCollection<CustomerRequiredTemplateDataModel> Templates
        {
            get { return _templates; }
            set { _templates = value; }
        }

        /// <summary>
        /// A null selection is stored but leaves the header text and notifications untouched, so
        /// the header keeps the previous template's date. TemplateHeaderDisplay has no notification
        /// of its own. The empty-name NotifyChanged call announces it, since in WPF an empty
        /// property name marks every property as changed.
        /// </summary>
        public CustomerRequiredTemplateDataModel SelectedAccountTemplate
        {
            get { return _selectedAccountTemplate; }
            set
            {
                _selectedAccountTemplate = value;
                if (_selectedAccountTemplate == null) return;
                TemplateHeaderDisplay = "Last Update: " + SelectedAccountTemplate.DateModified.ToShortDateString();
                NotifyChanged("");
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> AccountTypeTemplateList
        {
            get { return _accountTypeTemplateList; }
            set { _accountTypeTemplateList = value; }
        }

        #endregion Template Settings

        #region Load and Populate Templates

        /// <summary>
        /// Runs the synchronous service call through Task.Run, so awaiting it does not block the
        /// calling thread. A null result, or a response of another type that fails the as cast, is
        /// replaced by ServiceHelper.PopulateNullResponse. LoadTemplateData then reads Success from
        /// the result directly.
        /// </summary>
        private static async Task<GetCustomerTemplatesResponse> GetCustomerTemplates(GetCustomerTemplatesRequest request)
        {
            return await Task.Run(() =>
            {
                var response = new ServiceHelper()
                    .Call<IBackOfficeService>(service => service.GetCustomerTemplates(request)) as GetCustomerTemplatesResponse;

                return response ?? ServiceHelper.PopulateNullResponse<GetCustomerTemplatesResponse>();
            });
        }

        /// <summary>
        /// This is async void, so callers cannot await it or observe its exceptions through a task.
        /// Templates and every lookup list it copies from must already be non-null. Templates is
        /// never cleared here, so a second call appends a second copy of every template.
        /// </summary>
        public async void LoadTemplateData()
        {
            var templateResponse = await GetCustomerTemplates(new GetCustomerTemplatesRequest());
            if (templateResponse.Success)
            {
                // An empty template list skips the mapping loop but still runs the selection and
                // refresh steps below.
                if (templateResponse.Templates.Any())
                {
                    foreach (var customerInformation in templateResponse.Templates)
                    {
                        var customerTemplateData = new CustomerRequiredTemplateDataModel();
                        Mapper.Map(customerInformation, customerTemplateData);
                        // Keeps the Id as it arrived from the service in OriginalId, so it stays
                        // available if Id is later changed.
                        customerTemplateData.OriginalId = customerTemplateData.Id;

                        #region Populate Lists

                        // Each template gets its own lists, filled with the items currently in the
                        // screen's GenderList and the other lists below, so every template offers
                        // the same choices. Items added to the screen's lists after this point are
                        // not copied.
                        foreach (var genderListItem in GenderList)
                        {
                            customerTemplateData.GenderList.Add(genderListItem);
                        }

                        foreach (var idTypeListItem in IdTypeList)
                        {
                            customerTemplateData.IdTypeList.Add(idTypeListItem);
                        }

                        foreach (var raceListItem in RaceList)
                        {
                            customerTemplateData.RaceList.Add(raceListItem);
                        }

                        foreach (var eyeColorListItem in EyeColorList)
                        {
                            customerTemplateData.EyeColorList.Add(eyeColorListItem);
                        }

                        foreach (var hairColorListItem in HairColorList)
                        {
                            customerTemplateData.HairColorList.Add(hairColorListItem);
                        }

                        foreach (var customerIndustryListItem in CustomerIndustryList)
                        {
                            customerTemplateData.CustomerIndustryList.Add(customerIndustryListItem);
                        }

                        foreach (var accountManagerListItem in AccountManagerList)
                        {
                            customerTemplateData.AccountManagerList.Add(accountManagerListItem);
                        }

                        foreach (var payTermListItem in PayTermList)
                        {
                            customerTemplateData.PayTermList.Add(payTermListItem);
                        }

                        #endregion Populate Lists

                        #region Populate Collections

                        foreach (var loyaltyValue in RewardLevelList)
                        {
                            customerTemplateData.RewardLevelList.Add(loyaltyValue);
                        }

                        // Field settings keep the order the service returned. SaveTemplate sorts
                        // them by FieldName when sending them back.
                        foreach (var fieldValue in customerInformation.FieldSettings)
                        {
                            customerTemplateData.Fields.Add(fieldValue);
                        }

                        #endregion Populate Collections

                        // Runs once the lists and fields are filled. It pairs with
                        // UpdateRequiredDefaults, which SaveTemplate calls on each template before
                        // mapping.
                        customerTemplateData.LoadRequiredDefaults();
                        Templates.Add(customerTemplateData);
                    }
                }

                // Example: with three templates loaded, the first becomes selected and the header
                // shows its modified date. With none, the current selection is left as it is.
                var firstAccountTemplate = Templates.FirstOrDefault();
                if (firstAccountTemplate != null)
                    SelectedAccountTemplate = firstAccountTemplate;

                NotifyChanged("");
            }
            else
            {
                // On failure the existing Templates contents and the selection stay unchanged.
                MessageBoxHelper.ShowError(templateResponse.FailureInformation, "Error Loading Customer Template");
            }
        }

        #endregion Load and Populate Templates

        #region Close Template Selection Handlers

        /// <summary>
        /// Closes the template popup window.
        /// </summary>
        private void CloseSelection()
        {
            // Cancel is set before the view closes, so the flag is already in place when the close
            // is handled.
            Cancel = true;
            Controller.CloseViewForModel(this);
        }

        #endregion Close Template Selection Handlers

        #region Template Save Handler

        /// <summary>
        /// A blocking service call with the same null fallback as GetCustomerTemplates.
        /// SaveTemplate runs it through AsyncWorker rather than calling it directly.
        /// </summary>
        private static SaveCustomerTemplatesResponse SaveCustomerTemplates(SaveCustomerTemplatesRequest request)
        {
            var response = new ServiceHelper()
                .Call<IBackOfficeService>(service => service.SaveCustomerTemplates(request)) as SaveCustomerTemplatesResponse;

            return response ?? ServiceHelper.PopulateNullResponse<SaveCustomerTemplatesResponse>();
        }

        /// <summary>
        /// Sends every template in Templates in one request, not just the selected one. Each model
        /// first pushes its state through UpdateRequiredDefaults, then is mapped to a
        /// CustomerTemplateInformation.
        /// </summary>
        private void SaveTemplate()
        {
            var request = new SaveCustomerTemplatesRequest();

            foreach (var model in Templates)
            {
                model.UpdateRequiredDefaults();
                var information = new CustomerTemplateInformation();
                Mapper.Map(model, information);

                // Overwrites the mapped field list with one sorted by FieldName. For example,
                // fields Zip, Address and Phone are sent as Address, Phone, Zip.
                information.FieldSettings = model.Fields.OrderBy(f => f.FieldName).ToList();

                // A DateModified still at DateTime.MinValue is stamped with the local
                // DateTime.Now. Any date already set is sent unchanged.
                if (information.DateModified == DateTime.MinValue)
                    information.DateModified = DateTime.Now;

                request.Templates.Add(information);
            }

            // The first delegate performs the service call and the second receives its response.
            // On success a status message is shown and the view closes. On failure an error box
            // appears and the view stays open, so the edits remain.
            AsyncWorker.Execute(() =>
            {
                return SaveCustomerTemplates(request);
            },
            response =>
            {
                if (response.Success)
                {
                    StatusMessageHelper.Show("Customer Templates Updated", ApplicationStatus.Ready);
                    Controller.CloseViewForModel(this);
                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
            });
        }

        #endregion Template Save Handler

        #region Image Functions

        /// <summary>
        /// Does nothing when there is no IdImage. Otherwise it opens the shared CropImage view with
        /// the current image and registers GetCropClosed to run when that view closes.
        /// </summary>
        private void EditImage()
        {
            if (IdImage == null) return;
            Controller.Action("Shared", "CropImage", new { Image = IdImage }, new ViewResultEventSinks { ViewClosed = GetCropClosed });
        }

        /// <summary>
        /// Returns without uploading if the closed view's model is not an ImageCropViewModel, the
        /// crop was cancelled, or no cropped bytes were produced.
        /// </summary>
        private void GetCropClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as ImageCropViewModel;
            if (viewModel == null || viewModel.IsCancel)
                return;

            if (viewModel.CroppedImage == null) return;
            UploadEditedImage(viewModel.CroppedImage);
        }

        private void UploadEditedImage(byte[] image)
        {
            SaveIdentificationImages(image);
        }

        /// <summary>
        /// Same pattern as the other service wrappers: a blocking call whose null or mismatched
        /// response is replaced by PopulateNullResponse.
        /// </summary>
        private static SaveIdentificationImagesResponse SaveIdentificationImages(SaveIdentificationImagesRequest request)
        {
            var response = new ServiceHelper()
                .Call<IBackOfficeService>(service => service.SaveIdentificationImages(request)) as SaveIdentificationImagesResponse;

            return response ?? ServiceHelper.PopulateNullResponse<SaveIdentificationImagesResponse>();
        }

        #endregion Image Functions
    }
}
