/*
 * Loads the pack type values of the UserDefinedType.PackType list from the back office service and
 * shows them in a searchable lookup. The constructor starts the asynchronous load into PackTypes,
 * which a CollectionViewSource wraps at once, and wires the close, cancel, search and clear-filter
 * actions. ShowProgress is on while the load runs and is switched off in the load callback, and
 * ProgressVisibility follows it. Filtering matches Text1 against SearchString, ignoring case.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    public class PackTypeLookupViewModel : ViewModel, IViewModelExtended
    {
        System.Windows.Data.CollectionViewSource _packTypeListView;
        private bool _searchButtonIsEnabled;
        private bool _showProgress;
        string _searchString = string.Empty;
        /// <summary>
        /// Starts as an empty instance, not null, so bindings to it have an object before anything
        /// is chosen.
        /// </summary>
        UserDefinedValuesDataModel _selectedPackType = new UserDefinedValuesDataModel();

        public PackTypeLookupViewModel()
        {
            PackTypes = new ObservableCollection<UserDefinedValuesDataModel>();
            LoadPackTypes();

            // Close only closes the view, while Cancel goes through the framework's Cancel path.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, (a, o) => Controller.CloseViewForModel(this)));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel()));

            // Installs IsValueId as the filter, which then reads the current SearchString for each
            // item.
            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, false, (a, o) => PackTypeListView.View.Filter = IsValueId);
            ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearFilter).Text, false, (action, o) => ClearFilter());
        }

        public ViewAction ClearFilterAction { get; set; }

        public System.Windows.Data.CollectionViewSource PackTypeListView
        {
            get
            {
                return this._packTypeListView;
            }
            set
            {
                this._packTypeListView = value;
                NotifyChanged("PackTypeListView");
            }
        }

        public ObservableCollection<UserDefinedValuesDataModel> PackTypes { get; set; }

        /// <summary>
        /// Derived from ShowProgress, which raises change notifications for both properties.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                if (!ShowProgress)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public bool SearchButtonIsEnabled
        {
            get
            {
                return this._searchButtonIsEnabled;
            }
            set
            {
                this._searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchButtonToolTip
        {
            // Turns the "<br>" markers in the text entry into line breaks for the tooltip.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterHelpPacktype_ClickSearchButtonToHighlightSelectedPackType).Text.Replace("<br>", Environment.NewLine); }
        }

        public ViewAction SearchCommand { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // A trimmed length below 2 disables search. For example, "x " keeps the button
                // off, while "xy" turns it on.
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

        public UserDefinedValuesDataModel SelectedPackType
        {
            get
            {
                return _selectedPackType;
            }
            set
            {
                _selectedPackType = value;
            }
        }

        public bool ShowProgress
        {
            get
            {
                return _showProgress;
            }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public string ViewTitle
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackTypes).Text;
            }
        }

        public bool IsCancel { get; set; }

        #region Filter Methods

        private void ClearFilter()
        {
            SearchString = string.Empty;
            // With SearchString empty, every StandardViewModel item passes the filter again.
            PackTypeListView.View.Filter = IsValueId;
        }

        private bool IsValueId(object obj)
        {
            // Items of any other type are hidden.
            StandardViewModel viewModel = obj as StandardViewModel;

            if (viewModel == null)
                return false;

            if (viewModel.Text1.ToLower().Contains(SearchString.ToLower()))
                return true;

            return false;
        }

        #endregion Filter Methods

        #region Helper Methods

        private void LoadPackTypes()
        {
            PackTypes.Clear();
            // Clearing the text also disables the search button through the setter.
            SearchString = "";

            this.ShowProgress = true;

            // The service call runs through AsyncWorker. The lambda that follows handles the
            // response and fills PackTypes.
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest { UserDefined = UserDefinedType.PackType  }), response =>
            {
                if (response.Success)
                {
                    // Maps each returned value onto a new UserDefinedValuesDataModel, in the order
                    // the service returned them.
                    foreach (UserDefinedListValueQuickInformation userDefinedValue in response.UserDefinedListValues)
                    {
                        UserDefinedValuesDataModel userDefinedValuesModel = new UserDefinedValuesDataModel();
                        Mapper.Map(userDefinedValue, userDefinedValuesModel);
                        PackTypes.Add(userDefinedValuesModel);
                    }
                }
                else
                {
                    Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                }
                // Reached on both success and failure, so the progress indicator is cleared either
                // way.
                this.ShowProgress = false;
            });

            // Set right after the load starts, before it finishes. Because the view wraps the same
            // PackTypes instance, items added in the callback appear without rebuilding the view.
            PackTypeListView = new System.Windows.Data.CollectionViewSource { Source = PackTypes };
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // The as-cast gives null when the call returns nothing or a different type.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;

            // Falls back to the response built by ServiceHelper.PopulateNullResponse, so the
            // callback gets an object instead of null.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();


            return response;
        }
        #endregion Helper Methods
    }
}
