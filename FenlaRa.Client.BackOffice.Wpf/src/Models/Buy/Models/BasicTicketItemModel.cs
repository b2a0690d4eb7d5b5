/*
 * Holds one line of a buy ticket as a bindable object: its commodity, print text, price, unit,
 * weights, quantity, amount, status and creation time. Each property setter stores the value and
 * then calls the inherited NotifyChanged with that property's name. The setters never compare the
 * new value with the old one and never recompute other fields. The constructor sets every field to
 * an empty or zero value. It leaves Id and TicketHeadId at Guid.Empty, so nothing ties the line to
 * a header until a caller assigns TicketHeadId.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models
{
    public class BasicTicketItemModel : ViewModelLite
    {
        public BasicTicketItemModel()
        {
            // Unlike the header model, no Guid is generated here, so every new item shares
            // Guid.Empty until it is given one.
            Id = Guid.Empty;
            TicketHeadId = Guid.Empty;
            CommodityId = Guid.Empty;
            PrintDescription = string.Empty;
            Price = decimal.Zero;
            UnitOfMeasure = string.Empty;
            // GrossWeight, TareWeight and NetWeight are independent. For example, setting gross to
            // 100 and tare to 20 leaves net at 0 until it is assigned.
            GrossWeight = decimal.Zero;
            TareWeight = decimal.Zero;
            NetWeight = decimal.Zero;
            Quantity = decimal.Zero;
            // ExtendedAmount is not derived from Price and Quantity here. A price of 2.50 and a
            // quantity of 4 still leave it at 0.
            ExtendedAmount = decimal.Zero;
            // The item status is a plain int starting at 0, whereas the header uses the
            // TicketHeaderStatus enum.
            TicketItemStatus = 0;
            // The item's creation time comes from DateHelper.Now(), where the header calls
            // DateTime.Now directly.
            DateCreated = DateHelper.Now();
        }
        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        private Guid _ticketHeadId;
        public Guid TicketHeadId
        {
            get { return _ticketHeadId; }
            set
            {
                _ticketHeadId = value;
                NotifyChanged("TicketHeadId");
            }
        }

        private Guid _commodityId;
        public Guid CommodityId
        {
            get { return _commodityId; }
            set
            {
                _commodityId = value;
                NotifyChanged("CommodityId");
            }
        }

        private string _printDescription;
        public string PrintDescription
        {
            get { return _printDescription; }
            set
            {
                _printDescription = value;
                NotifyChanged("PrintDescription");
            }
        }

        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                NotifyChanged("Price");
            }
        }


        private string _unitOfMeasure;
        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged("UnitOfMeasure");
            }
        }

        private decimal _grossWeight;
        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set
            {
                _grossWeight = value;
                NotifyChanged("GrossWeight");
            }
        }

        private decimal _tareWeight;
        public decimal TareWeight
        {
            get { return _tareWeight; }
            set
            {
                _tareWeight = value;
                NotifyChanged("TareWeight");
            }
        }

        private decimal _netWeight;
        public decimal NetWeight
        {
            get { return _netWeight; }
            set
            {
                // Assigning NetWeight raises only its own notice, and nothing here checks it
                // against gross minus tare.
                _netWeight = value;
                NotifyChanged("NetWeight");
            }
        }

        private decimal _quantity;
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyChanged("Quantity");
            }
        }
        private decimal _extendedAmount;
        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }
            set
            {
                _extendedAmount = value;
                // Like the other amounts, this holds whatever value is assigned, and that value
                // can disagree with Price times Quantity.
                NotifyChanged("ExtendedAmount");
            }
        }
        private  int _ticketItemStatus;
        public int TicketItemStatus
        {
            get { return _ticketItemStatus; }
            set
            {
                _ticketItemStatus = value;
                NotifyChanged("TicketItemStatus");
            }
        }

        private DateTime _dateCreated;
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                // DateCreated has a public setter, so a caller can overwrite the timestamp taken
                // in the constructor.
                NotifyChanged("DateCreated");
            }
        }


    }
}
