/*
 * Obtains a signature image in one of two ways, chosen by the constructor. If no external
 * signature program is configured, DisplaySignatureForm shows the form on a signature pad found
 * through DeviceManager and relays the pad's events through this model's public events. Otherwise
 * GetSignature runs that program on a background worker and waits for it to exit. It then reads
 * the first line of the log file the program writes, sets the public Success, Skip, Cancel and
 * FailureInformation fields, loads the image and uploads two images to Jpegger. When the program
 * finishes, the view is closed and CloseEvent is raised; CloseViewModel removes the handlers
 * attached to the pad.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Devices;
using FenlaRa.Service.Contracts.BackOffice;
using System.Windows.Ink;
using System.Windows.Media.Imaging;

namespace FenlaRa.Client.BackOffice.Wpf.Models.YardProgramOptions
{
    public class UsbSignatureViewModel : ViewModel
    {
        /// <summary>
        /// ticketnbr and receiptnbr default to -1, and that value is passed on unchanged as the
        /// ticket and receipt numbers in the Jpegger uploads.
        /// </summary>
        public UsbSignatureViewModel(StrokeCollection signatureDisplay, string disclaimer, long ticketnbr = -1, long receiptnbr = -1, 
                                     JpeggerCameraCaptureInformation captureInfo = null, bool skipSaveSig=false)
        {
            LoggingMediator.Log("UsbSignatureViewModel: Start");
            Disclaimer = disclaimer;
            _ticketNumber = ticketnbr;
            _receiptNumber = receiptnbr;
            _captureInfo = captureInfo;
            _skipSaveSig = skipSaveSig;

            //This is a pay request
            if (receiptnbr != -1)
                _isPay = true;

            // An empty or null program path selects the signature pad; any other value selects the
            // external program.
            if (string.IsNullOrEmpty(ComputerSettings.UsbSignatureApplicationPath))
            {
                DisplaySignatureForm(signatureDisplay);
            }
            else
            {
                GetSignature();
        }
        }

        #region Class Variables

        /// <summary>
        /// When non-null, this object is sent as it is for both Jpegger uploads, replacing both
        /// capture descriptions that would otherwise be built there.
        /// </summary>
        private readonly JpeggerCameraCaptureInformation _captureInfo;

        /// <summary>
        /// True only when a receipt number other than -1 was given; it is passed to both Jpegger
        /// calls.
        /// </summary>
        private readonly bool _isPay;

        private readonly long _receiptNumber;

        private readonly long _ticketNumber;

        private readonly bool _skipSaveSig;

        /// <summary>
        /// Result fields read by callers. Only the completion of GetSignature sets them, and
        /// SignatureImage is set only on a SUCCESS line.
        /// </summary>
        public string FailureInformation;

        public string SignaturePath;

        public bool Skip;

        public bool Success;

        public bool Cancel;

        public BitmapSource SignatureImage;
        #endregion

        #region Class Properties

        public ISignaturePad SignaturePad { get; set; }

        /// <summary>
        /// Calls into the pad on every read, so SignaturePad must already be set, which only
        /// DisplaySignatureForm does.
        /// </summary>
        public BitmapSource SignaturePadBackgroundImage => SignaturePad.GetSignaturePadBackgroundImage();

        public string Disclaimer { get; set; }

        #endregion

        #region Class Controls

        /// <summary>
        /// The pad is fetched again on each call, and nothing happens if no device is found.
        /// Passing redisplay as true skips the disclaimer and the subscriptions, so the handlers
        /// are not attached twice.
        /// </summary>
        public void DisplaySignatureForm(StrokeCollection signatureDisplay, bool redisplay = false)
        {
            SignaturePad = DeviceManager.Instance.GetDeviceByType<ISignaturePad>();
            LoggingMediator.Log("DisplaySignatureForm: Start");

            if (SignaturePad != null)
            {
                if (!redisplay)
                {
                    SignaturePad.SetDisclaimerText(Disclaimer);
                    // Each handler is stored in a field so that CloseViewModel can remove the
                    // exact same delegate. The lambda reads the public event only when the pad
                    // raises it, so subscribers added later still receive it.
                    SignatureDisplayChangedHandler = (a, o) => SignatureDisplayChanged?.Invoke(a, o);
                    SignaturePad.SignatureDisplayChanged += SignatureDisplayChangedHandler;

                    SignaturePadBackgroundImageChangedHandler = (a, o) => SignaturePadBackgroundImageChanged?.Invoke(a, o);
                    SignaturePad.SignaturePadBackgroundImageChanged += SignaturePadBackgroundImageChangedHandler;

                    SignatureSubmittedHandler = (a, o) => SignatureSubmitted?.Invoke(a, o);
                    SignaturePad.SignatureSubmitted += SignatureSubmittedHandler;
                }
                LoggingMediator.Log("DisplaySignatureForm: DisplaySignatureForm start");

                SignaturePad.DisplaySignatureForm(signatureDisplay, ComputerSettings.SignaturePath, true, redisplay);

                LoggingMediator.Log("DisplaySignatureForm: DisplaySignatureForm end");

            }
        }

        public void GetSignature()
        {
            // Records why the program cannot run and asks the controller to close the view.
            if (string.IsNullOrEmpty(ComputerSettings.UsbSignatureApplicationPath))
            {
                Success = false;
                FailureInformation = "USB Signature Application Path Not Defined";
                Controller.CloseViewForModel(this);
            }

            if (!File.Exists(ComputerSettings.UsbSignatureApplicationPath))
            {
                Success = false;
                FailureInformation = $"USB Signature Application Path is invalid: '{ComputerSettings.UsbSignatureApplicationPath}'";
                Controller.CloseViewForModel(this);
            }

            // With a temp path of C:\Temp\ this yields C:\Temp\SignatureLog.txt.
            var logPath = $"{Path.GetTempPath()}{"SignatureLog.txt"}";
            // Trailing backslashes are trimmed from both folders, so C:\Temp\ becomes C:\Temp and
            // the later "{folder}\sig_with_text.jpg" gets a single separator.
            var signaturePath = $"{Path.GetTempPath().TrimEnd('\\')}";
            var signaturePathJpegger = $"{ComputerSettings.SignaturePath.TrimEnd('\\')}";

            // The first delegate runs on a worker and returns the log path. The second delegate
            // receives that path and reads the outcome.
            AsyncWorker.Execute(() =>
                {
                    //Build the string
                    var commandString = $"{QuoteArgument(Disclaimer)} {QuoteArgument(signaturePath)} {QuoteArgument(signaturePathJpegger)} {QuoteArgument(logPath)}";
                    
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = ComputerSettings.UsbSignatureApplicationPath,
                        Arguments = commandString
                    };

                    // If starting the program throws, the failure is logged and recorded, but the
                    // log path is still returned. Because the old log was already deleted, the
                    // completion step finds no file and keeps this failure.
                    try
                    {
                        // Remove any log left by an earlier run so only this run's result is read.
                        if (File.Exists(logPath))
                            File.Delete(logPath);

                        //Run the Command
                        using (var proc = Process.Start(startInfo))
                        {
                            // Blocks the worker until the program exits, so the log is complete
                            // before it is read.
                            proc?.WaitForExit();
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggingMediator.Log(ex);
                        Success = false;
                        FailureInformation = "Error running USB Signature Application";
                    }

                    return logPath;
                },
                (commandStringLog) =>
                    {
                        //Read the log to determine what happened with the signature application
                        if (File.Exists(commandStringLog))
                        {
                            using (var file = new StreamReader(commandStringLog))
                            {
                                //Default
                                Success = false;
                                // These defaults remain when the line contains none of the
                                // keywords.
                                FailureInformation = "Unknown response from USB Signature Application";

                                // Only the first line of the log decides the outcome.
                                var lineRead = file.ReadLine();

                                if (lineRead != null)
                                {
                                    // The four keyword checks are independent and run in this
                                    // order, so later matches override earlier ones. For example,
                                    // "SUCCESS FAIL" loads and uploads the image, yet ends with
                                    // Success false and Cancel true.
                                    if (lineRead.Contains("SUCCESS"))
                                    {
                                        //Set the signature image
                                        using (var ms = new MemoryStream(Helper.GetByteArrayFromFile($"{signaturePathJpegger}\\sig_with_text.jpg")))
                                        {
                                            var image = new BitmapImage();
                                            image.BeginInit();
                                            // OnLoad decodes the whole image at EndInit, so the
                                            // memory stream can be disposed when the using block
                                            // ends.
                                            image.CacheOption = BitmapCacheOption.OnLoad;
                                            image.StreamSource = ms;
                                            image.EndInit();

                                            SignatureImage = image;
                                            SignaturePadBackgroundImageChanged?.Invoke(this, new EventArgs());
                                            SignatureSubmitted?.Invoke(this, new EventArgs());
                                        }

                                        //Upload signature to Jpegger
                                        UploadSignature(signaturePathJpegger);

                                        Success = true;
                                    }

                                    if (lineRead.Contains("SKIP"))
                                    {
                                        Success = false;
                                        FailureInformation = "USB Signature Capture Skipped.";
                                        Skip = true;
                                    }

                                    if (lineRead.Contains("CANCEL"))
                                    {
                                        Success = false;
                                        FailureInformation = "USB Signature Capture Cancelled.";
                                        Cancel = true;
                                    }

                                    if (lineRead.Contains("FAIL"))
                                    {
                                        // FAIL also sets Cancel, unlike SKIP.
                                        Success = false;
                                        Cancel = true;
                                        FailureInformation = "Error capturing signature. Please try again.";
                                    }
                                }
                            }
                        }
                        // Every outcome of the completion step ends here, closing the view and
                        // raising CloseEvent.
                        Controller.CloseViewForModel(this);
                        OnClosed(new EventArgs());
                    },
                this, ModelStatus.Busy);
        }

        /// <summary>
        /// Wraps a value in double quotes for a Windows command line. Backslashes that come before
        /// a quote are doubled and the quote is escaped, and trailing backslashes are doubled so
        /// they do not escape the closing quote. For example, a"b becomes "a\"b", C:\dir\ becomes
        /// "C:\dir\\", and null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Sends the image without text (event SIGNATURE_NO_TEXT) and then the image with text
        /// (event SIGNATURE). The ticket number is formatted with the invariant culture, so the
        /// default -1 is sent as "-1".
        /// </summary>
        private void UploadSignature(string path)
        {
            AsyncWorker.Execute(() => 
                {
                    var retVal1 = Jpegger.JpeggerCamera(_captureInfo ?? new JpeggerCameraCaptureInformation
                    {
                        HasFileName = true,
                        FileName = Path.Combine(path, "sig_without_text.jpg"),
                        SpecifyJpeggerTable = "Images",
                        CameraName = ComputerSettings.SignatureCamera,
                        IpAddress = YardOptions.JpeggerIpAddress,
                        IpPort = YardOptions.JpeggerIpPort,
                        TicketNumber = _ticketNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        EventCode = "SIGNATURE_NO_TEXT",
                        ReceiptNumber = _receiptNumber
                    }, _isPay, false);

                var retVal2 = Jpegger.JpeggerCamera(_captureInfo ?? new JpeggerCameraCaptureInformation
                {
                    HasFileName = true,
                    FileName = Path.Combine(path, "sig_with_text.jpg"),
                    SpecifyJpeggerTable = "Images",
                    CameraName = ComputerSettings.SignatureCamera,
                    IpAddress = YardOptions.JpeggerIpAddress,
                    IpPort = YardOptions.JpeggerIpPort,
                    TicketNumber = _ticketNumber.ToString(CultureInfo.InvariantCulture),
                    Location = YardOptions.JpeggerLocationCode,
                    EventCode = "SIGNATURE",
                    ReceiptNumber = _receiptNumber
                }, _isPay, false); 

                // Both calls have already run by this point. The result is true only if both
                // succeed, and the completion delegate ignores it.
                return retVal2 && retVal1;
            },
            retVal =>
            {
            }, this, ModelStatus.Busy);
        }

        #endregion

        #region Event Functions

        public event EventHandler<EventArgs> SignatureDisplayChanged;

        public event EventHandler<EventArgs> SignaturePadBackgroundImageChanged;

        public event EventHandler<EventArgs> SignatureSubmitted;

        /// <summary>
        /// Private events that store the forwarding delegates attached to the pad.
        /// </summary>
        private event EventHandler<EventArgs> SignatureDisplayChangedHandler;

        private event EventHandler<EventArgs> SignaturePadBackgroundImageChangedHandler;

        private event EventHandler<EventArgs> SignatureSubmittedHandler;

        public delegate void CloseEventHandler(object sender, EventArgs e);

        public event CloseEventHandler CloseEvent;

        private void OnClosed(EventArgs e)
        {
            var handler = CloseEvent;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Detaching the stored delegates stops the pad from holding references to this model.
        /// Unlike the external program path, closing here does not raise CloseEvent.
        /// </summary>
        public void CloseViewModel()
        {
            //Unwire events
            if (SignaturePad != null)
            {
                SignaturePad.SignatureDisplayChanged -= SignatureDisplayChangedHandler;
                SignaturePad.SignaturePadBackgroundImageChanged -= SignaturePadBackgroundImageChangedHandler;
                SignaturePad.SignatureSubmitted -= SignatureSubmittedHandler;
            }
            Controller.CloseViewForModel(this);
        }
        #endregion
    }
}
