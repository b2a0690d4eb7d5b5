/*
 * Runs a paged search of one customer's tickets for association with a shipment. Each returned
 * ticket head and its items become tiles in TicketHeadCollection. ShowAll and TriggerSearch reset
 * the page to 1 and call NextPage, which sends the request through AsyncWorker. On success it
 * clears the list for page 1, appends the tiles and advances the page, and NextPageCommand loads
 * further pages. Construction loads the first page through ShowAll. The Ok and Cancel actions
 * close the view, and Cancel also sets IsCancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentToTicketAssociationTicketSearchViewModel : SearchViewModel
  {
    #region Fields
    /// <summary>
    /// The next page to request; it starts at 0 as a field default, but construction resets it to 1
    /// through ShowAll before any request is sent.
    /// </summary>
    private short _page;

    /// <summary>
    /// Number of tickets asked for per page.
    /// </summary>
    private const short TAKE = 30;
    #endregion

    #region Properties
    public Guid CustomerId { get; set; }

    public ViewActionLite NextPageCommand { get; set; }
    /// <summary>
    /// Set true in this class only by the Cancel action, so after the view closes a caller can tell
    /// Cancel from Ok.
    /// </summary>
    public bool IsCancel { get; set; }

    public bool IsShowAll { get; set; }

    public ICollection<ShipmentTicketHeadTicketTile> TicketHeadCollection { get; set; }

    public ICollection<ShipmentTicketHeadTicketTile> SelectedTicketHeadCollection { get; set; }
    #endregion

    #region Constructor and Initialization
    public ShipmentToTicketAssociationTicketSearchViewModel(Guid customerId) : base(AutoCompleteType.CustomerTicket, false)
    {
      Initialize(customerId);
      LoadActions();
      LoadTickets();
    }

    private void Initialize(Guid customerId)
    {
      CustomerId = customerId;
      TicketHeadCollection = new ObservableCollection<ShipmentTicketHeadTicketTile>();
      SelectedTicketHeadCollection = new Collection<ShipmentTicketHeadTicketTile>();
    }

    private void LoadActions()
    {
      Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false, (a, o) =>
      {
        CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
      }));
      Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
      {
        IsCancel = true;
        CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
      }));

      NextPageCommand = new ViewActionLite(o =>
      {
        NextPage();
      });

    }

    private void LoadTickets()
    {
      ShowAll();
    }
    #endregion

    #region GUI Methods
    public void NextPage()
    {
      // Yard ids are read before the async work starts; with none selected the search falls back
      // to the single yard from YardOptions.
      var yards = SelectedYardCollection.Select(s => s.Id).ToList();
      if (!yards.Any())
        yards.Add(YardOptions.YardId);

      CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() =>
      {
        var request = new GetCustomerTicketsRequest
        {
          CustomerId = CustomerId,
          Page = _page,
          Take = TAKE,
          YardIdCollection = yards,
          IsShowAll = IsShowAll,
          SearchTerm = SearchString,
          IsForShipmentAssociation = true
        };

        return GetCustomerTickets(request);
      },
      response =>
      {
        // On failure _page is not advanced, so the next call asks for the same page again.
        if (!response.Success)
        {
          Classes.Helpers.StatusMessageHelper.Show(response.FailureInformation,
            CODE.Framework.Wpf.Mvvm.ApplicationStatus.Information);
          return;
        }

        // Only page 1 replaces the list, and later pages append. For example, ShowAll requests
        // page 1, clears the list and adds up to 30 tiles, leaving _page at 2. The next
        // NextPageCommand then appends page 2.
        if (_page == 1)
          TicketHeadCollection.Clear();

        foreach (var th in response.TicketHeadCollection)
        {
          // Each ticket item is converted and added to its head's tile, so every tile carries the
          // items returned with its ticket.
          var tile = th.ConvertToType<BasicTicketHeadInformation, ShipmentTicketHeadTicketTile>();
          foreach (var ti in th.TicketItemCollection)
          {
            var tit = ti.ConvertToType<TicketItemInformation, ShipmentTicketHeadTicketItemTile>();
            tile.TicketItemCollection.Add(tit);
          }
          TicketHeadCollection.Add(tile);
        }
        _page++;
      },
      this);
    }
    #endregion

    #region Helper Methods
    internal override void TriggerSearch()
    {
      // TriggerSearch keeps the current SearchString and turns IsShowAll off, while ShowAll clears
      // the search text and turns it on; both restart at page 1 so the first response replaces the
      // list.
      _page = 1;
      IsShowAll = false;
      NextPage();
    }

    internal override void ShowAll()
    {
      _page = 1;
      SearchString = string.Empty;
      IsShowAll = true;
      NextPage();
    }

    internal override void ShowAllParent()
    {
    }

    private static GetCustomerTicketsResponse GetCustomerTickets(GetCustomerTicketsRequest request)
    {
      GetCustomerTicketsResponse response;
      response = new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerTickets(request),
        false) as GetCustomerTicketsResponse;

      return response ?? ServiceHelper.PopulateNullResponse<GetCustomerTicketsResponse>();
    }
    #endregion
  }
}
