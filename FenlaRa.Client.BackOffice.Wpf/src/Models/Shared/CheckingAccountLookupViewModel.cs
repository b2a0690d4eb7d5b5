namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Data;
  using FenlaRa.Client.BackOffice.Wpf.Classes;
  using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
  using FenlaRa.Client.BackOffice.Wpf.Models.Report;
  using FenlaRa.Service.Contracts.BackOffice;
  using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
  using CODE.Framework.Wpf.Mvvm;

  /// <summary>
  /// Manages the lookup and selection of checking accounts
  /// </summary>
  public class CheckingAccountLookupViewModel : ViewModel, IViewModelExtended
  {
    private CollectionViewSource _CheckingAccountListView;
    private bool _searchButtonIsEnabled;
    private bool _showProgress;
    private readonly object _listLock = new object();
    private string _searchString = string.Empty;
    private ObservableCollection<UserDefinedValuesDataModel> _selectedCheckingAccounts = new ObservableCollection<UserDefinedValuesDataModel>();

    /// <summary>
    /// Creates an instance of this view model
    /// </summary>
    /// <param name="yards">Yards.</param>
    public CheckingAccountLookupViewModel(List<Guid> yards = null)
    {
      // This overload passes no options, so no accounts are preselected.
      Initialize(yards);
    }

    /// <summary>
    /// Creates an instance of this view model
    /// </summary>
    /// <param name="yards">Yards.</param>
    /// <param name="availableOptions">Available select options.</param>
    public CheckingAccountLookupViewModel(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
    {
      Initialize(yards, availableOptions);
    }

    /// <summary>
    /// All available options
    /// </summary>
    public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

    /// <summary>
    /// The value lists that are shown in the view.
    /// </summary>
    /// <value>The value list.</value>
    public CollectionViewSource CheckingAccountListView
    {
      get { return _CheckingAccountListView; }
      set {
        _CheckingAccountListView = value;
        this.NotifyChanged(() => this.CheckingAccountListView);
      }
    }

    /// <summary>
    /// The source value list for the checking account names.
    /// </summary>
    /// <value>The check account names.</value>
    public ObservableCollection<UserDefinedValuesDataModel> CheckingAccounts { get; set; }

    /// <summary>
    /// The action for clearing the filter.
    /// </summary>
    /// <value>The clear filter action.</value>
    public ViewAction ClearFilterAction { get; set; }

    /// <summary>
    /// Gets the progress visibility.
    /// </summary>
    /// <value>The progress visibility.</value>
    public Visibility ProgressVisibility
    {
      get
      {
        if (this.ShowProgress) {
          return Visibility.Visible;
        }
        return Visibility.Collapsed;
      }
    }

    /// <summary>
    /// The command to remove the selected checking accounts.
    /// </summary>
    /// <value>The remove selected checking account command.</value>
    public ViewAction RemoveSelectedTypeCommand { get; set; }

    /// <summary>
    /// Gets or Sets whether the search button is activated.
    /// </summary>
    /// <value><c>true</c> if this search button is enabled; otherwise, <c>false</c>.</value>
    public bool SearchButtonIsEnabled
    {
      get { return _searchButtonIsEnabled; }
      set {
        _searchButtonIsEnabled = value;
        this.NotifyChanged(() => this.SearchButtonIsEnabled);
      }
    }

    /// <summary>
    /// The search button tool tip.
    /// </summary>
    /// <value>The search button tool tip.</value>
    public string SearchButtonToolTip
    {
      get { return "Please enter a value in the SearchBox \n to activate button"; }
    }

    /// <summary>
    /// The command to set the filter of the checking account list.
    /// </summary>
    /// <value>The lookup check account name filter command.</value>
    public ViewAction SearchCommand { get; set; }

    /// <summary>
    /// Gets or Sets the filter for searching the checking account names.
    /// </summary>
    /// <value>The search string.</value>
    public string SearchString
    {
      get { return _searchString; }
      set
      {
        // Fewer than two non-space characters disables the search button, but the value is still
        // stored, so the filter can later run with it. For example " a " keeps the button off
        // while "ab" turns it on. A null value throws here.
        if (value.Trim().Length < 2) {
          SearchButtonIsEnabled = false;
          _searchString = value;
          this.NotifyChanged(() => this.SearchString);
          return;
        }
        
        SearchButtonIsEnabled = true;
        _searchString = value;
        this.NotifyChanged(() => this.SearchString);
      }
    }

    /// <summary>
    /// The command to select a check account name.
    /// </summary>
    /// <value>The select value command.</value>
    public ViewAction SelectCommand { get; set; }

    /// <summary>
    /// Gets or sets the selected value.
    /// </summary>
    /// <value>The selected value.</value>
    public ObservableCollection<UserDefinedValuesDataModel> SelectedCheckingAccounts
    {
      get { return _selectedCheckingAccounts; }
      set
      {
        // The replacement is not announced with a change notification.
        _selectedCheckingAccounts = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to show progress.
    /// </summary>
    /// <value><c>true</c> if show progress; otherwise, <c>false</c>.</value>
    public bool ShowProgress
    {
      get { return _showProgress; }
      set
      {
        _showProgress = value;
        this.NotifyChanged(() => this.ShowProgress);
        // ProgressVisibility is derived from ShowProgress, so both are announced together.
        this.NotifyChanged(() => this.ProgressVisibility);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the operation was a success or a failure. This is used in the event that a user cancels a created model .
    /// </summary>
    /// <value><c>true</c> if success; otherwise, <c>false</c>.</value>
    public bool Success { get; set; }

    /// <summary>
    /// This is included to satisfy the interface and to tell us if the user hit the cancel button.
    /// </summary>
    /// <value><c>true</c> if this instance is cancel; otherwise, <c>false</c>.</value>
    public bool IsCancel { get; set; }

    private void ClearFilter()
    {
      this.SearchString = string.Empty;
      // Reapplying the filter with an empty search string shows every StandardViewModel item
      // again.
      this.CheckingAccountListView.View.Filter = this.IsValueId;
    }

    private void Initialize(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
    {
      this.AvailableOptions = availableOptions;
      this.CheckingAccounts = new ObservableCollection<UserDefinedValuesDataModel>();

      // Starts the async load and creates the list view before the actions exist.
      this.ShowAllCheckingAccounts(yards);

      this.Actions.Add(new ViewAction("Select All", false, delegate
      {
        this.SelectAllCheckingAccounts();
      }, null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-SelectAll", "", "", 10000));
      this.Actions.Add(new ViewAction("Done", false, (a, o) => this.OnDone(), null, "", "", "", 0, false, false, 0, null, "", "", "", 10000));
      this.Actions.Add(new ViewAction("Cancel", false, (a, o) => this.Cancel(null), null, "", "", "", 0, false, false, 0, null, "", "", "", 10000));

      this.SearchCommand = new ViewAction("Search", false, delegate
      {
        // Assigning the filter makes the view re-evaluate every item against the current
        // SearchString.
        this.CheckingAccountListView.View.Filter = this.IsValueId;
      }, null, "", "", "", 0, false, false, 0, null, "", "", "", 10000);

      this.ClearFilterAction = new ViewAction("Clear", false, delegate
      {
        this.ClearFilter();
      }, null, "", "", "", 0, false, false, 0, null, "", "", "", 10000);

      this.RemoveSelectedTypeCommand = new ViewAction("Remove Selected", false, delegate
      {
        this.RemoveSelectedCheckingAccounts();
      }, null, "", "", "", 0, false, false, 0, null, "", "", "", 10000);

      // Must come after CheckingAccounts is created, because the preselection handler adds to that
      // collection.
      this.LoadSelectedCheckingAccounts();
    }

    /// <summary>
    /// Filter predicate for the list view; an item that is not a StandardViewModel is always
    /// hidden. Matching is a case-insensitive substring test, so an empty SearchString shows every
    /// such item.
    /// </summary>
    private bool IsValueId(object obj)
    {
      var valueList = obj as StandardViewModel;

      if (valueList == null) {
        return false;
      }

      if (valueList.Text1.ToLower().Contains(this.SearchString.ToLower())) {
        return true;
      }

      return false;
    }

    private static GetCheckingAccountListByIdsResponse GetCheckingAccountListByIds(GetCheckingAccountListByIdsRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCheckingAccountListByIds(request)) as GetCheckingAccountListByIdsResponse;
      // A null or wrongly typed service result becomes a populated failure response, so the
      // handler can always read Success.
      if (response == null) {
        response = ServiceHelper.PopulateNullResponse<GetCheckingAccountListByIdsResponse>();
      }

      return response;
    }

    private void LoadSelectedCheckingAccounts()
    {
      // With no options passed, nothing is fetched and nothing is preselected.
      if ((this.AvailableOptions != null) && this.AvailableOptions.Any()) {
        // Fetches the passed options by id so they can be preselected even if they were not
        // returned for the given yards.
        AsyncWorker.Execute(() => GetCheckingAccountListByIds(new GetCheckingAccountListByIdsRequest
        {
          CheckingAccountIds = this.AvailableOptions.Select(ao => ao.GuidValue).ToList(),
        }),

        response =>
        {
          if (response.Success)
          {
            foreach (var sourceCheckingAccount in response.CheckingAccountsInformation)
            {
              // Both this load and ShowAllCheckingAccounts add to CheckingAccounts, in whichever
              // order they finish; the id check keeps an account from being added twice.
              var existingCheckingAccount = this.CheckingAccounts.FirstOrDefault(c => c.Id == sourceCheckingAccount.Id);

              if (existingCheckingAccount == null)
              {
                lock (this._listLock)
                {
                  this.CheckingAccounts.Add(new UserDefinedValuesDataModel
                  {
                    Id = sourceCheckingAccount.Id,
                    CodeValue = sourceCheckingAccount.Name
                  });
                }
              }
            }

            // Runs only after the accounts for the passed options are in CheckingAccounts, because
            // an option is preselected only when an account with its id exists there.
            SelectCheckingAccountsFromAvailableOptions();
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        }, this, ModelStatus.Loading);
      }
    }

    private void OnDone()
    {
      // Success is set before the view closes, so a caller reading it after close can tell Done
      // from Cancel.
      this.Success = true;
      Controller.CloseViewForModel(this);
    }

    private void RemoveSelectedCheckingAccounts()
    {
      // Removes in reverse order
      for (var i = this.SelectedCheckingAccounts.Count - 1; i >= 0; i--) {
        if (this.SelectedCheckingAccounts[i].IsCheckingAccountSelectedForDeletion) {
          this.SelectedCheckingAccounts.RemoveAt(i);
        }
      }
    }

    private void SelectAllCheckingAccounts()
    {
      foreach (var checkingAccount in this.CheckingAccounts) {
        // Contains is used so that an account that is already selected is not added a second time.
        if (!this.SelectedCheckingAccounts.Contains(checkingAccount)) {
          this.SelectedCheckingAccounts.Add(checkingAccount);
        }
      }
    }

    private void SelectCheckingAccountsFromAvailableOptions() {
      if ((this.AvailableOptions != null) && this.AvailableOptions.Any()) {
        foreach (var availableOption in this.AvailableOptions) {
          // Options whose id matches no loaded account are skipped, and ids already selected are
          // not added again.
          var itemAvailable = this.CheckingAccounts.Any(c => c.Id == availableOption.GuidValue);
          var itemSelected = this.SelectedCheckingAccounts.Any(c => c.Id == availableOption.GuidValue);

          if (itemAvailable && !itemSelected) {
            this.SelectedCheckingAccounts.Add(this.CheckingAccounts.FirstOrDefault(c => c.Id == availableOption.GuidValue));
          }
        }
      }
    }

    private static GetCheckingAccountListResponse GetCheckingAccountList(GetCheckingAccountListRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCheckingAccountList(request)) as GetCheckingAccountListResponse;
      // A null or wrongly typed service result becomes a populated failure response, so the
      // handler can always read Success.
      if (response == null) {
        response = ServiceHelper.PopulateNullResponse<GetCheckingAccountListResponse>();
      }

      return response;
    }

    private void ShowAllCheckingAccounts(List<Guid> yardids)
    {
      // A null argument is replaced with a new list; a list the caller passed in is modified in
      // place when empty.
      if (yardids == null) 
      {
        yardids = new List<Guid>();
      }

      // With no yards given, the list falls back to the current yard, so the request never carries
      // an empty yard list.
      if (!yardids.Any()) 
      {
        yardids.Add(YardOptions.YardId);
      }
      
      this.CheckingAccounts.Clear();
      this.SearchString = "";
      this.ShowProgress = true;
      // Runs off the UI thread; the response handler fills CheckingAccounts, and ShowProgress
      // is set to true here and reset when the response arrives.
      AsyncWorker.Execute(() => GetCheckingAccountList(new GetCheckingAccountListRequest
      {
        YardIds = yardids
      }),
      response =>
      {
        this.ShowProgress = false;
        if (response.Success)
        {
          foreach (var account in response.CheckingAccounts)
          {
            // Skips ids already present so an account returned for more than one yard, or already
            // added by the preselection load, is listed once.
            var existing = this.CheckingAccounts.FirstOrDefault(c => c.Id == account.Id);
            if (existing == null)
            {
              lock (this._listLock)
              {
                this.CheckingAccounts.Add(new UserDefinedValuesDataModel()
                {
                  Id = account.Id,
                  CodeValue = account.Name
                });
              }
            }
          }
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this, ModelStatus.Loading);

      // The view wraps CheckingAccounts itself, so accounts the async load adds later still appear
      // in the list; it is created before those results come back.
      this.CheckingAccountListView = new CollectionViewSource() { Source = this.CheckingAccounts };
    }
  }
}
