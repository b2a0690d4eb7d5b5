/*
 * Edits one server registry entry and the clients registered to it. The constructor that takes a
 * ServerRegistryInformation stores it on EditServerModel, then starts two background loads: the
 * server's clients, and the replicated-environment system variable. Each service call goes through
 * a private wrapper that calls IBackOfficeService through ServiceHelper and returns
 * PopulateNullResponse's result in place of null. User actions (remove client, save, assign yards,
 * view printers) run their service work through AsyncWorker and report outcomes with
 * StatusMessageHelper. EditServerModel raises Alert events that make this view model re-check
 * which actions are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
  public class EditServerViewModel : ViewModel
  {
    public EditServerViewModel()
    {
      // Initialize must run before LoadActions. The Remove and Save actions take their captions
      // from EditServerLabels, and Remove's enabled check reads EditServerModel, so with the order
      // swapped both would still be null.
      Initialize();
      LoadActions();
    }

    /// <summary>
    /// Chaining to the parameterless constructor creates EditServerModel before it is assigned. The
    /// server information has to be set before LoadData, because both loads read its Id.
    /// </summary>
    public EditServerViewModel(ServerRegistryInformation serverRegistryInformation)
      : this()
    {
      EditServerModel.ServerRegistryInformation = serverRegistryInformation;
      LoadData();
    }

    public EditServerLabels EditServerLabels { get; set; }

    public EditServerModel EditServerModel { get; set; }

    public ViewAction ViewClientPrintersCommand { get; set; }

    public ViewAction AssignYardsCommand { get; set; }

    private GetClientRegistryListByServerIdResponse GetClientRegistryListByServerId(
      GetClientRegistryListByServerIdRequest request)
    {
      // The "as" cast yields null both for a null result and for a response of another type, and
      // either case is replaced by the PopulateNullResponse object. Every wrapper below follows
      // this same pattern.
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetClientRegistryListByServerId(request), false) as
        GetClientRegistryListByServerIdResponse) ?? ServiceHelper.PopulateNullResponse<GetClientRegistryListByServerIdResponse>();
    }

    private GetSystemVariableResponse GetSystemVariable(GetSystemVariableRequest request)
    {
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetSystemVariable(request),
        false) as GetSystemVariableResponse) ?? ServiceHelper.PopulateNullResponse<GetSystemVariableResponse>();
    }

    private void Initialize()
    {
      EditServerModel = new EditServerModel();
      // The model raises Alert when its state affects which actions are available.
      // OnEditServerModelAlert turns that into an action refresh.
      EditServerModel.Alert += OnEditServerModelAlert;

      EditServerLabels = new EditServerLabels();
    }

    private void LoadActions()
    {
      // These two commands are kept as properties rather than added to Actions, so they are
      // reached through the properties, not the action list.
      ViewClientPrintersCommand = new ViewAction("", false, (action, param) => ViewClientPrinters());
      AssignYardsCommand = new ViewAction("", false, (action, param) => { LoadAssignYards(); });

      // Remove is enabled only while EditServerModel reports a selected client. That check runs
      // again whenever InvalidateAllActions is called after an ActionsEnabledDisabled alert.
      Actions.Add(new ViewAction(EditServerLabels.Remove, false, (action, param) => RemoveClientCommand(),
        (action, p) => EditServerModel.IsClientSelected, "", "", "", 0, false, false,
        ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Discard"));
      Actions.Add(new ViewAction(EditServerLabels.Save, false, (action, param) => Save(), null, "", "", "", 0, false,
        false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));
      Actions.Add(new CloseCurrentViewAction(this, "Close", true));
    }

    private void LoadAssignYards()
    {
      // First fetches the server's current yard links in the background, then opens the
      // multi-select yard lookup prefilled with those yards. If the fetch fails, no lookup opens
      // and no message is shown.
      AsyncWorker.Execute(() =>
        GetServerRegistryYardXLink(new GetServerRegistryYardXLinkRequest()
        {
          ServerRegistryId = EditServerModel.ServerRegistryInformation.Id
        }),
        response =>
        {
          if (response.Success)
          {
            var listBoxYardSource = response.ServerRegistryYardXLinkInformation.Select(registry => registry.YardInformation);

            var viewResultEventSinks = new ViewResultEventSinks();
            // The close handler is attached before the view opens, so the user's selection is
            // saved when the lookup closes.
            viewResultEventSinks.ViewClosed += UpdateServerRegistryYardXLink;

            Controller.Action("Yard", "YardLookupMultiSelect",
              new
              {
                yardList = listBoxYardSource.ConvertToObservableType<YardInformation,
                  FenlaRa.Client.BackOffice.Wpf.Models.Shared.YardListDataViewModel>()
              }, viewResultEventSinks);
          }
        });
    }

    private void UpdateServerRegistryYardXLink(object sender, ViewResultEventArgs e)
    {
      var load = e.ViewResult.Model as Yard.YardLookupMultiSelectViewModel;

      // A cancelled lookup or a null selection sends nothing, and the existing links stay as they
      // are. A non-null empty selection still sends an empty YardIdList.
      if (load != null && !load.IsCancel && load.SelectedYards != null)
      {
        AsyncWorker.Execute(() => UpdateServerRegistryYardXLink(new UpdateServerRegistryYardXLinkRequest()
        {
          ServerRegistryId = EditServerModel.ServerRegistryInformation.Id,
          YardIdList =
            load.SelectedYards.Select(yard => yard.Id).ToList()
        }),
          response =>
          {
            if (response.Success)
            {
              StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SaveSuccessful));
            }
            else
            {
              StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            }
          });
      }
    }

    private UpdateServerRegistryYardXLinkResponse UpdateServerRegistryYardXLink(
      UpdateServerRegistryYardXLinkRequest request)
    {
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateServerRegistryYardXLink(request),
        false) as UpdateServerRegistryYardXLinkResponse) ?? ServiceHelper.PopulateNullResponse<UpdateServerRegistryYardXLinkResponse>();
    }

    private GetServerRegistryYardXLinkResponse GetServerRegistryYardXLink(GetServerRegistryYardXLinkRequest request)
    {
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetServerRegistryYardXLink(request),
        false) as GetServerRegistryYardXLinkResponse) ?? ServiceHelper.PopulateNullResponse<GetServerRegistryYardXLinkResponse>();
    }

    private void LoadClients()
    {
      AsyncWorker.Execute(() =>
          GetClientRegistryListByServerId(new GetClientRegistryListByServerIdRequest()
          {
            ServerId = EditServerModel.ServerRegistryInformation.Id
          }),
        response =>
        {
          // On failure the existing client tiles are left as they were.
          if (response.Success)
          {
            SetClients(response.ClientRegistryInformationList);
          }
        });
    }

    private void LoadData()
    {
      LoadClients();
      LoadIsReplicatedEnvironment();
    }

    private void LoadIsReplicatedEnvironment()
    {
      AsyncWorker.Execute(() =>
          GetSystemVariable(new GetSystemVariableRequest()
          {
            VariableType = (int)SystemVariableType.Is_Replicated_Environment
          }),
        response =>
        {
          if (response.Success)
          {
            SetIsReplicatedEnvironment(response.SystemVariable);
          }
        });
    }

    private void OnEditServerModelAlert(object sender, AlertEventArgs e)
    {
      switch (e.AlertType)
      {
        case AlertType.ActionsEnabledDisabled:
          // Only ActionsEnabledDisabled is handled; every other alert type is ignored.
          InvalidateAllActions();
          break;
      }
    }

    private void RemoveClient()
    {
      AsyncWorker.Execute(() =>
          RemoveClientRegistry(new RemoveClientRegistryRequest()
          {
            ClientId = EditServerModel.SelectedClientTile.Id
          }),
        response =>
        {
          if (response.Success)
          {
            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SaveSuccessful));

            // The tile is dropped from the local list only after the service confirms the removal,
            // so a failed call leaves the list unchanged.
            RemoveClientTile(EditServerModel.SelectedClientTile.Id);

            // The selection is cleared after its tile has been removed.
            EditServerModel.SelectedClientTile = null;
          }
          else
          {
            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
          }
        });
    }

    private void RemoveClientCommand()
    {
      MessageBoxHelper.ShowQuestion("Are you sure you want to remove this client?", Helper.GetTextOptionsText(TextBindingName.RemoveConfirmationTitle),
        MessageBoxButtons.YesNoCancel, m =>
        {
          // Only Yes proceeds; No and Cancel both close the question without any change.
          if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
          {
            RemoveClient();
          }
        });
    }

    private RemoveClientRegistryResponse RemoveClientRegistry(RemoveClientRegistryRequest request)
    {
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.RemoveClientRegistry(request),
        false) as RemoveClientRegistryResponse) ?? ServiceHelper.PopulateNullResponse<RemoveClientRegistryResponse>();
    }

    private void RemoveClientTile(Guid clientId)
    {
      // An Id with no matching tile leaves the collection untouched.
      var clientTile = EditServerModel.ClientTiles.FirstOrDefault(c => c.Id == clientId);
      if (clientTile != null)
      {
        EditServerModel.ClientTiles.Remove(clientTile);
      }
    }

    private void Save()
    {
      // The tiles are converted into request objects here, before the background work starts.
      var clientRegistryInformationList = EditServerModel.ClientTiles.ConvertListType<ClientTile, ClientRegistryInformation>();

      // Two work delegates run: the server update and the per-client loop. The callback then gets
      // both results. If both fail, only the server failure is shown. For example, r1.Success true
      // with r2 false shows the generic client-update message.
      AsyncWorker.Execute(() => UpdateServerInformation(new UpdateServerRegistryRequest()
      {
        ServerRegistryInformation = EditServerModel.ServerRegistryInformation
      }), () => UpdateClientRegistry(clientRegistryInformationList),
        (r1, r2) =>
        {
          if (r1.Success && r2)
          {
            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SaveSuccessful));
          }
          else if (!r1.Success)
          {
            StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Error);
          }
          else if (!r2)
          {
            StatusMessageHelper.Show("An error occurred while updating clients. Some information may not have been saved.", ApplicationStatus.Error);
          }
        }, this);
    }

    private void SetClients(IEnumerable<ClientRegistryInformation> clientRegistryInformationList)
    {
      var clientTiles = clientRegistryInformationList.ConvertToObservableType<ClientRegistryInformation, ClientTile>();

      EditServerModel.ClientTiles.Clear();
      // The old collection is emptied before the property is pointed at the newly built
      // collection.
      EditServerModel.ClientTiles = clientTiles;
    }

    private void SetIsReplicatedEnvironment(SystemVariablesInformation systemVariablesInformation)
    {
      if (systemVariablesInformation != null)
      {
        bool flag;
        // bool.TryParse accepts "true" or "false" in any letter case, with surrounding whitespace.
        // A value such as "1" fails to parse and leaves IsReplicatedEnvironment unchanged.
        if (bool.TryParse(systemVariablesInformation.Value, out flag))
        {
          EditServerModel.IsReplicatedEnvironment = flag;
        }
      }
    }

    private bool UpdateClientRegistry(IEnumerable<ClientRegistryInformation> clientRegistryInformationList)
    {
      var returnValue = true;
      // One service request is sent per client, and the loop keeps going after a failure, so later
      // clients are still sent. It returns false if any request failed, and true for an empty
      // list.
      foreach (var clientRegistryInformation in clientRegistryInformationList)
      {
        var result = UpdateClientRegistry(new UpdateClientRegistryRequest()
        {
          ClientRegistryInformation = clientRegistryInformation
        });
        if (!result.Success)
        {
          returnValue = false;
        }
      }

      return returnValue;
    }

    private UpdateClientRegistryResponse UpdateClientRegistry(UpdateClientRegistryRequest request)
    {
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateClientRegistry(request), false) as
        UpdateClientRegistryResponse) ?? ServiceHelper.PopulateNullResponse<UpdateClientRegistryResponse>();
    }

    private UpdateServerRegistryResponse UpdateServerInformation(UpdateServerRegistryRequest request)
    {
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateServerRegistry(request), false) as
        UpdateServerRegistryResponse) ?? ServiceHelper.PopulateNullResponse<UpdateServerRegistryResponse>();
    }

    private void ViewClientPrinters()
    {
      // When no client is selected the command does nothing, because the navigation needs the
      // selected tile's Id.
      if (EditServerModel.IsClientSelected)
      {
        Controller.Action("Admin", "ClientPrinters",
          new { clientId = EditServerModel.SelectedClientTile.Id });
      }
    }
  }
}
