/*
 * Holds the bindable state of the customer edit view model: flags that mark entry fields as
 * required, the brushes that colour those fields, the option lists that feed combo boxes, and a
 * few display and identity values. Almost every Required flag is a property over a backing field
 * whose setter stores the value, picks a brush (yellow when required, white otherwise) and calls
 * NotifyChanged with that brush's name, so a bound view recolours the field as soon as the flag is
 * assigned. The brush properties themselves are plain auto-properties, so they change visibly only
 * through those setters. The combo lists and the special price collections mostly pass straight
 * through to backing fields without notification. PayMethodList and DateInfoText have no storage
 * and are rebuilt on every read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Client.Helpers;
using FenlaRa.Email;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using System.Linq.Expressions;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
    {
        #region Colors

        /// <summary>
        /// Like the other brush properties in this region, this is an auto-property with no
        /// notification of its own. A bound view picks up a new brush only when some setter assigns
        /// it and then calls NotifyChanged with this property's name, as WeightRequired's setter
        /// does.
        /// </summary>
        public SolidColorBrush WeightRequiredColorBrush { get; set; }
        /// <summary>
        /// Assigned by BirthDateRequired's setter: Brushes.Yellow when the flag is set to true,
        /// Brushes.White when it is set to false.
        /// </summary>
        public SolidColorBrush BirthDateRequiredColorBrush { get; set; }
        public SolidColorBrush IsRelatedRequiredColorBrush { get; set; }
        /// <summary>
        /// Paired with CertificateNumberRequired. Assigning this brush directly leaves that flag
        /// untouched, so the flag and the colour can disagree until the flag is set again.
        /// </summary>
        public SolidColorBrush CertificateNumberRequiredColorBrush { get; set; }
        public SolidColorBrush CertificateExpirationRequiredColorBrush { get; set; }
        public SolidColorBrush AcctCustomerNumberRequiredColorBrush { get; set; }
        public SolidColorBrush SellSalesTaxGstRequiredColorBrush { get; set; }
        public SolidColorBrush SellSalesTaxPstRequiredColorBrush { get; set; }
        public SolidColorBrush FederalIdNumberRequiredColorBrush { get; set; }
        public SolidColorBrush SellSalesTaxGstAmountRequiredColorBrush { get; set; }
        public SolidColorBrush SellSalesTaxPstAmountRequiredColorBrush { get; set; }
        /// <summary>
        /// Each brush from here through CheckZipRequiredColorBrush is owned by the Check flag of
        /// the same stem, and each setter recolours only its own brush.
        /// </summary>
        public SolidColorBrush CheckPayToRequiredColorBrush { get; set; }
        public SolidColorBrush CheckNameRequiredColorBrush { get; set; }
        public SolidColorBrush CheckAddress1RequiredColorBrush { get; set; }
        public SolidColorBrush CheckAddress2RequiredColorBrush { get; set; }
        public SolidColorBrush CheckCityRequiredColorBrush { get; set; }
        public SolidColorBrush CheckStateRequiredColorBrush { get; set; }
        public SolidColorBrush CheckZipRequiredColorBrush { get; set; }
        /// <summary>
        /// The Employer brushes follow the same stem pairing. For example, EmployerZipRequired
        /// assigns EmployerZipRequiredColorBrush and announces only that name.
        /// </summary>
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
        /// <summary>
        /// ExtraTicketPricedRequired and ExtraTicketUnpricedRequired drive these two brushes
        /// separately, so one can be yellow while the other stays white.
        /// </summary>
        public SolidColorBrush ExtraTicketPricedRequiredColorBrush { get; set; }
        public SolidColorBrush ExtraTicketUnpricedRequiredColorBrush { get; set; }
        /// <summary>
        /// Driven by AwardLevelRequired, and the next one by AwardBalanceRequired, in the same
        /// store, derive and announce pattern as the other flag-backed brushes.
        /// </summary>
        public SolidColorBrush AwardLevelRequiredColorBrush { get; set; }
        public SolidColorBrush AwardBalanceRequiredColorBrush { get; set; }
        public SolidColorBrush BuySalesTaxGstRequiredColorBrush { get; set; }
        public SolidColorBrush BuySalesTaxPstRequiredColorBrush { get; set; }
        public SolidColorBrush ShowPriceOnTicketRequiredColorBrush { get; set; }

        /// <summary>
        /// Set by SpecialPricingBasedRequired's setter, which announces this name only after
        /// assigning the brush.
        /// </summary>
        public SolidColorBrush SpecialPricingBasedRequiredColorBrush { get; set; }

        /// <summary>
        /// Set by BuyingOptionsRequired's setter: Yellow when that flag is true, White when it is
        /// false.
        /// </summary>
        public SolidColorBrush BuyingOptionsRequiredColorBrush { get; set; }

        /// <summary>
        /// Set by SalesTaxRequired's setter. Setting the brush directly does not change that flag.
        /// </summary>
        public SolidColorBrush SalesTaxRequiredColorBrush { get; set; }
        #endregion

        #region GovernmentRequired backing stores
        /// <summary>
        /// The getter returns only the stored flag and never looks at the brush. The setter writes
        /// the backing field, derives the brush, then announces the brush name. The flag's own name
        /// is not passed to NotifyChanged.
        /// </summary>
        public bool GenderRequired
        {
            get
            {
                return _genderRequired;
            }
            set
            {
                _genderRequired = value;
                // Example: value true gives Brushes.Yellow and false gives Brushes.White. The
                // brush is assigned before NotifyChanged, so a binding that reacts to the
                // notification reads the new colour rather than the old one.
                GenderRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                // No comparison with the previous value is made, so assigning the same value again
                // still reassigns the brush and raises the notification.
                NotifyChanged("GenderRequiredColorBrush");
            }
        }

        /// <summary>
        /// Race flag. Besides its own brush, this setter also touches the gender brush.
        /// </summary>
        public bool RaceRequired {
            get
            {
                return _raceRequired;
            }
            set
            {
                _raceRequired = value;
                RaceRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                // Recomputes the gender brush from the stored _genderRequired value, not from the
                // race value passed in, so GenderRequiredColorBrush keeps matching the gender
                // flag. Only the race brush name is announced on the next line.
                GenderRequiredColorBrush = _genderRequired ? Brushes.Yellow : Brushes.White;
                NotifyChanged("RaceRequiredColorBrush");
            }
        }

        /// <summary>
        /// Hair colour flag. It follows the same store, derive and announce order as GenderRequired
        /// and recolours only HairColorRequiredColorBrush.
        /// </summary>
        public bool HairColorRequired
        {
            get
            {
                return _hairColorRequired;
            }
            set
            {
                _hairColorRequired = value;
                // Setting true paints the hair colour field yellow and setting false paints it
                // white. The flag and brush stay in step as long as the brush is changed only
                // through this setter.
                HairColorRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("HairColorRequiredColorBrush");
            }
        }

        /// <summary>
        /// Eye colour flag. It is independent of the hair colour flag: setting one never changes
        /// the other's brush.
        /// </summary>
        public bool EyeColorRequired
        {
            get
            {
                return _eyeColorRequired;
            }
            set
            {
                _eyeColorRequired = value;
                EyeColorRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EyeColorRequiredColorBrush");
            }
        }

        /// <summary>
        /// ID type flag. It drives only IdTypeRequiredColorBrush, apart from the other Id flags
        /// further down.
        /// </summary>
        public bool IdTypeRequired
        {
            get
            {
                return _idTypeRequired;
            }
            set
            {
                _idTypeRequired = value;
                IdTypeRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("IdTypeRequiredColorBrush");
            }
        }

        /// <summary>
        /// Account flag. It stores the value, recolours AccountRequiredColorBrush and announces
        /// that brush, with no check against the previous value.
        /// </summary>
        public bool AccountRequired
        {
            get
            {
                return _accountRequired;
            }
            set
            {
                _accountRequired = value;
                AccountRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("AccountRequiredColorBrush");
            }
        }
        /// <summary>
        /// Account manager flag. It drives its own brush apart from AccountRequired, so one may be
        /// highlighted while the other is not.
        /// </summary>
        public bool AccountManagerRequired
        {
            get
            {
                return _accountManagerRequired;
            }
            set
            {
                _accountManagerRequired = value;
                AccountManagerRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("AccountManagerRequiredColorBrush");
            }
        }
        /// <summary>
        /// Pay terms flag. It is separate from PayToIdRequired and PaymentMethodIdRequired below,
        /// and each of the three recolours only its own brush.
        /// </summary>
        public bool PayTermsIdRequired
        {
            get
            {
                return _payTermsIdRequired;
            }
            set
            {
                _payTermsIdRequired = value;
                PayTermsIdRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("PayTermsIdRequiredColorBrush");
            }
        }

        /// <summary>
        /// Pay-to flag. It is unrelated to CheckPayToRequired further down; the two drive different
        /// brushes.
        /// </summary>
        public bool PayToIdRequired
        {
            get
            {
                return _payToIdRequired;
            }
            set
            {
                _payToIdRequired = value;
                PayToIdRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("PayToIdRequiredColorBrush");
            }
        }

        /// <summary>
        /// Payment method flag. True paints PaymentMethodIdRequiredColorBrush yellow and false
        /// paints it white.
        /// </summary>
        public bool PaymentMethodIdRequired
        {
            get
            {
                return _paymentMethodIdRequired;
            }
            set
            {
                _paymentMethodIdRequired = value;
                PaymentMethodIdRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("PaymentMethodIdRequiredColorBrush");
            }
        }

        /// <summary>
        /// Customer number flag. Its brush is distinct from AcctCustomerNumberRequiredColorBrush,
        /// which this setter does not touch.
        /// </summary>
        public bool CustomerNumberRequired
        {
            get
            {
                return _customerNumberRequired;
            }
            set
            {
                _customerNumberRequired = value;
                CustomerNumberRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CustomerNumberRequiredColorBrush");
            }
        }
        /// <summary>
        /// From Company through Country, each address-related flag recolours only its own brush.
        /// For example, clearing Address1Required leaves Address2RequiredColorBrush yellow if
        /// Address2Required is still true.
        /// </summary>
        public bool CompanyRequired
        {
            get
            {
                return _companyRequired;
            }
            set
            {
                _companyRequired = value;
                CompanyRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CompanyRequiredColorBrush");
            }
        }
        public bool AttentionRequired
        {
            get
            {
                return _attentionRequired;
            }
            set
            {
                _attentionRequired = value;
                AttentionRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("AttentionRequiredColorBrush");
            }
        }
        /// <summary>
        /// First address line flag. The setter assigns Address1RequiredColorBrush before announcing
        /// it, so listeners never read a stale colour.
        /// </summary>
        public bool Address1Required
        {
            get
            {
                return _address1Required;
            }
            set
            {
                _address1Required = value;
                Address1RequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("Address1RequiredColorBrush");
            }
        }
        public bool Address2Required
        {
            get
            {
                return _address2Required;
            }
            set
            {
                _address2Required = value;
                Address2RequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("Address2RequiredColorBrush");
            }
        }
        /// <summary>
        /// City, state, zip, county and country flags each pair with the brush of the same stem.
        /// Setting CityRequired true and StateRequired false gives a yellow city brush and a white
        /// state brush.
        /// </summary>
        public bool CityRequired
        {
            get
            {
                return _cityRequired;
            }
            set
            {
                _cityRequired = value;
                CityRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CityRequiredColorBrush");
            }
        }
        public bool StateRequired
        {
            get
            {
                return _stateRequired;
            }
            set
            {
                _stateRequired = value;
                StateRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("StateRequiredColorBrush");
            }
        }
        public bool ZipRequired
        {
            get
            {
                return _zipRequired;
            }
            set
            {
                _zipRequired = value;
                ZipRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("ZipRequiredColorBrush");
            }
        }
        public bool CountyRequired
        {
            get
            {
                return _countyRequired;
            }
            set
            {
                _countyRequired = value;
                CountyRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CountyRequiredColorBrush");
            }
        }
        public bool CountryRequired
        {
            get
            {
                return _countryRequired;
            }
            set
            {
                _countryRequired = value;
                CountryRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CountryRequiredColorBrush");
            }
        }
        /// <summary>
        /// Bar code flag, handled the same way: the field is stored, the brush is derived and the
        /// brush name is announced.
        /// </summary>
        public bool BarCodeRequired
        {
            get
            {
                return _barCodeRequired;
            }
            set
            {
                _barCodeRequired = value;
                BarCodeRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("BarCodeRequiredColorBrush");
            }
        }
        /// <summary>
        /// The first, middle and last name and suffix flags are independent. Setting
        /// LastNameRequired true and MiddleNameRequired false paints the last name brush yellow and
        /// the middle name brush white.
        /// </summary>
        public bool FirstNameRequired
        {
            get
            {
                return _firstNameRequired;
            }
            set
            {
                _firstNameRequired = value;
                FirstNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("FirstNameRequiredColorBrush");
            }
        }
        public bool MiddleNameRequired
        {
            get
            {
                return _middleNameRequired;
            }
            set
            {
                _middleNameRequired = value;
                MiddleNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("MiddleNameRequiredColorBrush");
            }
        }
        public bool LastNameRequired
        {
            get
            {
                return _lastNameRequired;
            }
            set
            {
                _lastNameRequired = value;
                LastNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("LastNameRequiredColorBrush");
            }
        }
        public bool SuffixRequired
        {
            get
            {
                return _suffixRequired;
            }
            set
            {
                _suffixRequired = value;
                SuffixRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("SuffixRequiredColorBrush");
            }
        }
        /// <summary>
        /// The phone, extension and fax flags each recolour their own brush. Requiring a phone does
        /// not by itself mark the extension as required.
        /// </summary>
        public bool PhoneRequired
        {
            get
            {
                return _phoneRequired;
            }
            set
            {
                _phoneRequired = value;
                PhoneRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("PhoneRequiredColorBrush");
            }
        }
        public bool ExtensionRequired
        {
            get
            {
                return _extensionRequired;
            }
            set
            {
                _extensionRequired = value;
                ExtensionRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("ExtensionRequiredColorBrush");
            }
        }
        public bool FaxRequired
        {
            get
            {
                return _faxRequired;
            }
            set
            {
                _faxRequired = value;
                FaxRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("FaxRequiredColorBrush");
            }
        }
        /// <summary>
        /// The ID number, state, expiry and marks flags form a group, and every member drives only
        /// its own brush.
        /// </summary>
        public bool IdNumberRequired
        {
            get
            {
                return _idNumberRequired;
            }
            set
            {
                _idNumberRequired = value;
                IdNumberRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("IdNumberRequiredColorBrush");
            }
        }
        public bool IdStateRequired
        {
            get
            {
                return _idStateRequired;
            }
            set
            {
                _idStateRequired = value;
                IdStateRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("IdStateRequiredColorBrush");
            }
        }
        public bool IdExpiresRequired
        {
            get
            {
                return _idExpiresRequired;
            }
            set
            {
                _idExpiresRequired = value;
                IdExpiresRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("IdExpiresRequiredColorBrush");
            }
        }
        public bool IdMarksRequired
        {
            get
            {
                return _idMarksRequired;
            }
            set
            {
                _idMarksRequired = value;
                IdMarksRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("IdMarksRequiredColorBrush");
            }
        }
        /// <summary>
        /// IdImageRequired is a plain auto-property. It has no brush and raises no notification, so
        /// assigning it recolours nothing and a bound view is not told of the change.
        /// </summary>
        public bool IdImageRequired { get; set; }
        /// <summary>
        /// Customer type flag. It follows the same setter pattern as GenderRequired.
        /// </summary>
        public bool CustomerTypeRequired
        {
            get
            {
                return _customerTypeRequired;
            }
            set
            {
                _customerTypeRequired = value;
                CustomerTypeRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CustomerTypeRequiredColorBrush");
            }
        }
        /// <summary>
        /// Height flag. Its setter is the only code shown that assigns HeightRequiredColorBrush.
        /// </summary>
        public bool HeightRequired
        {
            get
            {
                return _heightRequired;
            }
            set
            {
                _heightRequired = value;
                HeightRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("HeightRequiredColorBrush");
            }
        }
        /// <summary>
        /// Weight flag. Its brush is declared in the Colors region above, and this setter is what
        /// gives it a yellow or white value.
        /// </summary>
        public bool WeightRequired
        {
            get
            {
                return _weightRequired;
            }
            set
            {
                _weightRequired = value;
                WeightRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("WeightRequiredColorBrush");
            }
        }
        /// <summary>
        /// Birth date flag. True produces Brushes.Yellow on BirthDateRequiredColorBrush, then the
        /// brush name is announced.
        /// </summary>
        public bool BirthDateRequired
        {
            get
            {
                return _birthDateRequired;
            }
            set
            {
                _birthDateRequired = value;
                BirthDateRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("BirthDateRequiredColorBrush");
            }
        }
        /// <summary>
        /// Certificate number and certificate expiration flags are separate, so one can be required
        /// without the other.
        /// </summary>
        public bool CertificateNumberRequired
        {
            get
            {
                return _certificateNumberRequired;
            }
            set
            {
                _certificateNumberRequired = value;
                CertificateNumberRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CertificateNumberRequiredColorBrush");
            }
        }
        public bool CertificateExpirationRequired
        {
            get
            {
                return _certificateExpirationRequired;
            }
            set
            {
                _certificateExpirationRequired = value;
                CertificateExpirationRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CertificateExpirationRequiredColorBrush");
            }
        }
        /// <summary>
        /// Sales tax flag. It drives SalesTaxRequiredColorBrush only. The GST and PST brushes in
        /// the Colors region are not assigned here.
        /// </summary>
        public bool SalesTaxRequired
        {
            get
            {
                return _salesTaxRequired;
            }
            set
            {
                _salesTaxRequired = value;
                SalesTaxRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("SalesTaxRequiredColorBrush");
            }
        }

        /// <summary>
        /// The Check group flags, from pay-to through zip, each store their value and recolour the
        /// matching Check brush.
        /// </summary>
        public bool CheckPayToRequired
        {
            get
            {
                return _checkPayToRequired;
            }
            set
            {
                _checkPayToRequired = value;
                // Example: CheckPayToRequired = true sets CheckPayToRequiredColorBrush to
                // Brushes.Yellow and announces that name.
                CheckPayToRequiredColorBrush= value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CheckPayToRequiredColorBrush");
            }
        }
        public bool CheckNameRequired
        {
            get
            {
                return _checkNameRequired;
            }
            set
            {
                _checkNameRequired = value;
                CheckNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CheckNameRequiredColorBrush");
            }
        }
        public bool CheckAddress1Required
        {
            get
            {
                return _checkAddress1Required;
            }
            set
            {
                _checkAddress1Required = value;
                CheckAddress1RequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CheckAddress1RequiredColorBrush");
            }
        }
        public bool CheckAddress2Required
        {
            get
            {
                return _checkAddress2Required;
            }
            set
            {
                _checkAddress2Required = value;
                CheckAddress2RequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CheckAddress2RequiredColorBrush");
            }
        }
        public bool CheckCityRequired
        {
            get
            {
                return _checkCityRequired;
            }
            set
            {
                _checkCityRequired = value;
                CheckCityRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CheckCityRequiredColorBrush");
            }
        }
        public bool CheckStateRequired
        {
            get
            {
                return _checkStateRequired;
            }
            set
            {
                _checkStateRequired = value;
                CheckStateRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CheckStateRequiredColorBrush");
            }
        }
        public bool CheckZipRequired
        {
            get
            {
                return _checkZipRequired;
            }
            set
            {
                _checkZipRequired = value;
                CheckZipRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("CheckZipRequiredColorBrush");
            }
        }
        /// <summary>
        /// The Employer group flags, from name through phone, mirror the Check group, each with its
        /// own backing field and brush.
        /// </summary>
        public bool EmployerNameRequired
        {
            get
            {
                return _employerNameRequired;
            }
            set
            {
                _employerNameRequired = value;
                EmployerNameRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EmployerNameRequiredColorBrush");
            }
        }
        public bool EmployerAddress1Required
        {
            get
            {
                return _employerAddress1Required;
            }
            set
            {
                _employerAddress1Required = value;
                EmployerAddress1RequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EmployerAddress1RequiredColorBrush");
            }
        }
        public bool EmployerAddress2Required
        {
            get
            {
                return _employerAddress2Required;
            }
            set
            {
                _employerAddress2Required = value;
                EmployerAddress2RequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EmployerAddress2RequiredColorBrush");
            }
        }
        public bool EmployerCityRequired
        {
            get
            {
                return _employerCityRequired;
            }
            set
            {
                _employerCityRequired = value;
                EmployerCityRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EmployerCityRequiredColorBrush");
            }
        }
        public bool EmployerStateRequired
        {
            get
            {
                return _employerStateRequired;
            }
            set
            {
                _employerStateRequired = value;
                EmployerStateRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EmployerStateRequiredColorBrush");
            }
        }
        public bool EmployerZipRequired
        {
            get
            {
                return _employerZipRequired;
            }
            set
            {
                _employerZipRequired = value;
                EmployerZipRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EmployerZipRequiredColorBrush");
            }
        }
        /// <summary>
        /// Employer phone flag. It is independent of PhoneRequired; the two colour different
        /// brushes.
        /// </summary>
        public bool EmployerPhoneRequired
        {
            get
            {
                return _employerPhoneRequired;
            }
            set
            {
                _employerPhoneRequired = value;
                EmployerPhoneRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("EmployerPhoneRequiredColorBrush");
            }
        }
        /// <summary>
        /// The priced extra ticket flag. The unpriced flag that follows is handled separately.
        /// </summary>
        public bool ExtraTicketPricedRequired
        {
            get
            {
                return _extraTicketPricedRequired;
            }
            set
            {
                _extraTicketPricedRequired = value;
                ExtraTicketPricedRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("ExtraTicketPricedRequiredColorBrush");
            }
        }
        public bool ExtraTicketUnpricedRequired
        {
            get
            {
                return _extraTicketUnpricedRequired;
            }
            set
            {
                _extraTicketUnpricedRequired = value;
                ExtraTicketUnpricedRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("ExtraTicketUnpricedRequiredColorBrush");
            }
        }
        /// <summary>
        /// Award level flag. AwardBalanceRequired below drives a separate brush, so the two can
        /// differ.
        /// </summary>
        public bool AwardLevelRequired
        {
            get
            {
                return _awardLevelRequired;
            }
            set
            {
                _awardLevelRequired = value;
                AwardLevelRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("AwardLevelRequiredColorBrush");
            }
        }
        public bool AwardBalanceRequired
        {
            get
            {
                return _awardBalanceRequired;
            }
            set
            {
                _awardBalanceRequired = value;
                AwardBalanceRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("AwardBalanceRequiredColorBrush");
            }
        }

        /// <summary>
        /// Buying options flag. True paints BuyingOptionsRequiredColorBrush yellow, then that name
        /// is announced.
        /// </summary>
        public bool BuyingOptionsRequired
        {
            get
            {
                return _buyingOptionsRequired;
            }
            set
            {
                _buyingOptionsRequired = value;
                BuyingOptionsRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("BuyingOptionsRequiredColorBrush");
            }
        }

        /// <summary>
        /// Special pricing basis flag. Its setter is the last in this region and keeps the same
        /// order: store, derive the brush, announce.
        /// </summary>
        public bool SpecialPricingBasedRequired
        {
            get
            {
                return _specialPricingBasedRequired;
            }
            set
            {
                _specialPricingBasedRequired = value;
                SpecialPricingBasedRequiredColorBrush = value ? Brushes.Yellow : Brushes.White;
                NotifyChanged("SpecialPricingBasedRequiredColorBrush");
            }
        }

        /// <summary>
        /// Selected approval row. As an auto-property it raises no notification from here when
        /// reassigned.
        /// </summary>
        public ApprovalListDataViewModel SelectedApproval { get; set; }
        /// <summary>
        /// Passes straight through to _approvals with no notification, so assigning a new
        /// collection is not announced. Additions and removals on the ObservableCollection raise
        /// its own collection-changed events.
        /// </summary>
        public ObservableCollection<ApprovalListDataViewModel> Approvals {
            get{
                return _approvals;
            }
            set
            {
                _approvals = value;
            }
        }
        #endregion
        #region ComboList backing stores

        /// <summary>
        /// Integer reward levels, held in an ObservableCollection so in-place changes reach bound
        /// controls through collection-changed events.
        /// </summary>
        public ObservableCollection<int> RewardLevelList
        {
            get { return _rewardLevelList; }
            set { _rewardLevelList = value; }
        }

        /// <summary>
        /// Like most combo lists below, this stores the assigned collection with no notification,
        /// so a replaced instance is not pushed to bindings by this setter.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> GenderList
        {
            get { return _genderList; }
            set { _genderList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> RaceList
        {
            get { return _raceList; }
            set { _raceList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> HairColorList
        {
            get { return _hairColorList; }
            set { _hairColorList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> EyeColorList
        {
            get { return _eyeColorList; }
            set { _eyeColorList = value; }
        }
        /// <summary>
        /// AccountList is the only combo list in this region whose setter calls NotifyChanged, and
        /// it does so only after the new collection is stored.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> AccountList {
            get {
                return _accountList;
            }
            set {
                _accountList = value;
                NotifyChanged("");
            }
        }
        /// <summary>
        /// Account manager options. Unlike AccountList, assigning a new collection here raises no
        /// notification.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> AccountManagerList {
            get {
                return _accountManagerList;
            }
            set {
                _accountManagerList = value;
            }
        }
        /// <summary>
        /// Pay term options, stored as given.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> PayTermList
        {
            get { return _payTermList; }
            set { _payTermList = value; }
        }

        /// <summary>
        /// Home yard options use the yard view model type from the Shared models namespace, written
        /// out in full here.
        /// </summary>
        public ObservableCollection<FenlaRa.Client.BackOffice.Wpf.Models.Shared.YardListDataViewModel> HomeYardList
        {
            get { return _homeYardList; }
            set { _homeYardList = value; }
        }

        /// <summary>
        /// Built again on every read: GetEnumForBinding&lt;PaymentMethod&gt;() yields binding items
        /// and Select keeps each item's ItemType. ToList returns a new list each time, so there is
        /// no setter, and changes to a returned list never reach the next read.
        /// </summary>
        public List<PaymentMethod> PayMethodList {
            get {
                return EnumSupport.GetEnumForBinding<PaymentMethod>().Select(item => item.ItemType).ToList();
            }
        }

        /// <summary>
        /// Buy-side special price options. The sell-side list further down is a separate
        /// collection.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> BuySpecialPriceList
        {
            get { return _buySpecialPriceList; }
            set { _buySpecialPriceList = value; }
        }

        /// <summary>
        /// Billing term options, pass-through storage only.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> BillingTermsList
        {
            get { return _billingTermsList; }
            set { _billingTermsList = value; }
        }

        /// <summary>
        /// Broker options, pass-through storage only.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> BrokerList
        {
            get { return _brokerList; }
            set { _brokerList = value; }
        }

        /// <summary>
        /// Currency options, pass-through storage only.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> CurrencyList
        {
            get { return _currencyList; }
            set { _currencyList = value; }
        }

        /// <summary>
        /// Sell-side special price options, kept apart from BuySpecialPriceList.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> SellSpecialPriceList
        {
            get { return _sellSpecialPriceList; }
            set { _sellSpecialPriceList = value; }
        }

        /// <summary>
        /// Address type options, used alongside the contact role and contact type lists that
        /// follow.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> AddressTypeList
        {
            get { return _addressTypeList; }
            set { _addressTypeList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> ContactRoleList
        {
            get { return _contactRoleList; }
            set { _contactRoleList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> ContactTypeList
        {
            get { return _contactTypeList; }
            set { _contactTypeList = value; }
        }

        /// <summary>
        /// Vehicle colour and body lists are ObservableCollections, while the make and model lists
        /// between them are List&lt;T&gt;.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> VehicleColorList
        {
            get { return _vehicleColorList; }
            set { _vehicleColorList = value; }
        }

        /// <summary>
        /// VehicleMakeList, VehicleModelList and GeneralLedgerList are List&lt;T&gt;, which raises
        /// no collection-changed events. Items added to them in place are not pushed to bound
        /// controls, whereas the ObservableCollection-typed lists are.
        /// </summary>
        public List<VehicleMakeComboListViewModel> VehicleMakeList
        {
            get { return _vehicleMakeList; }
            set { _vehicleMakeList = value; }
        }

        public List<VehicleModelComboListViewModel> VehicleModelList
        {
            get { return _vehicleModelList; }
            set { _vehicleModelList = value; }
        }

        public ObservableCollection<UserDefinedComboListViewModel> VehicleBodyList
        {
            get { return _vehicleBodyList; }
            set { _vehicleBodyList = value; }
        }

        /// <summary>
        /// General ledger options. Being a List, only a newly assigned instance can be seen by a
        /// binding, and this setter does not announce it either.
        /// </summary>
        public List<UserDefinedComboListViewModel> GeneralLedgerList
        {
            get { return _generalLedgerList; }
            set { _generalLedgerList = value; }
        }

        #endregion
        #region Observable Collection Backing Stores
        /// <summary>
        /// Buy and sell special price rows. The setters store the given collection without
        /// notification; edits inside the collection raise its own events.
        /// </summary>
        public ObservableCollection<SpecialPriceDataViewModel> BuySpecialPriceCollection
        {
            get { return _buySpecialPriceCollection; }
            set { _buySpecialPriceCollection = value; }
        }

        public ObservableCollection<SpecialPriceDataViewModel> SellSpecialPriceCollection
        {
            get { return _sellSpecialPriceCollection; }
            set { _sellSpecialPriceCollection = value; }
        }
        #endregion
        /// <summary>
        /// Tax codes use the nullable combo item type, unlike the other user-defined lists.
        /// </summary>
        public ObservableCollection<UserDefinedNullableComboListViewModel> TaxCodeList
        {
            get { return _taxCodeList; }
            set { _taxCodeList = value; }
        }


        /// <summary>
        /// Computed on every read from DateAddedText, LastActiveText and LastUpdateText, joined by
        /// three spaces. For example, parts "A", "B" and "C" give "A   B   C". Nothing here raises
        /// a notification when those parts change.
        /// </summary>
        public string DateInfoText
        {
            get
            {
                return string.Format("{0}   {1}   {2}", DateAddedText, LastActiveText, LastUpdateText);
            }
        }

        /// <summary>
        /// Usage count, a plain auto-property with no notification.
        /// </summary>
        public Int32 NumberOfUsages { get; set; }

        // ReSharper disable once UnusedMemberInSuper.Global
        public Guid Id { get; set; }
        /// <summary>
        /// The new modifier hides any inherited IsSaved. Code reading IsSaved through a base-class
        /// reference reaches the base member, not this auto-property, so the two values are
        /// independent.
        /// </summary>
        public new Boolean IsSaved { get; set; }
    }
}
