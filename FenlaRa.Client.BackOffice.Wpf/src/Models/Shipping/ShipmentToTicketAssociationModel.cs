/*
 * Holds the state of the shipment-to-ticket association view: the customer and shipment head being
 * worked on, with their ids, plus the associated tickets and the candidate tickets. Each setter
 * stores its value and raises a change notice under the property's own name. The constructor fills
 * every property with empty ids, blank objects and empty observable collections. Bindings
 * therefore read non-null values before any data is loaded.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentToTicketAssociationModel : ViewModelLite
  {
    #region Fields
    private Guid _customerId;
    private BasicCustomerInformation _customer;
    private Guid _shipmentHeadId;
    private ShipmentHeadDataModel _shipmentHead;
    private ICollection<ShipmentTicketHeadTicketTile> _ticketHeadCollection;
    private ICollection<ShipmentTicketHeadTicketTile> _associatedTicketCollection;
    #endregion

    #region Properties
    public Guid CustomerId
    {
      get { return _customerId; }
      set
      {
        _customerId = value;
        NotifyChanged("CustomerId");
      }
    }

    public BasicCustomerInformation Customer
    {
      get { return _customer; }
      set
      {
        _customer = value;
        NotifyChanged("Customer");
      }
    }

    public Guid ShipmentHeadId
    {
      get { return _shipmentHeadId; }
      set
      {
        _shipmentHeadId = value;
        NotifyChanged("ShipmentHeadId");
      }
    }

    public ShipmentHeadDataModel ShipmentHead
    {
      get { return _shipmentHead; }
      set
      {
        _shipmentHead = value;
        NotifyChanged("ShipmentHead");
      }
    }

    /// <summary>
    /// Replacing the whole collection raises this notice, while adds and removes on the
    /// ObservableCollection set in the constructor raise that collection's own change events
    /// instead.
    /// </summary>
    public ICollection<ShipmentTicketHeadTicketTile> AssociatedTicketCollection
    {
      get { return _associatedTicketCollection; }
      set
      {
        _associatedTicketCollection = value;
        NotifyChanged("AssociatedTicketCollection");
      }
    }

    public ICollection<ShipmentTicketHeadTicketTile> TicketCollection
    {
      get { return _ticketHeadCollection; }
      set
      {
        _ticketHeadCollection = value;
        NotifyChanged("TicketCollection");
      }
    }
    #endregion

    #region Constructor and Initialization
    public ShipmentToTicketAssociationModel()
    {
      CustomerId = Guid.Empty;
      Customer = new BasicCustomerInformation();
      ShipmentHeadId = Guid.Empty;
      ShipmentHead = new ShipmentHeadDataModel();
      // ObservableCollection instances let bound lists follow item adds and removes without the
      // property being reassigned.
      AssociatedTicketCollection = new System.Collections.ObjectModel.ObservableCollection<ShipmentTicketHeadTicketTile>();
      TicketCollection = new System.Collections.ObjectModel.ObservableCollection<ShipmentTicketHeadTicketTile>();
    }
    #endregion
  }
}
