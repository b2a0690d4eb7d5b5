/*
 * Holds one row of a belmevex submission log: the ticket, its receipt number and payment date,
 * whether it had errors with their text, and the customer's name parts. The Company, FirstName and
 * LastName setters also raise change notifications for the derived CustomerName and Customer
 * properties, so a bound grid refreshes the shown name when any part changes. The other properties
 * are plain auto-properties and raise no notification.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex
{
    public class BelmeVexServiceLogItemViewModel : ViewModel
    {
        #region Constructors
        public BelmeVexServiceLogItemViewModel()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            TicketHeadId = Guid.Empty;

            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;

            BelmeVexServiceLogId = Guid.Empty;
            HasErrors = false;
            TicketNumber = 0;
            ReceiptNumber = string.Empty;
            // Rows built by the item list overwrite this with the parsed date, DateTime.MinValue
            // when parsing fails, or the mapped service value.
            PaidDate = DateTime.Now;
            Errors = string.Empty;
        }

        #endregion //Constructors

        #region Public Properties

        private string _company;
        public string Company
        {
            get { return _company; }
            set 
            {
                // The equality guard skips the notifications when the same value is assigned
                // again.
                if (_company == value) return;
                _company = value;
                NotifyChanged("Company");
                NotifyChanged("CustomerName");
                NotifyChanged("Customer");
            }
        }

        public string Customer
        {
            get
            {
                // Company wins over the person's name. For example, an empty Company with
                // FirstName "F" and LastName "L" gives "L, F".
                if (!string.IsNullOrEmpty(Company)) return Company;

                return CustomerName;
            }
        }

        public Guid CustomerId { get; set; }

        public string CustomerName
        {
            get
            {
                // Empty name parts still keep the separator, so a row with no names shows ", ".
                return $"{LastName}, {FirstName}";
            }
        }

        public string Errors { get; set; }

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set 
            {
                if (_firstName == value) return;
                _firstName = value; 
                NotifyChanged("FirstName");
                NotifyChanged("CustomerName");
                NotifyChanged("Customer");
            }
        }

        public bool HasErrors { get; set; }

        public Guid Id { get; set; }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set 
            {
                if (_lastName == value) return;

                _lastName = value; 
                NotifyChanged("LastName");
                NotifyChanged("CustomerName");
                NotifyChanged("Customer");
            }
        }
        
        public DateTime PaidDate { get; set; }    
        
        public string ReceiptNumber { get; set; }

        public Guid BelmeVexServiceLogId { get; set; }

        public Guid TicketHeadId { get; set; }

        public long TicketNumber { get; set; }

        #endregion //Public Properties
    }
}
