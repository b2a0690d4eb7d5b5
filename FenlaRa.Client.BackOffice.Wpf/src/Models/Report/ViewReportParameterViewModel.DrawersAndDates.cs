/*
 * Keeps the held/closed option pair in step, loads drawer and cash-drawer lists from the
 * back-office service, pulls date-range ends to day boundaries, and opens lookup views whose
 * results come back through OnPropertyChanged, keyed by parameter control type. Each service
 * wrapper calls IBackOfficeService through a new ServiceHelper. When the cast gives null, it
 * returns a PopulateNullResponse instance, so callers can read Success without a null check.
 * LoadCashDrawer and CheckYardInventoryValid run through AsyncWorker with a completion callback,
 * while LoadDrawerTypes and GetAllYards call the service on the calling thread. Every lookup
 * method attaches its ViewClosed handler before calling Controller.Action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
  /// <summary>Report parameter view model</summary>
  public partial class ViewReportParameterViewModel : ViewModel
  {
    /// <summary>
    /// Setting this writes the opposite value straight into _yesNoHeld, not through a property. It
    /// then pushes the value into the showclosednotpaid option and the inverse into
    /// showcreatednotclosed. For example, true gives showclosednotpaid true and
    /// showcreatednotclosed false. This setter raises a change notification only for YesNoHeld.
    /// </summary>
    public bool YesNoClosed
    {
      get
      {
        return _yesNoClosed;
      }

      set
      {
        _yesNoClosed = value;
        _yesNoHeld = !value;

        // Parameter names are lowercased before comparison, so any casing of the name matches. If
        // the option is not present, that half of the update is skipped.
        var heldParameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.OptionPicker && p.ParameterName.ToLowerInvariant() == "showclosednotpaid");
        if (heldParameter != null)
          heldParameter.BoolValue = value;

        var closedParameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.OptionPicker && p.ParameterName.ToLowerInvariant() == "showcreatednotclosed");
        if (closedParameter != null)
          closedParameter.BoolValue = !value;

        NotifyChanged("YesNoHeld");
      }
    }

    /// <summary>
    /// Restores both toggles from the stored showclosednotpaid value. Without that parameter,
    /// nothing changes.
    /// </summary>
    public void SetSavedYesNoClosed()
    {
      var heldParameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.OptionPicker && p.ParameterName.ToLowerInvariant() == "showclosednotpaid");

      if (heldParameter == null)
        return;
      // The YesNoClosed setter already writes the inverse into _yesNoHeld, syncs both options and
      // notifies. The next line then assigns YesNoHeld through its property with the same inverse
      // value.
      YesNoClosed = heldParameter.BoolValue;
      YesNoHeld = !heldParameter.BoolValue;
    }

    #region public void LoadCashDrawer()

    /// <summary>
    /// Blocking service call, meant to run inside the AsyncWorker work delegate in LoadCashDrawer.
    /// </summary>
    private static GetCashDrawerByDrawerResponse GetCashDrawerByDrawer(GetCashDrawerByDrawerRequest request)
    {
      var serviceHelper = new ServiceHelper();
      var response =
        serviceHelper.Call<IBackOfficeService>(service =>
          service.GetCashDrawerByDrawer(request)) as GetCashDrawerByDrawerResponse;
      // A null result, whether from a failed call or a response of another type, is replaced so
      // callers can read Success without a null check.
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetCashDrawerByDrawerResponse>();
      return response;
    }

    public void LoadCashDrawer()
    {
      // An empty DrawerId means no drawer is selected, so the method returns silently.
      if (DrawerId == Guid.Empty)
        return;
      // DateTime.MinValue counts as an unset date. Both ends must be set before querying.
      if (StartDate == DateTime.MinValue || EndDate == DateTime.MinValue)
      {
        Controller.Notification("Select a date range");
        return;
      }

      // The service call runs in the first delegate, and the second delegate receives its response
      // to update CashDrawerList.
      AsyncWorker.Execute(
        () =>
          GetCashDrawerByDrawer(new GetCashDrawerByDrawerRequest
          {
            DrawerId = DrawerId,
            StartDate = StartDate,
            EndDate = EndDate
          })
        , response =>
        {
          // The list is cleared before Success is checked, so a failed load leaves it empty and
          // shows no message.
          CashDrawerList.Clear();
          if (response.Success)
          {
            // Entries are sorted by DateClosed ascending. The display text is
            // DateClosed.ToString(), so its format follows the current culture.
            foreach (var item in response.CashDrawerList.OrderBy(drawer => drawer.DateClosed))
              CashDrawerList.Add(new UserDefinedComboListViewModel{Id = item.Id, CodeValue = item.DateClosed.ToString()});
            NotifyChanged("CashDrawerList");
          }
        }
        );
    }

    #endregion

    #region public void LoadDrawerTypes()

    /// <summary>
    /// Blocking wrapper used directly by LoadDrawerTypes, not through AsyncWorker.
    /// </summary>
    private static GetDrawersByYardResponse GetDrawersByYard(GetDrawersByYardRequest request)
    {
      var serviceHelper = new ServiceHelper();
      var response =
        serviceHelper.Call<IBackOfficeService>(service =>
          service.GetDrawersByYard(request)) as GetDrawersByYardResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetDrawersByYardResponse>();
      return response;
    }

    public void LoadDrawerTypes()
    {
      // With no yards selected there is nothing to query, so the user is prompted and the drawer
      // list is left untouched.
      if (!_yards.Any())
      {
        Controller.Notification("Select yard");
        return;
      }
      // The list is cleared before the call, so it stays empty when the service reports failure.
      DrawerList.Clear();
      // Sends the selected yard ids with DrawerStatus -1 and IncludeInactive set, so the service
      // is asked to include inactive drawers.
      var response = GetDrawersByYard(new GetDrawersByYardRequest
                                      {
                                        YardIds = _yards,
                                        DrawerStatus = -1,
                                        IncludeInactive = true
                                      });
      if (response.Success)
      {
        foreach (var item in response.DrawerList)
          DrawerList.Add(new UserDefinedComboListViewModel { Id = item.Id, CodeValue = item.DrawerName });
        NotifyChanged("DrawerList");
      }
      else
      {
        // Failure details from the service are shown to the user instead of being ignored.
        MessageBoxHelper.ShowError(response.FailureInformation);
      }
    }
    #endregion

    #region public void SetEndToStart() / public void SetStartToEnd()

    /// <summary>
    /// isCompare takes precedence over dateRangeNumber. Values 1 to 3 pick the numbered ranges, and
    /// any other number, including the default 0, updates EndDate from StartDate. Each end is
    /// derived from its start's day through GetEndOfDay.
    /// </summary>
    public void SetEndToStart(bool isCompare = false, int dateRangeNumber = 0)
    {
      if (isCompare)
      {
        ComparativeEndDate = ComparativeStartDate.GetEndOfDay();
        return;
      }
      switch (dateRangeNumber)
      {
        case 1:
          DateRangeEnd1 = DateRangeStart1.GetEndOfDay();
          break;
        case 2:
          DateRangeEnd2 = DateRangeStart2.GetEndOfDay();
          break;
        case 3:
          DateRangeEnd3 = DateRangeStart3.GetEndOfDay();
          break;
        default:
          EndDate = StartDate.GetEndOfDay();
          break;
      }
    }

    /// <summary>
    /// Mirrors SetEndToStart: the start is derived from the end's day through GetStartOfDay, with
    /// the same isCompare precedence and the same fallback to StartDate for numbers outside 1 to 3.
    /// </summary>
    public void SetStartToEnd(bool isCompare = false, int dateRangeNumber = 0)
    {
      if (isCompare)
      {
        ComparativeStartDate = ComparativeEndDate.GetStartOfDay();
        return;
      }
      switch (dateRangeNumber)
      {
        case 1:
          DateRangeStart1 = DateRangeEnd1.GetStartOfDay();
          break;
        case 2:
          DateRangeStart2 = DateRangeEnd2.GetStartOfDay();
          break;
        case 3:
          DateRangeStart3 = DateRangeEnd3.GetStartOfDay();
          break;
        default:
          StartDate = EndDate.GetStartOfDay();
          break;
      }
    }

    #endregion

    #region private static GetValidYardsForInventoryResponse GetValidYardsForInventory(GetValidYardsForInventoryRequest request)

    /// <summary>
    /// Blocking wrapper, run inside AsyncWorker by CheckYardInventoryValid.
    /// </summary>
    private static GetValidYardsForInventoryResponse GetValidYardsForInventory(
      GetValidYardsForInventoryRequest request)
    {
      var serviceHelper = new ServiceHelper();
      var response =
        serviceHelper.Call<IBackOfficeService>(service =>
          service.GetValidYardsForInventory(request)) as GetValidYardsForInventoryResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetValidYardsForInventoryResponse>();
      return response;
    }

    #endregion

    #region private void CheckYardInventoryValid(List<Guid> yardlist)

    /// <summary>
    /// Asks the service which of the given yards are valid and, on completion, appends a mapped
    /// view model for each one to YardList.
    /// </summary>
    private void CheckYardInventoryValid(List<Guid> yardlist)
    {
      AsyncWorker.Execute(
        () =>
          GetValidYardsForInventory(new GetValidYardsForInventoryRequest
                                    {
                                      Yards = yardlist
                                    })
        , response =>
            {
              if (response.Success)
              {
                // YardList is not cleared here, so valid yards are added after whatever it already
                // holds.
                foreach (var item in response.ValidYards)
                {
                  var yard = new YardListDataViewModel();
                  // Mapper.Map copies values from the service item onto the new view model.
                  CODE.Framework.Core.Utilities.Mapper.Map(item, yard);
                  YardList.Add(yard);
                }
                // Selects the yard whose Id matches YardOptions.YardId. If no valid yard matches,
                // SelectedYard becomes null.
                SelectedYard = YardList.FirstOrDefault(yd => yd.Id == YardOptions.YardId);

              }
              else
              {
                MessageBoxHelper.ShowError(response.FailureInformation);
              }
            }
        , this);
    }
    #endregion

    #region Frame work theses functions listent on to change events
    /// <summary>
    /// Each lookup method in this region follows the same pattern: attach a ViewClosed handler,
    /// find the parameter of the matching control type, and open the lookup view. The parameter's
    /// AvailableOptions are passed only when it has at least one. Otherwise the view is opened with
    /// no arguments.
    /// </summary>
    private void GetAccountManager()
    {
      var results = new ViewResultEventSinks();
      results.ViewClosed += GetAccountManagerResults;
      var selectedOption = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickAccountManager);
      if (selectedOption != null && selectedOption.AvailableOptions.Any())
        Controller.Action("Shared", "AccountManagerLookup", new { availableOptions = selectedOption.AvailableOptions }, results);
      else
      Controller.Action("Shared", "AccountManagerLookup", null, results);
    }

    /// <summary>
    /// Ignores a closed view whose model is not the expected type, was cancelled or reports
    /// failure. Otherwise it forwards the selection under the PickAccountManager control type.
    /// </summary>
    private void GetAccountManagerResults(object sender, ViewResultEventArgs args)
    {
      var result = args.ViewResult.Model as AccountManagerLookupViewModel;
      if (result == null || result.IsCancel || !result.Success)
        return;
      OnPropertyChanged(ReportParameterControlTypes.PickAccountManager, result.SelectedAccountManager);
    }

    /// <summary>
    /// Same lookup pattern as GetAccountManager, for customer industry.
    /// </summary>
    private void GetCustomerIndustry()
    {
      var results = new ViewResultEventSinks();
      results.ViewClosed += GetCustomerIndustryResults;
      var selectedOption = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickCustomerIndustry);
      if (selectedOption != null && selectedOption.AvailableOptions.Any())
        Controller.Action("Shared", "CustomerIndustryLookup", new { availableOptions = selectedOption.AvailableOptions }, results);
      else
      Controller.Action("Shared", "CustomerIndustryLookup", null, results);
    }

    /// <summary>
    /// Forwards the chosen industry only from a successful, uncancelled lookup.
    /// </summary>
    private void GetCustomerIndustryResults(object sender, ViewResultEventArgs args)
    {
      var result = args.ViewResult.Model as CustomerIndustryLookupViewModel;
      if (result == null || result.IsCancel || !result.Success)
        return;
      OnPropertyChanged(ReportParameterControlTypes.PickCustomerIndustry, result.SelectedCustomerIndustry);
    }

    /// <summary>
    /// Same lookup pattern, for the CommodityGroup control type.
    /// </summary>
    private void GetCommodityGroup()
    {
      var results = new ViewResultEventSinks();
      results.ViewClosed += GetCommodityGroupResults;
      var selectedOption = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.CommodityGroup);
      if (selectedOption != null && selectedOption.AvailableOptions.Any())
        Controller.Action("Shared", "CommodityGroupLookup", new { availableOptions = selectedOption.AvailableOptions }, results);
      else
        Controller.Action("Shared", "CommodityGroupLookup", null, results);
    }

    /// <summary>
    /// Forwards the selected commodity group under CommodityGroup.
    /// </summary>
    private void GetCommodityGroupResults(object sender, ViewResultEventArgs args)
    {
      var result = args.ViewResult.Model as CommodityGroupLookupViewModel;
      if (result == null || result.IsCancel || !result.Success)
        return;
      OnPropertyChanged(ReportParameterControlTypes.CommodityGroup, result.SelectedCommodityGroup);
    }

    /// <summary>
    /// Same lookup pattern, for account type.
    /// </summary>
    private void GetAccountType()
    {
      var results = new ViewResultEventSinks();
      results.ViewClosed += GetAccountTypeResults;
      var selectedOption = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickAccountType);
      if (selectedOption != null && selectedOption.AvailableOptions.Any())
        Controller.Action("Shared", "AccountTypeLookup", new { availableOptions = selectedOption.AvailableOptions }, results);
      else
      Controller.Action("Shared", "AccountTypeLookup", null, results);
    }

    /// <summary>
    /// Forwards the selected account type under PickAccountType.
    /// </summary>
    private void GetAccountTypeResults(object sender, ViewResultEventArgs args)
    {
      var result = args.ViewResult.Model as AccountTypeLookupViewModel;
      if (result == null || result.IsCancel || !result.Success)
        return;
      OnPropertyChanged(ReportParameterControlTypes.PickAccountType, result.SelectedAccountType);
    }

    #region private static GetYardListResponse GetYardList(GetYardListRequest request)

    /// <summary>
    /// Blocking wrapper used by GetAllYards.
    /// </summary>
    private static GetYardListResponse GetYardList(
      GetYardListRequest request)
    {
      var serviceHelper = new ServiceHelper();
      var response =
        serviceHelper.Call<IBackOfficeService>(service =>
          service.GetYardList(request)) as GetYardListResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
      return response;
    }

    #endregion

    #region private void GetAllYards()

    /// <summary>
    /// Runs synchronously. It requests the yard list with an empty request and adds each yard Id as
    /// an option on the parameter named yardselection, matched case-insensitively.
    /// </summary>
    private void GetAllYards()
    {
      var response = GetYardList(new GetYardListRequest());

      if (response.Success)
      {
        var drawerType = Parameters.FirstOrDefault(t => string.Equals(t.ParameterName,

            "yardselection", StringComparison.OrdinalIgnoreCase));
        // Options are appended without clearing, and nothing is added if no parameter has that
        // name.
        if (drawerType != null)
          foreach (var item in response.Yards)
            drawerType.AvailableOptions.Add(new ReportParameterOptionViewModel { GuidValue = item.Id });
      }
      else
      {
        // On failure, the service message is shown and no options are added.
        MessageBoxHelper.ShowError(response.FailureInformation);
      }
    }
    #endregion

    /// <summary>
    /// Unlike the shared lookups above, the current _yards are always passed, so the checking
    /// account lookup has the yard selection even when there are no available options.
    /// </summary>
    private void GetCheckingAccounts()
    {
      var results = new ViewResultEventSinks();
      results.ViewClosed += GetCheckingAccountsResults;

      var selectedOption = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickCheckAccount);
      if (selectedOption != null && selectedOption.AvailableOptions.Any())
        Controller.Action("Shared", "CheckingAccountLookupMultiSelect", new { yards = _yards, availableOptions = selectedOption.AvailableOptions }, results);
      else
        Controller.Action("Shared", "CheckingAccountLookupMultiSelect", new { yards = _yards }, results);
    }

    /// <summary>
    /// Opens the multi-select customer lookup from the Customer controller, passing available
    /// options when the PickCustomer parameter has any.
    /// </summary>
    private void GetCustomer()
    {
      var results = new ViewResultEventSinks();
      results.ViewClosed += GetCustomerResults;

      var selectedOption = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickCustomer);
      if (selectedOption != null && selectedOption.AvailableOptions.Any())
        Controller.Action("Customer", "CustomerLookupMultiSelect", new { availableOptions = selectedOption.AvailableOptions }, results);
      else
        Controller.Action("Customer", "CustomerLookupMultiSelect", null, results);
    }

    /// <summary>
    /// Forwards SelectedCustomers, the whole multi-select result, under PickCustomer.
    /// </summary>
    private void GetCustomerResults(object sender, ViewResultEventArgs args)
    {
      var result = args.ViewResult.Model as CustomerLookupMultiSelectViewModel;
      if (result == null || result.IsCancel || !result.Success)
        return;
      OnPropertyChanged(ReportParameterControlTypes.PickCustomer, result.SelectedCustomers);
    }


    /// <summary>
    /// Like GetCheckingAccounts, it always passes _yards, so the drawer lookup has the current yard
    /// selection.
    /// </summary>
    private void GetDrawers()
    {
      var results = new ViewResultEventSinks();
      results.ViewClosed += GetDrawersResults;

      var selectedOption = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickDrawer);
      if (selectedOption != null && selectedOption.AvailableOptions.Any())
        Controller.Action("Shared", "DrawerLookupMultiSelect", new { yards = _yards, availableOptions = selectedOption.AvailableOptions }, results);
      else
        Controller.Action("Shared", "DrawerLookupMultiSelect", new { yards = _yards }, results);
    }

    /// <summary>
    /// The multi-select drawer view's model is read as DrawerLookupViewModel. Any other model type
    /// is ignored.
    /// </summary>
    private void GetDrawersResults(object sender, ViewResultEventArgs args)
    {
      var result = args.ViewResult.Model as DrawerLookupViewModel;
      if (result == null || result.IsCancel || !result.Success)
        return;
      OnPropertyChanged(ReportParameterControlTypes.PickDrawer, result.SelectedDrawers);
    }

    /// <summary>
    /// Forwards the selected checking accounts under PickCheckAccount after the same cancel and
    /// success checks.
    /// </summary>
    private void GetCheckingAccountsResults(object sender, ViewResultEventArgs args)
    {
      var result = args.ViewResult.Model as CheckingAccountLookupViewModel;
      if (result == null || result.IsCancel || !result.Success)
        return;
      OnPropertyChanged(ReportParameterControlTypes.PickCheckAccount, result.SelectedCheckingAccounts);
    }
    #endregion
  }
}
