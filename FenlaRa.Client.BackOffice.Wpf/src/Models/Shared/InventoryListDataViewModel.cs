/*
 * Display model for one inventory item in a tile or list, holding stock, price and yard data plus
 * styling values. The constructor sets text fields to empty strings, the three Guid ids to
 * Guid.Empty, the amounts to zero and the colors to white text on black. The Text1 to Text5 and
 * Image1 overrides fill the StandardViewModel display slots from MenuText, Code, PackType, the
 * price, Yard and ParentImage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class InventoryListDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        public InventoryListDataViewModel()
        {
            Id = Guid.Empty;
            IsDisabled = false;
            DefaultUnitOfMeasure = string.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
            PackType = string.Empty;
            TotalOnHand = decimal.Zero;
            TotalAvailable = decimal.Zero;
            Price = decimal.Zero;
            PriceUnitOfMeasure = string.Empty;
            Yard = string.Empty;
            YardId = Guid.Empty;
            IsParentItem = false;
            TileView = new List<InventoryListDescriptionTileModel>();
            ParentId = Guid.Empty;
            ReportGroupTypeUdlvId = null;
            MenuText = string.Empty;
            ForegroundColor = "#FFFFFF";
            BackgroundColor = "#000000";
            // Brushes come from named application resources through GetBrushFromResource, while
            // ForegroundColor and BackgroundColor above stay plain hex strings.
            Foreground = GetBrushFromResource("CODE.Framework-Application-StandardViewModelForegroundBrush");
            TextSize = 12;
            TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush");
        }

        public Guid Id { get; set; }
        public bool IsDisabled { get; set; }
        public string DefaultUnitOfMeasure { get; set; }
        public string Code { get; set; }
        public string PrintDescription { get; set; }
        public string PackType { get; set; }
        public decimal TotalOnHand { get; set; }
        public decimal TotalAvailable { get; set; }
        public decimal Price { get; set; }
        public string PriceUnitOfMeasure { get; set; }
        public string Yard { get; set; }
        public Guid YardId { get; set; }
        public List<InventoryListDescriptionTileModel> TileView { get; set; }
        public bool IsParentItem { get; set; }
        public Guid ParentId { get; set; }
        public Brush ParentImage { get; set; }
        public string MenuText { get; set; }
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        public Brush Foreground { get; set; }
        public int TextSize { get; set; }
        public Brush TileBackgroundBrush { get; set; }
        public decimal AverageCost { get; set; }

        /// <summary>
        /// Read-only alias of TextSize for bindings that use FontSize.
        /// </summary>
        public int FontSize
        {
            get { return TextSize; }
        }

        public Guid? DefaultUomId { get; set; }
        public Guid? PriceUomId { get; set; }

        /// <summary>
        /// The main text is MenuText, not PrintDescription.
        /// </summary>
        public override string Text1
        {
            get { return MenuText; }
        }

        /// <summary>
        /// Text2, Text3 and Text5 put a label before their value, so Code "A12" shows as "Code:
        /// A12".
        /// </summary>
        public override string Text2
        {
            get { return $"Code: {Code}"; }
        }

        public override string Text3
        {
            get { return $"PackType: {PackType}"; }
        }

        /// <summary>
        /// Begins with a literal dollar sign, followed by Price, a slash and PriceUnitOfMeasure.
        /// </summary>
        public override string Text4
        {
            get { return $"${Price}/{PriceUnitOfMeasure})"; }
        }

        public override string Text5
        {
            get { return $"Yard: {Yard}"; }
        }

        public override Brush Image1
        {
            get { return ParentImage; }
        }

        public Guid? ReportGroupTypeUdlvId { get; set; }
    }
}
