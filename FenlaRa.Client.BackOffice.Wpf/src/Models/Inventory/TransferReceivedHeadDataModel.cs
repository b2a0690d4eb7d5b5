/*
 * Holds the header of a received transfer: its identifiers, status, delivery date, scale weights
 * and the collection of received items. CalculateItemGross goes through every item and gives each
 * one a WeightConversionVisitor built from that item's scale unit and this header's UnitOfMeasure.
 * It then sums the items' ConvertedGross into ItemsGross. The header also implements
 * IWeightConvertable itself, so Accept can hand it to a visitor as well. Weight and converted
 * properties raise change notifications for bindings; identifiers, dates and status are plain
 * properties that do not.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class TransferReceivedHeadDataModel : ViewModelLite, IWeightConvertable, IVisitable<IWeightConversionVisitor>
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="TransferReceivedHeadDataModel"/> class.
        /// </summary>
        public TransferReceivedHeadDataModel()
        {
            // Each new header gets a fresh identifier, while the links to the sent head, the yard
            // and the accepting user start empty.
            Id = Guid.NewGuid();
            TransferSentHeadId = Guid.Empty;
            TransferNumber = 0;
            YardId = Guid.Empty;
            AcceptedByUserId = Guid.Empty;
            // Local time at construction, not UTC.
            DateDelivered = DateTime.Now;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            Items = new ObservableCollection<TransferReceivedItemDataModel>();
            TransferReceivedStatus = TransferReceivedStatus.Open;
            ShipmentType = ContractShipmentType.Default;
        }
        #endregion

        #region Public Properties
        public Guid AcceptedByUserId { get; set; }

        public DateTime DateDelivered { get; set; }

        private decimal _grossWeight;
        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set { _grossWeight = value; NotifyChanged("GrossWeight"); }
        }

        public Guid Id { get; set; }

        /// <summary>
        /// Must not be null when CalculateItemGross runs. The constructor supplies an empty
        /// collection, but the public setter can replace it.
        /// </summary>
        public ObservableCollection<TransferReceivedItemDataModel> Items { get; set; }

        private decimal _itemsGross;
        /// <summary>
        /// Only CalculateItemGross assigns this here. It is not refreshed when Items changes or
        /// when an item's weights change.
        /// </summary>
        public decimal ItemsGross
        {
            get { return _itemsGross; }
            set { _itemsGross = value; NotifyChanged("ItemsGross"); }
        }


        private decimal _netWeight;
        /// <summary>
        /// Stored as assigned; setting gross or tare on the header does not recompute it.
        /// </summary>
        public decimal NetWeight
        {
            get { return _netWeight; }
            set { _netWeight = value; NotifyChanged("NetWeight"); }
        }

        public ContractShipmentType ShipmentType { get; set; }

        private decimal _tareWeight;
        public decimal TareWeight
        {
            get { return _tareWeight; }
            set { _tareWeight = value; NotifyChanged("TareWeight"); }
        }

        public long TransferNumber { get; set; }

        public TransferReceivedStatus TransferReceivedStatus { get; set; }

        public Guid TransferSentHeadId { get; set; }

        public string UnitOfMeasure { get; set; }

        public string ScaleUnitOfMeasure { get; set; }

        public Guid? ScaleUnitOfMeasureId { get; set; }

        public Guid YardId { get; set; }


        #endregion
        #region Public Methods and Operators

        /// <summary>
        /// The conversion loop must finish before the sum, because the sum reads ConvertedGross as
        /// the visits left it. Items converted to 500 and 250 give a total of 750, and an empty
        /// collection gives 0.
        /// </summary>
        public void CalculateItemGross()
        {
            foreach (TransferReceivedItemDataModel itm in Items)
            {
                // A new visitor is built for each item because the source unit comes from that
                // item. The target is this header's UnitOfMeasure for every item.
                itm.Accept(new WeightConversionVisitor(itm.ScaleUnitOfMeasure, this.UnitOfMeasure));
            }

            this.ItemsGross = Items.Sum(itm => itm.ConvertedGross);

        }
        #endregion
        #region Implementation of IWeightConvertable

        private decimal _convertedGross;
        public decimal ConvertedGross
        {
            get { return _convertedGross; }
            set
            {
                _convertedGross = value;
                NotifyChanged("ConvertedGross");
            }
        }

        private decimal _convertedTare;
        public decimal ConvertedTare
        {
            get { return _convertedTare; }
            set
            {
                _convertedTare = value;
                NotifyChanged("ConvertedTare");
            }
        }
        private decimal _convertedNet;
        public decimal ConvertedNet
        {
            get { return _convertedNet; }
            set
            {
                _convertedNet = value;
                NotifyChanged("ConvertedNet");
            }
        }


        private string _convertedUnitOfMeasure;
        public string ConvertedUnitOfMeasure
        {
            get { return _convertedUnitOfMeasure; }
            set
            {
                _convertedUnitOfMeasure = value;
                NotifyChanged("ConvertedUnitOfMeasure");
            }
        }

        /// <summary>
        /// Hands this header to the visitor's Visit method.
        /// </summary>
        public void Accept(IWeightConversionVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion
    }
}
