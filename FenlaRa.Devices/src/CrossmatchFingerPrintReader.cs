/*
 * Drives a USB fingerprint scanner through the VerifierNative calls and publishes its frames as
 * frozen WPF BitmapSource images. The constructor subscribes to connect and disconnect events, and
 * InitializeDevice registers the native USB callbacks that raise them. On connect, ConnectVerifier
 * initializes the scanner and starts the live feed. Each image-ready callback then goes through
 * GetVeriferImage and UpdateImageWindow, which refill the shared bmpImage and FingerPrintLiveImage
 * fields and raise FingerPrintImageChanged. StopLiveFeed detaches the handler, shows one still
 * image and ends live mode. SaveImage writes the latest image as JPEG, and native failures and
 * exceptions are logged rather than thrown.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Imaging;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Devices
{

    public class CrossmatchFingerPrintReader: FingerPrintReader
    {
        public delegate void InitializeScannerDelegate(out bool bError);
        /// <summary>
        /// Frees a GDI bitmap handle; UpdateImageWindow calls it for each handle made by
        /// GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// The field keeps the callback object, whose delegates are handed to the native
        /// registration calls, alive as long as this reader.
        /// </summary>
        private VerifierCallback VerifierCB;
        /// <summary>
        /// Last GDI bitmap filled by ImageHandler.RetrieveImage, or the blank 64x64 image set on
        /// disconnect; UpdateImageWindow reads it.
        /// </summary>
        private Bitmap bmpImage;
        public override event EventHandler<EventArgs> FingerPrintImageChanged;
        /// <summary>
        /// Null until the first frame arrives, and SaveImage writes nothing while it is null.
        /// </summary>
        private BitmapSource FingerPrintLiveImage { get; set; }

        public override BitmapSource GetFingerPrintLiveImage()
        {
            return FingerPrintLiveImage;
        }
        /// <summary>
        /// Only wires events here; no native call is made until InitializeDevice.
        /// </summary>
        public CrossmatchFingerPrintReader()
        {
            Name = "CrossmatchFingerPrintReader";
            VerifierCB = new VerifierCallback();
            VerifierCB.Connected += new VerifierCallback.ConnectedEventHandler(VerifierCB_OnConnected);
            VerifierCB.Disconnected += new VerifierCallback.ConnectedEventHandler(VerifierCB_OnDisconnected);
        }

        public override void InitializeDevice()
        {
            // Initialize runs before the m_ConnectCallback and m_DisconnectCallback fields are
            // read and passed to registration.
            VerifierCB.Initialize();

            VerifierNative.USBStatus status = VerifierNative.USB_RegisterCallbacks(VerifierCB.m_ConnectCallback, VerifierCB.m_DisconnectCallback);

            if (VerifierNative.USBFailed(status))
            {
                LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops!  {0}", status.ToString()), LogEventType.Information);
                return;
            }
            else
            {
                // Connected means callback registration succeeded, not that a scanner is attached;
                // scanner setup happens later in ConnectVerifier, and nothing in this class sets
                // the flag back to false.
                Connected = true;
                LoggingMediator.Log("CrossmatchFingerPrintReader: Successfully initialized Crossmatch Verifier.", LogEventType.Information);
            }
        
        }

        public override bool IsConnected()
        {
            return Connected;
        }
        public override void CloseDevice()
        {
            // Stopping the feed first retrieves and shows a final still image before the native
            // layer is uninitialized.
            StopLiveFeed();
            VerifierNative.USB_Uninitialize();

        }
        public override void StartLiveFeed()
        {
            // Captured is cleared each time a feed starts; this class never sets it to true.
            Captured = false;
            // Any handler already attached is removed first, so at most one is attached and
            // StopLiveFeed removes it.
            VerifierCB.ImageReady -= new VerifierCallback.ImageReadyEventHandler(VerifierCB_OnImageReady);
            VerifierCB.ImageReady += new VerifierCallback.ImageReadyEventHandler(VerifierCB_OnImageReady);
            try
            {
                // Live mode is switched on before the live callback is registered; if either step
                // fails the method logs and returns, leaving the ImageReady handler attached.
                VerifierNative.USBStatus status = VerifierNative.USB_SetLiveMode(true);

                if (VerifierNative.USBFailed(status))
                {
                    LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when starting live feed.", status.ToString()), LogEventType.Information);
                    return;
                }
                else
                {
                    status = VerifierNative.USBStatus.OK;
                    status = VerifierNative.USB_RegisterLiveImageReadyCallback(VerifierCB.m_LiveImageReadyCallback);

                    if (VerifierNative.USBFailed(status))
                    {
                        LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when starting live feed.", status.ToString()), LogEventType.Information);
                        return;
                    }

                    LoggingMediator.Log("CrossmatchFingerPrintReader: Live feed started successfully.", LogEventType.Information);
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when starting live feed.", ex.Message), LogEventType.Information);
            }

        }

        public override void StopLiveFeed()
        {
            // Detaching first stops live frames from replacing the still image fetched next, which
            // still raises FingerPrintImageChanged once through UpdateImageWindow.
            VerifierCB.ImageReady -= new VerifierCallback.ImageReadyEventHandler(VerifierCB_OnImageReady);
            GetVeriferImage(VerifierNative.ImageType.StillImage);
            VerifierNative.USB_SetLiveMode(false);
        }

        public override void SaveImage(string savePathJpegger)
        {
            // Both paths are reset on every call, so with no image yet they hold only the folders
            // and no file is written.
            SavePath = System.IO.Path.GetTempPath();
            SavePathJpegger = savePathJpegger;

            if (FingerPrintLiveImage != null)
            {
                // Example: with savePathJpegger "C:\out" the second copy goes to
                // "C:\out\fingerprintImage.jpg", and the first goes to the temp folder under the
                // same name; FileMode.Create overwrites either file.
                SavePath = System.IO.Path.Combine(SavePath, Filename);
                SavePathJpegger = System.IO.Path.Combine(SavePathJpegger, Filename);
                // Each write has its own try, so an IOException on the temp copy still lets the
                // second copy be attempted; other exception types are not caught here.
                try
                {
                    // Create file to save the JPEG image
                    using (FileStream stream = new FileStream(SavePath, FileMode.Create))
                    {
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();

                        encoder.Frames.Add(BitmapFrame.Create(FingerPrintLiveImage));
                        encoder.Save(stream);
                        LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Successfully saved finger print image to {0}", SavePath), LogEventType.Information);
                    }
                }
                catch (IOException ex)
                {
                    LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Error connecting to the save path: {0} {1} {2}", SavePath, Environment.NewLine, ex.Message), LogEventType.Information);
                    Controller.Notification(string.Format("Error connecting to the save path: {0}", SavePath));
                }

                try
                {
                    // Create file to save the JPEG image
                    using (FileStream stream = new FileStream(SavePathJpegger, FileMode.Create))
                    {
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();

                        encoder.Frames.Add(BitmapFrame.Create(FingerPrintLiveImage));
                        encoder.Save(stream);
                        LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Successfully saved finger print image to {0}", SavePathJpegger), LogEventType.Information);
                    }
                }
                catch (IOException ex)
                {
                    LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Error connecting to the save path: {0} {1} {2}", SavePathJpegger, Environment.NewLine, ex.Message), LogEventType.Information);
                    Controller.Notification(string.Format("Error connecting to the save path: {0}", SavePathJpegger));
                }
            }
        }

        private void VerifierCB_OnConnected(object sender, VerifierCallback.ConnectedEventArgs e)
        {
            // Runs when the native layer reports a scanner connection through VerifierCB.
            ConnectVerifier();
        }

        public void ConnectVerifier()
        {
            try
            {
                // Set detect to false.
                VerifierNative.USBStatus status = VerifierNative.USBStatus.OK;
                status = VerifierNative.USB_SetDetectFirstFinger(false);
                VerifierNative.USBFailed(status);

                // If initialization fails because a finger is on the sensor, the error message is
                // shown and initialization is retried exactly once; any other failure, or a second
                // failure, logs and returns.
                status = VerifierNative.USB_Initialize(0, 0, (IntPtr)0);

                if (VerifierNative.USBStatus.InitFailFingerPresent == status)
                {
                    VerifierNative.USB_DisplayErrorMessage(status);
                    status = VerifierNative.USB_Initialize(0, 0, (IntPtr)0);
                }

                if (VerifierNative.USBFailed(status))
                {
                    LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when connecting to verifier.", status.ToString()), LogEventType.Information);
                    return;
                }

                // An 11-byte unmanaged buffer receives the ANSI serial number; if the read fails,
                // an empty serial is logged, and the buffer is freed after logging.
                IntPtr serialNumber = Marshal.AllocHGlobal(11);
                status = VerifierNative.USB_GetScannerSerialNumber(serialNumber);
                string verifierSerial = "";
                if (VerifierNative.USBSucceeded(status))
                    verifierSerial = Marshal.PtrToStringAnsi(serialNumber);
                LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Scanner connected - Serial Number: {0}", verifierSerial), LogEventType.Information);

                Marshal.FreeHGlobal(serialNumber);

                // Start live feed
                StartLiveFeed();
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when connecting to verifier.", ex.Message), LogEventType.Information);
            }
        }

        private void VerifierCB_OnDisconnected(object sender, VerifierCallback.ConnectedEventArgs e)
        {
            // The live callback is unregistered before uninitializing, and bmpImage is replaced by
            // a blank 8-bit indexed 64x64 bitmap.
            VerifierNative.USB_RegisterLiveImageReadyCallback(null);
            bmpImage = new Bitmap(64, 64, PixelFormat.Format8bppIndexed);
            bool err = false;
            UninitializeScanner(out err);
        }

        private void UninitializeScanner(out bool bError)
        {
            // bError becomes true only when the native call returns a failed status; an exception
            // is logged and leaves it false.
            bError = false;
            try
            {
                VerifierNative.USBStatus status = VerifierNative.USB_Uninitialize();
                if (VerifierNative.USBFailed(status))
                {
                    bError = true;
                    LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when disconnecting from verifier.", status.ToString()), LogEventType.Information);
                }
                LoggingMediator.Log("CrossmatchFingerPrintReader: Scanner disconnected successfully.", LogEventType.Information);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when disconnecting from verifier.", ex.Message), LogEventType.Information);
            }

        }

        private void VerifierCB_OnImageReady(object sender, VerifierCallback.ImageReadyEventArgs e)
        {
            // Runs once per live frame reported by the native image-ready callback.
            GetVeriferImage(VerifierNative.ImageType.LiveImage);
        }

        /// <summary>
        /// Retrieves the image of the given type and shows it.
        /// </summary>
        private void GetVeriferImage(VerifierNative.ImageType type)
        {
            // RetrieveImage replaces bmpImage through its out parameter, so UpdateImageWindow must
            // run after it to show the new frame.
            ImageHandler.RetrieveImage(type, out bmpImage);
            UpdateImageWindow();
        }

        private void UpdateImageWindow()
        {
            // GetHbitmap makes a separate GDI bitmap whose handle is released in the finally block
            // even when conversion or a subscriber throws.
            IntPtr hBitmap = bmpImage.GetHbitmap();
            try
            {
                FingerPrintLiveImage = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                // Freezing makes the BitmapSource read-only, so WPF allows it to be read from
                // threads other than the one that created it.
                FingerPrintLiveImage.Freeze();

                if (FingerPrintImageChanged != null)
                {
                    FingerPrintImageChanged(this, new System.EventArgs());
                }

            }
            catch (Exception ex)
            {
                LoggingMediator.Log(String.Format("CrossmatchFingerPrintReader: Oops! {0} occurred when updating image window.", ex.Message), LogEventType.Information);
            }
            finally
            {
                DeleteObject(hBitmap);
            }

        }


     

    }

}
