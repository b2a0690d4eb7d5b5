/*
 * Represents one received line of a transfer, bound to an editing view: it tracks weights, pack
 * details, accept or reject flags and the chosen inventory record. NetWeight is always gross minus
 * tare, so the GrossWeight and TareWeight setters also announce a NetWeight change. The converted
 * weight properties and ScaleUnitOfMeasure serve the weight conversion visitor that Accept passes
 * this item to; the transfer header builds that visitor for each item. EditInventoryCommand opens
 * an inventory lookup view. When the view closes, the chosen item becomes SelectedInventory, whose
 * setter copies its Id into InventoryId.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Visitors;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class TransferReceivedItemDataModel : ViewModelLite, IWeightConvertable, IVisitable<IWeightConversionVisitor>
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="TransferReceivedItemDataModel"/> class.
        /// </summary>
        public TransferReceivedItemDataModel()
        {
            // Each instance gets a fresh identifier. The foreign keys start empty and both
            // decision flags start false, so a new item is neither accepted nor rejected.
            Id = Guid.NewGuid();
            TransferReceivedHeadId = Guid.Empty;
            TransferSentItemId = Guid.Empty;
            InventoryId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            // Local time at construction.
            DateCreated = DateTime.Now;
            Price = 0;
            GrossWeight = 0;
            TareWeight = 0;
            UnitOfMeasure = string.Empty;
            ItemStatus = TransferItemStatus.New;
            Description = string.Empty;
            SelectedPackType = null;
            PackId = null;
            HasBeenAccepted = false;
            HasBeenRejected = false;

            // The delegate ignores both of its arguments and only calls GetInventory.
            EditInventoryCommand = new ViewAction("Select An Inventory Parent", false, (a, o) => GetInventory());
        }
        #endregion



        #region Public Properties

        private bool _acceptTransfer;
        public bool AcceptTransfer
        {
            get { return _acceptTransfer; }
            set
            {
                _acceptTransfer = value;
                NotifyChanged("AcceptTransfer");
            }
        }

        public DateTime DateCreated { get; set; }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; 
                NotifyChanged("Description");
            }
        }

        public ViewAction EditInventoryCommand { get; set; }


        private decimal _grossWeight;
        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set{
                _grossWeight = value; NotifyChanged("GrossWeight");
                // NetWeight has no field of its own, so bindings learn of its change only through
                // this extra notification.
                NotifyChanged("NetWeight");
            }
        }

        private bool _hasBeenAccepted;
        public bool HasBeenAccepted
        {
            get { return _hasBeenAccepted; }
            set
            {
                _hasBeenAccepted = value;
                NotifyChanged("HasBeenAccepted");
            }
        }

        private bool _hasBeenRejected;
        public bool HasBeenRejected
        {
            get { return _hasBeenRejected; }
            set
            {
                _hasBeenRejected = value;
                NotifyChanged("HasBeenRejected");
            }
        }

        public Guid Id { get; set; }

        private string _internalPackNumber;
        public string InternalPackNumber
        {
            get { return _internalPackNumber; }
            set
            {
                _internalPackNumber = value; 
                NotifyChanged("InternalPackNumber");
            }
        }

        public Guid InventoryId { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyChanged("IsSelected");
            }
        }

        public TransferItemStatus ItemStatus { get; set; }

        /// <summary>
        /// Derived on every read: gross 1200 and tare 200 give 1000, and the result is negative
        /// whenever tare exceeds gross.
        /// </summary>
        public decimal NetWeight
        {
            get { return GrossWeight - TareWeight; }
            // Any assigned value is discarded.
            set { }
        }

        public Guid? PackId { get; set; }

        public long? PackNumber { get; set; }

        public Guid ParentId { get; set; }

        public decimal Price { get; set; }

        private InventoryListDataViewModel _selectedInventory;
        public InventoryListDataViewModel SelectedInventory
        {
            get { return _selectedInventory; }
            set
            {
                _selectedInventory = value;
                // Assigning null clears the selection but leaves InventoryId at its previous
                // value.
                if(_selectedInventory != null)
                {
                    InventoryId = _selectedInventory.Id;
                }
                NotifyChanged("SelectedInventory");
            }
        }

        private UserDefinedComboListViewModel _selectedPackType;
        public UserDefinedComboListViewModel SelectedPackType
        {
            get { return _selectedPackType; }
            set
            {
                _selectedPackType = value;
                NotifyChanged("SelectedPackType");
            }
        }

        public Guid SourceInventoryId { get; set; }

        private decimal _tareWeight;
        public decimal TareWeight
        {
            get { return _tareWeight; }
            set
            {
                _tareWeight = value; 
                NotifyChanged("TareWeight");
                // Same reason as in GrossWeight: it keeps the derived NetWeight binding current.
                NotifyChanged("NetWeight");
            }
        }

        public decimal TempGrossWeight { get; set; }

        public Guid TransferReceivedHeadId { get; set; }

        public Guid TransferSentItemId { get; set; }

        private string _unitOfMeasure;
        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set { _unitOfMeasure = value; NotifyChanged("UnitOfMeasure"); }
        }

        public Guid UnitOfMeasureId { get; set; }

        public Guid? ScaleUnitOfMeasureId { get; set; }

        #endregion
        #region Implementation of IWeightConvertable

        /// <summary>
        /// Gets and sets the converted Net
        /// </summary>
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

        /// <summary>
        /// Source unit for conversion; the header passes it as the first argument when it builds
        /// this item's visitor.
        /// </summary>
        private string _scaleUnitOfMeasure;
        public string ScaleUnitOfMeasure
        {
            get { return _scaleUnitOfMeasure; }
            set { _scaleUnitOfMeasure = value; NotifyChanged("ScaleUnitOfMeasure"); }
        }

        /// <summary>
        /// Hands this item to the visitor's Visit method. The header calls this once per item
        /// before it sums ConvertedGross.
        /// </summary>
        public void Accept(IWeightConversionVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion

        #region Private Methods

        private void GetInventory()
        {
            // A new event sink is made on each call, so each lookup has exactly one close handler
            // attached. The lookup is scoped by the current YardOptions.YardId, passed as
            // PersonId.
            var viewResultEventSinks = new ViewResultEventSinks();
            viewResultEventSinks.ViewClosed += GetInventoryClosed;
            Controller.Action("Shared", "InventoryLookupAll", new { PersonId = YardOptions.YardId }, viewResultEventSinks);
        }


        /// <summary>
        ///   Fires after the inventory lookup view closes
        /// </summary>
        private void GetInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryLookupViewModel;
            // The current selection stays as it is in three cases: the closed view carries another
            // model type, the lookup was cancelled, or no row was selected.
            if (viewModel == null || viewModel.SelectedInventoryItem == null) return;

            // Goes through the property so InventoryId is updated and the change is announced.
            SelectedInventory = viewModel.SelectedInventoryItem;
        }

        #endregion

    }
}
