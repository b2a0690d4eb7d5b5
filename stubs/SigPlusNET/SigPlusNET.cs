// Stand-in for Topaz SigPlusNET (SigPlusNET.dll), the Topaz signature pad control: answers as a machine with no Topaz pad attached.
using System;
using System.Drawing;

namespace Topaz
{
    public class SigPlusNET : IDisposable
    {
        private int _imageXSize = 1;
        private int _imageYSize = 1;

        public Image BackgroundImage { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Gives false whatever is attached, unlike the Topaz control, which asks the pad itself
        /// whether it is connected.
        /// </summary>
        public bool TabletConnectQuery() => false;

        public void SetTabletState(int state) { }
        public void SetLCDCaptureMode(int mode) { }
        public void SetSigCompressionMode(int mode) { }
        public void LCDRefresh(int mode, int x, int y, int width, int height) { }
        public void LCDSetWindow(int x, int y, int width, int height) { }
        public void SetSigWindow(int coords, int x, int y, int width, int height) { }
        public void ClearSigWindow(int inside) { }
        public void LCDClear() { }
        public void ClearTablet() { }
        public void LCDSendGraphic(int destination, int mode, int x, int y, Image image) { }
        public void KeyPadClearHotSpotList() { }
        public void KeyPadAddHotSpot(int keyCode, int coords, int x, int y, int width, int height) { }
        public int KeyPadQueryHotSpot(int keyCode) => 0;
        public int NumberOfTabletPoints() => 0;

        /// <summary>
        /// Gives back the rectangle unchanged, unlike the Windows Forms control method, which maps
        /// client coordinates to screen coordinates.
        /// </summary>
        public Rectangle RectangleToScreen(Rectangle rectangle) => rectangle;

        public void SetImageXSize(int size) => _imageXSize = size;
        public void SetImageYSize(int size) => _imageYSize = size;

        // No pad, so no ink: a blank white image of the set size.
        public Image GetSigImage()
        {
            var image = new Bitmap(Math.Max(1, _imageXSize), Math.Max(1, _imageYSize));
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
            }
            return image;
        }

        public int LCDStringWidth(Font font, string text) => (int)Measure(font, text).Width;
        public int LCDStringHeight(Font font, string text) => (int)Measure(font, text).Height;

        private static SizeF Measure(Font font, string text)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                return graphics.MeasureString(text, font);
            }
        }

        public void Close() { }
        public void Dispose() { }
    }
}
