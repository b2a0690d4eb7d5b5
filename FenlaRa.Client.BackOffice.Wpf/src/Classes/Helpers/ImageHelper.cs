/*
 * Passes the bytes to Helper.GetBitmapImageFromByteArray and returns the resulting BitmapImage.
 */
using System.Windows.Media.Imaging;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    public class ImageHelper
    {
        public BitmapImage GetBitmapImage(byte[] bytes)
        {
            return Helper.GetBitmapImageFromByteArray(bytes);
        }
    }
}
