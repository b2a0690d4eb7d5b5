/*
 * Holds one inventory pack for WPF binding: its identity, location, status, dates, and gross, tare
 * and net weights with their display strings. Setting GrossWeight or TareWeight recomputes
 * NetWeight. The NetWeight setter subtracts tare from gross, converting the tare into the gross
 * unit when the two unit strings differ. The edit commands built in the constructor only raise
 * alerts carrying the pack's Id, leaving the editing itself to whatever handles those alerts.
 * GrossUnitOfMeasure and TareUnitOfMeasure must be assigned before the weights for the net
 * calculation to use them.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice;
    using System.Windows.Media;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

    /// <summary>
    /// Change notification goes through NotifyChanged from ViewModelLite. The plain auto-properties
    /// below raise none, so a binding to them is not told when they change.
    /// </summary>
    public class PackDataViewModel : ViewModelLite, IWeightConvertable, IVisitable<IWeightConversionVisitor>
    {
        private decimal _grossWeight;
        private decimal _tareWeight;
        private long _tagNumber;
        private string _printDescription;
        public string LoadedInternalNumber;
        private object _parent;

        public VoidReasonDataModel VoidReason { get; set; }

        public PackDataViewModel()
        {
            // Each new instance gets a fresh Guid, which the edit commands below send with their
            // alerts.
            Id = Guid.NewGuid();
            InventoryId = Guid.Empty;
            YardId = Guid.Empty;
            LocationId = null;
            RowId = null;
            CreatedByUserId = Guid.Empty;
            CustomerId = null;
            PackTypeUdlvId = Guid.Empty;
            PackType = string.Empty;
            TagNumber = 0;
            PackStatus = PackStatus.Active;
            // Assigning the weights here runs CalculateNetWeight. Both unit strings are still
            // null, so the NetWeight setter stores zero and returns before raising any
            // notification.
            GrossWeight = 0M;
            TareWeight = 0M;
            NetWeight = 0M;
            ScaleGrossWeight = 0M;
            ScaleTareWeight = 0M;
            UnitOfMeasure = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            PrintDescription = string.Empty;
            // Local time of construction, not UTC.
            DateCreated = DateTime.Now;
            DateClosed = null;
            VoidDate = null;
            VoidedByUserId = null;
            PackLockedOn = null;
            PackLockedWorkstation = null;
            PackLockedByUserId = null;
            InventoryName = string.Empty;
            InventoryCode = string.Empty;
            Purchased = false;
            // DateShipped starts as null like the other unset dates, so DateShippedDisplay stays
            // blank for unshipped packs.
            DateShipped = null;
            NumberPrefix = string.Empty;
            Cost = 0M;
            Quantity = 0M;
            // An empty value takes the early return in the InternalPackNumber setter, so
            // construction neither reads YardOptions nor marks the number as edited.
            InternalPackNumber = string.Empty;
            InternalNumberEdited = false;
            // The lambda reads Id when the command runs, not when it is built, so a later change
            // to Id is what the alert carries.
            EditPackDescriptionCommand = new ViewActionLite(a => SendAlert(AlertType.EditPackDescription, Id), 
                    null, 
                    Helper.GetTextOptionsText(TextBindingName.BtnEditPackDescription));
            EditPackTypeCommand = new ViewActionLite(a => SendAlert(AlertType.EditPackType, Id), 
                null, 
                Helper.GetTextOptionsText(TextBindingName.BtnEditPackType));
            EditInternalPackNumberCommand = new ViewActionLite(a => SendAlert(AlertType.EditInternalPackNumber, Id),
                null,
                Helper.GetTextOptionsText(TextBindingName.BtnEditInternalPackNumber));
            EditGrossWeightCommand = new ViewActionLite(a => SendAlert(AlertType.EditGrossWeight, Id),
                null,
                Helper.GetTextOptionsText(TextBindingName.BtnEditGrossWeight));
            EditTareWeightCommand = new ViewActionLite(a => SendAlert(AlertType.EditTareWeight, Id),
                null,
                Helper.GetTextOptionsText(TextBindingName.BtnEditTareWeight));
            EditQuantityCommand = new ViewActionLite(a => SendAlert(AlertType.EditQuantity, Id),
                null,
                Helper.GetTextOptionsText(TextBindingName.BtnEditQuantity));
            // Every pack starts approved, and nothing in this class clears the flag.
            Approved = true;
        }

        public SolidColorBrush BackgroundBrushColor
        {
            get { return _backgroundBrushColor; }
            set
            {
                _backgroundBrushColor = value;
                NotifyChanged("BackgroundBrushColor");
            }
        }

        public bool Approved { get; set; }

        public long? PackListNumber { get; set; }
        public string Customer { get; set; }


        public string Location { get; set; }

        public string Row { get; set; }

        /// <summary>
        /// A null Location or Row concatenates as an empty string. A pack with Location "A" and no
        /// Row shows "A ", and one with neither shows a single space.
        /// </summary>
        public string LocationDisplay { get { return Location + " " + Row; } }

        public string PackType
        {
            get { return _packType; }
            set
            {
                _packType = value;
                NotifyChanged("PackType");
            }
        }

        /// <summary>
        /// The short date format follows the current culture, and a missing date shows as an empty
        /// string.
        /// </summary>
        public string DateClosedDisplay { get { if (DateClosed.HasValue) { return DateClosed.Value.ToShortDateString(); } else { return ""; } } }

        public string VoidDateDisplay { get { if (VoidDate.HasValue) { return VoidDate.Value.ToShortDateString(); } else { return ""; } } }

        public string DateShippedDisplay { get { if (DateShipped.HasValue) { return DateShipped.Value.ToShortDateString(); } else { return ""; } } }


        public string InventoryName { get; set; }

        public string NumberPrefix { get; set; }

        public string InventoryCode { get; set; }

        public System.Guid Id { get; set; }

        public System.Guid InventoryId { get; set; }

        public System.Guid YardId { get; set; }

        public Nullable<System.Guid> LocationId { get; set; }

        public Nullable<System.Guid> RowId { get; set; }

        public System.Guid CreatedByUserId { get; set; }

        public Nullable<System.Guid> CustomerId { get; set; }

        public System.Guid PackTypeUdlvId { get; set; }

        /// <summary>
        /// Changing TagNumber does not revisit InternalNumberEdited; that flag is only evaluated
        /// when InternalPackNumber is assigned.
        /// </summary>
        public long TagNumber
        {
            get
            {
                return this._tagNumber;
            }
            set
            {
                this._tagNumber = value;
                this.NotifyChanged("TagNumber");
            }
        }

        public bool IsOnPackList { get; set; }

        public PackStatus PackStatus { get; set; }
        /// <summary>
        /// Notifies both the raw and display names, then recomputes NetWeight, which raises the net
        /// notifications itself when a unit is known.
        /// </summary>
        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set
            {
                _grossWeight = value;
                NotifyChanged("GrossWeight");
                NotifyChanged("GrossWeightDisplay");
                CalculateNetWeight();
            }
        }

        public decimal TareWeight
        {
            get { return _tareWeight; }
            set
            {
                _tareWeight = value;
                NotifyChanged("TareWeight");
                NotifyChanged("TareWeightDisplay");
                CalculateNetWeight();
            }
        }

        /// <summary>
        /// The difference computed here is provisional: the NetWeight setter discards it and
        /// recomputes from the two weights whenever either unit string is set.
        /// </summary>
        private void CalculateNetWeight()
        {
            NetWeight = GrossWeight - TareWeight;
        }

        /// <summary>
        /// An assigned value is kept only while both unit strings are null. Otherwise it is
        /// replaced by gross minus tare, so once a unit is known NetWeight cannot be set
        /// independently of the two weights.
        /// </summary>
        public decimal NetWeight
        {
            get { return _netWeight; }
            set
            {
                _netWeight = value;

                if (GrossUnitOfMeasure == null && TareUnitOfMeasure == null)
                {
                    return;
                }

                 // UnitOfMeasure follows the gross unit and falls back to the tare unit only when
                 // no gross unit is set, so the net is expressed in the gross unit whenever one
                 // exists.
                 if (GrossUnitOfMeasure != null)
                {
                    UnitOfMeasure = GrossUnitOfMeasure;
                }
                 else if (TareUnitOfMeasure != null)
                {
                    UnitOfMeasure = TareUnitOfMeasure;
                }

                // Example: gross 1000 in one unit and tare 200 in another; the tare is converted
                // into the gross unit before subtracting. With only a tare unit set this branch is
                // also taken, converting the tare from its unit into that same unit.
                if (TareUnitOfMeasure != null && TareUnitOfMeasure != GrossUnitOfMeasure)
                {
                    // Enum.Parse requires each unit string to match a ConversionWeight member name
                    // (case-sensitive) and throws ArgumentException for other text.
                    var curr = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), TareUnitOfMeasure);
                    var end = (ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure);
                    var tare = UnitConverter.ConvertToUnit(TareWeight, curr, end, false);

                    _netWeight = GrossWeight - tare;
                }
                else
                {
                    // With matching units, or only a gross unit, this is plain subtraction, e.g.
                    // gross 1000 minus tare 200 gives 800.
                    _netWeight = GrossWeight - TareWeight;
                }

                // NetWeight and NetWeightDisplay are both announced so bindings to either refresh.
                NotifyChanged("NetWeight");
                NotifyChanged("NetWeightDisplay");
            }
        }

        /// <summary>
        /// Math.Round on a decimal rounds half to even, so 12.34565 becomes 12.3456. The format
        /// then pads to four places, so 5 shows as 5.0000.
        /// </summary>
        public string GrossWeightDisplay { get { return string.Format("{0:0.0000}", Math.Round(GrossWeight, 4)); } }
        
        
        public string TareWeightDisplay { get { return string.Format("{0:0.0000}", Math.Round(TareWeight, 4)); } }
        
        
        /// <summary>
        /// This string refreshes only through the notification in the NetWeight setter, which is
        /// skipped while both unit strings are null.
        /// </summary>
        public string NetWeightDisplay { get { return string.Format("{0:0.0000}", Math.Round(NetWeight, 4));} }

        public decimal ScaleGrossWeight { get; set; }

        public decimal ScaleTareWeight { get; set; }

        public string PrintDescription
        {
            get { return _printDescription; }
            set
            {
                _printDescription = value;
                NotifyChanged("PrintDescription");
            }
        }

        public System.DateTime DateCreated { get; set; }

        public Nullable<System.DateTime> DateClosed { get; set; }

        public Nullable<System.DateTime> DateShipped { get; set; }

        public Nullable<System.DateTime> VoidDate { get; set; }

        public Nullable<System.Guid> VoidedByUserId { get; set; }

        public Nullable<System.Guid> PackLockedByUserId { get; set; }

        public Nullable<System.DateTime> PackLockedOn { get; set; }

        public string PackLockedWorkstation { get; set; }


        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// These are public fields with no notification. They must hold ConversionWeight member
        /// names and be set before GrossWeight or TareWeight, because changing them alone does not
        /// recompute NetWeight.
        /// </summary>
        public string GrossUnitOfMeasure;
        public string TareUnitOfMeasure;

        public string CustomerDisplay { get; set; }

        public Guid UnitOfMeasureId { get; set; }

        public bool Purchased { get; set; }

        public decimal Cost { get; set; }

        private decimal _netWeight;
        private decimal _quantity;
        private string _internalPackNumber;
        private string _packType;
        private string _convertedUnitOfMeasure;
        private decimal _convertedNet;
        private decimal _convertedTare;
        private decimal _convertedGross;
        private System.Windows.Media.SolidColorBrush _backgroundBrushColor;

        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyChanged("Quantity");
            }
        }


        public string InternalPackNumber
        {
            get { return _internalPackNumber; }
            set
            {
                // The value is stored before the check. A null or empty number is therefore kept,
                // but it raises no notification and leaves InternalNumberEdited unchanged.
                _internalPackNumber = value;

                if (string.IsNullOrEmpty(value))
                    return;

                // Compares against the trimmed yard customer prefix followed by the tag, e.g.
                // prefix " AB " and tag 42 give "AB42"; any other value sets the flag. TagNumber
                // must already hold its final value, and nothing here sets the flag back to false.
                if (_internalPackNumber != YardOptions.CustomerNumberPrefix.Trim() + TagNumber)
                    InternalNumberEdited = true;

                NotifyChanged("InternalPackNumber");
            }
        }

        public bool InternalNumberEdited { get; set; }

        public bool QuantityRequired { get; set; }

        public ViewActionLite EditPackDescriptionCommand { get; set; }

        public ViewActionLite EditPackTypeCommand { get; set; }

        public ViewActionLite EditGrossWeightCommand { get; set; }

        public ViewActionLite EditTareWeightCommand { get; set; }

        public ViewActionLite EditInternalPackNumberCommand { get; set; }

        public ViewActionLite EditQuantityCommand { get; set; }


        /// <summary>
        /// The four Converted properties are not computed in this class. Each setter stores the
        /// value and notifies only its own name.
        /// </summary>
        public decimal ConvertedGross
        {
            get { return _convertedGross; }
            set
            {
                _convertedGross = value;
                NotifyChanged("ConvertedGross");
            }
        }

        public decimal ConvertedTare
        {
            get { return _convertedTare; }
            set
            {
                _convertedTare = value;
                NotifyChanged("ConvertedTare");
            }
        }

        public decimal ConvertedNet
        {
            get { return _convertedNet; }
            set
            {
                _convertedNet = value;
                NotifyChanged("ConvertedNet");
            }
        }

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
        /// Double dispatch: hands this pack to the visitor's Visit method, and the visitor decides
        /// what is converted.
        /// </summary>
        public void Accept(IWeightConversionVisitor visitor)
        {
            visitor.Visit(this);
        }
        

    }
}
