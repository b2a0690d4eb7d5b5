/*
 * Backs a dialog for picking several yards: Yards holds the yards on offer and SelectedYards the
 * picked subset, and every loading path below writes into both. The constructor stores its
 * settings, registers the dialog actions, starts an asynchronous load of any option yards and then
 * adds the preselected yards at once. A search or "show all" first keeps the current selection,
 * then asks the back-office service for more yards on a worker and appends them, raising
 * ShowProgress while the call runs; "show all" also filters by the user's yard permissions unless
 * security is bypassed. The dialog closes through Done, Clear Selection or a confirmed Cancel, and
 * IsCancel tells the caller which way it closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System.Windows;
using CODE.Framework.Core.Utilities.Extensions;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
  public class YardLookupMultiSelectViewModel : SearchViewModel
  {
    // Constructor
    public YardLookupMultiSelectViewModel(IEnumerable<ReportParameterOptionViewModel> availableOptions = null,
      IEnumerable<YardListDataViewModel> preselected = null,
        bool bypassSecurity = false,
        Guid? removeYard = null) : base(AutoCompleteType.Yard, false)
    {
      // These fields are read later by the search callbacks, so they must be set before any search
      // can run.
      _removeYard = removeYard;
      _bypassSecurity = bypassSecurity;
      Initialize();
      // Must be assigned before LoadAvailableOptionsYards below, which reads it to decide whether
      // to call the service.
      AvailableOptions = availableOptions;
      // Add custom commands
      Actions.Add(new ViewAction("Select All", false, (a, o) => SelectAllYards(), icon: "CODE.Framework-Icon-SelectAll"));
      Actions.Add(new ViewAction("Done", false, (a, o) => SelectItems()));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearSelection).Text, false, (a, o) => ClearSelection(), icon: "CODE.Framework-Icon-ClosePane"));
      // With no preselected yards, a confirmed cancel clears Yards; when the caller passed a
      // preselection, Yards is left as it is.
      Actions.Add(new ViewAction("Cancel", false, (a, o) => Cancel(preselected == null)));
      // The option load finishes later on a callback, while the preselected yards are added right
      // away; the callback skips any yard whose Id is already listed, so the two never duplicate
      // an entry.
      LoadAvailableOptionsYards();
      LoadPreSelectedYards(preselected);
    }

    public IEnumerable<ReportParameterOptionViewModel> AvailableOptions { get; set; }

    public ViewAction SelectCommand { get; set; }

    /// <summary>
    /// Set only by CancelImplementation; Done and Clear Selection close the view with it left
    /// false.
    /// </summary>
    public bool IsCancel;

    private ObservableCollection<YardListDataViewModel> _yards = new ObservableCollection<YardListDataViewModel>();
    public ObservableCollection<YardListDataViewModel> Yards
    {
      get { return _yards; }
      set { _yards = value; }
    }

    private ObservableCollection<YardListDataViewModel> _selectedYards = new ObservableCollection<YardListDataViewModel>();
    public ObservableCollection<YardListDataViewModel> SelectedYards
    {
      get { return _selectedYards; }
      set { _selectedYards = value; }
    }

    public Visibility ProgressVisibility => ShowProgress ? Visibility.Visible : Visibility.Collapsed;

    private bool _showProgress;
    public bool ShowProgress
    {
      get { return _showProgress; }
      set
      {
        _showProgress = value;
        // ProgressVisibility is computed from ShowProgress, so it must be raised too or a bound
        // progress indicator would never update.
        NotifyChanged("ShowProgress");
        NotifyChanged("ProgressVisibility");
      }
    }

    public AutoCompleteSuggestionItem SuggestionPicked
    {
      // Always hands back a new empty item, so the binding never holds on to a picked suggestion.
      get { return new AutoCompleteSuggestionItem(); }
      set
      {
        if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
        {
          // Appends only the suggested remainder to what was typed, e.g. "Nor" plus "th Yard"
          // gives "North Yard".
          SearchString += value.SuggestedPart;
          // An empty property name is the INotifyPropertyChanged signal that every property may
          // have changed.
          NotifyChanged("");
        }
      }
    }

    private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions= new ObservableCollection<AutoCompleteSuggestionItem>();
    public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
    {
      get { return _autoCompleteSuggestions; }
      set { _autoCompleteSuggestions = value; }
    }

    private void ClearSelection()
    {
      // Empties the selection but keeps the listed yards, then closes with IsCancel still false.
      SelectedYards.Clear();
      Controller.CloseViewForModel(this);
    }

    private void Initialize()
    {
      ShouldHideMultiYard = true;
    }

    #region Master Search Methods

    private static SearchYardsResponse SearchYards(SearchYardsRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchYards(request)) as SearchYardsResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<SearchYardsResponse>();
      return response;
    }

    internal override void TriggerSearch()
    {
      TriggerSearchMethod();
    }

    internal override void ShowAllParent()
    {
    }

    private Guid? _removeYard;
    private bool _bypassSecurity;

    private void TriggerSearchMethod()
    {
      // A blank or whitespace-only search does nothing, leaving both lists unchanged.
      if (string.IsNullOrEmpty(SearchString.Trim()))
        return;

      // Mapped copies of the selected yards are taken before both collections are cleared, so the
      // selection survives the search and becomes the start of the new list.
      var tempYards = new List<YardListDataViewModel>();
      foreach (var itm in SelectedYards)
      {
        var tmpYardDataViewModel = new YardListDataViewModel();
        Mapper.Map(itm,tmpYardDataViewModel);
        tempYards.Add(tmpYardDataViewModel);
      }

      Yards.Clear();
      SelectedYards.Clear();
      foreach (var yrd in tempYards)
      {
        Yards.Add(yrd);
        // The same copy goes into both lists, so Yards and SelectedYards share these instances
        // after the reset.
        SelectedYards.Add(yrd);
      }

      ShowProgress = true;
      AsyncWorker.Execute<SearchYardsResponse>(
        () => SearchYards(new SearchYardsRequest
        {
          SearchText = SearchString
        }), response =>
        {
          if (response.Success)
          {
            // Disabled yards and yards already listed by Id are skipped, so selected yards are
            // never added twice.
            foreach (var yard in response.Yards.Where(y => !y.IsDisabled && Yards.All(yd => yd.Id != y.Id)))
            {
              var newYard = new YardListDataViewModel
              {
                Id = yard.Id,
                Name = yard.Name
              };
              if (Yards.FirstOrDefault(y => y.Id == newYard.Id) == null)
                Yards.Add(newYard);
            }

            // The excluded yard is removed from Yards only; SelectedYards is not touched here.
            if (_removeYard.HasValue)
            {
              var fitm = Yards.FirstOrDefault(itm => itm.Id == _removeYard.Value);
              if (fitm != null)
                Yards.Remove(fitm);
            }
          }
          else
          {
            // On failure the list keeps only the kept selection, and ShowProgress is still reset
            // below.
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
          ShowProgress = false;
        }, null);

    }

    #endregion Master Search Methods

    #region All Yards Search Methods

    private static GetYardListResponse GetYardList(GetYardListRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
      return response;
    }

    internal override void ShowAll()
    {
      ShowAllMethod();
    }

    private void ShowAllMethod()
    {
      // Same selection-preserving reset as a text search, followed by clearing the search text so
      // the full list is not narrowed.
      var tempYards = new List<YardListDataViewModel>();
      foreach (var itm in SelectedYards)
      {
        var tmpYardDataViewModel = new YardListDataViewModel();
        Mapper.Map(itm, tmpYardDataViewModel);
        tempYards.Add(tmpYardDataViewModel);
      }

      Yards.Clear();
      SelectedYards.Clear();
      foreach (var yrd in tempYards)
      {
        Yards.Add(yrd);
        SelectedYards.Add(yrd);
      }
      SearchString = "";
      ShowProgress = true;
      AsyncWorker.Execute<GetYardListResponse>(() => GetYardList(new GetYardListRequest()), response =>
        {
          if (response.Success)
          {
            // The permission list is fetched inside the callback, once per "show all".
            var yards = GetUserYards();
            foreach (var yard in response.Yards.Where(y => !y.IsDisabled && Yards.All(yd => yd.Id != y.Id)))
            {
              var newYard = new YardListDataViewModel
              {
                Id = yard.Id,
                Name = yard.Name
              };
              if (_bypassSecurity)
              {
                Yards.Add(newYard);
              }
              else
              {
                // Without bypass, only yards whose Id is in the user's permission list are added;
                // if the permission call failed that list is empty, so only the kept selection
                // stays visible.
                if (yards.Contains(yard.Id))
                  Yards.Add(newYard);
              }
            }

            if (_removeYard.HasValue)
            {
              var fitm = Yards.FirstOrDefault(itm => itm.Id == _removeYard.Value);
              if (fitm != null)
                Yards.Remove(fitm);
            }
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
          ShowProgress = false;
        }, null);
    }

    private static Service.Contracts.Security.GetYardsPermissionResponse GetYardsPermission(Service.Contracts.Security.GetYardsPermissionRequest request)
    {
      var response = new ServiceHelper().Call<Service.Contracts.Security.ISecurityService>(service => service.GetYardsPermission(request)) as Service.Contracts.Security.GetYardsPermissionResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<Service.Contracts.Security.GetYardsPermissionResponse>();
      return response;
    }

    private List<Guid> GetUserYards()
    {
      var userYardsResponse =
        GetYardsPermission(new Service.Contracts.Security.GetYardsPermissionRequest());
      // A failed permission call gives an empty list instead of an error message.
      if (userYardsResponse.Success)
      {
        return
          userYardsResponse.Yards.Select(y =>y.Id)
            .ToList();
      }

      return new List<Guid>();
    }

    #endregion All Yards Search Methods

    private void SelectItems()
    {
      // Closes leaving SelectedYards as the result.
      Controller.CloseViewForModel(this);
    }

    public void Cancel(bool clearYard = true)
    {
      MessageBoxHelper.Show(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 732).Text,
        TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, MessageBoxButtons.YesNo,
        MessageBoxImages.Error, result =>
        {
          // Any answer other than Yes leaves the dialog open and unchanged.
          if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
            CancelImplementation(clearYard);
        });
    }

    private void CancelImplementation(bool clearYard = true)
    {
      if (clearYard)
        Yards.Clear();

      IsCancel = true;
      Controller.CloseViewForModel(this);
    }

    #region Select All Command Methods

    private void SelectAllYards()
    {
      // Adds every listed yard not yet selected by Id; with Yards A, B, C and B already selected,
      // A and C are added and B is not doubled.
      foreach (var y in Yards)
      {
        if (!SelectedYards.Any(s => s.Id == y.Id))
          SelectedYards.Add(y);
      }
    }
    #endregion Select All Command Methods

    #region Available Options

    private static GetYardsByIdListResponse GetYardsByIdList(GetYardsByIdListRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardsByIdList(request)) as GetYardsByIdListResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetYardsByIdListResponse>();
      return response;
    }

    private void LoadAvailableOptionsYards()
    {
      if (AvailableOptions != null && AvailableOptions.Any())
      {
        // Asks the service for the details of each option's GuidValue, then lists and selects the
        // yards it returns.
        AsyncWorker.Execute(() => GetYardsByIdList(new GetYardsByIdListRequest
        {
          YardIdList = AvailableOptions.Select(ao => ao.GuidValue).ToList()
        }), response =>
        {
          if (response.Success)
          {
            foreach (var yard in response.YardInformationList)
            {
              var newYard = new YardListDataViewModel();
              Mapper.Map(yard, newYard);
              if (!Yards.Any(c => c.Id == newYard.Id))
              {
                Yards.Add(newYard);
              }
            }
            // Runs only after a successful load, so options the service did not return have no
            // listed yard and stay unselected.
            SelectYardsFromAvailableOptions();
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        }, this);
      }
    }
    private void SelectYardsFromAvailableOptions()
    {
      if (AvailableOptions != null && AvailableOptions.Any())
      {
        foreach (var availableOption in AvailableOptions)
        {
          bool isAvailable = Yards.Any(c => c.Id == availableOption.GuidValue);
          bool isSelected = SelectedYards.Any(c => c.Id == availableOption.GuidValue);

          if (isAvailable && !isSelected)
          {
            // Picks the listed instance itself, so SelectedYards refers to the same object shown
            // in Yards.
            SelectedYards.Add(Yards.FirstOrDefault(c => c.Id == availableOption.GuidValue));
          }
        }
      }
    }

    #endregion Available Options

    #region Pre-Selected Options

    private void LoadPreSelectedYards(IEnumerable<YardListDataViewModel> preselected)
    {
      if (preselected != null)
      {
        foreach (var itm in preselected)
        {
          // Listing is checked by Id, but selection below uses Contains, which goes by the item's
          // own equality rather than Id.
          if (Yards.FirstOrDefault(y => y.Id == itm.Id) == null)
            Yards.Add(itm);
          if (!SelectedYards.Contains(itm))
            SelectedYards.Add(itm);
        }
      }
    }

    #endregion Pre-Selected Options
  }
}
