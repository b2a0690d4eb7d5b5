/*
 * Holds one customer template's per-field settings (whether each customer field is required and
 * what default it starts with) as bindable properties, and converts them to and from a list of
 * field setting records. LoadRequiredDefaults reads the records in Fields into the properties, and
 * UpdateRequiredDefaults writes the properties back into those same records. Fields must therefore
 * hold the records before either call, and the combo item lists must be filled before loading.
 * Most fields are matched by a naming convention: a record's FieldName plus "Default" or
 * "Required" names the property it pairs with. Combo-list fields, the award level, the special
 * pricing choice and the buying option flags take hand-written paths. Each required setter also
 * picks a highlight brush, and two lookup commands open customer views whose results fill the
 * pay-to default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// Derives from the framework ViewModel, whose NotifyChanged the setters below call with a
    /// property name so bindings on that name refresh.
    /// </summary>
    public class CustomerRequiredTemplateDataModel : ViewModel
    {
        /// <summary>
        /// Template key that both conversion methods copy into each name-mapped record's
        /// CustomerTemplateId and back into Id when they finish; as a public Guid field it is
        /// Guid.Empty until a caller assigns it, so set it before calling either method.
        /// </summary>
        public Guid OriginalId;

        /// <summary>
        /// Company name shown for the chosen pay-to customer, filled by the lookup close handler
        /// and by the add-customer callback.
        /// </summary>
        private string _payToRequiredDisplay;
        /// <summary>
        /// Backing value for AwardLevelDefaultInt; its setter mirrors every assignment into
        /// AwardLevelDefault as text.
        /// </summary>
        private int _awardLevelDefaultInt;
        /// <summary>
        /// Backing value for PayToIdGuid, whose setter also feeds PayToIdDefault.
        /// </summary>
        private Guid _payToIdGuid;

        /// <summary>
        /// Backing flags for the four buying options; each property setter also fills one of the
        /// text fragments declared further down, which UpdateRequiredDefaults joins into
        /// BuyingOptionsDefault.
        /// </summary>
        private bool _exemptCityIsDefault;
        private bool _exemptPayLimitIsDefault;
        private bool _exemptStateIsDefault;
        private bool _showPriceOnTicketIsDefault;

        /// <summary>
        /// Backing fields for the XRequired properties further down, whose setters keep the
        /// matching highlight brush in step with the flag.
        /// </summary>
        private bool _genderRequired;
        private bool _raceRequired;
        private bool _hairColorRequired;
        private bool _eyeColorRequired;
        private bool _apRequired;
        private bool _arRequired;
        private bool _billingTermsRequired;
        private bool _idTypeRequired;
        private bool _customerIndustryRequired;
        private bool _currencyRequired;
        private bool _accountRequired;
        private bool _accountManagerRequired;
        private bool _payTermsIdRequired;
        private bool _payToIdRequired;
        private bool _paymentMethodIdRequired;
        private bool _customerNumberRequired;
        private bool _numberOfUsagesRequired;
        private bool _companyRequired;
        private bool _attentionRequired;
        private bool _address1Required;
        private bool _address2Required;
        private bool _cityRequired;
        private bool _stateRequired;
        private bool _zipRequired;
        private bool _countyRequired;
        private bool _countryRequired;
        private bool _barCodeRequired;
        private bool _firstNameRequired;
        private bool _middleNameRequired;
        private bool _lastNameRequired;
        private bool _suffixRequired;
        private bool _phoneRequired;
        private bool _extensionRequired;
        private bool _faxRequired;
        private bool _idNumberRequired;
        private bool _idStateRequired;
        private bool _idExpiresRequired;
        private bool _idMarksRequired;
        private bool _buyFromRequired;
        private bool _customerTypeRequired;
        private bool _heightRequired;
        private bool _weightRequired;
        private bool _birthDateRequired;
        private bool _certificateNumberRequired;
        private bool _certificateExpirationRequired;
        private bool _salesTaxRequired;
        private bool _checkPayToRequired;
        private bool _checkNameRequired;
        private bool _checkAddress1Required;
        private bool _checkAddress2Required;
        private bool _checkCityRequired;
        private bool _checkStateRequired;
        private bool _checkZipRequired;
        private bool _employerNameRequired;
        private bool _employerAddress1Required;
        private bool _employerAddress2Required;
        private bool _employerCityRequired;
        private bool _employerStateRequired;
        private bool _employerZipRequired;
        private bool _employerPhoneRequired;
        private bool _extraTicketPricedRequired;
        private bool _extraTicketUnpricedRequired;
        private bool _awardLevelRequired;
        private bool _awardBalanceRequired;
        private bool _buyingOptionsRequired;
        
        /// <summary>
        /// Backing values for the special pricing properties; the two basis flags are only changed
        /// through their setters, which keep at most one of them true.
        /// </summary>
        private bool _specialPricingBasedRequired;
        private bool _specialPricingBasedOnCustomerDefault;
        private bool _specialPricingBasedOnPayToDefault;
        /// <summary>
        /// Text fragments for BuyingOptionsDefault: each holds its option name followed by a comma
        /// when the flag is on, an empty string when it is off, and null until its flag setter
        /// first runs; string concatenation treats null as empty.
        /// </summary>
        private string _exemptcity;
        private string _exemptpaylimit;
        private string _exemptstate;
        private string _showpriceonticket;
        /// <summary>
        /// Combo item sources start as empty collections, so a default lookup against a list that
        /// was never filled finds nothing rather than failing on null.
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _idTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        /// <summary>
        /// Plain integer levels; FirstOrDefault on this list yields 0 when the stored level is not
        /// present.
        /// </summary>
        private List<int> _rewardLevelList = new List<int>();
        private ObservableCollection<UserDefinedComboListViewModel> _genderList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _raceList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _hairColorList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _eyeColorList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _accountManagerList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _customerIndustryList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _payTermList = new ObservableCollection<UserDefinedComboListViewModel>();

        #region Constructors

        /// <summary>
        /// Starts a blank template: empty ids, a modification time of the local now, no modifying
        /// user and an empty Fields list, so both conversion methods can run before any records are
        /// supplied; they then loop over nothing and only reset Id.
        /// </summary>
        public CustomerRequiredTemplateDataModel()
        {
            Id = Guid.Empty;
            CustomerTypeUdlvId = Guid.Empty;
            DateModified = DateTime.Now;
            ModifiedByUser = null;
            Fields = new List<CustomerDefaultFieldSettingInformation>();
            // Both commands carry the caption "Lookup Name" and only start a customer lookup; the
            // chosen customer arrives later in GetCustomerRequiredClosed, which both lookups
            // share.
            GetPayToRequiredCommand = new ViewAction("Lookup Name", false, (a, o) => GetPayToRequired());
            GetBillToRequiredCommand = new ViewAction("Lookup Name", false, (a, o) => GetBillToRequired());

        }
        #endregion Constructors

        #region Public ViewActions

        public ViewAction GetPayToRequiredCommand { get; set; }
        public ViewAction GetBillToRequiredCommand { get; set; }


        #endregion Public ViewActions

        #region public properties
        public string CustomerType { get; set; }

        /// <summary>
        ///     The Id of the object.
        /// </summary>
        public Guid Id { get; set; }

        public Guid CustomerTypeUdlvId { get; set; }

        /// <summary>
        /// Set once at construction; nothing in this class updates it afterwards.
        /// </summary>
        public DateTime DateModified { get; set; }

        public Guid? ModifiedByUser { get; set; }
        /// <summary>
        /// Records describing one field each; both conversion methods walk this list and change the
        /// records in place, so the caller's list object sees every change.
        /// </summary>
        public List<CustomerDefaultFieldSettingInformation> Fields { get; set; }

        /// <summary>
        /// Copies each record in Fields into the matching properties. The combo fields, AwardLevel,
        /// SpecialPricingBased and BuyingOptions are decoded by hand. The final else belongs only
        /// to the BuyingOptions test, so every record other than BuyingOptions, including the
        /// hand-decoded ones, also goes through the name-based mapping and gets OriginalId as its
        /// CustomerTemplateId. Buying option flags are only switched on here, never off.
        /// </summary>
        public void LoadRequiredDefaults()
        {
            // now let's loop through and set the required fields
            foreach (var temp in Fields)
            {
                //GenderUdlvId
                if (temp.FieldName == "GenderUdlvId")
                {
                    // The required flag is taken as stored, but the default is accepted only when
                    // GenderList holds an item with exactly that CodeValue; otherwise
                    // GenderDefault keeps whatever it held. The other combo fields below follow
                    // the same pattern with their own lists.
                    GenderRequired = temp.IsRequired;
                    // String == is an ordinal, case-sensitive comparison, so a stored value
                    // differing only in case or spacing counts as no match.
                    var gender = GenderList.FirstOrDefault(g => g.CodeValue == temp.DefaultValue);
                    if (gender != null)
                    {
                        GenderDefault = gender.CodeValue;
                    }
                }
                //IdTypeUdlvId
                if (temp.FieldName == "IdTypeUdlvId")
                {
                    IdTypeRequired = temp.IsRequired;
                    var idtype = IdTypeList.FirstOrDefault(g => g.CodeValue == temp.DefaultValue);
                    if (idtype != null)
                    {
                        IdTypeDefault = idtype.CodeValue;
                    }
                }
                //RaceUdlvId
                if (temp.FieldName == "RaceUdlvId")
                {
                    RaceRequired = temp.IsRequired;
                    var race = RaceList.FirstOrDefault(g => g.CodeValue == temp.DefaultValue);
                    if (race != null)
                    {
                        RaceDefault = race.CodeValue;
                    }
                }
                //HairColorUdlvId
                if (temp.FieldName == "HairColorUdlvId")
                {
                    HairColorRequired = temp.IsRequired;
                    var haircolor = HairColorList.FirstOrDefault(g => g.CodeValue == temp.DefaultValue);
                    if (haircolor != null)
                    {
                        HairColorDefault = haircolor.CodeValue;
                    }
                }
                //EyeColorUdlvId
                if (temp.FieldName == "EyeColorUdlvId")
                {
                    EyeColorRequired = temp.IsRequired;
                    var eyecolor = EyeColorList.FirstOrDefault(g => g.CodeValue == temp.DefaultValue);
                    if (eyecolor != null)
                    {
                        EyeColorDefault = eyecolor.CodeValue;
                    }
                }
                //IndustryUdlvId
                if (temp.FieldName == "IndustryUdlvId")
                {
                    CustomerIndustryRequired = temp.IsRequired;
                    // A record named IndustryUdlvId feeds the CustomerIndustry properties, so for
                    // this field the property names do not follow the FieldName pattern.
                    var Industry = CustomerIndustryList.FirstOrDefault(g => g.CodeValue == temp.DefaultValue);
                    if (Industry != null)
                    {
                        CustomerIndustryDefault = Industry.CodeValue;
                    }
                }
                //AccountManagerUdlvId
                if (temp.FieldName == "AccountManagerUdlvId")
                {
                    AccountManagerRequired = temp.IsRequired;
                    // AccountManagerList must be filled before loading for the stored manager code
                    // to be kept.
                    var accountmanager = AccountManagerList.FirstOrDefault(g => g.CodeValue == temp.DefaultValue);
                    if (accountmanager != null)
                    {
                        AccountManagerDefault = accountmanager.CodeValue;
                    }
                }
                //AwardLevel
                if (temp.FieldName == "AwardLevel")
                {
                    AwardLevelRequired = temp.IsRequired;
                    // Converts the stored text through DataHelper.ToIntegerSafe and keeps the
                    // level only if RewardLevelList contains it, because FirstOrDefault on a list
                    // of int returns 0 on a miss. With levels 1, 2 and 3, a stored "2" gives 2 and
                    // a stored "7" gives 0. The AwardLevelDefaultInt setter then writes "0" into
                    // AwardLevelDefault.
                    var award = RewardLevelList.FirstOrDefault(g => g == Convert.ToInt32(DataHelper.ToIntegerSafe(temp.DefaultValue)));
                    AwardLevelDefaultInt = award;
                }
                //SpecialPricingBased
                if (temp.FieldName == "SpecialPricingBased")
                {
                    // Decodes the stored pricing basis into two radio-style flags. Each flag
                    // setter clears the other flag and writes the matching
                    // SpecialPricingBasedDefault text. A value matching neither string leaves both
                    // flags as they were.
                    SpecialPricingBasedRequired = temp.IsRequired;
                    if (temp.DefaultValue == "SpecialPricingBasedOnPayTo")
                    {
                        SpecialPricingBasedOnPayToDefault = true;
                    }
                    if (temp.DefaultValue == "SpecialPricingBasedOnCustomer")
                    {
                        SpecialPricingBasedOnCustomerDefault = true;
                    }
                }
                //only special case left is for the flags
                if (temp.FieldName == "BuyingOptions")
                {
                    // BuyingOptions keeps all four option flags in one comma-separated string, in
                    // the form UpdateRequiredDefaults builds.
                    BuyingOptionsRequired = temp.IsRequired;
                    if (!string.IsNullOrEmpty(temp.DefaultValue))
                    {
                        // Example: "ExemptCity,ShowPriceOnTicket," splits into "ExemptCity",
                        // "ShowPriceOnTicket" and an empty last piece; the empty piece matches
                        // none of the tests, and ExemptCityIsDefault and
                        // ShowPriceOnTicketIsDefault become true.
                        var options = temp.DefaultValue.Split(',');
                        foreach (var option in options)
                        {
                            // Contains is a substring test, so any piece that includes an option
                            // name sets that flag; a flag whose name is missing from the text
                            // keeps its current value.
                            if (option.Contains("ExemptCity"))
                            {
                                ExemptCityIsDefault = true;
                            }
                            if (option.Contains("ExemptPayLimit"))
                            {
                                ExemptPayLimitIsDefault = true;
                            }
                            if (option.Contains("ExemptState"))
                            {
                                ExemptStateIsDefault = true;
                            }
                            if (option.Contains("ShowPriceOnTicket"))
                            {
                                ShowPriceOnTicketIsDefault = true;
                            }
                        }
                    }
                }
                else
                {
                    // Name-based path: each Map entry names a source member and a target member,
                    // so DefaultValue goes to the property named FieldName plus "Default" and
                    // IsRequired to FieldName plus "Required". A record named City pairs with
                    // CityDefault and CityRequired, and renaming such a property changes which
                    // record it pairs with.
                    var defaultMappings = new MappingOptions();
                    var requiredMappings = new MappingOptions();
                
                    defaultMappings.Maps.Add(new Map("DefaultValue", temp.FieldName + "Default"));
                
                    
                    requiredMappings.Maps.Add(new Map("IsRequired", temp.FieldName + "Required"));

                    // Here the record is the source and this model the target;
                    // UpdateRequiredDefaults runs the same pairs in the other direction.
                    Mapper.Map(temp, this, defaultMappings);
                    Mapper.Map(temp, this, requiredMappings);
                    // Only records that reach this branch are stamped, so the BuyingOptions record
                    // keeps its CustomerTemplateId unchanged during loading.
                    temp.CustomerTemplateId = OriginalId;
                }
            }
            // OriginalId is repeated incase the .DefaultValue is set to an empty string the Id is set to an empty string because no Id can exist if there is no default value
            Id = OriginalId;

        }
        /// <summary>
        /// Writes the properties back into the records in Fields, the reverse of
        /// LoadRequiredDefaults. BuyingOptionsDefault is rebuilt from the flag fragments, and the
        /// combo fields are copied by hand. The final else belongs only to the AccountManagerUdlvId
        /// test, so every other record, including BuyingOptions and the other combo fields, also
        /// runs through the name-based mapping, keeps its Id and gets OriginalId as
        /// CustomerTemplateId.
        /// </summary>
        public void UpdateRequiredDefaults()
        {
            // now let's loop through and set the required fields
            foreach (var temp in Fields)
            {
                if (temp.FieldName == "BuyingOptions")
                {
                    // Joins the fragments in a fixed order: city, state, pay limit, then ticket
                    // price. With ExemptCity and ShowPriceOnTicket on, the result is
                    // "ExemptCity,ShowPriceOnTicket,"; with no flag setter ever run, the null
                    // fragments join to an empty string.
                    BuyingOptionsDefault = _exemptcity + _exemptstate + _exemptpaylimit + _showpriceonticket;
                    // TrimEnd with an empty character array trims only white space, so the
                    // trailing comma stays; LoadRequiredDefaults tolerates it because the empty
                    // last piece matches no option.
                    BuyingOptionsDefault = BuyingOptionsDefault.TrimEnd(new char[0]);
                }
                //GenderUdlvId
                if (temp.FieldName == "GenderUdlvId")
                {
                    // The required flag is always written back, but the stored default is replaced
                    // only when the property is non-empty, so clearing a selection leaves the
                    // earlier DefaultValue in the record. The other combo fields below behave the
                    // same way.
                    temp.IsRequired = GenderRequired;
                    if (!string.IsNullOrEmpty(GenderDefault))
                    {
                        temp.DefaultValue = GenderDefault;
                    }
                }
                //IdTypeUdlvId
                if (temp.FieldName == "IdTypeUdlvId")
                {
                    temp.IsRequired = IdTypeRequired;
                    if (!string.IsNullOrEmpty(IdTypeDefault))
                    {
                        temp.DefaultValue = IdTypeDefault;
                    }
                }
                //RaceUdlvId
                if (temp.FieldName == "RaceUdlvId")
                {
                    temp.IsRequired = RaceRequired;
                    if (!string.IsNullOrEmpty(RaceDefault))
                    {
                        temp.DefaultValue = RaceDefault;
                    }
                }
                //HairColorUdlvId
                if (temp.FieldName == "HairColorUdlvId")
                {
                    temp.IsRequired = HairColorRequired;
                    if (!string.IsNullOrEmpty(HairColorDefault))
                    {
                        temp.DefaultValue = HairColorDefault;
                    }
                }
                //EyeColorUdlvId
                if (temp.FieldName == "EyeColorUdlvId")
                {
                    temp.IsRequired = EyeColorRequired;
                    if (!string.IsNullOrEmpty(EyeColorDefault))
                    {
                        temp.DefaultValue = EyeColorDefault;
                    }
                }
                //IndustryUdlvId
                if (temp.FieldName == "IndustryUdlvId")
                {
                    temp.IsRequired = CustomerIndustryRequired;
                    if (!string.IsNullOrEmpty(CustomerIndustryDefault))
                    {
                        temp.DefaultValue = CustomerIndustryDefault;
                    }
                }
                //AccountManagerUdlvId
                if (temp.FieldName == "AccountManagerUdlvId")
                {
                    temp.IsRequired = AccountManagerRequired;
                    if (!string.IsNullOrEmpty(AccountManagerDefault))
                    {
                        temp.DefaultValue = AccountManagerDefault;
                    }
                }
                else
                {
                    // Captured before mapping so the record's Id can be put back afterwards,
                    // whatever the mapping writes.
                    var requirerdTemp = temp.Id;

                    var defaultMappings = new MappingOptions();
                    var requiredMappings = new MappingOptions();
                    
                    // Here this model is the source and the record the target: the property named
                    // FieldName plus "Default" feeds DefaultValue, and FieldName plus "Required"
                    // feeds IsRequired. For the BuyingOptions record, this is the path by which
                    // the string rebuilt above and BuyingOptionsRequired reach the record.
                    defaultMappings.Maps.Add(new Map(temp.FieldName + "Default", "DefaultValue"));
                    
                    requiredMappings.Maps.Add(new Map(temp.FieldName + "Required", "IsRequired"));
                    
                    Mapper.Map(this, temp, defaultMappings);
                    Mapper.Map(this, temp, requiredMappings);
                    // Original Id to prevent Updates in the DB were we use the Add
                    temp.Id = requirerdTemp;
                    // Every record reaching this branch is stamped with OriginalId, whether or not
                    // it already had a template key.
                    temp.CustomerTemplateId = OriginalId;
                }
            }
            // OriginalId is repeated incase the .DefaultValue is set to an empty string the Id is set to an empty string because no Id can exist if there is no default value
            Id = OriginalId;
           
    }
        #endregion Public Properties

        #region Pay To Lookup

        /// <summary>
        /// Opens the customer edit view for a new customer by passing Guid.Empty as the id, and
        /// registers a handler that runs when that view closes; it is reached from the pay-to
        /// lookup's add-customer choice.
        /// </summary>
        private void AddNewPayToRequired()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += AddNewPayToRequiredClosed;
            Controller.Action("Customer", "Edit", new { id = Guid.Empty }, results);
        }

        /// <summary>
        /// Accepts the new customer only when it came back with a non-empty Id and a non-empty
        /// company name. The PayToIdGuid setter then also writes the id's text form into
        /// PayToIdDefault.
        /// </summary>
        private void AddNewPayToRequiredClosed(object sender, ViewResultEventArgs args)
        {
            // The as-cast yields null when the closed view's model is not a CustomerEditViewModel,
            // and then nothing is changed.
            var model = args.ViewResult.Model as CustomerEditViewModel;
            if (model != null)
                if (model.Id != Guid.Empty && model.Company.Length > 0)
                {
                    PayToIdGuid = model.Id;
                    PayToRequiredDisplay = model.Company;

                  
                }
        }

        #endregion Pay To Lookup

        #region Bill To Lookup

        /// <summary>
        /// Opens the same edit view as the pay-to path, reached from the bill-to lookup's
        /// add-customer choice.
        /// </summary>
        private void AddNewBillToRequired()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += AddNewBillToRequiredClosed;
            Controller.Action("Customer", "Edit", new { id = Guid.Empty }, results);
        }

        private void AddNewBillToRequiredClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CustomerEditViewModel;
            if (model != null)
                if (model.Id != Guid.Empty && model.Company.Length > 0)
                {

                }
        }

        #endregion Bill To Lookup

        #region Pay To

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public string PayToRequiredDisplay
        {
            get { return _payToRequiredDisplay; }
            set
            {
                _payToRequiredDisplay = value;
                NotifyChanged("PayToRequiredDisplay");
            }
        }



        /// <summary>
        /// Opens the customer lookup with the PayTo contact type; its close is handled by
        /// GetCustomerRequiredClosed, which reads that type back to decide what to do.
        /// </summary>
        private void GetPayToRequired()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetCustomerRequiredClosed;
            Controller.Action("Customer", "CustomerLookup", new { contactType = ContactLookupType.PayTo }, results);
        }


        #endregion Pay To

        #region Bill To

        /// <summary>
        /// Same lookup as the pay-to path but with the BillTo contact type, so the shared close
        /// handler takes its bill-to branches.
        /// </summary>
        private void GetBillToRequired()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetCustomerRequiredClosed;
            Controller.Action("Customer", "CustomerLookup", new { contactType = ContactLookupType.BillTo }, results);
        }

        #endregion Bill To

        /// <summary>
        /// Shared close handler for both lookups, branching on the ContactType the lookup model
        /// reports. Choosing to add a customer opens the edit view for that type, and the selection
        /// check still runs afterwards in the same call. Only a PayTo selection is copied into this
        /// model, as its Id and company name.
        /// </summary>
        private void GetCustomerRequiredClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CustomerLookupViewModel;
            // Anything other than a customer lookup result, including a null model, is ignored.
            if (model == null)
                return;

            var type = model.ContactType;
            if (model.AddCustomerSelected && type == ContactLookupType.PayTo)
            {
                AddNewPayToRequired();
            }
            if (model.AddCustomerSelected && type == ContactLookupType.BillTo)
            {
                AddNewBillToRequired();
            }

            var selectedCustomer = model.SelectedCustomer;
            if (selectedCustomer != null)
            {
                if (type == ContactLookupType.PayTo)
                {
                    // Assigning a non-empty customer id here also updates PayToIdDefault through
                    // the PayToIdGuid setter, which is what UpdateRequiredDefaults later reads.
                    PayToIdGuid = selectedCustomer.Id;
                    PayToRequiredDisplay = selectedCustomer.Company;
                    
                }
            }
        }


        #region colorbrushes

        /// <summary>
        /// Each brush with a matching XRequired property is set by that property's setter to yellow
        /// when required and white smoke otherwise, and is null until that setter first runs. The
        /// change notification is raised on the brush name, not on the flag.
        /// </summary>
        public SolidColorBrush GenderRequiredColorBrush { get; set; }

        public SolidColorBrush RaceRequiredColorBrush { get; set; }

        public SolidColorBrush HairColorRequiredColorBrush { get; set; }

        public SolidColorBrush EyeColorRequiredColorBrush { get; set; }

        public SolidColorBrush IdTypeRequiredColorBrush { get; set; }

        public SolidColorBrush CustomerIndustryRequiredColorBrush { get; set; }

        public SolidColorBrush AccountRequiredColorBrush { get; set; }

        public SolidColorBrush AccountManagerRequiredColorBrush { get; set; }

        public SolidColorBrush PayTermsIdRequiredColorBrush { get; set; }

        public SolidColorBrush PayToIdRequiredColorBrush { get; set; }

        public SolidColorBrush PaymentMethodIdRequiredColorBrush { get; set; }

        public SolidColorBrush CustomerNumberRequiredColorBrush { get; set; }

        public SolidColorBrush BillToDisplayRequiredColorBrush { get; set; }

        public SolidColorBrush CompanyRequiredColorBrush { get; set; }

        public SolidColorBrush AttentionRequiredColorBrush { get; set; }

        public SolidColorBrush Address1RequiredColorBrush { get; set; }

        public SolidColorBrush Address2RequiredColorBrush { get; set; }

        public SolidColorBrush CityRequiredColorBrush { get; set; }

        public SolidColorBrush StateRequiredColorBrush { get; set; }

        public SolidColorBrush ZipRequiredColorBrush { get; set; }

        public SolidColorBrush CountyRequiredColorBrush { get; set; }

        public SolidColorBrush CountryRequiredColorBrush { get; set; }

        public SolidColorBrush BarCodeRequiredColorBrush { get; set; }

        public SolidColorBrush FirstNameRequiredColorBrush { get; set; }

        public SolidColorBrush MiddleNameRequiredColorBrush { get; set; }

        public SolidColorBrush LastNameRequiredColorBrush { get; set; }

        public SolidColorBrush SuffixRequiredColorBrush { get; set; }

        public SolidColorBrush PhoneRequiredColorBrush { get; set; }

        public SolidColorBrush ExtensionRequiredColorBrush { get; set; }

        public SolidColorBrush FaxRequiredColorBrush { get; set; }

        public SolidColorBrush IdNumberRequiredColorBrush { get; set; }

        public SolidColorBrush IdStateRequiredColorBrush { get; set; }

        public SolidColorBrush IdExpiresRequiredColorBrush { get; set; }

        public SolidColorBrush IdMarksRequiredColorBrush { get; set; }

        public SolidColorBrush CustomerTypeRequiredColorBrush { get; set; }

        public SolidColorBrush HeightRequiredColorBrush { get; set; }

        public SolidColorBrush WeightRequiredColorBrush { get; set; }

        public SolidColorBrush BirthDateRequiredColorBrush { get; set; }

        public SolidColorBrush IsRelatedRequiredColorBrush { get; set; }

        public SolidColorBrush CertificateNumberRequiredColorBrush { get; set; }

        public SolidColorBrush CertificateExpirationRequiredColorBrush { get; set; }

        public SolidColorBrush AcctCustomerNumberRequiredColorBrush { get; set; }

        public SolidColorBrush SellSalesTaxGstRequiredColorBrush { get; set; }

        public SolidColorBrush SellSalesTaxPstRequiredColorBrush { get; set; }

        public SolidColorBrush FederalIdNumberRequiredColorBrush { get; set; }

        public SolidColorBrush SellSalesTaxGstAmountRequiredColorBrush { get; set; }

        public SolidColorBrush SellSalesTaxPstAmountRequiredColorBrush { get; set; }

        public SolidColorBrush CheckPayToRequiredColorBrush { get; set; }

        public SolidColorBrush CheckNameRequiredColorBrush { get; set; }

        public SolidColorBrush CheckAddress1RequiredColorBrush { get; set; }

        public SolidColorBrush CheckAddress2RequiredColorBrush { get; set; }

        public SolidColorBrush CheckCityRequiredColorBrush { get; set; }

        public SolidColorBrush CheckStateRequiredColorBrush { get; set; }

        public SolidColorBrush CheckZipRequiredColorBrush { get; set; }

        public SolidColorBrush EmployerNameRequiredColorBrush { get; set; }

        public SolidColorBrush EmployerAddress1RequiredColorBrush { get; set; }

        public SolidColorBrush EmployerAddress2RequiredColorBrush { get; set; }

        public SolidColorBrush EmployerCityRequiredColorBrush { get; set; }

        public SolidColorBrush EmployerStateRequiredColorBrush { get; set; }

        public SolidColorBrush EmployerZipRequiredColorBrush { get; set; }

        public SolidColorBrush EmployerPhoneRequiredColorBrush { get; set; }

        public SolidColorBrush ExemptCityRequiredColorBrush { get; set; }

        public SolidColorBrush ExemptPayLimitRequiredColorBrush { get; set; }

        public SolidColorBrush ExemptStateRequiredColorBrush { get; set; }

        public SolidColorBrush ExtraTicketPricedRequiredColorBrush { get; set; }

        public SolidColorBrush ExtraTicketUnpricedRequiredColorBrush { get; set; }

        public SolidColorBrush AwardLevelRequiredColorBrush { get; set; }

        public SolidColorBrush AwardBalanceRequiredColorBrush { get; set; }

        public SolidColorBrush BuySalesTaxGstRequiredColorBrush { get; set; }

        public SolidColorBrush BuySalesTaxPstRequiredColorBrush { get; set; }

        public SolidColorBrush ShowPriceOnTicketRequiredColorBrush { get; set; }

        public SolidColorBrush SpecialPricingBasedRequiredColorBrush { get; set; }

        public SolidColorBrush BuyingOptionsRequiredColorBrush { get; set; }

        public SolidColorBrush SalesTaxRequiredColorBrush { get; set; }

        #endregion  colorbrushes

        #region Defaults

        /// <summary>
        /// Default properties pair with field records by name: a record's FieldName plus "Default"
        /// selects the property, so these names must stay in step with the stored field names. The
        /// combo defaults hold the chosen item's CodeValue.
        /// </summary>
        public string GenderDefault { get; set; }

        public string RaceDefault { get; set; }

        public string HairColorDefault { get; set; }

        public string EyeColorDefault { get; set; }

        public string IdTypeDefault { get; set; }

        public string CustomerIndustryDefault { get; set; }

        public string AccountDefault { get; set; }

        public string AccountManagerDefault { get; set; }

        public string PayTermsIdDefault { get; set; }

        public string CustomerNumberDefault { get; set; }

        public string BillToDisplayDefault { get; set; }

        public string CompanyDefault { get; set; }

        public string AttentionDefault { get; set; }

        public string Address1Default { get; set; }

        public string Address2Default { get; set; }

        public string CityDefault { get; set; }

        public string StateDefault { get; set; }

        public string ZipDefault { get; set; }

        public string CountyDefault { get; set; }

        public string CountryDefault { get; set; }

        public string BarCodeDefault { get; set; }

        public string FirstNameDefault { get; set; }

        public string MiddleNameDefault { get; set; }

        public string LastNameDefault { get; set; }

        public string SuffixDefault { get; set; }

        public string PhoneDefault { get; set; }

        public string ExtensionDefault { get; set; }

        public string FaxDefault { get; set; }

        public string IdNumberDefault { get; set; }

        public string IdStateDefault { get; set; }

        public string IdMarksDefault { get; set; }

        public string IdImageDefault { get; set; }

        public bool BuyFromTypeIsDefault { get; set; }

        public bool SellToTypeIsDefault { get; set; }

        public bool FreightCarrierTypeIsDefault { get; set; }

        public bool RelatedCompanyTypeIsDefault { get; set; }

        public bool PayToTypeIsDefault { get; set; }

        public bool IsRelatedDefault { get; set; }

        public string HeightDefault { get; set; }

        public string WeightDefault { get; set; }

        public string CertificateNumberDefault { get; set; }

        public string AcctCustomerNumberDefault { get; set; }

        public string FederalIdNumberDefault { get; set; }

        public bool SellSalesTaxGstDefault { get; set; }

        public bool SellSalesTaxPstDefault { get; set; }

        public decimal SellSalesTaxGstAmountDefault { get; set; }

        public decimal SellSalesTaxPstAmountDefault { get; set; }

        public string CheckPayToDefault { get; set; }

        public string CheckNameDefault { get; set; }

        public string CheckAddress1Default { get; set; }

        public string CheckAddress2Default { get; set; }

        public string CheckCityDefault { get; set; }

        public string CheckStateDefault { get; set; }

        public string CheckZipDefault { get; set; }

        public string EmployerNameDefault { get; set; }

        public string EmployerAddress1Default { get; set; }

        public string EmployerAddress2Default { get; set; }

        public string EmployerCityDefault { get; set; }

        public string EmployerStateDefault { get; set; }

        public string EmployerZipDefault { get; set; }

        public string EmployerPhoneDefault { get; set; }

        /// <summary>
        /// Comma-separated option list rebuilt by UpdateRequiredDefaults from the four flags;
        /// LoadRequiredDefaults decodes the record text directly and does not fill this property.
        /// </summary>
        public string BuyingOptionsDefault { get; set; }

        public string IdExpiresDefault { get; set; }

        public string BirthDateDefault { get; set; }

        public string CertificateExpirationDefault { get; set; }
        /// <summary>
        /// Setting a non-empty id also stores its text form in PayToIdDefault, the property the
        /// name-based mapping reads for a record named PayToId. Setting Guid.Empty leaves the
        /// previous PayToIdDefault in place. No change notification is raised.
        /// </summary>
        public Guid PayToIdGuid
        {
            get { return _payToIdGuid;}
            set
            {
                _payToIdGuid = value;

                //this guy is a little special so i need to catch it here
                if (value != Guid.Empty)
                {
                    // Guid.ToString gives the 36-character hyphenated form.
                    PayToIdDefault = value.ToString();
                }
            }
        }
        public string PayToIdDefault { get; set; }

        public string PaymentMethodIdDefault { get; set; }

        /// <summary>
        /// Besides storing the flag, keeps _exemptcity at "ExemptCity," when on and empty when off,
        /// so the next UpdateRequiredDefaults includes or drops that option; no change notification
        /// is raised.
        /// </summary>
        public bool ExemptCityIsDefault
        {
            get { return _exemptCityIsDefault;}
            set
            {
                _exemptCityIsDefault = value;
                if (value)
                {
                    _exemptcity = "ExemptCity,";
                }
                if (!value)
                {
                    _exemptcity = "";
                }
            }
        }

        /// <summary>
        /// Same fragment handling as ExemptCityIsDefault, for the pay limit option in
        /// _exemptpaylimit.
        /// </summary>
        public bool ExemptPayLimitIsDefault
        {
            get { return _exemptPayLimitIsDefault;}
            set
            {
                _exemptPayLimitIsDefault = value;
                if (value)
                {
                    _exemptpaylimit = "ExemptPayLimit,";
                }
                if (!value)
                {
                    _exemptpaylimit = "";
                }
            }
        }

        /// <summary>
        /// Same fragment handling, for the state option in _exemptstate.
        /// </summary>
        public bool ExemptStateIsDefault
        {
            get { return _exemptStateIsDefault;}
            set
            {
                _exemptStateIsDefault = value;
                if (value)
                {
                    _exemptstate = "ExemptState,";
                }
                if (!value)
                {
                    _exemptstate = "";
                }
            }
        }

        /// <summary>
        /// Same fragment handling, for the ticket price option in _showpriceonticket.
        /// </summary>
        public bool ShowPriceOnTicketIsDefault
        {
            get { return _showPriceOnTicketIsDefault;}
            set
            {
                _showPriceOnTicketIsDefault = value;
                if (value)
                {
                    _showpriceonticket = "ShowPriceOnTicket,";
                }
                if (!value)
                {
                    _showpriceonticket = "";
                }
            }
        }

        public string ExtraTicketPricedDefault { get; set; }

        public string ExtraTicketUnpricedDefault { get; set; }

        /// <summary>
        /// Integer form of AwardLevelDefault: every set rewrites the text, so 0 becomes "0" rather
        /// than an empty string.
        /// </summary>
        public int AwardLevelDefaultInt
        {
            get { return _awardLevelDefaultInt;}
            set
            {
                _awardLevelDefaultInt = value;
                AwardLevelDefault = _awardLevelDefaultInt.ToString();
            }
        }

        public string AwardLevelDefault { get; set; }

        public string AwardBalanceDefault { get; set; }

        public bool BuySalesTaxGstDefault { get; set; }

        public bool BuySalesTaxPstDefault { get; set; }

        public string SpecialPricingBasedDefault { get; set; }

        /// <summary>
        /// Radio-style pair with SpecialPricingBasedOnPayToDefault. Setting true clears the other
        /// flag through its setter, which does not call back here because it receives false, then
        /// writes "SpecialPricingBasedOnCustomer" into SpecialPricingBasedDefault. Setting false
        /// changes neither the other flag nor SpecialPricingBasedDefault.
        /// </summary>
        public bool SpecialPricingBasedOnCustomerDefault
        {
            get
            {
                return _specialPricingBasedOnCustomerDefault;
            }
            set
            {
                _specialPricingBasedOnCustomerDefault = value;
                if (_specialPricingBasedOnCustomerDefault == true)
                {
                    SpecialPricingBasedOnPayToDefault = false;
                    SpecialPricingBasedDefault = "";
                    SpecialPricingBasedDefault = "SpecialPricingBasedOnCustomer";
                }
                // Notifies the other flag and the text property, since those are what the true
                // branch may have changed.
                NotifyChanged("SpecialPricingBasedOnPayToDefault");
                NotifyChanged("SpecialPricingBasedDefault");
            }

        }

        /// <summary>
        /// Mirror of SpecialPricingBasedOnCustomerDefault: setting true clears the customer flag
        /// and writes "SpecialPricingBasedOnPayTo" into SpecialPricingBasedDefault.
        /// </summary>
        public bool SpecialPricingBasedOnPayToDefault
        {
            get
            {
                return _specialPricingBasedOnPayToDefault;
            }
            set
            {
                _specialPricingBasedOnPayToDefault = value;
                if (_specialPricingBasedOnPayToDefault == true)
                {
                    SpecialPricingBasedOnCustomerDefault = false;
                    SpecialPricingBasedDefault = "";
                    SpecialPricingBasedDefault = "SpecialPricingBasedOnPayTo";
                }
                NotifyChanged("SpecialPricingBasedOnCustomerDefault");
                NotifyChanged("SpecialPricingBasedDefault");
            }
        }
        #endregion Defaults

        #region Required

        /// <summary>
        /// Each required setter stores the flag, picks Brushes.Yellow when true or
        /// Brushes.WhiteSmoke when false for the matching brush, and notifies only the brush name.
        /// The bool itself raises no notification. The same pattern holds for every required
        /// property below except IdImageRequired.
        /// </summary>
        public bool GenderRequired
        {
            get { return _genderRequired;}
            set
            {
                _genderRequired = value;
                GenderRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("GenderRequiredColorBrush");
            }
        }

        public bool RaceRequired
        {
            get { return _raceRequired;}
            set
            {
                _raceRequired = value;
                RaceRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("RaceRequiredColorBrush");
            }
        }

        public bool HairColorRequired
        {
            get { return _hairColorRequired;}
            set
            {
                _hairColorRequired = value;
                HairColorRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("HairColorRequiredColorBrush");
            }
        }

        public bool EyeColorRequired
        {
            get { return _eyeColorRequired;}
            set
            {
                _eyeColorRequired = value;
                EyeColorRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EyeColorRequiredColorBrush");
            }
        }

        public bool IdTypeRequired
        {
            get { return _idTypeRequired;}
            set
            {
                _idTypeRequired = value;
                IdTypeRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("IdTypeRequiredColorBrush");
            }
        }

        public bool CustomerIndustryRequired
        {
            get { return _customerIndustryRequired;}
            set
            {
                _customerIndustryRequired = value;
                CustomerIndustryRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CustomerIndustryRequiredColorBrush");
            }
        }

        public bool AccountRequired
        {
            get { return _accountRequired;}
            set
            {
                _accountRequired = value;
                AccountRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("AccountRequiredColorBrush");
            }
        }

        public bool AccountManagerRequired
        {
            get { return _accountManagerRequired;}
            set
            {
                _accountManagerRequired = value;
                AccountManagerRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("AccountManagerRequiredColorBrush");
            }
        }

        public bool PayTermsIdRequired
        {
            get { return _payTermsIdRequired;}
            set
            {
                _payTermsIdRequired = value;
                PayTermsIdRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("PayTermsIdRequiredColorBrush");
            }
        }

        public bool PayToIdRequired
        {
            get { return _payToIdRequired;}
            set
            {
                _payToIdRequired = value;
                PayToIdRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("PayToIdRequiredColorBrush");
            }
        }

        public bool PaymentMethodIdRequired
        {
            get { return _paymentMethodIdRequired;}
            set
            {
                _paymentMethodIdRequired = value;
                PaymentMethodIdRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("PaymentMethodIdRequiredColorBrush");
            }
        }

        public bool CustomerNumberRequired
        {
            get { return _customerNumberRequired;}
            set
            {
                _customerNumberRequired = value;
                CustomerNumberRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CustomerNumberRequiredColorBrush");
            }
        }

        public bool CompanyRequired
        {
            get { return _companyRequired;}
            set
            {
                _companyRequired = value;
                CompanyRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CompanyRequiredColorBrush");
            }
        }

        public bool AttentionRequired
        {
            get { return _attentionRequired;}
            set
            {
                _attentionRequired = value;
                AttentionRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("AttentionRequiredColorBrush");
            }
        }

        public bool Address1Required
        {
            get { return _address1Required;}
            set
            {
                _address1Required = value;
                Address1RequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("Address1RequiredColorBrush");
            }
        }

        public bool Address2Required
        {
            get { return _address2Required;}
            set
            {
                _address2Required = value;
                Address2RequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("Address2RequiredColorBrush");
            }
        }

        public bool CityRequired
        {
            get { return _cityRequired;}
            set
            {
                _cityRequired = value;
                CityRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CityRequiredColorBrush");
            }
        }

        public bool StateRequired
        {
            get { return _stateRequired;}
            set
            {
                _stateRequired = value;
                StateRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("StateRequiredColorBrush");
            }
        }

        public bool ZipRequired
        {
            get { return _zipRequired;}
            set
            {
                _zipRequired = value;
                ZipRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("ZipRequiredColorBrush");
            }
        }

        public bool CountyRequired
        {
            get { return _countyRequired;}
            set
            {
                _countyRequired = value;
                CountyRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CountyRequiredColorBrush");
            }
        }

        public bool CountryRequired
        {
            get { return _countryRequired;}
            set
            {
                _countryRequired = value;
                CountryRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CountryRequiredColorBrush");
            }
        }

        public bool BarCodeRequired
        {
            get { return _barCodeRequired;}
            set
            {
                _barCodeRequired = value;
                BarCodeRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("BarCodeRequiredColorBrush");
            }
        }

        public bool FirstNameRequired
        {
            get { return _firstNameRequired;}
            set
            {
                _firstNameRequired = value;
                FirstNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("FirstNameRequiredColorBrush");
            }
        }

        public bool MiddleNameRequired
        {
            get { return _middleNameRequired;}
            set
            {
                _middleNameRequired = value;
                MiddleNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("MiddleNameRequiredColorBrush");
            }
        }

        public bool LastNameRequired
        {
            get { return _lastNameRequired;}
            set
            {
                _lastNameRequired = value;
                LastNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("LastNameRequiredColorBrush");
            }
        }

        public bool SuffixRequired
        {
            get { return _suffixRequired;}
            set
            {
                _suffixRequired = value;
                SuffixRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("SuffixRequiredColorBrush");
            }
        }

        public bool PhoneRequired
        {
            get { return _phoneRequired;}
            set
            {
                _phoneRequired = value;
                PhoneRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("PhoneRequiredColorBrush");
            }
        }

        public bool ExtensionRequired
        {
            get { return _extensionRequired;}
            set
            {
                _extensionRequired = value;
                ExtensionRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("ExtensionRequiredColorBrush");
            }
        }

        public bool FaxRequired
        {
            get { return _faxRequired;}
            set
            {
                _faxRequired = value;
                FaxRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("FaxRequiredColorBrush");
            }
        }

        public bool IdNumberRequired
        {
            get { return _idNumberRequired;}
            set
            {
                _idNumberRequired = value;
                IdNumberRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("IdNumberRequiredColorBrush");
            }
        }

        public bool IdStateRequired
        {
            get { return _idStateRequired;}
            set
            {
                _idStateRequired = value;
                IdStateRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("IdStateRequiredColorBrush");
            }
        }

        public bool IdExpiresRequired
        {
            get { return _idExpiresRequired;}
            set
            {
                _idExpiresRequired = value;
                IdExpiresRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("IdExpiresRequiredColorBrush");
            }
        }

        public bool IdMarksRequired
        {
            get { return _idMarksRequired;}
            set
            {
                _idMarksRequired = value;
                IdMarksRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("IdMarksRequiredColorBrush");
            }
        }

        /// <summary>
        /// IdImageRequired has no brush and raises no notification.
        /// </summary>
        public bool IdImageRequired { get; set; }

        public bool CustomerTypeRequired
        {
            get { return _customerTypeRequired;}
            set
            {
                _customerTypeRequired = value;
                CustomerTypeRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CustomerTypeRequiredColorBrush");
            }
        }

        public bool HeightRequired
        {
            get { return _heightRequired;}
            set
            {
                _heightRequired = value;
                HeightRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("HeightRequiredColorBrush");
            }
        }

        public bool WeightRequired
        {
            get { return _weightRequired;}
            set
            {
                _weightRequired = value;
                WeightRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("WeightRequiredColorBrush");
            }
        }

        public bool BirthDateRequired
        {
            get { return _birthDateRequired;}
            set
            {
                _birthDateRequired = value;
                BirthDateRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("BirthDateRequiredColorBrush");
            }
        }

        public bool CertificateNumberRequired
        {
            get { return _certificateNumberRequired;}
            set
            {
                _certificateNumberRequired = value;
                CertificateNumberRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CertificateNumberRequiredColorBrush");
            }
        }

        public bool CertificateExpirationRequired
        {
            get { return _certificateExpirationRequired;}
            set
            {
                _certificateExpirationRequired = value;
                CertificateExpirationRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CertificateExpirationRequiredColorBrush");
            }
        }

        public bool SalesTaxRequired
        {
            get { return _salesTaxRequired;}
            set
            {
                _salesTaxRequired = value;
                SalesTaxRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("SalesTaxRequiredColorBrush");
            }
        }

        public bool CheckPayToRequired
        {
            get { return _checkPayToRequired;}
            set
            {
                _checkPayToRequired = value;
                CheckPayToRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CheckPayToRequiredColorBrush");
            }
        }

        public bool CheckNameRequired
        {
            get { return _checkNameRequired;}
            set
            {
                _checkNameRequired = value;
                CheckNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CheckNameRequiredColorBrush");
            }
        }

        public bool CheckAddress1Required
        {
            get { return _checkAddress1Required;}
            set
            {
                _checkAddress1Required = value;
                CheckAddress1RequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CheckAddress1RequiredColorBrush");
            }
        }

        public bool CheckAddress2Required
        {
            get { return _checkAddress2Required;}
            set
            {
                _checkAddress2Required = value;
                CheckAddress2RequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CheckAddress2RequiredColorBrush");
            }
        }

        public bool CheckCityRequired
        {
            get { return _checkCityRequired;}
            set
            {
                _checkCityRequired = value;
                CheckCityRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CheckCityRequiredColorBrush");
            }
        }

        public bool CheckStateRequired
        {
            get { return _checkStateRequired;}
            set
            {
                _checkStateRequired = value;
                CheckStateRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CheckStateRequiredColorBrush");
            }
        }

        public bool CheckZipRequired
        {
            get { return _checkZipRequired;}
            set
            {
                _checkZipRequired = value;
                CheckZipRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("CheckZipRequiredColorBrush");
            }
        }

        public bool EmployerNameRequired
        {
            get { return _employerNameRequired;}
            set
            {
                _employerNameRequired = value;
                EmployerNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EmployerNameRequiredColorBrush");
            }
        }

        public bool EmployerAddress1Required
        {
            get { return _employerAddress1Required;}
            set
            {
                _employerAddress1Required = value;
                EmployerAddress1RequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EmployerAddress1RequiredColorBrush");
            }
        }

        public bool EmployerAddress2Required
        {
            get { return _employerAddress2Required;}
            set
            {
                _employerAddress2Required = value;
                EmployerAddress2RequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EmployerAddress2RequiredColorBrush");
            }
        }

        public bool EmployerCityRequired
        {
            get { return _employerCityRequired;}
            set
            {
                _employerCityRequired = value;
                EmployerCityRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EmployerCityRequiredColorBrush");
            }
        }

        public bool EmployerStateRequired
        {
            get { return _employerStateRequired;}
            set
            {
                _employerStateRequired = value;
                EmployerStateRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EmployerStateRequiredColorBrush");
            }
        }

        public bool EmployerZipRequired
        {
            get { return _employerZipRequired;}
            set
            {
                _employerZipRequired = value;
                EmployerZipRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EmployerZipRequiredColorBrush");
            }
        }

        public bool EmployerPhoneRequired
        {
            get { return _employerPhoneRequired;}
            set
            {
                _employerPhoneRequired = value;
                EmployerPhoneRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("EmployerPhoneRequiredColorBrush");
            }
        }

        public bool ExtraTicketPricedRequired
        {
            get { return _extraTicketPricedRequired;}
            set
            {
                _extraTicketPricedRequired = value;
                ExtraTicketPricedRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("ExtraTicketPricedRequiredColorBrush");
            }
        }

        public bool ExtraTicketUnpricedRequired
        {
            get { return _extraTicketUnpricedRequired;}
            set
            {
                _extraTicketUnpricedRequired = value;
                ExtraTicketUnpricedRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("ExtraTicketUnpricedRequiredColorBrush");
            }
        }

        public bool AwardLevelRequired
        {
            get { return _awardLevelRequired;}
            set
            {
                _awardLevelRequired = value;
                AwardLevelRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("AwardLevelRequiredColorBrush");
            }
        }

        public bool AwardBalanceRequired
        {
            get { return _awardBalanceRequired;}
            set
            {
                _awardBalanceRequired = value;
                AwardBalanceRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("AwardBalanceRequiredColorBrush");
            }
        }

        /// <summary>
        /// Loaded by hand in LoadRequiredDefaults, but written back only through the name-based
        /// mapping in UpdateRequiredDefaults.
        /// </summary>
        public bool BuyingOptionsRequired
        {
            get { return _buyingOptionsRequired;}
            set
            {
                _buyingOptionsRequired = value;
                BuyingOptionsRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("BuyingOptionsRequiredColorBrush");
            }
        }

        /// <summary>
        /// Set by hand when loading and also reached by the name-based mapping, since the
        /// SpecialPricingBased record takes the final else in LoadRequiredDefaults.
        /// </summary>
        public bool SpecialPricingBasedRequired
        {
            get { return _specialPricingBasedRequired;}
            set
            {
                _specialPricingBasedRequired = value;
                SpecialPricingBasedRequiredColorBrush = value ? Brushes.Yellow : Brushes.WhiteSmoke;
                NotifyChanged("SpecialPricingBasedRequiredColorBrush");
            }
        }

        #endregion Required

        #region Items Source

        /// <summary>
        /// Item sources the combo defaults are checked against; replacing a list raises no
        /// notification, so assign them before binding and before LoadRequiredDefaults runs.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> IdTypeList
        {
            get { return _idTypeList;}
            set { _idTypeList = value;}
        }

        /// <summary>
        /// LoadRequiredDefaults keeps a stored award level only when this list contains it,
        /// otherwise it falls back to 0.
        /// </summary>
        public List<int> RewardLevelList
        {
            get { return _rewardLevelList;}
            set { _rewardLevelList = value;}
        }

        public ObservableCollection<UserDefinedComboListViewModel> GenderList
        {
            get { return _genderList;}
            set { _genderList = value;}
        }

        public ObservableCollection<UserDefinedComboListViewModel> RaceList
        {
            get { return _raceList;}
            set { _raceList = value;}
        }

        public ObservableCollection<UserDefinedComboListViewModel> HairColorList
        {
            get { return _hairColorList;}
            set { _hairColorList = value;}
        }

        public ObservableCollection<UserDefinedComboListViewModel> EyeColorList
        {
            get { return _eyeColorList;}
            set { _eyeColorList = value;}
        }

        public ObservableCollection<UserDefinedComboListViewModel> CustomerIndustryList
        {
            get { return _customerIndustryList;}
            set { _customerIndustryList = value;}
        }

        public ObservableCollection<UserDefinedComboListViewModel> AccountManagerList
        {
            get { return _accountManagerList;}
            set { _accountManagerList = value;}
        }

        /// <summary>
        /// Unlike the other lists, not consulted by either conversion method.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> PayTermList
        {
            get { return _payTermList;}
            set { _payTermList = value;}
        }

       

        /// <summary>
        /// Computed on every read by calling EnumSupport.GetEnumForBinding for PaymentMethod; there
        /// is no backing field.
        /// </summary>
        public List<EnumsForBinding<PaymentMethod>> PayMethodList
        {
            get { return EnumSupport.GetEnumForBinding<PaymentMethod>(); }
        }

        #endregion Items Source
    }
}
