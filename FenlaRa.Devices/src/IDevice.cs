using System;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Enum DeviceType
    /// </summary>
    public enum DeviceType
    {
        Unknown,
        FingerPrintReader,
        SignaturePad
    }

    /// <summary>
    /// Defines the expected interface for an arbitrary device.
    /// </summary>
    public interface IDevice : IDisposable
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }
        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        DeviceType Type { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IDevice"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        bool Active { get; set; }
        /// <summary>
        /// Initializes this device, preparing it to handle input
        /// </summary>
        void InitializeDevice();

        /// <summary>
        /// Closes this device and releases any resources it may be tying up
        /// </summary>
        void CloseDevice();

        /// <summary>
        /// Reports whether the physical device is reachable now; it is separate from the Active
        /// flag.
        /// </summary>
        bool IsConnected();
    }
}
