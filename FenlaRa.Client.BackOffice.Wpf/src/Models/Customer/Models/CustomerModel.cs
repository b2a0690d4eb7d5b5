/*
 * Holds one customer's editable data for WPF binding: identity, contact and address fields, pay-to
 * details, tax codes, ID document fields, award totals and two image byte arrays. Every public
 * property is backed by a private field, and each setter stores the value and then calls
 * NotifyChanged from ViewModelLite with a lambda naming that property. The constructor seeds every
 * field except the two images through those setters, so a new instance starts with empty strings,
 * Guid.Empty ids and zero awards rather than nulls. No setter validates its input or compares it
 * with the current value.
 */
using System;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer.Models
{
    public class CustomerModel : ViewModelLite
    {
        /// <summary>
        /// Assigns through the public properties, not the backing fields, so NotifyChanged runs
        /// once for each of the 26 assignments made here.
        /// </summary>
        public CustomerModel()
        {
            // A new customer keeps Guid.Empty as its Id until a caller assigns one, because the
            // constructor never generates a Guid.
            Id = Guid.Empty;

            CustomerNumber = string.Empty;

            Company = string.Empty;

            FirstName = string.Empty;

            MiddleName = string.Empty;

            LastName = string.Empty;

            Address1 = string.Empty;

            Address2 = string.Empty;

            City = string.Empty;

            State = string.Empty;

            Zip = string.Empty;

            Phone = string.Empty;

            Extension = string.Empty;

            // The M suffix makes the literal a decimal, and 0.00M keeps a scale of two, so it
            // formats as 0.00 rather than 0.
            AwardBalance = 0.00M;

            AwardLevel = 0;

            IsDisabled = false;

            // PayToId and BillToId start at Guid.Empty like Id, alongside empty pay-to name and
            // company strings.
            PayToId = Guid.Empty;

            BillToId = Guid.Empty;

            PayToCompany = string.Empty;

            PayToFirstName = string.Empty;

            PayToLastName = string.Empty;

            Country = string.Empty;

            BuyTaxCode = string.Empty;

            SellTaxCode = string.Empty;

            IdNumber = string.Empty;

            IdState = string.Empty;
        }
        #region IdState

        /// <summary>
        /// Backing fields for the properties below; within this class they are read and written
        /// only through those properties.
        /// </summary>
        private string _idState;

        #endregion

        #region IdNumber

        private string _idNumber;

        #endregion

        #region Zip

        private string _zip;

        #endregion

        #region State

        private string _state;

        #endregion

        #region SellTaxCode

        private string _sellTaxCode;

        #endregion

        #region PayToLastName

        private string _payToLastName;

        #endregion

        #region Phone

        private string _phone;

        #endregion

        #region PayToId

        private Guid _payToId;

        #endregion

        #region PayToFirstName

        private string _payToFirstName;

        #endregion

        #region PayToCompany

        private string _payToCompany;

        #endregion

        #region MiddleName

        private string _middleName;

        #endregion

        #region LastName

        private string _lastName;

        #endregion

        #region IsDisabled

        private bool _isDisabled;

        #endregion

        #region IdImage

        /// <summary>
        /// Left null by the constructor, unlike the string fields, so code reading IdImage or
        /// FaceImage must handle null until an image is set.
        /// </summary>
        private byte[] _idImage;

        #endregion

        #region Id

        private Guid _id;

        #endregion

        #region FirstName

        private string _firstName;

        #endregion

        #region FaceImage

        /// <summary>
        /// Also null on a new instance, for the same reason as _idImage.
        /// </summary>
        private byte[] _faceImage;

        #endregion

        #region Extension

        private string _extension;

        #endregion

        #region CustomerNumber

        private string _customerNumber;

        #endregion

        #region Country

        private string _country;

        #endregion

        #region Company

        private string _company;

        #endregion

        #region City

        private string _city;

        #endregion

        #region BuyTaxCode

        private string _buyTaxCode;

        #endregion

        #region BillToId

        private Guid _billToId;

        #endregion

        #region AwardLevel

        private int _awardLevel;

        #endregion

        #region AwardBalance

        /// <summary>
        /// Uses decimal rather than double, so award amounts keep exact base-10 values such as
        /// 0.10.
        /// </summary>
        private decimal _awardBalance;

        #endregion

        #region Address2

        private string _address2;

        #endregion

        #region Address1

        private string _address1;

        #endregion

        /// <summary>
        /// Each property below follows the same pattern: the setter writes the field first and then
        /// calls NotifyChanged, so anything reacting to the notification already reads the new
        /// value through the getter.
        /// </summary>
        public string Address1
        {
            get { return _address1; }
            set
            {
                _address1 = value;
                NotifyChanged(() => Address1);
            }
        }

        public string Address2
        {
            get { return _address2; }
            set
            {
                _address2 = value;
                NotifyChanged(() => Address2);
            }
        }

        /// <summary>
        /// No range check is made, so a negative balance is stored and announced like any other
        /// value.
        /// </summary>
        public decimal AwardBalance
        {
            get { return _awardBalance; }
            set
            {
                _awardBalance = value;
                NotifyChanged(() => AwardBalance);
            }
        }

        /// <summary>
        /// Any int is accepted, including negatives; the constructor sets it to 0.
        /// </summary>
        public int AwardLevel
        {
            get { return _awardLevel; }
            set
            {
                _awardLevel = value;
                NotifyChanged(() => AwardLevel);
            }
        }

        public Guid BillToId
        {
            get { return _billToId; }
            set
            {
                _billToId = value;
                NotifyChanged(() => BillToId);
            }
        }

        public string BuyTaxCode
        {
            get { return _buyTaxCode; }
            set
            {
                _buyTaxCode = value;
                NotifyChanged(() => BuyTaxCode);
            }
        }

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                NotifyChanged(() => City);
            }
        }

        public string Company
        {
            get { return _company; }
            set
            {
                _company = value;
                NotifyChanged(() => Company);
            }
        }

        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                NotifyChanged(() => Country);
            }
        }

        public string CustomerNumber
        {
            get { return _customerNumber; }
            set
            {
                _customerNumber = value;
                NotifyChanged(() => CustomerNumber);
            }
        }

        public string Extension
        {
            get { return _extension; }
            set
            {
                _extension = value;
                NotifyChanged(() => Extension);
            }
        }

        /// <summary>
        /// The setter stores the array reference it is given, so later changes to that array's
        /// contents show through this property without any NotifyChanged call.
        /// </summary>
        public byte[] FaceImage
        {
            get { return _faceImage; }
            set
            {
                _faceImage = value;
                NotifyChanged(() => FaceImage);
            }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                NotifyChanged(() => FirstName);
            }
        }

        /// <summary>
        /// Setting Id to the value it already holds still calls NotifyChanged, since no setter here
        /// compares old and new values.
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged(() => Id);
            }
        }

        /// <summary>
        /// Holds the array reference it is given, like FaceImage; assigning null is allowed and
        /// raises a notification as well.
        /// </summary>
        public byte[] IdImage
        {
            get { return _idImage; }
            set
            {
                _idImage = value;
                NotifyChanged(() => IdImage);
            }
        }

        /// <summary>
        /// Starts false, and the model only stores this flag without applying any other rule based
        /// on it.
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                NotifyChanged(() => IsDisabled);
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                NotifyChanged(() => LastName);
            }
        }

        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                _middleName = value;
                NotifyChanged(() => MiddleName);
            }
        }

        public string PayToCompany
        {
            get { return _payToCompany; }
            set
            {
                _payToCompany = value;
                NotifyChanged(() => PayToCompany);
            }
        }

        public string PayToFirstName
        {
            get { return _payToFirstName; }
            set
            {
                _payToFirstName = value;
                NotifyChanged(() => PayToFirstName);
            }
        }

        public Guid PayToId
        {
            get { return _payToId; }
            set
            {
                _payToId = value;
                NotifyChanged(() => PayToId);
            }
        }

        public string PayToLastName
        {
            get { return _payToLastName; }
            set
            {
                _payToLastName = value;
                NotifyChanged(() => PayToLastName);
            }
        }

        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                NotifyChanged(() => Phone);
            }
        }

        public string SellTaxCode
        {
            get { return _sellTaxCode; }
            set
            {
                _sellTaxCode = value;
                NotifyChanged(() => SellTaxCode);
            }
        }

        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
                NotifyChanged(() => State);
            }
        }

        public string Zip
        {
            get { return _zip; }
            set
            {
                _zip = value;
                NotifyChanged(() => Zip);
            }
        }

        public string IdNumber
        {
            get { return _idNumber; }
            set
            {
                _idNumber = value;
                NotifyChanged(() => IdNumber);
            }
        }

        /// <summary>
        /// The constructor seeds this to an empty string, but a later null assignment is accepted,
        /// so bound code may see either.
        /// </summary>
        public string IdState
        {
            get { return _idState; }
            set
            {
                _idState = value;
                NotifyChanged(() => IdState);
            }
        }
    }
}
