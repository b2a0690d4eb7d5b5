using System.ComponentModel;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Converts USBRotation values to and from their names.
    /// </summary>
    public class USBRotationConverter : EnumConverter
    {
        public USBRotationConverter() : base(typeof(USBRotation))
        {
        }
    }
}
