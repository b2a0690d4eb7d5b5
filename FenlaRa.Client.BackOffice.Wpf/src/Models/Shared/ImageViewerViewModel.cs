/*
 * Holds image bytes and a scale factor for a simple viewer whose only action is Close. Setting
 * Image raises a change notification; ScaleX and ScaleY are auto-properties that raise none.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;

// ReSharper disable once CheckNamespace

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class ImageViewerViewModel : ViewModel, IHaveKeyboardControl
    {
        //Has the image
        private byte[] _image;
        public byte[] Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                NotifyChanged("Image");
            }
        }
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }

        /// <summary>
        /// A given scale is applied equally to both axes, so 0.5 sets both ScaleX and ScaleY to
        /// 0.5; a null scale leaves both at 1.
        /// </summary>
        public ImageViewerViewModel(byte[] image, double? scale = null)
        {
            if (scale != null)
            {
                var dScale = (double)scale;
                ScaleX = dScale;
                ScaleY = dScale;
            }
            else
            {
                ScaleX = 1;
                ScaleY = 1;
            }
            // Set before the image and actions, and never changed in this class.
            IsKeyboardButtonVisible = false;
            Image = image;
            LoadActions();
        }
        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this)));
        }

        #region IHaveKeyboardControl Members

        public bool IsKeyboardButtonVisible { get; set; }

        #endregion
    }
}
