using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    ///This object represents a customer in the customer list
    /// </summary>
    public class CustomerListDataViewModel : ViewModelLite, ITile
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerListDataViewModel"/> class.
        /// </summary>
        public CustomerListDataViewModel()
        {
            // Strings start empty, not null, so the comparer's hashing and the Text properties can
            // read them without null checks.
            Id = Guid.Empty;
            Name = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            Phone = string.Empty;
            Extension = string.Empty;
            BirthDate = null;
            IdNumber = string.Empty;
            IdState = string.Empty;
            CustomerNumber = string.Empty;
            AcctCustomerNumber = string.Empty;
            AwardBalance = 0;
            AwardLevel = 0;
            PayToId = Guid.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            PayToCompany = string.Empty;
            // Default tile background; IsDisabled below may replace it.
            TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush");
            CurrencyId = Guid.Empty;
            IsBlockedFromSelling = false;
            RestrictItemsToPriceList = false;
            // Must run after the default brush is set, since setting IsDisabled to true overwrites
            // TileBackgroundBrush.
            IsDisabled = false;
            BuyFrom = false;
            SellTo = false;
            PayTo = false;
            IsDispatch = false;

            // Both commands reuse the current Id when they run, so an Id assigned after
            // construction is the one sent with the alert.
            SelectCommand = new ViewActionLite(o => SendAlert(AlertType.SelectionChanged, Id), null, Helper.GetTextOptionsText(TextBindingName.CaseInsensitive));
            EditCommand = new ViewActionLite(o => SendAlert(AlertType.EditItem, Id), null, Helper.GetTextOptionsText(TextBindingName.CaseInsensitive));

            MatchVisibility = Visibility.Collapsed;
        }

        private bool _isDisabled;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value><c>true</c> if this instance is disabled; otherwise, <c>false</c>.</value>
        public bool IsDisabled
        {
            // Setting this to false does not restore the default brush; once disabled, the tile
            // keeps the in-session brush. TileBackgroundBrush raises no change notice, so a bound
            // tile may not redraw.
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                if (_isDisabled)
                {
                    TileBackgroundBrush = GetBrushFromResource("ListBox-Item-InSession");
                }
            }
        }

        /// <summary>
        /// Gets or sets the match visibility.
        /// </summary>
        /// <value>The match visibility.</value>
        public Visibility MatchVisibility { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [pay to only].
        /// </summary>
        /// <value><c>true</c> if [pay to only]; otherwise, <c>false</c>.</value>
        public bool PayToOnly { get; set; }

        private string _address1;
        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>The address1.</value>
        public string Address1
        {
            get { return _address1; }
            set
            {
                _address1 = value;
                NotifyChanged("Address1");
                // Refresh re-raises Text1 to Text5, since those display strings are built from
                // this and sibling fields.
                Refresh();
            }
        }


        private string _address2;
        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>The address2.</value>
        public string Address2
        {
            get { return _address2; }
            set
            {
                _address2 = value;
                NotifyChanged("Address2");
                Refresh();
            }
        }


        private decimal _awardBalance;
        /// <summary>
        /// Gets or sets the award balance.
        /// </summary>
        /// <value>The award balance.</value>
        public decimal AwardBalance
        {
            get { return _awardBalance; }
            set
            {
                _awardBalance = value;
                NotifyChanged("AwardBalance");
                Refresh();
            }
        }


        private int _awardLevel;
        /// <summary>
        /// Gets or sets the award level.
        /// </summary>
        /// <value>The award level.</value>
        public int AwardLevel
        {
            get { return _awardLevel; }
            set
            {
                _awardLevel = value;
                NotifyChanged("AwardLevel");
                Refresh();
            }
        }


        private DateTime? _birthDate;
        /// <summary>
        /// Gets or sets the birth date.
        /// </summary>
        /// <value>The birth date.</value>
        public DateTime? BirthDate
        {
            get { return _birthDate; }
            set
            {
                _birthDate = value;
                NotifyChanged("BirthDate");
                Refresh();
            }
        }


        private string _city;
        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                NotifyChanged("City");
                Refresh();
            }
        }


        private string _company;
        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public string Company
        {
            get { return _company; }
            set
            {
                _company = value;
                NotifyChanged("Company");
                Refresh();
            }
        }


        private string _country;
        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                NotifyChanged("Country");
                Refresh();
            }
        }


        private string _currencyCode;
        /// <summary>
        /// Gets or sets the currency code.
        /// </summary>
        /// <value>The currency code.</value>
        public string CurrencyCode
        {
            get { return _currencyCode; }
            set
            {
                _currencyCode = value;
                NotifyChanged("CurrencyCode");
                // Text2 mirrors CurrencyCode, so only that text is re-raised here rather than the
                // full Refresh.
                NotifyChanged("Text2");
            }
        }

        /// <summary>
        /// Gets or sets the currency id.
        /// </summary>
        /// <value>The currency id.</value>
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the customer name display.
        /// </summary>
        /// <value>The customer name display.</value>
        public string CustomerNameDisplay { get; set; }


        private string _customerNumber;
        /// <summary>
        /// Gets or sets the customer number.
        /// </summary>
        /// <value>The customer number.</value>
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set
            {
                // Number1 and Text6 read this value, but neither Refresh nor this setter raises a
                // notice for them.
                _customerNumber = value;
                NotifyChanged("CustomerNumber");
                Refresh();
            }
        }

        private string _acctCustomerNumber;
        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>The accounting number.</value>
        public string AcctCustomerNumber
        {
            get { return _acctCustomerNumber; }
            set
            {
                _acctCustomerNumber = value;
                // Text6 reads this field, but no change notice is raised for it.
                NotifyChanged("AcctCustomerNumber");
            }
        }

        /// <summary>
        /// Gets or sets the edit command.
        /// </summary>
        /// <value>The edit command.</value>
        public ICommand EditCommand { get; set; }


        private string _extension;
        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        /// <value>The extension.</value>
        public string Extension
        {
            get { return _extension; }
            set
            {
                _extension = value;
                NotifyChanged("Extension");
                Refresh();
            }
        }


        private string _firstName;
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                NotifyChanged("FirstName");
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }


        private BitmapImage _idImage;
        /// <summary>
        /// Gets or sets the id image.
        /// </summary>
        /// <value>The id image.</value>
        public BitmapImage IdImage
        {
            get { return _idImage; }
            set
            {
                _idImage = value;
                NotifyChanged("IdImage");
                // Image1 is computed from IdImage, so its binding has to be told too.
                NotifyChanged("Image1");
            }
        }


        private string _idNumber;
        /// <summary>
        /// Gets or sets the id number.
        /// </summary>
        /// <value>The id number.</value>
        public string IdNumber
        {
            get { return _idNumber; }
            set
            {
                _idNumber = value;
                NotifyChanged("IdNumber");
            }
        }


        private string _idState;
        /// <summary>
        /// Gets or sets the state this ID is issued by.
        /// </summary>
        /// <value>The state of the ID.</value>
        public string IdState
        {
            get { return _idState; }
            set
            {
                _idState = value;
                NotifyChanged("IdState");
            }
        }


        /// <summary>
        /// Gets the image1.
        /// </summary>
        /// <value>The image1.</value>
        public Brush Image1
        {
            get
            {
                // With no scanned ID the tile falls back to the camera icon brush.
                if (IdImage == null) return DefaultIcon;

                // Uniform stretch keeps the ID image's aspect ratio inside the tile. A new brush
                // is built on every read.
                var brush = new ImageBrush(IdImage) { Stretch = Stretch.Uniform };
                return brush;
            }
        }

        private bool _exemptCity;
        /// <summary>
        /// Gets or sets a value indicating whether [exempt city].
        /// </summary>
        /// <value><c>true</c> if [exempt city]; otherwise, <c>false</c>.</value>
        public bool ExemptCity
        {
            get
            {
                return _exemptCity;
            }
            set
            {
                _exemptCity = value;
                NotifyChanged("ExemptCity");
            }
        }

        private bool _isMenuSelected;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is menu selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is menu selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsMenuSelected
        {
            get { return _isMenuSelected; }
            set
            {
                _isMenuSelected = value;
                NotifyChanged("IsMenuSelected");
                // Only the transition to selected sends an alert; clearing the flag is silent.
                if (_isMenuSelected)
                {
                    SendAlert(AlertType.MenuSelected, Id);
                }
            }
        }

        private bool _exemptState;
        /// <summary>
        /// Gets or sets a value indicating whether [exempt state].
        /// </summary>
        /// <value><c>true</c> if [exempt state]; otherwise, <c>false</c>.</value>
        public bool ExemptState
        {
            get
            {
                return _exemptState;
            }
            set
            {
                _exemptState = value;
                NotifyChanged("ExemptState");
            }
        }


        private string _lastName;
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                NotifyChanged("LastName");
                Refresh();
            }
        }


        private string _middleName;
        /// <summary>
        /// Gets or sets the middle name.
        /// </summary>
        /// <value>The middle name.</value>
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                _middleName = value;
                NotifyChanged("MiddleName");
                Refresh();
            }
        }


        private string _name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the number1.
        /// </summary>
        /// <value>The number1.</value>
        public string Number1
        {
            // With an empty customer number this reads "Customer: #".
            get { return string.Format("Customer: #{0}", CustomerNumber); }
        }


        private string _payToCompany;
        /// <summary>
        /// Gets or sets the pay to company.
        /// </summary>
        /// <value>The pay to company.</value>
        public string PayToCompany
        {
            get { return _payToCompany; }
            set
            {
                _payToCompany = value;
                NotifyChanged("PayToCompany");
                Refresh();
            }
        }


        private string _payToFirstName;
        /// <summary>
        /// Gets or sets the pay to first name.
        /// </summary>
        /// <value>The pay to first name.</value>
        public string PayToFirstName
        {
            get { return _payToFirstName; }
            set
            {
                _payToFirstName = value;
                NotifyChanged("PayToFirstName");
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the pay to id.
        /// </summary>
        /// <value>The pay to id.</value>
        public Guid PayToId { get; set; }


        private string _payToLastName;
        /// <summary>
        /// Gets or sets the pay to last name.
        /// </summary>
        /// <value>The pay to last name.</value>
        public string PayToLastName
        {
            get { return _payToLastName; }
            set
            {
                _payToLastName = value;
                NotifyChanged("PayToLastName");
                Refresh();
            }
        }


        private string _phone;
        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>The phone.</value>
        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                NotifyChanged("Phone");
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the select command.
        /// </summary>
        /// <value>The select command.</value>
        public ICommand SelectCommand { get; set; }


        private bool _showPriceOnTicket;
        /// <summary>
        /// Gets or sets a value indicating whether [show price on ticket].
        /// </summary>
        /// <value><c>true</c> if [show price on ticket]; otherwise, <c>false</c>.</value>
        public bool ShowPriceOnTicket
        {
            get { return _showPriceOnTicket; }
            set
            {
                _showPriceOnTicket = value;
                NotifyChanged("ShowPriceOnTicket");
            }
        }


        private string _state;
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
                NotifyChanged("State");
                Refresh();
            }
        }

        #region Tile properties

        private bool _buyFrom;
        /// <summary>
        /// Gets or sets a value indicating whether [buy from].
        /// </summary>
        /// <value><c>true</c> if [buy from]; otherwise, <c>false</c>.</value>
        public bool BuyFrom
        {
            get { return _buyFrom; }
            set
            {
                _buyFrom = value;
                NotifyChanged("BuyFrom");
            }
        }


        private bool _sellTo;
        /// <summary>
        /// Gets or sets a value indicating whether [sell to].
        /// </summary>
        /// <value><c>true</c> if [sell to]; otherwise, <c>false</c>.</value>
        public bool SellTo
        {
            get { return _sellTo; }
            set
            {
                _sellTo = value;
                NotifyChanged("SellTo");
            }
        }

        private bool _payTo;
        /// <summary>
        /// Gets or sets a value indicating whether [pay to].
        /// </summary>
        /// <value><c>true</c> if [pay to]; otherwise, <c>false</c>.</value>
        public bool PayTo
        {
            get { return _payTo; }
            set
            {
                _payTo = value;
                NotifyChanged("PayTo");
            }
        }


        private bool _isDispatch;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is dispatch.
        /// </summary>
        /// <value><c>true</c> if this instance is dispatch; otherwise, <c>false</c>.</value>
        public bool IsDispatch
        {
            get { return _isDispatch; }
            set
            {
                _isDispatch = value;
                NotifyChanged("IsDispatch");
            }
        }

        /// <summary>
        /// Gets or sets the text1.
        /// </summary>
        /// <value>The text1.</value>
        public string Text1
        {
            // Text1 and Text3 differ only in the last flag passed to Helper.GetCustomerName.
            get { return Helper.GetCustomerName(new BasicCustomerInformation { Company = Company, FirstName = FirstName, MiddleName = MiddleName, LastName = LastName }, true, false); }
        }

        /// <summary>
        /// Gets or sets the text2.
        /// </summary>
        /// <value>The text2.</value>
        public string Text2
        {
            get { return CurrencyCode; } 
        }

        /// <summary>
        /// Gets or sets the text3.
        /// </summary>
        /// <value>The text3.</value>
        public string Text3
        {
            get { return Helper.GetCustomerName(new BasicCustomerInformation { Company = Company, FirstName = FirstName, MiddleName = MiddleName, LastName = LastName }, true, true); }
        }

        /// <summary>
        /// Gets or sets the text4.
        /// </summary>
        /// <value>The text4.</value>
        public string Text4
        {
            // A null Address1 formats as an empty string rather than null.
            get { return string.Format("{0}", Address1); }
        }

        /// <summary>
        /// Gets or sets the text5.
        /// </summary>
        /// <value>The text5.</value>
        public string Text5
        {
            get
            {
                string statecity;

                // Joins with a comma only when both parts are present: "Springfield" and "IL" give
                // "Springfield, IL"; with one missing, the other is shown alone.
                if (!string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(State))
                {
                    statecity = string.Format("{0}, {1}", City, State);
                }
                else
                {
                    // If both are empty, this returns State, which may be null.
                    statecity = !string.IsNullOrEmpty(City) ? City : State;
                }

                return statecity;
            }
        }

        /// <summary>
        /// Gets or sets the text6.
        /// </summary>
        /// <value>The text6.</value>
        public string Text6
        {
            get
            {
                string salestext6;

                // Pay-to customers get a trailing dollar sign; the account part is shown only when
                // an account number is set. For example, customer 42 with account A7 reads "Cust #
                // : 42    Acct # : A7    $".
                if (PayTo)
                {
                    salestext6 = (string.IsNullOrEmpty(AcctCustomerNumber))
                                     ? string.Format("Cust # : {0}    $ ", CustomerNumber)
                                     : string.Format("Cust # : {0}    Acct # : {1}    $", CustomerNumber, AcctCustomerNumber);
                }
                else
                {
                    salestext6 = (string.IsNullOrEmpty(AcctCustomerNumber))
                                     ? string.Format("Cust # : {0}", CustomerNumber)
                                     : string.Format("Cust # : {0}    Acct # : {1}", CustomerNumber, AcctCustomerNumber);
                }

                return salestext6;
            }
        }

        /// <summary>
        /// Gets or sets the tile background brush.
        /// </summary>
        /// <value>The tile background brush.</value>
        public Brush TileBackgroundBrush { get; set; }

        private string _zip;
        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>The zip.</value>
        public string Zip
        {
            get { return _zip; }
            set
            {
                _zip = value;
                NotifyChanged("Zip");
                Refresh();
            }
        }

        /// <summary>
        /// Resolved from the resources on each read rather than cached.
        /// </summary>
        private Brush DefaultIcon
        {
            get
            {
                return GetBrushFromResource("CODE.Framework-Icon-AttachCamera");
            }
        }
        
        #endregion

        /// <summary>
        /// Text6 and the Number1 label are not part of this refresh, so changes to their inputs do
        /// not reach the UI through here.
        /// </summary>
        private void Refresh()
        {
            NotifyChanged("Text1");
            NotifyChanged("Text2");
            NotifyChanged("Text3");
            NotifyChanged("Text4");
            NotifyChanged("Text5");
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is blocked from selling].
        /// </summary>
        /// <value><c>true</c> if [is blocked from selling]; otherwise, <c>false</c>.</value>
        public bool IsBlockedFromSelling { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [restrict items to price list].
        /// </summary>
        /// <value><c>true</c> if [restrict items to price list]; otherwise, <c>false</c>.</value>
        public bool RestrictItemsToPriceList { get; set; }
    }
}
