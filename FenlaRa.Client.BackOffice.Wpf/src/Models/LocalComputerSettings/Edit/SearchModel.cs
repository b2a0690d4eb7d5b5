/*
 * Holds the customer search preferences for a local computer: the default customer search filter
 * and whether search is filtered by yard. Labels come from the text options, and SearchModel
 * raises change notifications for both values and can be cloned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    public class SearchLabels
    {
        /// <summary>
        /// Each label is looked up through Helper.GetTextOptionsText on every read; nothing is
        /// cached here.
        /// </summary>
        public string CustomerLabel { get { return Helper.GetTextOptionsText(TextBindingName.CustomerHeader); } }
        
        public string DefaultSearchFilterLabel { get { return Helper.GetTextOptionsText(TextBindingName.DefaultCustomerSearchFilterHeader); } }
        public string FilterSearchByYardLabel { get { return Helper.GetTextOptionsText(TextBindingName.FilterSearchByYardHeader); } }
    }

    public class SearchModel : ViewModelLite, ICloneable

    {
        private CustomerSearchFilter _selectedCustomerSearchFilter;
        private bool _isFilterSearchByYard;


        [Comparable]
        public CustomerSearchFilter SelectedCustomerSearchFilter
        {
            get { return _selectedCustomerSearchFilter; }
            set
            {
                _selectedCustomerSearchFilter = value;
                NotifyChanged("SelectedCustomerSearchFilter");
            }
        }

        public List<EnumsForBinding<CustomerSearchFilter>> CustomerSearchFilterList
        {
            get
            {
                // A new list is built on every read from all CustomerSearchFilter values except
                // CustomerYard, so that value is never offered as a choice.
                return EnumSupport.GetEnumForBinding<CustomerSearchFilter>().Where(i => i.ItemType != CustomerSearchFilter.CustomerYard).ToList();
            }
        }

        [Comparable]
        public bool IsFilterSearchByYard
        {
            get { return _isFilterSearchByYard; }
            set
            {
                _isFilterSearchByYard = value;
                NotifyChanged("IsFilterSearchByYard");
            }
        }

        #region Implementation of ICloneable

        public object Clone()
        {
            // MemberwiseClone gives a shallow copy of this object's fields.
            return MemberwiseClone();
        }

        #endregion
    }
}
