/*
 * Holds one row of a batch check run: a customer's identity, the check amount in two forms, an
 * item count, a selection flag and the payable line items behind the check. Every property is
 * backed by a field, and its setter stores the value and then calls NotifyChanged with the
 * property's own name. No property is computed from another, and the class does no validation of
 * its own.
 */
using System;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class BatchCheckItem : ViewModelLite
    {
        private string _customerNumber;
        private Guid _customerId;
        private string _company;
        /// <summary>
        /// Kept apart from CheckAmountInAssignedCurrency; nothing here converts one amount into the
        /// other, so whoever fills the row must set both.
        /// </summary>
        private decimal _checkAmount;
        /// <summary>
        /// Stored on its own rather than read from the list's Count, so it can disagree with
        /// AccountPayableLineItemInformationList if only one of them is updated.
        /// </summary>
        private int _itemCount;
        private bool _isSelected;
        private ObservableCollection<AccountPayableLineItemWithCustomerInformation> _accountPayableLineItemInformationList;
        private decimal _checkAmountInAssignedCurrency;

        public string CustomerNumber
        {
            get
            {
                return _customerNumber;
            }
            set
            {
                _customerNumber = value;
                // The string passed to NotifyChanged must match the property name exactly, so a
                // rename that misses the string leaves listeners on the old name. Every setter
                // notifies even when the new value equals the old one.
                NotifyChanged("CustomerNumber");
            }
        }

        public Guid CustomerId
        {
            get
            {
                return _customerId;
            }
            set
            {
                _customerId = value;
                NotifyChanged("CustomerId");
            }
        }

        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                _company = value;
                NotifyChanged("Company");
            }
        }

        public decimal CheckAmount
        {
            get
            {
                return _checkAmount;
            }
            set
            {
                _checkAmount = value;
                NotifyChanged("CheckAmount");
            }
        }

        public decimal CheckAmountInAssignedCurrency
        {
            get
            {
                return _checkAmountInAssignedCurrency;
            }
            set
            {
                _checkAmountInAssignedCurrency = value;
                NotifyChanged("CheckAmountInAssignedCurrency");
            }
        }
        
        public int ItemCount
        {
            get
            {
                return _itemCount;
            }
            set
            {
                _itemCount = value;
                NotifyChanged("ItemCount");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                NotifyChanged("IsSelected");
            }
        }

        public ObservableCollection<AccountPayableLineItemWithCustomerInformation> AccountPayableLineItemInformationList
        {
            get
            {
                return _accountPayableLineItemInformationList;
            }
            set
            {
                _accountPayableLineItemInformationList = value;
                // This fires only when the whole collection is replaced; adds and removes inside
                // an ObservableCollection are reported by the collection itself.
                NotifyChanged("AccountPayableLineItemInformationList");
            }
        }
    }
}
