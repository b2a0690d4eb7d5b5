/*
 * Lists yards for browsing and editing. The search base class calls ShowAll or TriggerSearch, and
 * both clear Yards and then fill it in the background from a service call, one
 * YardListDataViewModel per returned yard. ShowAll loads every yard and resets the search text,
 * while TriggerSearch sends the current text. Edit opens the program options editor for the
 * selected yard and reloads the full list when that view closes, so changes show up. Picking an
 * autocomplete suggestion appends its text to the search string.
 */
using System;
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
  public class YardOptionsListViewModel: SearchViewModel
  {
    private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();

    /// <summary>
    /// The base class is set up with customer autocomplete.
    /// </summary>
    public YardOptionsListViewModel(): base(AutoCompleteType.Customer)
    {
      Actions.Add(new CloseCurrentViewAction(this));

      // Does nothing without a selected yard.
      EditCommand = new ViewAction("Edit", false, (a, o) =>
      {
        if (SelectedYard != null)
        {
          var result = Controller.Action("ProgramOptions", "Edit", new { Id = SelectedYard.Id, Name = SelectedYard.Name }).Result as ViewResult;
          // When the action does not yield a ViewResult, no reload is hooked up.
          if (result != null)
            result.ViewClosed += (s, e) =>
            {
              // Reloads every yard, which also clears any search text.
              ShowAll();
            };
        }
      });
    }

    public ViewAction EditCommand { get; set; }

    private ObservableCollection<YardListDataViewModel> _yards = new ObservableCollection<YardListDataViewModel>();
    public ObservableCollection<YardListDataViewModel> Yards
    {
      get { return _yards; }
      set
      {
        _yards = value;
      }
    }

    public YardListDataViewModel SelectedYard { get; set; }

    public AutoCompleteSuggestionItem SuggestionPicked
    {
      // Returns a fresh empty item on every read, so the bound picker never keeps a selection and
      // the same suggestion can be picked again.
      get { return new AutoCompleteSuggestionItem{}; }
      set
      {
        if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
        {
          // Appends instead of replacing; "Mai" plus a suggested "n St" gives "Main St".
          SearchString += value.SuggestedPart;

          // An empty property name is the usual signal that all properties changed.
          NotifyChanged("");
        }
      }
    }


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

    private static SearchYardsResponse SearchYards(SearchYardsRequest request)
    {
      var response = new ServiceHelper().Call(s => s.SearchYards(request)) as SearchYardsResponse;
      return response ?? ServiceHelper.PopulateNullResponse<SearchYardsResponse>();
    }

    private void TriggerSearchMethod()
    {
      // Blank or whitespace-only text returns early, leaving the current list as it is.
      if (string.IsNullOrEmpty(SearchString.Trim()))
        return;

      // Cleared before the call, so old results disappear while the search is loading.
      Yards.Clear();

      AsyncWorker.Execute(
        () => SearchYards(new SearchYardsRequest
        {
          SearchText = SearchString
        }),
        response =>
        {
          if (response.Success)
          {
            foreach (var item in response.Yards)
            {
              Yards.Add(new YardListDataViewModel
              {
                Id = item.Id,
                Name = item.Name,
                Address1 = item.Address1,
                Address2 = item.Address2,
                Phone = item.Phone,
                IsDisabled = item.IsDisabled

              });
            }
          }
          else
            Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
        }, this, ModelStatus.Loading);
    }

    private static GetYardListResponse GetYardList(GetYardListRequest request)
    {
      var response = new ServiceHelper().Call(s => s.GetYardList(request)) as GetYardListResponse;
      return response ?? ServiceHelper.PopulateNullResponse<GetYardListResponse>();
    }

    private void ShowAllMethod()
    {
      Yards.Clear();
      // Resetting the text keeps the search box consistent with an unfiltered list.
      SearchString = "";

      AsyncWorker.Execute(
        () => GetYardList(new GetYardListRequest ()),
        response =>
        {
          if (response.Success)
          {
            // On failure the list stays empty and the service's failure text is shown.
            foreach (var item in response.Yards)
            {
              Yards.Add(new YardListDataViewModel
              {
                Id = item.Id,
                Name = item.Name,
                Address1 = item.Address1,
                Address2 = item.Address2,
                Phone = item.Phone,
                IsDisabled = item.IsDisabled

              });
            }
          }
          else
            Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
        }, this, ModelStatus.Loading);
    }

    internal override void ShowAll()
    {
      ShowAllMethod();
    }

    internal override void TriggerSearch()
    {
      TriggerSearchMethod();
    }

    internal override void ShowAllParent()
    {
    }
  }
}
