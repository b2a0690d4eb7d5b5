/*
 * Drives a USB fingerprint reader through the SecuGen SGFingerPrintManager and exposes its live
 * image as a WPF BitmapSource. InitializeDevice has to run first: it creates the manager, opens
 * the device, sets the template format and reads the image size and DPI that StartLiveFeed and the
 * timer tick depend on. The live feed polls the device every 100 ms, builds a frozen 8-bit
 * grayscale bitmap from a shared byte buffer after each accepted capture and raises
 * FingerPrintImageChanged. SaveImage writes the latest frame as JPEG to two places, and device
 * errors are logged with ErrorConsts messages instead of being thrown.
 */
using SecuGen.FDxSDKPro.Windows;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace FenlaRa.Devices
{
    public class HamsterFingerPrintReader : FingerPrintReader
    {
        #region Open Source Variables

        /// <summary>
        /// Set in InitializeDevice; the tick only calls it while Connected is true, which this
        /// class sets only after Init succeeds.
        /// </summary>
        private SGFingerPrintManager Manager;
        /// <summary>
        /// Filled by GetImageDimensions and zero until then. The width also serves as the bitmap
        /// stride, because each Gray8 pixel is one byte.
        /// </summary>
        private int ImageWidth;
        private int ImageHeight;
        private int ImageDPI;
        /// <summary>
        /// Reused capture buffer of ImageWidth times ImageHeight bytes, allocated in StartLiveFeed
        /// and overwritten by every GetImage call.
        /// </summary>
        private byte[] ImageData;

        #endregion Open Source Variables

        #region Variables

        /// <summary>
        /// Non-null only between StartLiveFeed and StopLiveFeed; the null-conditional calls in the
        /// tick rely on that.
        /// </summary>
        private DispatcherTimer LiveImageTimer;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Latest frozen frame, null until the first accepted capture. Each tick replaces it with a
        /// new bitmap instead of changing the old one.
        /// </summary>
        private BitmapSource FingerPrintLiveImage { get; set; }
        public override event EventHandler<EventArgs> FingerPrintImageChanged;

        #endregion Properties

        #region Methods

        public override void InitializeDevice()
        {
            Manager = new SGFingerPrintManager();

            int error = 0;
            // DEV_AUTO lets the manager pick the attached device model. On failure the method
            // returns with Connected unchanged and the device not opened.
            error = Manager.Init(SGFPMDeviceName.DEV_AUTO);
            if (error != 0)
            {
                var errorString = ErrorConsts.GetErrorString(error);
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: An error occurred trying to initialize the device. {0}", errorString));
                return;
            }

            // Connected reflects only the Init result; OpenDevice and GetImageDimensions log their
            // own failures without changing it.
            Connected = true;

            OpenDevice();

            // Runs last so that StartLiveFeed can size its buffer from the stored width and
            // height.
            GetImageDimensions();
        }

        private void OpenDevice()
        {
            int error = 0;
            error = Manager.OpenDevice((int)SGFPMPortAddr.USB_AUTO_DETECT);
            if (error != 0)
            {
                var errorString = ErrorConsts.GetErrorString(error);
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: An error occurred trying to open the device. {0}", errorString));
                return;
            }

            // Reached only when the device opened; templates extracted later use the ANSI 378
            // format.
            error = Manager.SetTemplateFormat(SGFPMTemplateFormat.ANSI378);
            if (error != 0)
            {
                var errorString = ErrorConsts.GetErrorString(error);
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: An error occurred trying to set the template format. {0}", errorString));
                return;
            }
        }

        private void GetImageDimensions()
        {
            SGFPMDeviceInfoParam deviceInfo = new SGFPMDeviceInfoParam();

            int error = 0;
            // On failure the three image fields keep their previous values, which are zero on the
            // first call.
            error = Manager.GetDeviceInfo(deviceInfo);
            if (error != 0)
            {
                var errorString = ErrorConsts.GetErrorString(error);
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: An error occurred trying to get device information. {0}", errorString));
                return;
            }
            ImageWidth = deviceInfo.ImageWidth;
            ImageHeight = deviceInfo.ImageHeight;
            ImageDPI = deviceInfo.ImageDPI;
        }

        public override void CloseDevice()
        {
        }

        public override BitmapSource GetFingerPrintLiveImage()
        {
            return FingerPrintLiveImage;
        }

        public override bool IsConnected()
        {
            return Connected;
        }

        public override void SaveImage(string savePathJpegger)
        {
            // Nothing is written before a capture has been flagged or while no frame exists.
            if (!Captured)
                return;

            if (FingerPrintLiveImage == null)
                return;

            // One copy goes to the system temp folder and one to the caller's folder, both named
            // fingerprintImage.jpg. FileMode.Create overwrites any earlier file at either path.
            SavePath = Path.GetTempPath();
            SavePathJpegger = savePathJpegger;
            SavePath = Path.Combine(SavePath, "fingerprintImage.jpg");
            SavePathJpegger = Path.Combine(SavePathJpegger, "fingerprintImage.jpg");

            // Each write has its own try block, so a failed temp-folder write still lets the
            // second copy be attempted. Only IOException is caught; other exceptions such as
            // UnauthorizedAccessException reach the caller.
            try
            {
                using (var fsDevicesPath = new FileStream(SavePath, FileMode.Create))
                {
                    var pdfEncoder = new JpegBitmapEncoder { Frames = { BitmapFrame.Create(FingerPrintLiveImage) } };
                    pdfEncoder.Save(fsDevicesPath);
                    CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: Successfully saved finger print image to {0}", SavePath));
                }
            }
            catch (IOException exc)
            {
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: Error connecting to the save path: {0} {1} {2}", SavePath, Environment.NewLine, exc.Message));
                // Besides the log entry, the user gets a notification naming the path that failed.
                CODE.Framework.Wpf.Mvvm.Controller.Notification(string.Format("Error connecting to the save path: {0}", SavePath));
            }

            try
            {
                using (var devicesSaveverPath = new FileStream(SavePathJpegger, FileMode.Create))
                {
                    var pdfEncoder = new JpegBitmapEncoder { Frames = { BitmapFrame.Create(FingerPrintLiveImage) } };
                    pdfEncoder.Save(devicesSaveverPath);
                    CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: Successfully saved finger print image to {0}", SavePathJpegger));
                }
            }
            catch (IOException exc)
            {
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: Error connecting to the save path: {0} {1} {2}", SavePathJpegger, Environment.NewLine, exc.Message));
                CODE.Framework.Wpf.Mvvm.Controller.Notification(string.Format("Error connecting to the save path: {0}", SavePathJpegger));
            }
        }

        public override void StartLiveFeed()
        {
            // One byte per pixel to match the Gray8 format used in the tick; for example a 260 by
            // 300 image needs a 78,000-byte buffer.
            ImageData = new byte[ImageWidth * ImageHeight];

            // A DispatcherTimer ticks on the dispatcher thread that created it, so the capture,
            // the bitmap update and the event all run on that thread.
            LiveImageTimer = new DispatcherTimer();
            LiveImageTimer.Tick += LiveImageTimer_Tick;
            LiveImageTimer.Interval = TimeSpan.FromMilliseconds(100);
            LiveImageTimer.Start();
        }

        private void LiveImageTimer_Tick(object sender, EventArgs e)
        {
            if (Connected)
            {
                // The timer is paused while GetImage runs, so a slow capture cannot queue further
                // ticks; it is restarted after the frame is handled.
                LiveImageTimer?.Stop();

                int error = Manager.GetImage(ImageData);
                // ERROR_WRONG_IMAGE is handled like success, so a frame is built and the event
                // raised for it too; any other code is logged and no new frame is produced.
                if (error == (int)ErrorConsts.ErrorEnumeration.ERROR_WRONG_IMAGE ||
                    error == (int)ErrorConsts.ErrorEnumeration.ERROR_NONE)
                {
                    FingerPrintLiveImage = BitmapSource.Create(ImageWidth, ImageHeight, ImageDPI, ImageDPI, PixelFormats.Gray8, null, ImageData, ImageWidth);
                    // Freezing makes the bitmap read-only and usable from threads other than the
                    // dispatcher's.
                    FingerPrintLiveImage.Freeze();
                    FingerPrintImageChanged?.Invoke(this, new EventArgs());
                }
                else
                {
                    var errorString = ErrorConsts.GetErrorString(error);
                    CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("HamsterFingerPrintReader: Error while starting live feed imaging. {0}", errorString));

                    // Only ERROR_FUNCTION_FAILED marks the reader disconnected. After that the
                    // timer keeps ticking, but each tick does nothing until Connected is true
                    // again.
                    if (error == (int)ErrorConsts.ErrorEnumeration.ERROR_FUNCTION_FAILED)
                        Connected = false;
                }

                // If a FingerPrintImageChanged handler called StopLiveFeed, the timer is null here
                // and the restart is skipped.
                LiveImageTimer?.Start();
            }
        }

        public override void StopLiveFeed()
        {
            // Dropping the reference also stops a tick that is in progress from restarting the
            // timer.
            LiveImageTimer?.Stop();
            LiveImageTimer = null;
        }

        #endregion Methods
    }
}
