/*
 * Holds one commodity's display data for a tile list and builds the tile's text lines from its
 * fields. The constructor gives every field an empty, zero or default value, so the display
 * strings do not meet a null from it. Code, Foreground, PrintDescription, Yard, ScalePrice,
 * UnitOfMeasure and TileBackgroundBrush raise change notifications when set. The other fields are
 * plain auto-properties. The Text and Display properties are rebuilt on each read and raise no
 * notification of their own.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using Classes;
    using Classes.Abstract;
    using Models.Shared;

    public class CommodityListDataViewModel : ViewModelLite, ITile
    {
        public CommodityListDataViewModel()
        {
            Id = Guid.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
            MenuText = string.Empty;
            ScalePrice = decimal.Zero;
            UnitOfMeasure = string.Empty;
            UnitOfMeasureId = null;
            MaxPrice = decimal.Zero;
            MaxUnit = string.Empty;
            MaxUnitId = null;
            Type = string.Empty;
            Shrink = decimal.Zero;

            ForegroundColor = "#FFFFFF";
            BackgroundColor = "#000000";
            // Brushes are looked up by resource key through the inherited GetBrushFromResource.
            Foreground = GetBrushFromResource("CODE.Framework-Application-StandardViewModelForegroundBrush");
            TextSize = 12;
            IsReward = false;
            RewardPerUnit = 0;
            IsParentItem = false;
            ParentId = Guid.Empty;
            Yard = string.Empty;
            YardId = Guid.Empty;
            TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush");
            // TileBackgroundBrush's setter has just copied the brush into ParentImage, and this
            // line clears it again. The tile therefore starts with no parent image, and the next
            // TileBackgroundBrush assignment fills it.
            ParentImage = null;
            TileView = new List<InventoryListDescriptionTileModel>();
            CommodityGroupUdlvId = null;
        }

        public bool IsDisabled { get; set; }

        public string BackgroundColor { get; set; }

        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                NotifyChanged(() => Code);
            }
        }

        public Brush Foreground
        {
            get { return _foreground; }
            set
            {
                _foreground = value;
                NotifyChanged(()=>Foreground);
            }
        }

        public string ForegroundColor { get; set; }

        public Guid Id { get; set; }

        /// <summary>
        /// Exposes ParentImage under the tile's image name. It is null after construction until
        /// TileBackgroundBrush is assigned again.
        /// </summary>
        public Brush Image1
        {
            get { return ParentImage; }
        }

        public bool IsParentItem { get; set; }

        public bool IsReward { get; set; }

        public decimal MaxPrice { get; set; }

        /// <summary>
        /// Example: MaxPrice 12.50 and MaxUnit "LB" give "$12.50/LB max". The constructor defaults
        /// give "$0/ max".
        /// </summary>
        public string MaxPriceDisplay
        {
            get { return "$" + MaxPrice + "/" + MaxUnit + " max"; }
        }

        public string MaxUnit { get; set; }

        public Guid? MaxUnitId { get; set; }

        public string MenuText { get; set; }

        public Guid ParentId { get; set; }

        public Brush ParentImage { get; set; }

        public string PrintDescription
        {
            get { return _printDescription; }
            set
            {
                _printDescription = value;
                NotifyChanged("PrintDescription");
                // Contains is only called when the new value is not null.
                if (_printDescription != null && _printDescription.Contains("PARENT"))
                {
                    NotifyChanged("PrintDescription");
                }
            }
        }

        public int RewardPerUnit { get; set; }

        public string Yard
        {
            get { return _yard; }
            set
            {
                _yard = value;
                NotifyChanged("Yard");
            }
        }

        /// <summary>
        /// Formats Yard through a single placeholder, so a null Yard gives an empty string.
        /// </summary>
        public string YardDisplay
        {
            get { return string.Format("{0}", this.Yard); }
        }

        public Guid YardId { get; set; }

        public decimal ScalePrice
        {
            get { return _scalePrice; }
            set
            {
                _scalePrice = value;
                NotifyChanged("ScalePrice");
            }
        }

        /// <summary>
        /// Example: ScalePrice 0.85 and UnitOfMeasure "LB" give "$0.85/LB".
        /// </summary>
        public string ScalePriceDisplay
        {
            get { return "$" + ScalePrice + "/" + UnitOfMeasure; }
        }

        public decimal Shrink { get; set; }

        /// <summary>
        /// Text1 to Text5 make the tile's lines and read their source fields afresh on each call.
        /// No notification is raised for them when Code, Type, prices or Yard change.
        /// </summary>
        public string Text1 { get { return MenuText; } }

        public string Text2
        {
            get { return "Code: " + Code; }

        }
        
        public string Text3
        {
            get
            {
                return "Type: " + Type;
            }
        }

        /// <summary>
        /// Joins the scale and max prices. With the values from the two examples above, it gives
        /// "$0.85/LB ($12.50/LB max)".
        /// </summary>
        public string Text4
        {
            get
            {
                return "$" + ScalePrice + "/" + UnitOfMeasure + " ($" + MaxPrice + "/" + MaxUnit + " max)";
            }
        }

        public string Text5
        {
            get
            {
                return "Yard: " + this.Yard;
            }
        }

        public int TextSize { get; set; }

        /// <summary>
        /// The brush is copied into ParentImage only while ParentImage is null, so an image set
        /// earlier is kept. For example, after construction ParentImage is null, so the first later
        /// brush becomes the image as well.
        /// </summary>
        public Brush TileBackgroundBrush
        {
            get { return _tileBackgroundBrush; }
            set
            {
                _tileBackgroundBrush = value;
                if (ParentImage == null) ParentImage = TileBackgroundBrush;
                NotifyChanged(() => TileBackgroundBrush);

            }
        }

        public List<InventoryListDescriptionTileModel> TileView { get; set; }

        public string Type { get; set; }
        private string _unitOfMeasure = string.Empty;
        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                _unitOfMeasure = value;
                NotifyChanged("UnitOfMeasure");
            }
        }

        public Guid? UnitOfMeasureId { get; set; }
        private string _code;
        private string _printDescription;
        private Brush _tileBackgroundBrush;
        private string _yard;
        private decimal _scalePrice;
        private Brush _foreground;

        public Guid? CommodityGroupUdlvId { get; set; }
    }
}
