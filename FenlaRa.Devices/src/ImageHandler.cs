/*
 * Asks the scanner driver for a still or live frame, reads the bitmap header fields straight from
 * the returned pointer, and wraps the pixel rows in a temporary 8-bit bitmap whose palette is
 * copied from the driver. The caller gets a new bitmap built from that temporary one, which is
 * disposed before returning.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Copies the scanner's current image, an 8-bit packed DIB owned by the driver, into a bitmap.
    /// </summary>
    public static class ImageHandler
    {
        public static void RetrieveImage(VerifierNative.ImageType type, out Bitmap bitmap)
        {
            var image = IntPtr.Zero;
            var status = type == VerifierNative.ImageType.StillImage
                ? VerifierNative.USB_GetStillImage(ref image)
                : VerifierNative.USB_GetLiveImage(ref image);

            if (VerifierNative.USBFailed(status) || image == IntPtr.Zero)
            {
                // Same blank frame the reader shows when the scanner goes away.
                bitmap = new Bitmap(64, 64, PixelFormat.Format8bppIndexed);
                return;
            }

            // Offsets follow the BITMAPINFOHEADER layout: header size at 0, width at 4, height at
            // 8 and colors used at 32.
            var headerSize = Marshal.ReadInt32(image, 0);
            var width = Marshal.ReadInt32(image, 4);
            var height = Marshal.ReadInt32(image, 8);
            var colorsUsed = Marshal.ReadInt32(image, 32);
            // Zero colors used means a full 256-entry palette for 8 bits per pixel.
            var colors = colorsUsed != 0 ? colorsUsed : 256;
            // Rows are padded to four bytes, so width 101 gives (101 + 3) & ~3 = 104.
            var stride = (width + 3) & ~3;
            // Pixels start after the header and the 4-byte palette entries.
            var bits = image + headerSize + colors * 4;

            // A positive height means the rows run bottom-up.
            var rows = Math.Abs(height);
            // For bottom-up data the scan begins at the last stored row and a negative stride
            // walks upward, so the bitmap's row 0 is the top of the image.
            var first = height > 0 ? bits + stride * (rows - 1) : bits;
            using (var source = new Bitmap(width, rows, height > 0 ? -stride : stride, PixelFormat.Format8bppIndexed, first))
            {
                var palette = source.Palette;
                for (var i = 0; i < colors && i < palette.Entries.Length; i++)
                {
                    var rgb = Marshal.ReadInt32(image, headerSize + i * 4);
                    // Each palette entry is stored blue, green, red, reserved, so read as a
                    // little-endian int red is bits 16–23 and blue bits 0–7.
                    palette.Entries[i] = Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
                }
                source.Palette = palette;
                bitmap = new Bitmap(source);
            }
        }
    }
}
