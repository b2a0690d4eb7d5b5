/*
 * One physical pack, with its tag number, location, row, weights, quantity and status. Every
 * setter stores the value and raises a change notice named after its property, with no equality
 * check, so assigning an unchanged value still notifies. Besides GrossWeight, TareWeight and
 * NetWeight it keeps a separate set of converted weights and a converted unit label; the
 * constructor leaves these at zero and null, so only outside code fills them in. Accept hands the
 * pack to an IWeightConversionVisitor by calling its Visit method with this instance.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class PackListPackModel : ViewModelLite, IWeightConvertable, IVisitable<IWeightConversionVisitor>
    {
        /// <summary>
        /// Backing fields for the converted values; none is set in the constructor, so the weights
        /// start at 0 and the unit label at null.
        /// </summary>
        private string _convertedUnitOfMeasure;
        private decimal _convertedNet;
        private decimal _convertedTare;
        private decimal _convertedGross;

        private int _packStatus;
        private string _internalPackNumber;
        private decimal _quantity;
        private decimal _tareWeight;
        private decimal _grossWeight;
        private Guid _packTypeUdlvId;
        private string _packType;
        private Guid _inventoryId;
        private string _unitOfMeasure;
        private decimal _netWeight;
        private DateTime? _dateClosed;
        private string _row;
        private string _location;
        private DateTime _dateCreated;
        private string _printDescription;
        private long _tagNumber;
        private Guid _id;

        public PackListPackModel()
        {
            // Starts as Guid.Empty, unlike the other shipping models, which call Guid.NewGuid, so
            // a new pack has no identity until one is assigned.
            Id = Guid.Empty;
            InventoryId = Guid.Empty;
            Location = null;
            Row = null;
            PackType = string.Empty;
            PackTypeUdlvId = Guid.Empty;
            TagNumber = 0;
            PrintDescription = string.Empty;
            // The creation time comes from DateHelper.Now() rather than DateTime.Now.
            DateCreated = DateHelper.Now();
            DateClosed = null;
            UnitOfMeasure = string.Empty;
            // Gross, tare and net are set independently; no setter derives NetWeight from
            // GrossWeight minus TareWeight, so callers keep them consistent.
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            Quantity = 0;
            // A new pack starts in the Active status.
            PackStatus = (int) FenlaRa.Service.Contracts.BackOffice.PackStatus.Active;
        }

        public Guid Id
        {
            get { return _id; }
            // Because every setter notifies, the constructor's assignments also raise a notice for
            // each property.
            set { _id = value;
            NotifyChanged("Id");}
        }

        public long TagNumber
        {
            get { return _tagNumber; }
            set { _tagNumber = value;
            NotifyChanged("TagNumber");}
        }
        public string PrintDescription
        {
            get { return _printDescription; }
            set { _printDescription = value;
            NotifyChanged("PrintDescription");}
        }

        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value;
            NotifyChanged("DateCreated");}
        }

        public string Location
        {
            get { return _location; }
            set { _location = value;
            NotifyChanged("Location");}
        }

        public string Row
        {
            get { return _row; }
            set { _row = value;
            NotifyChanged("Row");}
        }

        public DateTime? DateClosed
        {
            get { return _dateClosed; }
            set { _dateClosed = value;
            NotifyChanged("DateClosed");}
        }

        public decimal NetWeight
        {
            get { return _netWeight; }
            set { _netWeight = value;
            NotifyChanged("NetWeight");}
        }

        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set { _unitOfMeasure = value;
            NotifyChanged("UnitOfMeasure");}
        }

        public Guid InventoryId
        {
            get { return _inventoryId; }
            set { _inventoryId = value;
            NotifyChanged("InventoryId");}
        }

        public string PackType
        {
            get { return _packType; }
            set { _packType = value;
            NotifyChanged("PackType");}
        }
        
        /// <summary>
        /// Holds an id that pairs with the PackType text; the two are set separately and nothing
        /// here keeps them in step.
        /// </summary>
        public Guid PackTypeUdlvId
        {
            get { return _packTypeUdlvId; }
            set { _packTypeUdlvId = value;
            NotifyChanged("PackTypeUdlvId");}
        }

        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set { _grossWeight = value;
            NotifyChanged("GrossWeight");}
        }

        public decimal TareWeight
        {
            get { return _tareWeight; }
            set { _tareWeight = value;
            NotifyChanged("TareWeight");}
        }

        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value;
            NotifyChanged("Quantity");}
        }

        public string InternalPackNumber
        {
            get { return _internalPackNumber; }
            set { _internalPackNumber = value;
            NotifyChanged("InternalPackNumber");}
        }

        /// <summary>
        /// Stored as the int value of the service's PackStatus enum, matching the cast in the
        /// constructor.
        /// </summary>
        public int PackStatus
        {
            get { return _packStatus; }
            set { _packStatus = value;
            NotifyChanged("PackStatus");}
        }

        /// <summary>
        /// Converted weights sit beside the originals, so a conversion can be shown without
        /// overwriting the source values.
        /// </summary>
        public decimal ConvertedGross
        {
            get { return _convertedGross; }
            set { _convertedGross = value; NotifyChanged("ConvertedGross");}
        }

        public decimal ConvertedTare
        {
            get { return _convertedTare; }
            set { _convertedTare = value; NotifyChanged("ConvertedTare");}
        }

        public decimal ConvertedNet
        {
            get { return _convertedNet; }
            set { _convertedNet = value; NotifyChanged("ConvertedNet");}
        }
        /// <summary>
        /// The unit label that belongs with the converted weights, kept apart from UnitOfMeasure.
        /// </summary>
        public string ConvertedUnitOfMeasure
        {
            get { return _convertedUnitOfMeasure; }
            set { _convertedUnitOfMeasure = value; NotifyChanged("ConvertedUnitOfMeasure");}
        }
        /// <summary>
        /// Calls visitor.Visit with this pack, so the overload chosen is the one for this class's
        /// static type; a null visitor throws NullReferenceException.
        /// </summary>
        public void Accept(IWeightConversionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }


}
