/*
 * A view model for picking transaction types. The constructor builds the full list from the
 * TransactionType enum and wraps it in a filterable CollectionViewSource. It then registers the
 * toolbar actions and pre-selects any types named in AvailableOptions. Search and Clear filter the
 * list by a case-insensitive substring match on Text1. Remove Selected drops the types flagged for
 * deletion. Done sets Success and closes the view. ShowAllTransactionTypes has to run before the
 * pre-selection step, because that step looks up entries in TransactionTypes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class TransactionTypeLookupViewModel : ViewModel, Classes.IViewModelExtended
    {
        /// <summary>
        /// Backs SelectedTransactionTypes. Replacing this collection through the setter raises no
        /// change notification.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TransactionTypeDataModel> _selectedTransactionType =
            new System.Collections.ObjectModel.ObservableCollection<TransactionTypeDataModel>();
        private string _searchString = string.Empty;
        private System.Windows.Data.CollectionViewSource _transactionTypeListView;
        private bool _searchButtonIsEnabled;

        public TransactionTypeLookupViewModel(System.Collections.ObjectModel.ObservableCollection<Models.Report.ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            TransactionTypes = new System.Collections.ObjectModel.ObservableCollection<TransactionTypeDataModel>();
            // Must stay ahead of SelectTransactionTypesFromAvailableOptions, which matches options
            // against the TransactionTypes list filled here.
            ShowAllTransactionTypes();

            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Select All", false,
             (action, o) => SelectAllTransactionTypes(), iconName: "CODE.Framework-Icon-SelectAll"));

            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Done", false, (action, o) => OnDone()));
            Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Cancel", false,
                (action, o) => Classes.ViewModelExtensions.Cancel(this, null)));

            // Search always assigns the same predicate. Setting Filter makes the view re-evaluate
            // every item against the current SearchString.
            SearchCommand = new CODE.Framework.Wpf.Mvvm.ViewAction("Search", false,
                (action, o) => TransactionTypeListView.View.Filter = IsValueId);

            ClearFilterAction = new CODE.Framework.Wpf.Mvvm.ViewAction("Clear", false, (action, o) => ClearFilter());

            RemoveSelectedTypeCommand = new CODE.Framework.Wpf.Mvvm.ViewAction("Remove Selected", false,
               (action, o) => RemoveSelectedType());
            SelectTransactionTypesFromAvailableOptions();

        }
        public bool SearchButtonIsEnabled
        {
            get => _searchButtonIsEnabled;
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged(() => SearchButtonIsEnabled);
            }
        }

        public string SearchButtonToolTip => "Please enter a value in the SearchBox \n to activate button";

        public CODE.Framework.Wpf.Mvvm.ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get => _searchString;
            set
            {
                // The button is enabled only when the trimmed text has at least two characters.
                // For example, " a " trims to length 1 and disables it, while "ab" enables it. The
                // untrimmed value is what gets stored and searched.
                if (value.Trim().Length < 2)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged(() => SearchString);
                }
                else
                {
                    SearchButtonIsEnabled = true;
                    _searchString = value;
                    NotifyChanged(() => SearchString);
                }
            }
        }

        public CODE.Framework.Wpf.Mvvm.ViewAction SelectCommand { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<TransactionTypeDataModel> SelectedTransactionTypes
        {
            get => _selectedTransactionType;
            set => _selectedTransactionType = value;
        }

        public bool Success { get; set; }

        public CODE.Framework.Wpf.Mvvm.ViewAction ClearFilterAction { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<Report.ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public System.Windows.Data.CollectionViewSource TransactionTypeListView
        {
            get => _transactionTypeListView;
            set
            {
                _transactionTypeListView = value;
                NotifyChanged(() => TransactionTypeListView);
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<TransactionTypeDataModel> TransactionTypes { get; set; }
        public CODE.Framework.Wpf.Mvvm.ViewAction RemoveSelectedTypeCommand { get; set; }
        public bool IsCancel { get; set; }

        /// <summary>
        /// With SearchString empty, every Text1 contains "", so each StandardViewModel item passes
        /// and the full list shows again.
        /// </summary>
        private void ClearFilter()
        {
            SearchString = string.Empty;
            TransactionTypeListView.View.Filter = IsValueId;
        }

        private bool IsValueId(object obj)
        {
            // Any item that is not a StandardViewModel is hidden by the filter.
            var searchType = obj as StandardViewModel;
            if (searchType == null) return false;
            // Both sides are lowercased, so "Fee" matches a Text1 of "Bank FEES".
            if (searchType.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;
            return false;
        }

        private void OnDone()
        {
            // Success is set before closing so that code reading it after the view closes sees the
            // result.
            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void RemoveSelectedType()
        {
            // The loop walks backwards so that RemoveAt does not shift the indices of items still
            // to be checked.
            for (int i = SelectedTransactionTypes.Count - 1; i >= 0; i--)
            {
                if (SelectedTransactionTypes[i].IsTransactionTypeSelectedForDeletion)
                {
                    SelectedTransactionTypes.RemoveAt(i);
                }
            }
        }

        private void SelectAllTransactionTypes()
        {
            // Every item is appended, including ones already in SelectedTransactionTypes, because
            // no duplicate check is made here.
            foreach (var legType in TransactionTypes)
            {
                SelectedTransactionTypes.Add(legType);
            }
        }

        private void SelectTransactionTypesFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
                foreach (var availableOption in AvailableOptions)
                {
                    // An option is added only when a type with that Value exists and is not yet
                    // selected. Value is the list index assigned in ShowAllTransactionTypes, so
                    // EnumValue is compared against that index.
                    var inAvailableList = TransactionTypes.Any(c => c.Value == availableOption.EnumValue);
                    var inSelectList = SelectedTransactionTypes.Any(c => c.Value == availableOption.EnumValue);
                    if (inAvailableList && !inSelectList)
                    {
                        SelectedTransactionTypes.Add(TransactionTypes.FirstOrDefault(c => c.Value == availableOption.EnumValue));
                    }
                }
        }

        private void ShowAllTransactionTypes()
        {
            TransactionTypes.Clear();
            // Resetting the search text also disables the Search button.
            SearchString = "";
            var openDealList = FenlaRa.Service.Contracts.BackOffice.EnumSupport
               .GetEnumForBinding<FenlaRa.Service.Contracts.BackOffice.TransactionType>();
            foreach (var transactionType in openDealList)
            {
                var model = new TransactionTypeDataModel();
                // Value is overwritten with the item's position in the binding list, so the third
                // entry gets Value 2. Mapper then copies the item's properties onto the new data
                // model.
                var i = openDealList.IndexOf(transactionType);
                transactionType.Value = i;
                CODE.Framework.Core.Utilities.Mapper.Map(transactionType, model);
                TransactionTypes.Add(model);
            }
            // A fresh CollectionViewSource starts with no filter, and assigning it raises a change
            // notification for the bound list.
            TransactionTypeListView = new System.Windows.Data.CollectionViewSource() { Source = TransactionTypes };
        }
    }
}
