using System;
using System.Windows.Media.Imaging;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Defines a finger print capture device of some type
    /// </summary>
    public interface IFingerPrintReader : IDevice
    {
        /// <summary>
        /// Gets or sets a value indicating whether a print has been captured.
        /// </summary>
        /// <value><c>true</c> if captured; otherwise, <c>false</c>.</value>
        bool Captured { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the device is connected.
        /// </summary>
        /// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
        bool Connected { get; set; }

        // ********************
        //    Methods
        // ********************
        /// <summary>
        /// Signals the device to begin to capture a live feed.
        /// </summary>
        /// <exception cref="System.Exception">An Exception will be raised if the StartCaptureSync() method returns false</exception>
        void StartLiveFeed();
        /// <summary>
        /// Stops the capture of a live feed.
        /// </summary>
        void StopLiveFeed();
        /// <summary>
        /// Saves the captured print image to the given path.
        /// </summary>
        void SaveImage(string savePathJpegger);

        /// <summary>
        /// Raised when a new live-feed frame is ready; handlers then call GetFingerPrintLiveImage
        /// to get it.
        /// </summary>
        event EventHandler<EventArgs> FingerPrintImageChanged;
        /// <summary>
        /// Returns the most recent frame of the live feed.
        /// </summary>
        BitmapSource GetFingerPrintLiveImage();
    }
}
