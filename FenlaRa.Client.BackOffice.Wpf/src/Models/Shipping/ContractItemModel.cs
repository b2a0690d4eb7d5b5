/*
 * Holds one contract line item as a bindable model. Each property setter stores its backing field
 * and then calls NotifyChanged with an expression naming that same property. The constructor seeds
 * every property with a neutral default and a fresh Id. The Text1 to Text4 getters serve the ITile
 * role, and only Text1 carries data, which it reads from Description.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContractItemModel : ViewModelLite, ITile
    {
        private int? _expectedShipments;
        private decimal _recoveryPercentage;
        private string _inventoryCode;
        private Guid _yardId;
        private decimal _orderWeight;
        private int _sequence;
        private DateTime _dateCreated;
        private decimal _extendedAmount;
        private decimal _price;
        private string _description;
        private string _unitOfMeasure;
        private int _contractItemStatus;
        private Guid _unitOfMeasureId;
        private Guid _inventoryId;
        private Guid _contractHeadId;
        private Guid _id;

        /// <summary>
        /// Assigns through the properties rather than the fields, so each default also passes
        /// through NotifyChanged. Only Id gets a unique value. Every other Guid link starts as
        /// Guid.Empty until the caller sets it.
        /// </summary>
        public ContractItemModel()
        {
            Id = Guid.NewGuid();
            ContractHeadId = Guid.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            ContractItemStatus = 0;
            UnitOfMeasure = string.Empty;
            Description = string.Empty;
            Price = decimal.Zero;
            ExtendedAmount = decimal.Zero;
            // The timestamp is taken once, from DateHelper.Now() when the object is built, and
            // changes only if DateCreated is assigned later.
            DateCreated = DateHelper.Now();
            Sequence = 0;
            OrderWeight = decimal.Zero;
            YardId = Guid.Empty;
            // Null here means no expected shipment count has been set, which the int? type keeps
            // distinct from an explicit 0.
            ExpectedShipments = null;
            RecoveryPercentage = decimal.Zero;
        }

        public Guid Id
        {
            get { return _id; }
            // No equality check is made, so assigning the value already held still calls
            // NotifyChanged. Every property below follows the same pattern.
            set
            {
                _id = value;
                NotifyChanged(() => Id);
            }
        }

        public Guid ContractHeadId
        {
            get { return _contractHeadId; }
            set
            {
                _contractHeadId = value;
                NotifyChanged(() => ContractHeadId);
            }
        }

        public Guid InventoryId
        {
            get { return _inventoryId; }
            set
            {
                _inventoryId = value;
                NotifyChanged(() => InventoryId);
            }
        }

        public Guid UnitOfMeasureId
        {
            get { return _unitOfMeasureId; }
            set
            {
                _unitOfMeasureId = value;
                NotifyChanged(() => UnitOfMeasureId);
            }
        }

        public int ContractItemStatus
        {
            get { return _contractItemStatus; }
            set
            {
                _contractItemStatus = value;
                NotifyChanged(() => ContractItemStatus);
            }
        }

        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged(() => UnitOfMeasure);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged(() => Description);
            }
        }

        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                NotifyChanged(() => Price);
            }
        }

        /// <summary>
        /// Stored on its own, and nothing in this class recomputes it from Price or OrderWeight.
        /// Code that changes those must set this value too if the two should agree.
        /// </summary>
        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }
            set
            {
                _extendedAmount = value;
                NotifyChanged(() => ExtendedAmount);
            }
        }

        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                NotifyChanged(() => DateCreated);
            }
        }

        public int Sequence
        {
            get { return _sequence; }
            set
            {
                _sequence = value;
                NotifyChanged(() => Sequence);
            }
        }

        public decimal OrderWeight
        {
            get { return _orderWeight; }
            set
            {
                _orderWeight = value;
                NotifyChanged(() => OrderWeight);
            }
        }

        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged(() => YardId);
            }
        }

        public string InventoryCode
        {
            get { return _inventoryCode; }
            set
            {
                _inventoryCode = value;
                NotifyChanged(() => InventoryCode);
            }
        }

        public decimal RecoveryPercentage
        {
            get { return _recoveryPercentage; }
            set
            {
                _recoveryPercentage = value;
                NotifyChanged(() => RecoveryPercentage);
            }
        }

        public int? ExpectedShipments
        {
            get { return _expectedShipments; }
            set
            {
                _expectedShipments = value;
                NotifyChanged(() => ExpectedShipments);
            }
        }

        /// <summary>
        /// Reads Description on each get and has no setter or notification of its own. A change to
        /// Description is announced only under the Description name.
        /// </summary>
        public string Text1
        {
            get { return Description; }
        }

        /// <summary>
        /// Text2, Text3 and Text4 always return an empty string, so only Text1 carries content.
        /// </summary>
        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }
    }
}
