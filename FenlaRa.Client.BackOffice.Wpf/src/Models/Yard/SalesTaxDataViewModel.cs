/*
 * Represents one sales tax row of a yard: its name, percentage, pay and collect flags, its GL
 * account and previous-tax links, and its sales tax type. When a row is named or renamed, it adds
 * or updates its entry in the parent's tax combo list and asks the parent to refresh it. Choosing
 * a sales tax type copies its Id and, if the row has no name yet, its name. The remove command
 * first asks the back-office service whether the record can be deleted. The row leaves the
 * parent's TaxList only on a successful, valid answer.
 */
using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    public class SalesTaxDataViewModel : ViewModelWithErrors
    {
        /// <summary>
        /// Owning yard view model; supplies CompanyId and holds TaxComboList and TaxList, which
        /// this row updates.
        /// </summary>
        private readonly YardAddViewModel _parent;
        private bool _collectTax;
        private Guid _companyId;
        private Guid? _glAccountUdlvId;
        private SalesTaxTypeInformation _selectedSalesTaxType;
        private Guid _id;
        private bool _payTax;
        private ViewAction _removeSalesTaxCommand;
        private string _taxName;
        private Guid? _taxOnPreviousTaxId;
        private decimal _taxPercent;

        public SalesTaxDataViewModel(YardAddViewModel parent)
        {
            _parent = parent;
            RemoveSalesTaxRowCommand = new ViewAction("Remove", viewAction: (a, o) => RemoveSalesTaxRow());
            Id = Guid.NewGuid();
            // _parent must already be set here, since CompanyId reads the parent's YardId.
            CompanyId = _parent.YardId;
            PayTax = true;
            CollectTax = true;
            TaxOnPreviousTaxId = Guid.Empty;
            TaxPercent = 0;
            // _taxName starts null, so this assignment passes the setter's equality check and
            // notifies. Because the value is empty, no combo entry is created.
            TaxName = string.Empty;
            SalesTaxTypeId = Guid.Empty;
        }

        public bool CollectTax
        {
            get { return _collectTax; }
            set
            {
                if (_collectTax == value)
                {
                    return;
                }

                _collectTax = value;
                NotifyChanged("CollectTax");
            }
        }

        public Guid CompanyId
        {
            get { return _companyId; }
            set
            {
                if (_companyId == value)
                {
                    return;
                }

                _companyId = value;
                NotifyChanged("CompanyId");
            }
        }

        public Guid? GlAccountUdlvId
        {
            get { return _glAccountUdlvId; }
            set
            {
                if (_glAccountUdlvId == value)
                {
                    return;
                }

                _glAccountUdlvId = value;
                NotifyChanged("GlAccountUdlvId");
            }
        }

        public SalesTaxTypeInformation SelectedSalesTaxType
        {
            get { return _selectedSalesTaxType; }
            set
            {
                // A null selection is ignored, so once a type is chosen the selection cannot be
                // cleared through this setter.
                if (_selectedSalesTaxType == value || value == null)
                    return;

                _selectedSalesTaxType = value;

                // A name the user has already entered is kept. For example, with TaxName empty,
                // choosing a type named "State" sets TaxName to "State", which also adds a combo
                // entry.
                if (string.IsNullOrEmpty(TaxName))
                {
                    TaxName = _selectedSalesTaxType.Name;
                }

                // SalesTaxTypeId is an auto-property with no notification; it is updated before
                // SelectedSalesTaxType's own notification.
                SalesTaxTypeId = _selectedSalesTaxType.Id;
                NotifyChanged("SelectedSalesTaxType");
            }
        }

        public Guid SalesTaxTypeId { get; set; }

        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
                NotifyChanged("Id");
            }
        }

        public bool PayTax
        {
            get { return _payTax; }
            set
            {
                if (_payTax == value)
                {
                    return;
                }

                _payTax = value;
                NotifyChanged("PayTax");
            }
        }

        public ViewAction RemoveSalesTaxRowCommand
        {
            get { return _removeSalesTaxCommand; }
            set
            {
                if (_removeSalesTaxCommand == value)
                {
                    return;
                }

                _removeSalesTaxCommand = value;
                NotifyChanged("RemoveSalesTaxRowCommand");
            }
        }

        public string TaxName
        {
            get { return _taxName; }
            set
            {
                if (_taxName == value)
                {
                    return;
                }

                // The old name is kept to find this row's existing entry in the parent's combo
                // list.
                var previousTaxName = _taxName;
                _taxName = value;

                // Clearing the name to empty skips the sync, so the combo entry keeps the last
                // non-empty name.
                if (!string.IsNullOrEmpty(value))
                {
                    // Entries are matched on name alone. Renaming "State" to "State Tax" updates
                    // the first entry whose CodeValue is "State". With no previous name, or no
                    // match, a new entry is added under this row's Id.
                    var taxComboEntry = string.IsNullOrEmpty(previousTaxName) ? null : _parent.TaxComboList.FirstOrDefault(t => t.CodeValue == previousTaxName);
                    if (taxComboEntry != null)
                    {
                        taxComboEntry.CodeValue = value;       
                    }
                    else
                    {
                        _parent.TaxComboList.Add(new UserDefinedComboListViewModel { Id = Id, CodeValue = value });
                    }

                    // Called after every non-empty name change so the parent can update its bound
                    // combo list.
                    _parent.RefreshTaxComboList();
                }

                NotifyChanged("TaxName");
            }
        }

        public Guid? TaxOnPreviousTaxId
        {
            get { return _taxOnPreviousTaxId; }
            set
            {
                if (_taxOnPreviousTaxId == value)
                {
                    return;
                }

                _taxOnPreviousTaxId = value;
                NotifyChanged("TaxOnPreviousTaxId");
            }
        }

        /// <summary>
        /// These attributes declare the value numeric and at least 0.00; the setter below stores
        /// any value without checking it.
        /// </summary>
        [Numeric(TextBindingName.TaxPercent)]
        [Min(0.00, TextBindingName.TaxPercent)]
        public decimal TaxPercent
        {
            get { return _taxPercent; }
            set
            {
                if (_taxPercent == value)
                {
                    return;
                }

                _taxPercent = value;
                NotifyChanged("TaxPercent");
            }
        }

        /// <summary>
        /// Asks the back-office service whether this record can be deleted. If the call yields null
        /// or a response of another type, a populated null response is returned instead, so callers
        /// never receive null.
        /// </summary>
        private static IsForeignKeyAbleToBeDeletedResponse SalesTaxAbleToDelete(
            IsForeignKeyAbleToBeDeletedRequest request)
        {
            var proxy = new ServiceHelper();
            var response =
                proxy.Call<IBackOfficeService>(
                    service => service.IsForeignKeyAbleToBeDeleted(request)) as
                    IsForeignKeyAbleToBeDeletedResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<IsForeignKeyAbleToBeDeletedResponse>();
            }

            return response;
        }

        public void RemoveSalesTaxRow()
        {
            // The check runs through AsyncWorker, and the callback below handles the result, so
            // the row stays in the list until the service answers. The request names the record by
            // this row's Id and the table name.
            AsyncWorker.Execute(() => SalesTaxAbleToDelete(new IsForeignKeyAbleToBeDeletedRequest { Id = Id, TableName = "SalesTax"}),
                response =>
                {
                    // Both Success and IsValid must be true before the row is removed; otherwise
                    // the service's failure text is shown and the row stays.
                    if (!response.Success || !response.IsValid)
                    {
                        MessageBoxHelper.ShowInformation(response.FailureInformation, "Sales Tax Removal Failed");
                    }
                    else
                    {
                        // Only the row leaves TaxList; its entry in TaxComboList is not changed
                        // here.
                        _parent.TaxList.Remove(this);
                    }
                });
        }
    }
}
