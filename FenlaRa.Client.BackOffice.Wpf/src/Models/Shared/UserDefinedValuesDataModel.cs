/*
 * Holds one user-defined code entry (CodeValue, Description and Id) for lists that show items
 * through StandardViewModel, where Text1 returns CodeValue. It also carries a separate check flag
 * for each kind of list the entry can be removed from. Each flag's setter stores the value in its
 * own backing field and raises a change notification under the property's name. The flags are
 * independent, so setting one never changes another.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class UserDefinedValuesDataModel : StandardViewModel
    {
        #region Constructors

        /// <summary>
        /// Both strings start non-null, so Text1 and text bindings have a value before any data is
        /// loaded.
        /// </summary>
        public UserDefinedValuesDataModel()
        {
            Id = new Guid();
            CodeValue = string.Empty;
            Description = string.Empty;
        }

        #endregion

        #region Getters and Setters

        /// <summary>
        /// Text1 returns this value, so display and filters that read Text1 see CodeValue, not
        /// Description.
        /// </summary>
        public string CodeValue { get; set; }

        /// <summary>
        /// Like CodeValue and Id, this is a plain auto-property with no change notification, so
        /// edits made after binding are not pushed to the view.
        /// </summary>
        public string Description { get; set; }

        public Guid Id { get; set; }

        /// <summary>
        /// Every flag below follows this pattern. The string passed to NotifyChanged must equal the
        /// property name exactly, because a rename that misses the string leaves bound check boxes
        /// stale with no error raised.
        /// </summary>
        public bool IsAccountManagerSelectedForDeletion
        {
            get => _isAccountManagerSelectedForDeletion;
            set
            {
                _isAccountManagerSelectedForDeletion = value;
                NotifyChanged("IsAccountManagerSelectedForDeletion");
            }
        }

        public bool IsCustomerIndustrySelectedForDeletion
        {
            get => _isCustomerIndustrySelectedForDeletion;
            set
            {
                _isCustomerIndustrySelectedForDeletion = value;
                NotifyChanged("IsCustomerIndustrySelectedForDeletion");
            }
        }

        public bool IsAccountTypeSelectedForDeletion
        {
            get => _isAccountTypeSelectedForDeletion;
            set
            {
                _isAccountTypeSelectedForDeletion = value;
                NotifyChanged("IsAccountTypeSelectedForDeletion");
            }
        }

        public bool IsCheckingAccountSelectedForDeletion
        {
            get => _isCheckingAccountSelectedForDeletion;
            set
            {
                _isCheckingAccountSelectedForDeletion = value;
                NotifyChanged("IsCheckingAccountSelectedForDeletion");
            }
        }

        public bool IsDrawerSelectedForDeletion
        {
            get => _isDrawerSelectedForDeletion;
            set
            {
                _isDrawerSelectedForDeletion = value;
                NotifyChanged("IsDrawerSelectedForDeletion");
            }
        }

        public bool IsInventoryGroupSelectedForDeletion
        {
            get => _isInventoryGroupSelectedForDeletion;
            set
            {
                _isInventoryGroupSelectedForDeletion = value;
                NotifyChanged("IsInventoryGroupSelectedForDeletion");
            }
        }

        public bool IsUserSelectedForDeletion
        {
            get => _isUserSelectedForDeletion;
            set
            {
                _isUserSelectedForDeletion = value;
                NotifyChanged("IsUserSelectedForDeletion");
            }
        }

        public bool IsTruckSelectedForDeletion
        {
            get => _isTruckSelectedForDeletion;
            set
            {
                _isTruckSelectedForDeletion = value;
                NotifyChanged("IsTruckSelectedForDeletion");
            }
        }

        public bool IsTruckTypeSelectedForDeletion
        {
            get => _isTruckTypeSelectedForDeletion;
            set
            {
                _isTruckTypeSelectedForDeletion = value;
                NotifyChanged("IsTruckTypeSelectedForDeletion");
            }
        }

        public bool IsTruckStatusSelectedForDeletion
        {
            get => _isTruckStatusSelectedForDeletion;
            set
            {
                _isTruckStatusSelectedForDeletion = value;
                NotifyChanged("IsTruckStatusSelectedForDeletion");
            }
        }

        public bool IsWorkOrderStatusSelectedForDeletion
        {
            get => _isWorkOrderStatusSelectedForDeletion;
            set
            {
                _isWorkOrderStatusSelectedForDeletion = value;
                NotifyChanged("IsWorkOrderStatusSelectedForDeletion");
            }
        }

        public bool IsContainerTypeSelectedForDeletion
        {
            get => _isContainerTypeSelectedForDeletion;
            set
            {
                _isContainerTypeSelectedForDeletion = value;
                NotifyChanged("IsContainerTypeSelectedForDeletion");
            }
        }

        public bool IsYardLocationSelectedForDeletion
        {
            get => _isYardLocationSelectedForDeletion;
            set
            {
                _isYardLocationSelectedForDeletion = value;
                NotifyChanged("IsYardLocationSelectedForDeletion");
            }
        }

        /// <summary>
        /// This flag is separate from IsContainerTypeSelectedForDeletion and has its own field, so
        /// marking one kind leaves the other untouched.
        /// </summary>
        public bool IsContainerSelectedForDeletion
        {
            get => _isContainerSelectedForDeletion;
            set
            {
                _isContainerSelectedForDeletion = value;
                NotifyChanged("IsContainerSelectedForDeletion");
            }
        }

        public bool IsDriverSelectedForDeletion
        {
            get => _isDriverSelectedForDeletion;
            set
            {
                _isDriverSelectedForDeletion = value;
                NotifyChanged("IsDriverSelectedForDeletion");
            }
        }

        /// <summary>
        /// Text1 only has a getter, and CodeValue raises no notification, so bindings to Text1 are
        /// not told when CodeValue changes after display.
        /// </summary>
        public override string Text1
        {
            get { return CodeValue; }
        }

        /// <summary>
        /// There are fifteen backing fields, one for each flag property. Each defaults to false, so
        /// a new entry starts unmarked for every list.
        /// </summary>
        private bool _isAccountManagerSelectedForDeletion;
        private bool _isCustomerIndustrySelectedForDeletion;
        private bool _isAccountTypeSelectedForDeletion;
        private bool _isCheckingAccountSelectedForDeletion;
        private bool _isDrawerSelectedForDeletion;
        private bool _isInventoryGroupSelectedForDeletion;
        private bool _isContainerTypeSelectedForDeletion;
        private bool _isWorkOrderStatusSelectedForDeletion;
        private bool _isTruckStatusSelectedForDeletion;
        private bool _isTruckTypeSelectedForDeletion;
        private bool _isTruckSelectedForDeletion;
        private bool _isContainerSelectedForDeletion;
        private bool _isDriverSelectedForDeletion;
        private bool _isYardLocationSelectedForDeletion;
        private bool _isUserSelectedForDeletion;

        #endregion
    }
}
