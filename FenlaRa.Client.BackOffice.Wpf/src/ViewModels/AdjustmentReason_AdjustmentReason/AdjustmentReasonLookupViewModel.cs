/*
 * Backs a lookup dialog that lists adjustment reasons fetched from the back-office service and
 * filters them by a typed search string. The constructor fills an ObservableCollection through
 * LoadAdjustmentReasons, which also wraps it in a CollectionViewSource. The search and
 * clear-filter actions install the IsValueId predicate on that view, and the predicate reads
 * SearchString each time it is evaluated. Button captions, tooltips and the title are looked up in
 * TextOptions.TextList by TextBindingName.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ViewModels.AdjustmentReason_AdjustmentReason
{
    public class AdjustmentReasonLookupViewModel : ViewModel, IViewModelExtended
    {
        private CollectionViewSource _adjustmentReasonListView;
        private bool _searchButtonIsEnabled;
        private bool _showProgress;
        private string _searchString = string.Empty;
        private UserDefinedValuesDataModel _selectedAdjustmentReason = new UserDefinedValuesDataModel();
        public AdjustmentReasonLookupViewModel()
        {
            // The collection must exist before LoadAdjustmentReasons runs, because that method
            // clears it and adds the fetched items to it.
            AdjustmentReasons = new ObservableCollection<UserDefinedValuesDataModel>();
            LoadAdjustmentReasons();

            // Close asks the controller to close the view for this model, and Cancel invokes
            // Cancel on this instance.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnClose).Text, false, (obj, o) => Controller.CloseViewForModel(this)));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnCancel).Text, isCancel: false, action: (obj, o) => this.Cancel()));
            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnSearchTooltip).Text,
                                   action: (obj, o) =>
                                   {
                                       // Assigning the predicate makes the view re-evaluate every
                                       // item against the current SearchString. The view is
                                       // reached through AdjustmentReasonListView, so this depends
                                       // on the CollectionViewSource created in
                                       // LoadAdjustmentReasons.
                                       AdjustmentReasonListView.View.Filter = new Predicate<object>(IsValueId);
                                   });
            // Clear Filter Action
            ClearFilterAction = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ReasonsLookupBtnClearFilterTooltip).Text,
                                               action: (action, o) => ClearFilter());

        }

        public string ViewTitle
        {
            get
            { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MnuLuAdjustmentReasons).Text; }
        }

        public ViewAction SearchCommand { get; set; }

        public ViewAction ClearFilterAction { get; set; }

        public ObservableCollection<UserDefinedValuesDataModel> AdjustmentReasons { get; set; }

        public UserDefinedValuesDataModel SelectedAdjustmentReason
        {
            get { return _selectedAdjustmentReason; }
            set { _selectedAdjustmentReason = value; }
        }

        public string SearchButtonToolTip
        { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GridFilterSearchTooltip).Text.Replace("<br>", Environment.NewLine); } }

        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                // Both branches store the value and notify; the length check only decides the
                // button state. Whitespace is ignored in the count, so " a " (trimmed length 1)
                // disables the button while "ab" enables it.
                if (value.Trim().Length < 2) // Two character minimum for initial search
                {
                    SearchButtonIsEnabled = false;
                    _searchString = value;
                    NotifyChanged("SearchString");
                    return;
                }
                SearchButtonIsEnabled = true;
                _searchString = value;
                NotifyChanged("SearchString");
            }
        }

        public Visibility ProgressVisibility
        {
            // This value is derived from ShowProgress, which is why the ShowProgress setter also
            // notifies ProgressVisibility.
            get { return ShowProgress ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool ShowProgress
        {
            get { return _showProgress; }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public CollectionViewSource AdjustmentReasonListView
        {
            get { return _adjustmentReasonListView; }
            set
            {
                _adjustmentReasonListView = value;
                NotifyChanged("AdjustmentReasonListView");
            }
        }

        /// <summary>
        /// Returns if the current dialog was canceled, or if an actual option was selected
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        /// Gets User Defined List Values from the service
        /// </summary>
        /// <param name="request">Request</param>
        /// <returns>Response</returns>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // The as-cast together with ?? guarantees a non-null response. When the call yields no
            // response of this type, PopulateNullResponse supplies one, so callers can read
            // Success without a null check.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();

        }
        private void LoadAdjustmentReasons()
        {
            AdjustmentReasons.Clear();
            // Resetting SearchString also disables the search button, because an empty string is
            // under the two-character minimum.
            SearchString = "";
            ShowProgress = true;
            // The first delegate fetches the adjustment-reason values and hands its response to
            // the second. On success the second maps each returned item into a new
            // UserDefinedValuesDataModel; otherwise it shows FailureInformation. It hides the
            // progress indicator in either case.
            AsyncWorker.Execute(() => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest() { UserDefined = UserDefinedType.AdjustmentReason }),
                                response =>
                                {
                                    //what sort of response did we get?
                                    if (response.Success)
                                    {
                                        foreach (var item in response.UserDefinedListValues)
                                        {
                                            var adjReason = new UserDefinedValuesDataModel();
                                            Mapper.Map(item, adjReason);
                                            AdjustmentReasons.Add(adjReason);
                                        }
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);

                                    }
                                    ShowProgress = false;
                                });
            // The view source wraps the same collection instance that the callback fills, so items
            // added to AdjustmentReasons appear through the view whenever the callback runs.
            AdjustmentReasonListView = new CollectionViewSource { Source = AdjustmentReasons };

        }
        private bool IsValueId(object obj)
        {
            // Items that are not StandardViewModel instances are always filtered out.
            var customerObj = obj as StandardViewModel;
            if (customerObj == null) return false;
            // This is a case-insensitive substring match on Text1 only, done by lowercasing both
            // sides. An empty SearchString matches every item, because Contains returns true for
            // an empty string.
            if (customerObj.Text1.ToLower().Contains(SearchString.ToLower()))
            {
                return true;
            }
            return false;
        }

        private void ClearFilter()
        {
            // Clearing works by reinstalling the same predicate with an empty SearchString, which
            // every StandardViewModel item passes, rather than by removing the filter.
            SearchString = string.Empty;
            AdjustmentReasonListView.View.Filter = new Predicate<object>(IsValueId);

        }
    }
}
