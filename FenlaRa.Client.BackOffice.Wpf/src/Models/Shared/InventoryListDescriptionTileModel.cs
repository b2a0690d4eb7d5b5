/*
 * Minimal tile model that shows a caption from MenuText and an image from ParentImage through the
 * StandardViewModel Text1 and Image1 slots. It uses the same default colors, text size 12 and
 * resource brushes as the inventory list item.
 */
using System;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class InventoryListDescriptionTileModel : StandardViewModel
    {
        public InventoryListDescriptionTileModel()
        {
            // No image by default, so Image1 starts as null.
            ParentImage = null;
            MenuText = string.Empty;
            ForegroundColor = "#FFFFFF";
            BackgroundColor = "#000000";
            Foreground = GetBrushFromResource("CODE.Framework-Application-StandardViewModelForegroundBrush");
            TextSize = 12;
            TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush");
        }

        public Guid Id { get; set; }
        public Brush ParentImage { get; set; }
        public string MenuText { get; set; }
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        public Brush Foreground { get; set; }
        public int TextSize { get; set; }
        public Brush TileBackgroundBrush { get; set; }

        /// <summary>
        /// Mirrors TextSize and has no setter of its own.
        /// </summary>
        public int FontSize
        {
            get { return TextSize; }
        }

        public override string Text1
        {
            get { return MenuText; }
        }

        public override Brush Image1
        {
            get { return ParentImage; }
        }
    }
}
