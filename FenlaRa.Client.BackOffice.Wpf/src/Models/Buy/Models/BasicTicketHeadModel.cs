/*
 * Holds the header of a buy ticket as a bindable object: its identity, customer, number,
 * description, status, created and closed dates, and its item lines. The constructor gives every
 * property a starting value before any view binds to it. Each setter stores the new value and then
 * calls the inherited NotifyChanged with the property's name. It does not compare the new value
 * with the old one first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models
{
    public class BasicTicketHeadModel : ViewModelLite
    {
        public BasicTicketHeadModel()
        {
            // Each new header gets a fresh Guid at once, unlike an item model, whose Id starts as
            // Guid.Empty.
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            Description = string.Empty;
            TicketNumber = 0;
            // default(TicketHeaderStatus) is the enum's zero value.
            TicketHeaderStatus = default(TicketHeaderStatus);
            // DateClosed is nullable and starts null, while DateCreated starts at local time from
            // DateTime.Now.
            DateClosed = null;
            DateCreated = DateTime.Now;
            // The property is typed ICollection, but the default instance is an
            // ObservableCollection, so adding or removing items raises CollectionChanged without
            // going through the setter.
            TicketItemCollection = new ObservableCollection<BasicTicketItemModel>();
        }
        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                // The name is passed as a string literal, so renaming a property means updating
                // this literal too.
                NotifyChanged("Id");
            }
        }

        private Guid _customerId;
        public Guid CustomerId
        {
            get { return _customerId; }
            set
            {
                _customerId = value;
                NotifyChanged("CustomerId");
            }
        }

        private long _ticketNumber;
        public long TicketNumber
        {
            get { return _ticketNumber; }
            set
            {
                _ticketNumber = value;
                NotifyChanged("TicketNumber");
            }
        }

       
        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        private TicketHeaderStatus _ticketHeaderStatus;
        public TicketHeaderStatus TicketHeaderStatus
        {
            get { return _ticketHeaderStatus; }
            set
            {
                _ticketHeaderStatus = value;
                NotifyChanged("TicketHeaderStatus");
            }
        }

        private DateTime? _dateClosed;
        public DateTime? DateClosed
        {
            get { return _dateClosed; }
            set
            {
                _dateClosed = value;
                NotifyChanged("DateClosed");
            }
        }

        private DateTime _dateCreated;
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }

        private ICollection<BasicTicketItemModel> _ticketItemCollection;
        public ICollection<BasicTicketItemModel> TicketItemCollection
        {
            get { return _ticketItemCollection; }
            set
            {
                // Replacing the whole collection raises only this property notice, and the new
                // instance reports later item changes only if it is itself observable.
                _ticketItemCollection = value;
                NotifyChanged("TicketItemCollection");
            }
        }
    }
}
