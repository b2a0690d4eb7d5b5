/*
 * Declares the device kinds, the general IDevice contract and its fingerprint-reader extension,
 * and an abstract base for each. FingerPrintReader implements IFingerPrintReader on its own rather
 * than deriving from Device, so it repeats Name, Type and Active. Each constructor sets those
 * three to defaults, and subclasses supply the hardware operations.
 */
using System;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Devices
{

    public enum DeviceType
    {
        Unknown,
        FingerPrintReader,
        SignaturePad
    }

    public interface IDevice : IDisposable
    {
        string Name { get; set; }
        DeviceType Type { get; set; }
        bool Active { get; set; }
        
        void InitializeDevice();
        void CloseDevice();
        bool IsConnected();

    }

    public interface IFingerPrintReader : IDevice
    {
        /// <summary>
        /// Captured and Connected are publicly settable, so implementations and callers can both
        /// change them.
        /// </summary>
        bool Captured { get; set; }
        bool Connected { get; set; }
        event EventHandler<EventArgs> FingerPrintImageChanged;

        void StartLiveFeed();
        void StopLiveFeed();
        void SaveImage(string savePathJpegger);
        System.Windows.Media.Imaging.BitmapSource GetFingerPrintLiveImage();
    }

    public abstract class Device: IDevice
    {
        public string Name { get; set; }
        public DeviceType Type { get; set; }
        public bool Active { get; set; }

        public Device()
        {
            Name = string.Empty;
            Type = DeviceType.Unknown;
            Active = false;
        }

        public abstract void InitializeDevice();

        public abstract void CloseDevice();

        public abstract bool IsConnected();

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Only records that disposal happened; no resources are released here, and repeated calls
        /// have no further effect.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

    }

    public abstract class FingerPrintReader: IFingerPrintReader
    {
        public string Name { get; set; }
        public DeviceType Type { get; set; }
        public bool Active { get; set; }

        /// <summary>
        /// Set by SaveImage implementations to the folder and then full file path of each written
        /// copy.
        /// </summary>
        protected string SavePath { get; set; }
        protected string SavePathJpegger { get; set; }
        /// <summary>
        /// File name combined with both save folders in SaveImage.
        /// </summary>
        protected string Filename = "fingerprintImage.jpg";
        public bool Captured { get; set; }
        public bool Connected { get; set; }

        public FingerPrintReader()
        {
            Name = string.Empty;
            // Type is fixed to FingerPrintReader for every reader, unlike Device's Unknown
            // default.
            Type = DeviceType.FingerPrintReader;
            Active = false;
        }

        public abstract event EventHandler<EventArgs> FingerPrintImageChanged;

        public abstract void InitializeDevice();

        public abstract void CloseDevice();

        public abstract bool IsConnected();

        public abstract void StartLiveFeed();

        public abstract void StopLiveFeed();

        public abstract void SaveImage(string savePathJpegger);

        public abstract System.Windows.Media.Imaging.BitmapSource GetFingerPrintLiveImage();

        #region IDisposable Support

        /// <summary>
        /// Releases nothing; the shown reader stops its hardware only through CloseDevice.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

    }

}
