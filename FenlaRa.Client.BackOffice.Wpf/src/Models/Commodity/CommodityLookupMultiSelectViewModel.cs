/*
 * A WPF dialog view model that lets a user pick several commodities from a list filled by
 * back-office service calls. Both constructors register four actions (clear, select all, select,
 * cancel) and then fetch the commodities whose ids come from AvailableOptions, marking them
 * selected as they arrive. The show-all, show-parents and search overrides first rebuild
 * Commodities from copies of the current selection, then append service results whose ids are not
 * already listed. Each request carries a yard list taken from the yard collections, which the
 * first constructor fills asynchronously from a list of yard ids.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
  /// <summary>
  /// Extends SearchViewModel; the internal overrides below are the search hooks, and each runs its
  /// service call through AsyncWorker with this view model as the owner.
  /// </summary>
  public class CommodityLookupMultiSelectViewModel : SearchViewModel, IViewModelExtended 
  {
    #region Constructor

    /// <summary>
    /// Passing yards != null to the base tells it whether yards are in play; with null yards no
    /// yard loading happens and the yard collections stay empty.
    /// </summary>
    public CommodityLookupMultiSelectViewModel(List<Guid> yards = null, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null): base(AutoCompleteType.Commodities, yards != null)
    {
      AvailableOptions = availableOptions;
      ParentImageBrush = GetBrushFromResource("ParentCommodity");
      if (yards != null)
      {
        LoadAllYards(yards);
      }
      // TextOptions.TextList.First throws if no text entry has the requested binding code, so
      // every label used here must exist before the dialog is built.
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearSelectedLookupItems).Text, false, (a, o) => ClearSelectedCommodities(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum== TextBindingName.SelectAll).Text, false, (a, o) => SelectAllCommodities(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, true, (a, o) => SelectItems(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel(null), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));

      // The load runs asynchronously, so the constructor returns before Commodities or the
      // selection hold any preloaded items.
      LoadSelectedCommodities();
    }
    
    /// <summary>
    /// Never calls LoadAllYards, so the yard lists only hold what the base provides; parentOnly
    /// both forces parent filtering and hides the checkbox so the user cannot turn it off.
    /// </summary>
    public CommodityLookupMultiSelectViewModel(bool parentOnly, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null) : base(AutoCompleteType.Commodities, false)
    {
      AvailableOptions = availableOptions;
      ParentImageBrush = GetBrushFromResource("ParentCommodity");
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearSelectedLookupItems).Text, false, (a, o) => ClearSelectedCommodities(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, false, (a, o) => SelectAllCommodities(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, true, (a, o) => SelectItems(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel(null), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
      // IsParentChecked becomes ShowParentItemsOnly in ShowAll and IsParentChecked in search
      // requests, while IsParentOnly chooses which yard collection those requests use.
      IsParentChecked = parentOnly;
      ShowParentCheckbox = Visibility.Hidden;
      IsParentOnly = parentOnly;
      LoadSelectedCommodities();
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// The setter raises no change notification, so bindings see a new instance only if they read
    /// the property again.
    /// </summary>
    public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
    {
      get
      {
        return _autoCompleteSuggestions;
      }
      set
      {
        _autoCompleteSuggestions = value;
      }
    }
    public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

    public bool IsCancel { get; set; }

    public bool IsClear { get; set; }

    /// <summary>
    /// The methods here clear and refill this instance rather than assigning a new collection, so
    /// bindings made at load time stay live.
    /// </summary>
    public ObservableCollection<CommodityListDataViewModel> Commodities
    {
      get
      {
        return _commodities;
      }
      set
      {
        _commodities = value;
      }
    }

    public bool IsParentChecked
    {
      get
      {
        return _isParentChecked;
      }
      set
      {
        _isParentChecked = value;
        this.NotifyChanged("IsParentChecked");
      }
    }

    public bool IsParentOnly { get; set; }

    public ViewAction SelectCommand { get; set; }

    /// <summary>
    /// Items in this collection are the same instances as in Commodities, because every rebuild
    /// adds one copied object to both lists.
    /// </summary>
    public ObservableCollection<CommodityListDataViewModel> SelectedCommodities
    {
      get
      {
        return _selectedCommodities;
      }
      set
      {
        _selectedCommodities = value;
      }
    }

    public Visibility ShowParentCheckbox
    {
      get
      {
        return _showParentCheckbox;
      }
      set
      {
        _showParentCheckbox = value;
        this.NotifyChanged("ShowParentCheckbox");
      }
    }

    public bool Success { get; set; }

    /// <summary>
    /// The getter always returns a fresh empty item, so the bound picker never shows a remembered
    /// pick. The setter appends the suggested tail: SearchString "cop" with SuggestedPart "per"
    /// becomes "copper". NotifyChanged with an empty name tells WPF that every property changed.
    /// </summary>
    public AutoCompleteSuggestionItem SuggestionPicked
    {
      get
      {
        return new AutoCompleteSuggestionItem();
      }
      set
      {
        if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
        {
          SearchString += value.SuggestedPart;
          this.NotifyChanged("");
        }
      }
    }

    /// <summary>
    /// Looked up on each read, so a missing ItemLookup text entry throws here.
    /// </summary>
    public string ViewTitle
    {
      get
      {
        return TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.ItemLookup).Text;
      }
    }
    /// <summary>
    /// Loaded once per constructor and assigned as ParentImage to each loaded item flagged
    /// IsParentItem.
    /// </summary>
    public Brush ParentImageBrush;
    #endregion
    #region User Interface Methods

    /// <summary>
    /// Runs on AsyncWorker's background side; a null service result is swapped for
    /// PopulateNullResponse so the callback can read Success without a null check.
    /// </summary>
    static GetYardListResponse GetYardList(GetYardListRequest request)
    {
      GetYardListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
      }
      return response;
    }

    /// <summary>
    /// Both yard lists are cleared at once and refilled only when the response arrives. An empty id
    /// list gets YardOptions.YardId added, which also changes the caller's list. Only enabled yards
    /// whose Id is in the list are kept: ids {A} against a response of A, B and disabled C yields
    /// just A. Each kept yard goes into both collections as one shared instance.
    /// </summary>
    public void LoadAllYards(List<Guid>yardids)
    {
      YardCollection.Clear();
      SelectedYardCollection.Clear();
      if (!yardids.Any())
      {
        yardids.Add(YardOptions.YardId);
      }
      AsyncWorker.Execute(() => GetYardList(new GetYardListRequest()), (response) =>
      {
        if (response.Success)
        {
          foreach (YardListInformation yard in response.Yards.Where(y => !y.IsDisabled && yardids.Any(yardvariable => y.Id == yardvariable)))
          {
            YardListDataViewModel yardViewModel = new YardListDataViewModel();
            Mapper.Map(yard, yardViewModel);
            YardCollection.Add(yardViewModel);
            SelectedYardCollection.Add(yardViewModel);
          }
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }

    /// <summary>
    /// Empties only the selection, leaving Commodities as is; IsClear is set and never reset here.
    /// </summary>
    private void ClearSelectedCommodities()
    {
      IsClear = true;
      SelectedCommodities.Clear();
    }

    /// <summary>
    /// Same null-response substitution as GetYardList, for the by-id commodity lookup.
    /// </summary>
    static GetCommodityListByIdsResponse GetCommodityListByIds(GetCommodityListByIdsRequest request)
    {
      GetCommodityListByIdsResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityListByIds(request)) as GetCommodityListByIdsResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetCommodityListByIdsResponse>();
      }
      return response;
    }
    /// <summary>
    /// Requests commodities whose ids are the GuidValue of each option, adds any not already
    /// listed, and runs the selection pass after each returned item. Repeated passes are harmless
    /// because SelectCommoditiesFromAvailableOptions skips options already selected, so by the end
    /// every returned option is selected once. Items that fail to map are not added, but the pass
    /// still runs for them.
    /// </summary>
    private void LoadSelectedCommodities()
    {
      if (AvailableOptions != null && AvailableOptions.Any())
      {
        AsyncWorker.Execute(() => GetCommodityListByIds(new GetCommodityListByIdsRequest
        {
          CommodityIds = AvailableOptions.Select(ao => ao.GuidValue).ToList()
        }), (response) =>
        {
          if (response.Success)
          {
            foreach (CommodityInformation commodityInfo in response.CommoditiesInformation)
            {
              CommodityListDataViewModel commodity = new CommodityListDataViewModel();
              if (Mapper.Map(commodityInfo, commodity))
              {
                // This path copies YardId, while the list and search paths set Yard from the
                // response's Name instead.
                commodity.YardId = commodityInfo.YardId;
                // Color strings are parsed with BrushConverter and cast to SolidColorBrush; a
                // string that is not a valid color makes the converter throw.
                commodity.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor);
                commodity.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor);
                if (commodityInfo.IsParentItem)
                {
                  commodity.ParentImage = ParentImageBrush;
                }
                if (Commodities.FirstOrDefault(c => c.Id == commodity.Id) == null)
                {
                  Commodities.Add(commodity);
                }
              }
              SelectCommoditiesFromAvailableOptions();
            }
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        }, this);
      }
    }

    /// <summary>
    /// Appends each item of Commodities to the selection in list order.
    /// </summary>
    private void SelectAllCommodities()
    {
      foreach (var commodity in Commodities)
      {
        SelectedCommodities.Add(commodity);
      }
    }

    /// <summary>
    /// Selects an option only when its commodity is present in Commodities and not yet selected,
    /// adding the exact Commodities instance so both lists share it. Options with no matching
    /// commodity are silently skipped.
    /// </summary>
    private void SelectCommoditiesFromAvailableOptions()
    {
      if (AvailableOptions ==null || !AvailableOptions.Any())
      {
        return;
      }
      foreach (var availableOption in AvailableOptions)
      {
        bool isAvailable = Commodities.Any(c => c.Id == availableOption.GuidValue);
        bool isSelected = SelectedCommodities.Any(c => c.Id == availableOption.GuidValue);
        if (isAvailable && !isSelected)
        {
          SelectedCommodities.Add(Commodities.FirstOrDefault(c => c.Id == availableOption.GuidValue));
        }
      }

    }

    /// <summary>
    /// Success marks a confirmed close; Cancel closes without setting it, so Success stays false.
    /// </summary>
    private void SelectItems()
    {
      Success = true;
      Controller.CloseViewForModel(this);
    }
    #endregion

    #region ServiceCalls
    internal override void ShowAll()
    {
      ShowAllMethod();
    }

    static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
    {
      GetCommodityListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityList(request)) as GetCommodityListResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();
      }
      return response;
    }
    /// <summary>
    /// Yard view models from SelectedYardCollection are mapped into service DTOs. The selection is
    /// copied into new view models, both lists are emptied, and each copy goes back into both, so
    /// the list restarts with only the kept selection. Results are appended after it, skipping ids
    /// already listed: selection {X} and response {X, Y} give Commodities [X, Y] with X still
    /// selected and not duplicated.
    /// </summary>
    private  void ShowAllMethod()
    {
      var yardList = new List<YardListInformation>();
      foreach (var yard in SelectedYardCollection)
      {
        YardListInformation yardInfo = new YardListInformation();
        Mapper.Map(yard, yardInfo);
        yardList.Add(yardInfo);
      }
      // The copies are taken before the clear because clearing SelectedCommodities would otherwise
      // empty the loop source.
      var selected = new List<CommodityListDataViewModel>();
      foreach (CommodityListDataViewModel selection in SelectedCommodities)
      {
        CommodityListDataViewModel clvm = new CommodityListDataViewModel();
        Mapper.Map(selection, clvm);
        selected.Add(clvm);
      }
      Commodities.Clear();
      SelectedCommodities.Clear();
      foreach (CommodityListDataViewModel select in selected)
      {
        Commodities.Add(select);
        SelectedCommodities.Add(select);
      }

      // The parent filter follows the checkbox here, unlike ShowAllParent, which always asks for
      // parents only.
      AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest
      {
        ShowParentItemsOnly = IsParentChecked,
        YardList = yardList
        
      }), (response) =>
      {
        if (response.Success)
        {
          foreach (CommodityListInformation commodityInfo in response.CommodityList)
          {
            CommodityListDataViewModel commodity = new CommodityListDataViewModel();
            if (Mapper.Map(commodityInfo, commodity))
            {
              // The response's Name is stored as the Yard label.
              commodity.Yard = commodityInfo.Name;
              commodity.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor);
              commodity.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor);
              if (commodityInfo.IsParentItem)
              {
                commodity.ParentImage = ParentImageBrush;
              }
              if (Commodities.FirstOrDefault(c => c.Id == commodity.Id) == null)
              {
                Commodities.Add(commodity);
              }
            }
          }
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }

    internal override void ShowAllParent()
    {
      ShowAllParentMethod();
    }

    /// <summary>
    /// Same rebuild and duplicate-skipping append as ShowAllMethod, but it also clears SearchString
    /// and always sends ShowParentItemsOnly as true.
    /// </summary>
    private void ShowAllParentMethod()
    {
      var selected = new List<CommodityListDataViewModel>();
      foreach (CommodityListDataViewModel selection in SelectedCommodities)
      {
        CommodityListDataViewModel clvm = new CommodityListDataViewModel();
        Mapper.Map(selection, clvm);
        selected.Add(clvm);
      }
      Commodities.Clear();
      SelectedCommodities.Clear();
      foreach (CommodityListDataViewModel select in selected)
      {
        Commodities.Add(select);
        SelectedCommodities.Add(select);
      }
      SearchString = "";
      var yardList = new List<YardListInformation>();
      // In parent-only mode every loaded yard is queried; otherwise only the yards the user has
      // selected.
      if (IsParentOnly)
      {
        foreach (var yard in YardCollection)
        {
          YardListInformation yardInfo = new YardListInformation();
          Mapper.Map(yard, yardInfo);
          yardList.Add(yardInfo);
        }
      }
      else
      {
        foreach (var yard in SelectedYardCollection)
        {
          YardListInformation yardInfo = new YardListInformation();
          Mapper.Map(yard, yardInfo);
          yardList.Add(yardInfo);
        }
      }  
      
      AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest
      {
        ShowParentItemsOnly = true,
        YardList = yardList
        
      }), (response) =>
      {
        if (response.Success)
        {
          foreach (CommodityListInformation commodityInfo in response.CommodityList)
          {
            CommodityListDataViewModel commodity = new CommodityListDataViewModel();
            if (Mapper.Map(commodityInfo, commodity))
            {
              commodity.Yard = commodityInfo.Name;
              commodity.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor);
              commodity.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor);
              if (commodityInfo.IsParentItem)
              {
                commodity.ParentImage = ParentImageBrush;
              }
              if (Commodities.FirstOrDefault(c => c.Id == commodity.Id) == null)
              {
                Commodities.Add(commodity);
              }
            }
          }
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }

    internal override void TriggerSearch()
    {
      TriggerSearchMethod();
    }

    /// <summary>
    /// The yard list is built first, but a blank or whitespace-only search returns before the
    /// collections are touched, so a search for "  " leaves the list and selection unchanged.
    /// </summary>
    private void TriggerSearchMethod()
    {
      var yardList = new List<YardListInformation>();
      if (IsParentOnly)
      {
        foreach (var yard in YardCollection)
        {
          YardListInformation yardInfo = new YardListInformation();
          Mapper.Map(yard, yardInfo);
          yardList.Add(yardInfo);
        }
      }
      else
      {
        foreach (var yard in SelectedYardCollection)
        {
          YardListInformation yardInfo = new YardListInformation();
          Mapper.Map(yard, yardInfo);
          yardList.Add(yardInfo);
        }
      }  
      
      if (string.IsNullOrEmpty(SearchString.Trim()))
        return;
      var selected = new List<CommodityListDataViewModel>();
      foreach (CommodityListDataViewModel selection in SelectedCommodities)
      {
        CommodityListDataViewModel clvm = new CommodityListDataViewModel();
        Mapper.Map(selection, clvm);
        selected.Add(clvm);
      }
      Commodities.Clear();
      SelectedCommodities.Clear();
      foreach (CommodityListDataViewModel select in selected)
      {
        Commodities.Add(select);
        SelectedCommodities.Add(select);
      }
      // SearchString is sent untrimmed; only the emptiness check trims it. Results merge after the
      // kept selection exactly as in ShowAllMethod.
      AsyncWorker.Execute(() => SearchCommodityList(new SearchCommodityListRequest
      {
        SearchText = SearchString,
        IsParentChecked = IsParentChecked,
        YardList = yardList
      }), (response) =>
      {
        if (response.Success)
        {
          foreach (CommodityListInformation commodityInfo in response.Commodities)
          {
            var commodity = new CommodityListDataViewModel();
            if (Mapper.Map(commodityInfo, commodity))
            {
              commodity.Yard = commodityInfo.Name;
              commodity.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.ForegroundColor);
              commodity.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityInfo.BackgroundColor);
              if (commodityInfo.IsParentItem)
              {
                commodity.ParentImage = ParentImageBrush;
              }
              if (Commodities.FirstOrDefault(c => c.Id == commodity.Id) == null)
              {
                Commodities.Add(commodity);
              }
            }
          }
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation);
        }
      }, this);
    }

    /// <summary>
    /// Same null-response substitution as the other service helpers, for text searches.
    /// </summary>
    static SearchCommodityListResponse SearchCommodityList(SearchCommodityListRequest request)
    {
      SearchCommodityListResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchCommodityList(request)) as SearchCommodityListResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<SearchCommodityListResponse>();
      }
      return response;
    }

    #endregion

    /// <summary>
    /// The backing collections are created with the instance, so the properties return usable
    /// collections unless a setter assigns null.
    /// </summary>
    private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();
    private bool _isParentChecked;
    private ObservableCollection<CommodityListDataViewModel> _commodities = new ObservableCollection<CommodityListDataViewModel>();
    private string _searchString = string.Empty;
    private ObservableCollection<CommodityListDataViewModel> _selectedCommodities = new ObservableCollection<CommodityListDataViewModel>();
    private bool _searchButtonIsEnabled;
    private ObservableCollection<YardListDataViewModel> _selectedyardCollection = new ObservableCollection<YardListDataViewModel>();
    private Visibility _showParentCheckbox;
    private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();
  }
}
