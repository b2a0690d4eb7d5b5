/*
 * Shows an image either as a crop surface or as a read-only viewer with notes. Each constructor
 * picks the mode by setting CanvasVisibility and ImageVisibility, then calls InitializeCanvas.
 * That call builds the Image and the selection Rectangle, and in crop mode a Canvas sized to the
 * bitmap's pixels with mouse handlers attached. Pressing and dragging the left button sizes the
 * rectangle from the press point. Releasing asks for confirmation: yes runs CropImage, which maps
 * the rectangle into bitmap pixels through CropAtRect and stores the result in CroppedImage and
 * ImageToCrop, while no calls Reset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using Image = System.Windows.Controls.Image;
using Rectangle = System.Windows.Shapes.Rectangle;
// ReSharper disable PossibleNullReferenceException

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class ImageCropViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Crop mode from encoded bytes. ImageToCrop starts as the original bytes, so Reset can put
        /// them back after any number of crops.
        /// </summary>
        public ImageCropViewModel(byte[] imageToCrop)
        {
            CanvasVisibility = Visibility.Visible;
            ImageVisibility = Visibility.Collapsed;
            ImageTitle = Helper.GetTextOptionsText(TextBindingName.Crop_Image);
            _originalImage = imageToCrop;
            ImageToCrop = _originalImage;
            InitializeCanvas();
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Reset), false, (a,o) => Reset(), brushResourceKey: "CODE.Framework-Icon-Sync"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel()));
        }

        /// <summary>
        /// Viewer mode: InitializeCanvas(true) builds only ImageToSource and the Image, with no
        /// Canvas or mouse handlers. The delete action changes no image data; it only sets IsCancel
        /// and closes the view.
        /// </summary>
        public ImageCropViewModel(byte[] imageToView, bool viewer, string item, string notes)
        {
            CanvasVisibility = Visibility.Collapsed;
            ImageVisibility = Visibility.Visible;
            ImageNotes = notes;
            ImageTitle = Helper.GetTextOptionsText(TextBindingName.Image) + ": " + item;
            _originalImage = imageToView;
            ImageToCrop = _originalImage;
            InitializeCanvas(true);
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Delete_image), false, (a, o) =>
            {
                IsCancel = true;
                Controller.CloseViewForModel(this);
            }));
        }

        /// <summary>
        /// Crop mode from a BitmapImage. _originalImage and ImageToCrop stay null here, so
        /// InitializeCanvas and the first CropImage read _originalBitmap instead of bytes.
        /// </summary>
        public ImageCropViewModel(BitmapImage imageToCrop)
        {
            CanvasVisibility = Visibility.Visible;
            ImageVisibility = Visibility.Collapsed;
            ImageTitle = Helper.GetTextOptionsText(TextBindingName.Crop_Image);
            _originalBitmap = imageToCrop;
            InitializeCanvas();
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Reset), false, (a, o) => Reset(), brushResourceKey: "CODE.Framework-Icon-Sync"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel()));
        }

        /// <summary>
        /// Derived from the notes, which is why the ImageNotes setter raises change notifications
        /// for both properties.
        /// </summary>
        public Visibility NoteVisibility => !string.IsNullOrEmpty(_imageNotes) ? Visibility.Visible : Visibility.Collapsed;

        public string ImageNotes
        {
            get { return _imageNotes;}
            set
            {
                _imageNotes = value;
                NotifyChanged("ImageNotes");
                NotifyChanged("NoteVisibility");
            }
        }

        public string ImageTitle
        {
            get { return _imageTitle;}
            set
            {
                _imageTitle = value;
                NotifyChanged("ImageTitle");
            }
        }

        private string _imageNotes;
        private string _imageTitle;

        /// <summary>
        /// In this class it is set only by the viewer's delete action.
        /// </summary>
        public bool IsCancel { get; set; }
        private BitmapImage _originalBitmap { get; set; }
        private byte[] _originalImage { get; set; }
        public byte[] ImageToCrop
        {
            get { return _imageToCrop; }
            set
            {
                _imageToCrop = value;
                NotifyChanged("ImageToCrop");
            }
        }
        private byte[] _imageToCrop;
        /// <summary>
        /// Stays null until a crop is confirmed, and Reset sets it back to null.
        /// </summary>
        public byte[] CroppedImage { get; set; }
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                NotifyChanged("Image");
            }
        }
        private Image _image;
        public Rectangle SelectionRectangle
        {
            get { return _selectionRectangle; }
            set
            {
                _selectionRectangle = value;
                NotifyChanged("SelectionRectangle");
            }
        }
        private Rectangle _selectionRectangle;
        public Canvas Canvas
        {
            get { return _canvas; }
            set
            {
                _canvas = value;
                NotifyChanged("Canvas");
            }
        }
        private Canvas _canvas;
        public ImageSource ImageToSource
        {
            get { return _imageToSource; }
            set
            {
                _imageToSource = value;
                NotifyChanged("ImageToSource");
            }
        }
        private ImageSource _imageToSource;
        /// <summary>
        /// True only between a mouse press on the canvas and the next release; MouseMove ignores
        /// movement while it is false.
        /// </summary>
        private bool _isSelecting;
        /// <summary>
        /// Press point in canvas coordinates; the selection always spans from here to the pointer.
        /// </summary>
        private System.Windows.Point _anchor;

        public Visibility ImageVisibility
        {
            get { return _imageVisibility; }
            set
            {
                _imageVisibility = value;
                NotifyChanged("ImageVisibility");
            }
        }
        private Visibility _imageVisibility;
        public Visibility CanvasVisibility
        {
            get { return _canvasVisibility; }
            set
            {
                _canvasVisibility = value;
                NotifyChanged("CanvasVisibility");
            }
        }
        private Visibility _canvasVisibility;

        #region Methods

        /// <summary>
        /// In byte mode this restores the original bytes. In BitmapImage mode ImageToCrop becomes
        /// null, so the next crop reads _originalBitmap again. A new Image, Rectangle and Canvas
        /// replace the current ones.
        /// </summary>
        private void Reset()
        {
            ImageToCrop = _originalImage;
            CroppedImage = null;
            InitializeCanvas();
        }

        /// <summary>
        /// The source comes from _originalBitmap when one was given, otherwise from the current
        /// ImageToCrop bytes. If the source isn't a BitmapImage, the canvas gets zero width and
        /// height.
        /// </summary>
        private void InitializeCanvas(bool viewOnly = false)
        {
            try
            {
                ImageToSource = _originalBitmap == null? Helper.ByteToImageSource(ImageToCrop) : _originalBitmap;
                Image = new Image
                {
                    Source = ImageToSource,
                    Stretch = Stretch.Uniform,
                    IsHitTestVisible = false
                };
                // Starts hidden at a tiny nonzero size; the first press moves it and makes it
                // visible.
                SelectionRectangle = new Rectangle
                {
                    Height = .1,
                    Width = .1,
                    StrokeThickness = 2,
                    Stroke = new SolidColorBrush(Colors.LightBlue),
                    Fill = new BrushConverter().ConvertFromString("#220000FF") as SolidColorBrush,
                    Visibility = Visibility.Hidden
                };

                var bitmap = Image.Source as BitmapImage;
                // In view-only mode no Canvas exists, so no selection or cropping can happen.
                if (!viewOnly)
                {
                    Canvas = new Canvas
                    {
                        Margin = new Thickness(0),
                        Height = bitmap?.PixelHeight ?? 0,
                        Width = bitmap?.PixelWidth ?? 0,
                        Background = new SolidColorBrush { Color = Colors.Transparent },
                        IsHitTestVisible = true
                    };
                    // The image fills a canvas equal to the bitmap's pixel size. CropAtRect then
                    // works out a scale of 1 and offsets of 0: for an 800x600 bitmap, min(800/800,
                    // 600/600) = 1.
                    Image.Height = Canvas.Height;
                    Image.Width = Canvas.Width;
                    Canvas.SetLeft(Image, 0);
                    Canvas.SetTop(Image, 0);
                    Canvas.SetLeft(SelectionRectangle, 0);
                    Canvas.SetTop(SelectionRectangle, 0);
                    Canvas.Children.Add(Image);
                    Canvas.Height = bitmap?.PixelHeight ?? 0;
                    Canvas.Width = bitmap?.PixelWidth ?? 0;
                    // Added after the image so it draws on top of it.
                    Canvas.Children.Add(SelectionRectangle);
                    // Each rebuild attaches these handlers to the new canvas.
                    Canvas.MouseDown += MouseButtonDown;
                    Canvas.MouseMove += MouseMove;
                    Canvas.MouseUp += MouseUp;
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported as a status message, and properties already assigned in
                // the try block keep their new values.
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Error) + @": " + ex.Message, ApplicationStatus.Failure);
            }
        }

        /// <summary>
        /// The canvas raises MouseDown for any button, so any button starts a selection, but only a
        /// left-button drag resizes it.
        /// </summary>
        private void MouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isSelecting = true;
            var p = e.GetPosition(sender as UIElement);
            _anchor = p;
            Canvas.SetLeft(SelectionRectangle, p.X);
            Canvas.SetTop(SelectionRectangle, p.Y);
            SelectionRectangle.Visibility = Visibility.Visible;
            NotifyChanged("CropCanvas");
            NotifyChanged("SelectionRectangle");
        }

        private void MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isSelecting)
                return;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                try
                {
                    var p = e.GetPosition(sender as UIElement);
                    // Example: anchor (100,80) and pointer (40,120) give left 40, top 80, width
                    // 60, height 40.
                    var left = Math.Min(_anchor.X, p.X);
                    var top = Math.Min(_anchor.Y, p.Y);
                    Canvas.SetLeft(SelectionRectangle, left);
                    Canvas.SetTop(SelectionRectangle, top);
                    // Width and height are absolute distances from the press point, and the box
                    // corner moves so it spans from the press point to the pointer.
                    double w = Math.Abs(p.X - _anchor.X);
                    double h = Math.Abs(p.Y - _anchor.Y);
                    SelectionRectangle.Width = w;
                    SelectionRectangle.Height = h;
                    NotifyChanged("SelectionRectangle");
                }
                catch (Exception)
                {
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.Error));
                }
            }
        }

        /// <summary>
        /// The confirmation is asked once per selection, because _isSelecting is cleared before the
        /// dialog opens.
        /// </summary>
        private void MouseUp(object sender, MouseEventArgs e)
        {
            if (_isSelecting)
            {
                _isSelecting = false;
                MessageBoxHelper.Show("Would you like to crop this image?", "Crop", MessageBoxButtons.YesNo, MessageBoxImages.Question, r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        CropImage();
                    }
                    else
                    {
                        Reset();
                    }
                });
            }
            else
            {
                _isSelecting = false;
            }
        }

        /// <summary>
        /// Maps the selection from canvas space into the bitmap through the uniform scale. Example:
        /// canvas 400x400 and bitmap 200x100 give scale min(2,4) = 2, offsetX 0 and offsetY
        /// (400-200)/2 = 100. A selection at (50,150) of size 100x60 then becomes source
        /// (25,25,50,30) and a 50x30 result. On error it shows a message and returns null.
        /// </summary>
        public Bitmap CropAtRect(Bitmap b)
        {
            try
            {
                var scale = Math.Min(Canvas.Width / b.Width, Canvas.Height / b.Height);
                var offsetX = (Canvas.Width - b.Width * scale) / 2;
                var offsetY = (Canvas.Height - b.Height * scale) / 2;
                // Integer casts truncate toward zero, so fractional pixels at the edges are
                // dropped.
                var newImage = new Bitmap((int) (SelectionRectangle.Width / scale), (int) (SelectionRectangle.Height / scale));
                using (var graphicsHandle = Graphics.FromImage(newImage))
                {
                    var dest = new System.Drawing.Rectangle(0, 0, newImage.Width, newImage.Height);
                    var x = (int) ((Canvas.GetLeft(SelectionRectangle) - offsetX) / scale);
                    var y = (int) ((Canvas.GetTop(SelectionRectangle) - offsetY) / scale);
                    var width = (int) (SelectionRectangle.Width / scale);
                    var height = (int) (SelectionRectangle.Height / scale);
                    // Source coordinates are canvas positions mapped to image pixels through the
                    // uniform scale and centring offset of the bitmap within the canvas.
                    var source = new System.Drawing.Rectangle(x, y, width, height);
                    graphicsHandle.DrawImage(b, dest, source, GraphicsUnit.Pixel);
                }
                return newImage;
            }
            catch (Exception)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.Error));
            }
            return null;
        }

        /// <summary>
        /// Uses canvas coordinates without scaling. The result matches the bitmap's pixels only
        /// while the canvas size equals the bitmap size. On error it shows a message and returns
        /// null.
        /// </summary>
        private System.Drawing.Image CropImage(System.Drawing.Image img)
        {
            try
            {
                var cloneRect = new RectangleF((float) Canvas.GetLeft(SelectionRectangle),
                    (float) Canvas.GetTop(SelectionRectangle),
                    (float) SelectionRectangle.Width, (float) SelectionRectangle.Height);
                var bmpImage = new Bitmap(img);
                return bmpImage.Clone(cloneRect, bmpImage.PixelFormat);
            }
            catch (Exception)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.Error));
            }
            return null;
        }

        /// <summary>
        /// Each confirmed crop starts from ImageToCrop, so repeated crops narrow the previous
        /// result rather than the original. The result is stored as bytes in both CroppedImage and
        /// ImageToCrop.
        /// </summary>
        private void CropImage()
        {
            try
            {

                // A first crop from a BitmapImage encodes its pixels; later crops read the cropped
                // bytes held in ImageToCrop.
                var bmp = _originalBitmap == null || ImageToCrop != null ? ImageToCrop.GetBitmapFromByteArray() : BitmapFromSource(_originalBitmap);
                var newImage = CropAtRect(bmp);
                CroppedImage = newImage.GetByteArrayFromImage();
                ImageToCrop = CroppedImage;
                // In BitmapImage mode the shown image is rebuilt from a BMP stream. OnLoad reads
                // the whole stream during EndInit, so disposing it after the using block is fine.
                if (_originalBitmap != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        newImage.Save(ms, ImageFormat.Bmp);
                        ms.Position = 0;
                        var bimg = new BitmapImage();
                        bimg.BeginInit();
                        bimg.StreamSource = ms;
                        bimg.CacheOption = BitmapCacheOption.OnLoad;
                        bimg.EndInit();
                        Image.Source = bimg;
                    }
                }
                else
                {
                    Image.Source = Helper.ByteToImageSource(ImageToCrop);
                }
                // After a crop, the image and canvas are fixed at 400x400. A further selection is
                // then mapped back to pixels by the scale and offsets in CropAtRect.
                Image.Height = 400;
                Image.Width = 400;
                Image.Stretch = Stretch.Uniform;
                Canvas.Height = Image.Height;
                Canvas.Width = Image.Width;
                // Only hidden here; the next press moves it and shows it again.
                SelectionRectangle.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Error) + @": " + ex.Message, ApplicationStatus.Failure);
            }
        }

        /// <summary>
        /// Converts a WPF bitmap into a GDI+ Bitmap by encoding it as BMP into memory. The stream
        /// isn't disposed, because a Bitmap built from a stream keeps reading from it for its
        /// lifetime.
        /// </summary>
        private static Bitmap BitmapFromSource(BitmapSource source)
        {
            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            var ms = new MemoryStream();
            encoder.Save(ms);
            ms.Position = 0;
            return new Bitmap(ms);
        }

        #endregion
    }
}
