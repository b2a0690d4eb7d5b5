/*
 * Drives a dialog for picking payment methods. The constructor loads every PaymentMethod enum
 * entry into PaymentMethodType and wraps that list in a filterable CollectionViewSource. It then
 * preselects the entries that match the caller's AvailableOptions. Search and Clear both install
 * IsValueId as the view filter, and IsValueId reads SearchString each time it runs. Select All,
 * Remove Selected and Done change SelectedPaymentType or close the view, and Success is set to
 * true only by Done.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class PayMethodLookupViewModel : ViewModel, IViewModelExtended
    {

        #region Local Variables

        private CollectionViewSource _paymentTypeListView;
        private bool _searchButtonIsEnabled;
        /// <summary>
        /// Starts empty rather than null because the SearchString setter and IsValueId both call
        /// string methods on it.
        /// </summary>
        private string _searchString = string.Empty;

        #endregion

        #region Construction

        /// <summary>
        /// availableOptions may be null; it is only used for the preselection step at the end of
        /// the constructor.
        /// </summary>
        public PayMethodLookupViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
        {
            AvailableOptions = availableOptions;
            PaymentMethodType = new ObservableCollection<PaymentMethodDataModel>();
            // Must run before the preselection step, which looks options up in PaymentMethodType;
            // it also resets SearchString, which leaves the search button disabled.
            ShowAllPaymentTypes();

            Actions.Add(new ViewAction("Select All", false, (a, o) => SelectAllPaymentTypes(), brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction("Done", false, (a, o) => OnDone()));
            Actions.Add(new ViewAction("Cancel", false, (a, o) => this.Cancel()));
            // Search does not filter by itself; it assigns IsValueId as the view's Filter, and
            // that assignment makes the view re-evaluate every item against the current
            // SearchString.
            SearchCommand = new ViewAction("Search", false, (a, o) => { PaymentTypeListView.View.Filter = IsValueId; });
            ClearFilterAction = new ViewAction("Clear", false, (action, o) => ClearFilter());
            RemoveSelectedTypeCommand = new ViewAction("Remove Selected", false, (action, o) => RemoveSelectedType());
            SelectPaymentMethodTypesFromAvailableOptions();
        }

        #endregion

        #region Properties

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        public bool IsCancel { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public ObservableCollection<PaymentMethodDataModel> PaymentMethodType { get; set; }

        /// <summary>
        /// The setter notifies because ShowAllPaymentTypes replaces the whole CollectionViewSource
        /// instance instead of changing it.
        /// </summary>
        public CollectionViewSource PaymentTypeListView
        {
            get { return _paymentTypeListView; }
            set
            {
                _paymentTypeListView = value;
                NotifyChanged("PaymentTypeListView");
            }
        }

        public ViewAction RemoveSelectedTypeCommand { get; set; }

        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchButtonToolTip
        {
            get
            {
                return "Please enter a value in the SearchBox \n to activate button";
            }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Only the trimmed length decides the button state: " a " trims to "a" (length 1)
                // and disables it, while "ab" enables it. The untrimmed value is stored in both
                // branches, and IsValueId matches against that untrimmed value.
                if (value.Trim().Length < 2)
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
                else
                {
                    SearchButtonIsEnabled = true;
                    _searchString = value;
                    NotifyChanged("SearchString");
                }
            }
        }

        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// Created at declaration so it exists before the constructor's preselection adds to it;
        /// its setter raises no notification, so bindings keep the old collection if it is
        /// replaced.
        /// </summary>
        private ObservableCollection<PaymentMethodDataModel> _selectedPaymentType = new ObservableCollection<PaymentMethodDataModel>();
        public ObservableCollection<PaymentMethodDataModel> SelectedPaymentType
        {
            get { return _selectedPaymentType; }
            set { _selectedPaymentType = value; }
        }

        public bool Success { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Empties SearchString and then reinstalls IsValueId; since every string contains the
        /// empty string, all StandardViewModel items show again.
        /// </summary>
        private void ClearFilter()
        {
            SearchString = string.Empty;
            PaymentTypeListView.View.Filter = IsValueId;
        }

        /// <summary>
        /// Case-insensitive substring test of the item's Text1: Text1 "Alpha Beta" with search "TA
        /// B" lowercases to "alpha beta" and "ta b" and passes. Items that are not
        /// StandardViewModel are hidden.
        /// </summary>
        private bool IsValueId(object obj)
        {
            var user = obj as StandardViewModel;
            if (user == null)
                return false;

            if (user.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;

            return false;

        }

        /// <summary>
        /// Success is set before the close call, so it is already true once the view closes.
        /// </summary>
        private void OnDone() { Success = true; CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this); }

        /// <summary>
        /// Walks backward so each RemoveAt shifts only items already visited; walking forward would
        /// skip the element that follows each removal.
        /// </summary>
        private void RemoveSelectedType()
        {
            for (int i = SelectedPaymentType.Count - 1; i >= 0; i--)
                if (SelectedPaymentType[i].IsPaymentMethodSelectedForDeletion == true)
                    SelectedPaymentType.RemoveAt(i);
        }

        /// <summary>
        /// Appends every catalogue entry without checking what is already selected, unlike the
        /// preselection step.
        /// </summary>
        private void SelectAllPaymentTypes()
        {
            foreach (var methodType in PaymentMethodType)
            {
                SelectedPaymentType.Add(methodType);
            }
        }

        /// <summary>
        /// For each option, adds the first catalogue entry whose Value equals EnumValue. Options
        /// with no matching entry are skipped, and so are entries already selected, so a repeated
        /// option adds one entry. Null or empty AvailableOptions leaves the selection as it is.
        /// </summary>
        private void SelectPaymentMethodTypesFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    var doesExistInPaymentType = PaymentMethodType.Any(c => c.Value == availableOption.EnumValue);
                    var alreadyExistsInSelectedList = SelectedPaymentType.Any(c => c.Value == availableOption.EnumValue);

                    if (doesExistInPaymentType && alreadyExistsInSelectedList == false)
                        SelectedPaymentType.Add(PaymentMethodType.FirstOrDefault(c => c.Value == availableOption.EnumValue));
                }
            }
        }

        /// <summary>
        /// Rebuilds the catalogue by copying each enum binding item into a new
        /// PaymentMethodDataModel through Mapper.Map. The fresh CollectionViewSource starts with no
        /// filter, and its setter's notification lets bindings switch to it.
        /// </summary>
        private void ShowAllPaymentTypes()
        {
            PaymentMethodType.Clear();
            SearchString = "";
            var methodEnum = EnumSupport.GetEnumForBinding<PaymentMethod>();
            foreach (var userItem in methodEnum)
            {
                var user = new PaymentMethodDataModel();
                CODE.Framework.Core.Utilities.Mapper.Map(userItem, user);
                PaymentMethodType.Add(user);
            }

            PaymentTypeListView = new CollectionViewSource() { Source = PaymentMethodType };
        }

        #endregion

    }
}
