/*
 * Presents one shortcut as a tile, turning its stored icon bytes into brushes on demand. Image1
 * builds an ImageBrush from IconImage the first time it is read, falling back to the world icon
 * resource when there are no bytes. Logo1 shows the "No" icon resource for a disabled shortcut and
 * otherwise reuses that same shortcut brush. Both brushes are cached once built and their setters
 * ignore assignments, so later changes to IconImage or IsDisabled do not change them.
 */
using System;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Mvvm;
using System.IO;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class ShortcutViewModel : StandardViewModel
    {
        public ShortcutViewModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            AppPathOrUrl = string.Empty;
            IconImage = new byte[0];
            IsDisabled = false;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string AppPathOrUrl { get; set; }

        public byte[] IconImage { get; set; }

        public bool IsDisabled { get; set; }

        public override string Text1
        {
            get { return Name; }
            set
            {
                //Do nothing.
            }
        }

        private Brush _shortcutBrush;
        public override Brush Image1
        {
            get
            {
                if (_shortcutBrush == null)
                {
                    PopulateShortcutBrush();
                }
                return _shortcutBrush;
            }
            set
            {
                //Do nothing.   
            }
        }

        private Brush _logoBrush;
        public override Brush Logo1
        {
            get
            {
                if(_logoBrush == null)
                {
                    PopulateLogoBrush();
                }
                    return _logoBrush;
            }
            set
            {
                //Do nothing.
            }
        }

        private void PopulateShortcutBrush()
        {
            var bitmap = GetBitmapImage();
            if (bitmap == null)
            {
                _shortcutBrush = GetBrushFromResource("CODE.Framework-Icon-World");
                return;
            }
            var brush = new ImageBrush(bitmap);
            // Uniform stretch scales the image to fit while keeping its aspect ratio.
            brush.Stretch = Stretch.Uniform;
            _shortcutBrush = brush;
        }

        private void PopulateLogoBrush()
        {
            // When not disabled this takes _shortcutBrush as it stands, the field that Image1's
            // getter fills.
            _logoBrush = IsDisabled ? GetBrushFromResource("CODE.Framework-Icon-No") : _shortcutBrush;
        }

        private BitmapImage GetBitmapImage()
        {
            // Null or empty bytes yield null, which makes PopulateShortcutBrush use the world
            // icon.
            if (IconImage == null || IconImage.Length == 0) return null;

            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(IconImage);
            image.EndInit();
            return image;
        }
    }
}
