/*
 * Wraps a ShortcutViewModel as a standard list item by copying its id, name, path or URL and icon
 * bytes, and shows the name as Text1. Logo1 and Image1 share one brush that is built on first
 * read. When icon bytes exist it is an image brush made from them; otherwise it is the framework's
 * world icon resource.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class AddedShortCutViewModel : StandardViewModel
    {
        public AddedShortCutViewModel(ShortcutViewModel shortcut)
        {
            Id = shortcut.Id;
            Name = shortcut.Name;
            AppPathOrUrl = shortcut.AppPathOrUrl;
            _iconImage = shortcut.IconImage;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string AppPathOrUrl { get; set; }

        /// <summary>
        /// The empty setters on these overrides discard any assigned value, so the shown text and
        /// brushes always come from the copied shortcut data.
        /// </summary>
        public override string Text1
        {
            get { return Name; }
            set { }
        }
        public override Brush Logo1
        {
            get { if (_shortcutBrush == null) PopulateShortcutBrush();return _shortcutBrush; }
            set { }
        }

        public override Brush Image1
        {
            get { if (_shortcutBrush == null) PopulateShortcutBrush();return _shortcutBrush; }
            set { }
        }


        /// <summary>
        /// Null when the shortcut has no icon, which makes PopulateShortcutBrush fall back to the
        /// resource brush.
        /// </summary>
        private readonly byte[] _iconImage;
        private Brush _shortcutBrush;
        private void PopulateShortcutBrush()
        {
            var image = GetBitmapImage();
            if (image == null)
            {
                _shortcutBrush = GetBrushFromResource("CODE.Framework-Icon-World");
                return;
            }

            // Uniform stretch keeps the icon's aspect ratio inside the brush area.
            var imageBrush = new ImageBrush(image) { Stretch = Stretch.Uniform };
            _shortcutBrush = imageBrush;
        }

        private BitmapImage GetBitmapImage()
        {
            if (_iconImage == null) return null;

            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(_iconImage);
            image.EndInit();
            return image;
        }
    }
}
