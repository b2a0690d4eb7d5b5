/*
 * Lets the user link a workstation (client registry entry) to the settings record whose Guid is
 * passed in. Construction stores that id, registers the assign and cancel actions, then asks the
 * service which workstations already use that settings id. Show-all and search refill the
 * available list from RegistryHelper and drop any entry whose Id is among the assigned ones, so
 * AssignedWorkstations must be loaded before either runs. Assigning updates the registry entry's
 * settings id through the service, reloads local settings when needed, then closes the view.
 */
#region

using System;

using CODE.Framework.Wpf.Mvvm;

using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings
{
  public class AssignWorkstationViewModel : SearchViewModel
  {
    #region Properties

    /// <summary>
    /// Order matters: Initialize creates the model that LoadData's request and the action handlers
    /// read.
    /// </summary>
    public AssignWorkstationViewModel(Guid id) : base(AutoCompleteType.Workstation, false)
    {
      Initialize(id);
      LoadActions();
      LoadData();
    }

    public AssignWorkstationModel AssignWorkstationModel { get; set; }

    #endregion

    #region Overrides of SearchViewModel

    internal override void ShowAll()
    {
      AssignWorkstationModel.AvailableWorkstations.Clear();
      // An empty search string is passed to get every registry entry before assigned ones are
      // filtered out.
      var list = RegistryHelper.GetBasicClientRegistryList("");
      foreach (var clientRegistry in AssignWorkstationModel.AssignedWorkstations)
      {
        // RemoveAll matches by Id, so duplicates go too; e.g. 5 entries with 2 assigned leave 3.
        list.RemoveAll(c => c.Id == clientRegistry.Id);
      }
      // Fills the observable collection cleared above, so the bound list updates in place.
      list.ConvertEnumerableToObservable(AssignWorkstationModel.AvailableWorkstations);
    }

    /// <summary>
    /// Left empty, so a parent-level show-all has no effect in this view.
    /// </summary>
    internal override void ShowAllParent()
    {
    }

    internal override void TriggerSearch()
    {
      AssignWorkstationModel.AvailableWorkstations.Clear();
      // Same filtering as ShowAll, but the registry list is narrowed by the user's SearchString.
      var list = RegistryHelper.GetBasicClientRegistryList(SearchString);
      foreach (var clientRegistry in AssignWorkstationModel.AssignedWorkstations)
      {
        list.RemoveAll(c => c.Id == clientRegistry.Id);
      }
      list.ConvertEnumerableToObservable(AssignWorkstationModel.AvailableWorkstations);
    }

    #endregion

    #region Methods

    private static GetBasicClientRegistryListBySettingsIdResponse GetBasicClientRegistryListBySettingsId(GetBasicClientRegistryListBySettingsIdRequest request)
    {
      // A null result, or a result of another type that fails the cast, is swapped for
      // PopulateNullResponse's object, so callers always get a response to test Success on.
      var result = new ServiceHelper().Call(s => s.GetBasicClientRegistryListBySettingsId(request), false) as GetBasicClientRegistryListBySettingsIdResponse;
      if (result == null)
        result = ServiceHelper.PopulateNullResponse<GetBasicClientRegistryListBySettingsIdResponse>();
      return result;
    }

    private static UpdateClientRegistrySettingsIdResponse UpdateClientRegistrySettingsId(UpdateClientRegistrySettingsIdRequest request)
    {
      var result = new ServiceHelper().Call(s => s.UpdateClientRegistrySettingsId(request), false) as UpdateClientRegistrySettingsIdResponse;
      if (result == null)
        result = ServiceHelper.PopulateNullResponse<UpdateClientRegistrySettingsIdResponse>();
      return result;
    }

    private void AssignSelectedWorkstation()
    {
      // Nothing happens when no workstation is selected.
      if (AssignWorkstationModel.SelectedWorkstation != null)
      {
        var response = UpdateClientRegistrySettingsId(new UpdateClientRegistrySettingsIdRequest { ClientRegistryId = AssignWorkstationModel.SelectedWorkstation.Id, SettingsId = AssignWorkstationModel.SettingsId });
        if (response.Success)
        {
          // Because of the finally block, the success message still shows and the view still
          // closes even if reloading local settings throws.
          try
          {
            var allSettings = RegistryHelper.GetClientRegistry();
            if (allSettings != null)
            {
              // Local settings are reloaded only when the reassigned entry is the one
              // GetClientRegistry returns, since its settings id has just changed.
              if (allSettings.Id == AssignWorkstationModel.SelectedWorkstation.Id)
              {
                ComputerSettings.LoadSettings(true);
              }
            }
          }
          finally
          {
            StatusMessageHelper.Show("Successfully assigned workstation");
            Controller.CloseViewForModel(this);
          }
        }
        else
          StatusMessageHelper.Show(response.FailureInformation);
      }
    }

    private void GetAssignedWorkstationsBySettingsId()
    {
      var response = GetBasicClientRegistryListBySettingsId(new GetBasicClientRegistryListBySettingsIdRequest { SettingsId = AssignWorkstationModel.SettingsId });
      if (response.Success)
      {
        // On a failed call the assigned list keeps its previous value.
        AssignWorkstationModel.AssignedWorkstations = response.BasicClientRegistryInformationList;
      }
    }

    private void Initialize(Guid id)
    {
      AssignWorkstationModel = new AssignWorkstationModel { SettingsId = id };
    }

    private void LoadActions()
    {
      // Both actions work on this view model; cancel closes the view without calling the service.
      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.LocalComputer_ImageButtonAssignWorkstationLabel), false, (s, a) =>
      {
        AssignSelectedWorkstation();
      }));

      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.LocalComputer_ImageButtonAssignWorkstationCancelLabel), false
                                 , (s, a) =>
                                 {
                                   Controller.CloseViewForModel(this);
                                 }
                                 , null
                                 , ""
                                 , ""
                                 , ""
                                 , 0
                                 , false
                                 , false
                                 , ViewActionSignificance.Normal
                                 , null
                                 , "CODE.Framework-Icon-ClosePane"));
    }

    private void LoadData()
    {
      // Only the assigned list is fetched here; the available list fills when ShowAll or
      // TriggerSearch runs.
      GetAssignedWorkstationsBySettingsId();
    }

    #endregion
  }
}
