using System.ComponentModel;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Rotation setting for a USB device
    /// </summary>
    [TypeConverter(typeof(USBRotationConverter))]
    public enum USBRotation
    {
        /// <summary>
        /// The numbers are quarter turns: the value times 90 gives the degrees.
        /// </summary>
        USB_ROTATION_0 = 0,
        USB_ROTATION_90 = 1,
        USB_ROTATION_180 = 2,
        USB_ROTATION_270 = 3
    }
}
