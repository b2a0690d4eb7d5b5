/*
 * Links tickets to a shipment and unlinks them. It does this by moving ticket tiles between the
 * model's assignable list (TicketCollection) and its associated list (AssociatedTicketCollection).
 * On construction, four fetch/handler pairs load the customer, the shipment head, the assignable
 * tickets and the associated tickets. Each tile is wired so its Add and Remove alerts reach
 * OnAlert, which asks the service to create or delete the shipment-ticket link. Only after the
 * service reports success is the tile moved between the two lists. A ticket search view can also
 * feed selected tickets into the same add path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentToTicketAssociationViewModel : ViewModel, IViewModelExtended
  {

    public bool IsCancel { get; set; }
    public ShipmentToTicketAssociationModel Model { get; set; }
    public ShipmentToTicketAssociationLabels Labels { get; set; }

    public ViewAction SearchTicketsCommand { get; set; }

    /// <summary>
    /// Model must exist before BuildLoadCollection, because the fetch methods it registers read
    /// Model when they run.
    /// </summary>
    private ShipmentToTicketAssociationViewModel()
    {
      Model = new ShipmentToTicketAssociationModel();
      Labels = new ShipmentToTicketAssociationLabels();
      BuildLoadCollection();
    }

    /// <summary>
    /// The ids are set before LoadNext because each fetch builds its request from Model.CustomerId
    /// and Model.ShipmentHeadId. If loading started first, the requests would carry empty Guids.
    /// </summary>
    public ShipmentToTicketAssociationViewModel(Guid shipmentHeadId, Guid customerId)
      : this()
    {
      Model.ShipmentHeadId = shipmentHeadId;
      Model.CustomerId = customerId;
      LoadActions();
      LoadNext();
    }

    /// <summary>
    /// Holds the fetch/handler pairs that LoadNext walks; it is built once in the private
    /// constructor.
    /// </summary>
    private ICollection<AsyncLoadProcessInformation> _loadCollection;

    private void BuildLoadCollection()
    {

      var collection = new List<AsyncLoadProcessInformation>
                         {
                             new AsyncLoadProcessInformation(GetCustomer, SetCustomer),
                             new AsyncLoadProcessInformation(GetShipmentHead, SetShipmentHead),
                             new AsyncLoadProcessInformation(GetTicketsAssignableToShipment, SetTicketsAssignableToShipment),
                             new AsyncLoadProcessInformation(GetAssociatedTickets, SetAssociatedTickets),
                           
                         };

      // The list is copied into a new List, so _loadCollection does not share the initializer's
      // instance.
      _loadCollection = new List<AsyncLoadProcessInformation>(collection);
    }

    /// <summary>
    /// Hands every pair to AsyncWorker.Execute in list order. The handler runs only when a response
    /// arrives that is non-null and successful, so a failed load leaves its part of Model unchanged
    /// and shows no message.
    /// </summary>
    private void LoadNext()
    {
      foreach (var process in _loadCollection)
      {
        // Gives each callback its own reference to the pair it belongs to.
        var process1 = process;
        AsyncWorker.Execute(process1.AsyncAction, response =>
                                                    {
                                                      if (response != null && response.Success)
                                                      {
                                                        if (process1.ResponseAction != null)
                                                        {
                                                          process1.ResponseAction(response);
                                                        }
                                                      }
                                                    }, this);
      }
    }

    /// <summary>
    /// The Close action closes this view through the controller and is always enabled.
    /// SearchTicketsCommand is exposed as a property rather than added to Actions.
    /// </summary>
    private void LoadActions()
    {
      //add close command
      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), (a, o) => true, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-ClosePane", "", "", 10000));

      //search tickets command (ViewAction)
      SearchTicketsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ReSearch), false, (a, o) => SearchTickets(), null, "", "", "");

    }

    /// <summary>
    /// Opens the ticket search view filtered by this customer. The ViewClosed sink brings the
    /// user's choice back to SearchTicketsClosed.
    /// </summary>
    private void SearchTickets()
    {
      //show
      ViewResultEventSinks eventSinks = new ViewResultEventSinks();
      eventSinks.ViewClosed += SearchTicketsClosed;
      Controller.Action("Shipping", "ShipmentToTicketAssociationTicketSearch", new { customerId = Model.CustomerId }, eventSinks);
    }

    /// <summary>
    /// Nothing happens if the closed view's model is not a search view model or was cancelled.
    /// Otherwise, each selected ticket is linked one by one through the item overload of
    /// AddTicketToShipment.
    /// </summary>
    private void SearchTicketsClosed(object sender, ViewResultEventArgs e)
    {
      var viewModel = e.ViewResult.Model as ShipmentToTicketAssociationTicketSearchViewModel;
      if (viewModel == null || viewModel.IsCancel) return;
      foreach (var item in viewModel.SelectedTicketHeadCollection)
      {
        AddTicketToShipment(item);
      }
    }

    #region async workers

    public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse GetCustomer()
    {
      var request = new GetBasicCustomerInformationRequest
      {
        CustomerId = Model.CustomerId,
      };

      var response = ShipmentToTicketAssociationServices.GetBasicCustomerInformation(request);
      return response;
    }

    /// <summary>
    /// The type check returns early when the response is not a customer response, even though
    /// LoadNext already filtered on Success.
    /// </summary>
    public void SetCustomer(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse response)
    {
      var getCustomerResponse = response as GetBasicCustomerInformationResponse;
      if (getCustomerResponse == null || !getCustomerResponse.Success) return;
      Model.Customer = getCustomerResponse.BasicCustomerInformation;
    }

    public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse GetShipmentHead()
    {
      // The request also sets SkipSessionValidation; the shipment is fetched by
      // Model.ShipmentHeadId.
      var request = new GetShipmentRequest
      {
        Id = Model.ShipmentHeadId,
        SkipSessionValidation = true,
      };

      var response = ShipmentToTicketAssociationServices.GetShipment(request);
      return response;
    }

    /// <summary>
    /// Converts the shipment head and then each of its items separately. Items are appended to
    /// head.ShipmentItems before the head is assigned, so Model.ShipmentHead is only set once it is
    /// complete.
    /// </summary>
    public void SetShipmentHead(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse response)
    {
      var getShipmentResponse = response as GetShipmentResponse;
      if (getShipmentResponse == null || !getShipmentResponse.Success) return;
      var head = getShipmentResponse.Shipment.ConvertToType<ShipmentHeadInformation, ShipmentHeadDataModel>();
      foreach (var item in getShipmentResponse.Shipment.ShipmentItems)
      {
        var x = item.ConvertToType<ShipmentItemInformation, ShipmentItemDataModel>();
        head.ShipmentItems.Add(x);
      }
      Model.ShipmentHead = head;
    }

    public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse GetTicketsAssignableToShipment()
    {
      var request = new GetTicketsAssignableToShipmentRequest
      {
        CustomerId = Model.CustomerId,
        ShipmentHeadId = Model.ShipmentHeadId,

      };
      var response = ShipmentToTicketAssociationServices.GetTicketsAssignableToShipment(request);
      return response;
    }
    /// <summary>
    /// After merging, TicketCollection change is announced by name so bindings refresh.
    /// </summary>
    public void SetTicketsAssignableToShipment(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse response)
    {
      var getTicketsResponse = response as GetTicketsAssignableToShipmentResponse;
      if (getTicketsResponse == null || !getTicketsResponse.Success) return;
      AddToAssignableTicketsCollection(getTicketsResponse.TicketHeadCollection);
      Model.NotifyChanged("TicketCollection");
    }

    public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse GetAssociatedTickets()
    {
      var request = new GetTicketsAssociatedWithShipmentRequest
      {
        ShipmentHeadId = Model.ShipmentHeadId,
      };
      var response = ShipmentToTicketAssociationServices.GetTicketsAssociatedWithShipment(request);
      return response;
    }
    /// <summary>
    /// Same pattern as the assignable list, but it fills and announces AssociatedTicketCollection.
    /// </summary>
    public void SetAssociatedTickets(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse response)
    {
      var getTicketsResponse = response as GetTicketsAssociatedWithShipmentResponse;
      if (getTicketsResponse == null || !getTicketsResponse.Success) return;
      AddToAssociatedTicketsCollection(getTicketsResponse.TicketHeadCollection);
      Model.NotifyChanged("AssociatedTicketCollection");
    }

    /// <summary>
    /// Only sends the link request for this shipment and ticket; callers update the collections
    /// based on its result.
    /// </summary>
    public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse AddShipmentHeadTicketHeadXLink(Guid ticketHeadId)
    {
      var request = new AddShipmentHeadTicketHeadXLinkRequest
      {
        ShipmentHeadId = Model.ShipmentHeadId,
        TicketHeadId = ticketHeadId,
      };
      var response = ShipmentToTicketAssociationServices.AddShipmentHeadTicketHeadXLink(request);
      return response;
    }

    public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse DeleteShipmentHeadTicketHeadXLink(Guid ticketHeadId)
    {
      var request = new DeleteShipmentHeadTicketHeadXLinkRequest
      {
        ShipmentHeadId = Model.ShipmentHeadId,
        TicketHeadId = ticketHeadId,
      };
      var response = ShipmentToTicketAssociationServices.DeleteShipmentHeadTicketHeadXLink(request);
      return response;
    }

    #endregion


    /// <summary>
    /// Tickets whose Id is already in the associated list are skipped. Loading the same response
    /// twice, or one that repeats an Id, therefore adds no duplicate tiles.
    /// </summary>
    private void AddToAssociatedTicketsCollection(IEnumerable<BasicTicketHeadInformation> collection)
    {
      foreach (var ticketHead in collection)
      {
        if (!Model.AssociatedTicketCollection.Any(i => i.Id == ticketHead.Id))
        {
          AddTicketsToCollection(ticketHead, Model.AssociatedTicketCollection);
        }
      }
    }

    /// <summary>
    /// Same duplicate-by-Id filter, applied to the assignable list.
    /// </summary>
    private void AddToAssignableTicketsCollection(IEnumerable<BasicTicketHeadInformation> collection)
    {
      foreach (var ticketHead in collection)
      {
        if (!Model.TicketCollection.Any(i => i.Id == ticketHead.Id))
        {
          AddTicketsToCollection(ticketHead, Model.TicketCollection);
        }
      }
    }

    /// <summary>
    /// Handles adding ticket information to presenter collection
    /// </summary>
    /// <param name="ticketHead"></param>
    /// <param name="modelCollection"></param>
    private void AddTicketsToCollection<T>(BasicTicketHeadInformation ticketHead, ICollection<T> modelCollection)
      where T : BasicTicketHeadModel, new()
    {
      // T is chosen by the target collection. Every item is converted to
      // ShipmentTicketHeadTicketItemTile regardless of T.
      var ticket = ticketHead.ConvertToType<BasicTicketHeadInformation, T>();
      foreach (var item in ticketHead.TicketItemCollection)
      {
        var i = item.ConvertToType<TicketItemInformation, ShipmentTicketHeadTicketItemTile>();

        ticket.TicketItemCollection.Add(i);
      }
      // Subscribing here is what routes the tile's Add and Remove alerts to OnAlert; a tile added
      // without this would not react to its commands.
      ticket.Alert += OnAlert;
      modelCollection.Add(ticket);
    }

    /// <summary>
    /// RefId is taken as the ticket head id. RemoveItem unlinks the ticket, AddItem links it, and
    /// any other alert type is ignored.
    /// </summary>
    private void OnAlert(object sender, AlertEventArgs e)
    {
      switch (e.AlertType)
      {
        case AlertType.RemoveItem:
          DeleteTicketFromShipment(e.RefId);
          break;
        case AlertType.AddItem:
          AddTicketToShipment(e.RefId);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Used for tickets chosen in the search view. The link is created on the server first, and on
    /// failure the service's message is shown and both lists stay as they were. On success the
    /// chosen tile is wired to OnAlert and added to the associated list, and any assignable tile
    /// with the same Id is removed.
    /// </summary>
    private void AddTicketToShipment(ShipmentTicketHeadTicketTile item)
    {
      AsyncWorker.Execute(() => AddShipmentHeadTicketHeadXLink(item.Id),
                          response =>
                          {
                            if (!response.Success)
                            {
                              StatusMessageHelper.Show(response.FailureInformation);
                              return;
                            }
                            item.Alert += OnAlert;
                            Model.AssociatedTicketCollection.Add(item);
                            var tile = Model.TicketCollection.FirstOrDefault(m => m.Id == item.Id);
                            Model.TicketCollection.Remove(tile);
                          }, this);

    }

    /// <summary>
    /// Used for alerts from tiles already shown in the assignable list. After a successful link,
    /// the tile is found by id and moved from TicketCollection to AssociatedTicketCollection.
    /// </summary>
    private void AddTicketToShipment(Guid ticketHeadId)
    {
      AsyncWorker.Execute(() => AddShipmentHeadTicketHeadXLink(ticketHeadId),
                          response =>
                          {
                            if (!response.Success)
                            {
                              StatusMessageHelper.Show(response.FailureInformation);
                              return;
                            }
                            var tile = Model.TicketCollection.FirstOrDefault(t => t.Id == ticketHeadId);
                            Model.AssociatedTicketCollection.Add(tile);
                            Model.TicketCollection.Remove(tile);
                          }, this);
    }

    /// <summary>
    /// The reverse move: after the server deletes the link, the tile leaves
    /// AssociatedTicketCollection and returns to TicketCollection. A failed delete only shows the
    /// service's message.
    /// </summary>
    private void DeleteTicketFromShipment(Guid ticketHeadId)
    {
      AsyncWorker.Execute(() => DeleteShipmentHeadTicketHeadXLink(ticketHeadId),
                          response =>
                          {
                            if (!response.Success)
                            {
                              StatusMessageHelper.Show(response.FailureInformation);
                              return;
                            }
                            var tile = Model.AssociatedTicketCollection.FirstOrDefault(t => t.Id == ticketHeadId);
                            Model.TicketCollection.Add(tile);
                            Model.AssociatedTicketCollection.Remove(tile);
                          }, this);
    }


  }

  /// <summary>
  /// Pairs a service fetch with the handler that applies its response to the model; LoadNext runs
  /// the first and passes successful results to the second.
  /// </summary>
  public class AsyncLoadProcessInformation
  {
    // Constructors

    public AsyncLoadProcessInformation(Func<FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse> asyncAction, Action<FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse> responseAction)
    {
      AsyncAction = asyncAction;
      ResponseAction = responseAction;
    }

    // Properties

    public Func<FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse> AsyncAction { get; set; }
    public Action<FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse> ResponseAction { get; set; }
  }
}
