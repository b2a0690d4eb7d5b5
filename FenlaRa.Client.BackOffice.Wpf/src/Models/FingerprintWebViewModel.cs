/*
 * Runs the fingerprint capture view for a customer in one of two modes, chosen in Load. When the
 * scanner interface setting is 1, it runs a USB capture program, or reuses a stored print, without
 * user actions. Otherwise it shows the scanner's web page and waits for the Grab, Skip or Cancel
 * action. The Grab, Skip, cancel and USB-scan paths each end the same way: they set Success, Skip,
 * Cancel or FailureInformation, close the view through Controller and raise CloseEvent. The
 * constructor only registers the actions, and nothing is captured until Load runs.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Update;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using NetworkInterface = System.Net.NetworkInformation.NetworkInterface;
using OperationalStatus = System.Net.NetworkInformation.OperationalStatus;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class FingerprintWebViewModel : ViewModel
    {
        /// <summary>
        /// Set only by the constructor; when true, it stops CheckFingerprint from reusing a stored
        /// fingerprint.
        /// </summary>
        private bool _skipReuse;
        private readonly JpeggerCameraCaptureInformation _cameraCaptureInfo;
        private readonly Guid _customerId;
        /// <summary>
        /// Public field set by Load: false in USB mode, true in web mode.
        /// </summary>
        public bool AllowActions;
        /// <summary>
        /// Computed from the nullable argument before conversion, so both null and Guid.Empty count
        /// as no customer. This flag gates both reusing and saving a fingerprint.
        /// </summary>
        private readonly bool _isCustomerIdNullOrEmpty;
        /// <summary>
        /// Load uses this only to report an invalid scanner address; when it is unset, the message
        /// goes to StatusMessageHelper instead.
        /// </summary>
        public EventHandler<StatusEventArgs> StatusEventHandler;

        public FingerprintWebViewModel(JpeggerCameraCaptureInformation cameraCaptureInfo, Guid? customerid = null,
            bool skipReuse = false)
        {
            _isCustomerIdNullOrEmpty = (customerid == null || customerid == Guid.Empty);
            _cameraCaptureInfo = cameraCaptureInfo;
            _customerId = customerid.ToGuidSafe();
            _skipReuse = skipReuse;
            LoadActions(cameraCaptureInfo);
        }

        public int WebBrowserWidth { get; set; }
        public int WebBrowserHeight { get; set; }
        public bool Skip { get; set; }
        public bool Cancel { get; set; }
        public bool Success { get; set; }
        public string WebIpAddress { get; set; }
        public Visibility WebBrowserVisibility { get; set; }
        public string ThumbprintMessage { get; set; }
        public string FailureInformation { get; set; }

        public void Load()
        {
            // Interface value 1 is the mode that CheckFingerprint treats as USB. The browser is
            // shrunk to zero size and hidden, actions are disabled, and the scan starts at once.
            if (ComputerSettings.FingerprintScannerInterface == 1)
            {
                WebBrowserWidth = 0;
                WebBrowserHeight = 0;
                AllowActions = false;
                WebBrowserVisibility = Visibility.Hidden;
                ThumbprintMessage = "Waiting On Thumbprint Scan";
                CheckFingerprint(true);
            }
            else
            {
                IPAddress ip;
                if (IPAddress.TryParse(ComputerSettings.FingerprintScannerIpAddress, out ip))
                {
                    AllowActions = true;
                    WebBrowserVisibility = Visibility.Visible;
                    ThumbprintMessage = "Place thumb on scanner and select action";
                    WebIpAddress = String.Format("http://{0}/finger.html", ip);
                    // With isUsb false, CheckFingerprint starts nothing, so in this mode capture
                    // waits for the Grab action.
                    CheckFingerprint();
                }
                else
                {
                    // Either branch then cancels the view, which sets Cancel and Success and
                    // raises CloseEvent.
                    if (StatusEventHandler != null)
                    {
                        StatusEventHandler.Invoke(this, new StatusEventArgs
                        {
                            Status = "Invalid IpAddress."
                        });
                        CancelFingerprint();
                    }
                    else
                    {
                        StatusMessageHelper.Show("Invalid IpAddress.");
                        CancelFingerprint();
                    }
                }
            }
        }

        public delegate void CloseEventHandler(object sender, EventArgs e);

        public event CloseEventHandler CloseEvent;

        private void LoadActions(JpeggerCameraCaptureInformation cameraCaptureInfo)
        {

            // Each lambda uses the cameraCaptureInfo passed to the constructor; Grab runs the
            // Jpegger capture directly, without a USB scan.
            Actions.Add(new ViewAction("Grab", false, (a, o) => GetFingerprint(cameraCaptureInfo), brushResourceKey: "CODE.Framework-Icon-Download"));
            Actions.Add(new ViewAction("Skip", false, (a, o) => SkipFingerprint(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction("Cancel", false, (a, o) => CancelMethod(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        private void CheckFingerprint(bool isUsb = false)
        {
            // Reuse needs all four conditions: the ReuseFingerprint setting, a known customer, no
            // skipReuse request, and USB mode. If any is missing in USB mode, a fresh scan runs
            // instead.
            if (ComputerSettings.ReuseFingerprint && !_isCustomerIdNullOrEmpty && !_skipReuse &&  isUsb)
            {
                LoadFingerprint();
                return;
            }

            if (isUsb)
            {
                GetUsbFingerprintScan(_cameraCaptureInfo);
            }
        }


        /// <summary>
        /// Set by whichever path obtains an image bytes: the reused stored print, the saved USB
        /// scan, or the Jpegger reference image. A path that gets no image leaves it unchanged.
        /// </summary>
        public byte[] ThumbImage;

        private static GetCustomerFingerprintImageResponse GetCustomerFingerprintImage(GetCustomerFingerprintImageRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(
                service => service.GetCustomerFingerprintImage(request)) as GetCustomerFingerprintImageResponse;

            // A null or wrongly typed service result is replaced with the object from
            // PopulateNullResponse instead of being returned.
            return result ?? ServiceHelper.PopulateNullResponse<GetCustomerFingerprintImageResponse>();
        }

        private void LoadFingerprint()
        {
            AsyncWorker.Execute(() => GetCustomerFingerprintImage(new GetCustomerFingerprintImageRequest
            { Id = _customerId }), response =>
            {
                // A failed lookup only shows the error; this path neither scans nor closes the
                // view.
                if (response.Success)
                {
                    // A stored image is written to fingerprintImage.jpg in the USB directory and
                    // read back into ThumbImage. GetFingerprint then takes the Jpegger picture and
                    // closes the view. An empty stored image falls back to a fresh USB scan.
                    if (response.Image.Length > 0)
                    {
                        Helper.SaveBitmapImage<JpegBitmapEncoder>(Helper.GetBitmapImageFromByteArray(response.Image),
                            String.Format("{0}\\fingerprintImage.jpg",
                                ComputerSettings.FingerprintScannerUsbDirectory));
                        ThumbImage = Helper.GetByteArrayFromFile($"{ComputerSettings.FingerprintScannerUsbDirectory}\\fingerprintImage.jpg");
                        GetFingerprint(_cameraCaptureInfo);
                        Success = true;
                        Controller.Notification("Fingerprint Reused");
                    }
                    else
                    {
                        if (ComputerSettings.FingerprintScannerInterface == 1)
                        {
                            GetUsbFingerprintScan(_cameraCaptureInfo);
                        }

                    }

                }
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            });
        }

        private void GetFingerprint(JpeggerCameraCaptureInformation cameraCaptureInfo)
        {
            // A Jpegger failure only shows a warning; the method still sets Success and goes on to
            // fetch the reference image and close.
            if (!Classes.Jpegger.JpeggerCamera(cameraCaptureInfo))
            {
                MessageBoxHelper.Show("Failure in Jpegger Campera Capture. Please Check Jpegger Connection", "",
                    MessageBoxButtons.OK, MessageBoxImages.Warning);
            }

            Success = true;
            // Waits at least one second for the capture to be stored: a timeout setting of 0 or
            // 500 gives 1000 ms, and 2500 gives 2500 ms.
            Thread.Sleep(YardOptions.JpeggerTimeOutCounter == 0 ? 1000 : YardOptions.JpeggerTimeOutCounter < 1000 ? 1000 : YardOptions.JpeggerTimeOutCounter);
            var jpeggerPictureDbInfo = new JpeggerDatabaseInformation
            {
                DbName = YardOptions.JpeggerDatabaseName,
                DbTable = "cust_pics_data"
            };
            // The picture is looked up by cameraCaptureInfo.GuidId in the cust_pics_data table of
            // the configured Jpegger database. ThumbImage is replaced only when the lookup
            // succeeds and returns an image.
            var imageResponse = Classes.Jpegger.GetJpeggerReferenceImage(new GetJpeggerReferenceImageRequest
            {
                JpeggerDatabase = jpeggerPictureDbInfo,
                JpeggerTableId = cameraCaptureInfo.GuidId
            });

            if (imageResponse.Success && imageResponse.Image != null)
            {
                ThumbImage = imageResponse.Image;

            }
            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FingerprintImageCaptured));
            OnClosed(new EventArgs());
            Controller.CloseViewForModel(this);
        }

        private void SkipFingerprint()
        {
            // The flags are set before CloseEvent fires, so a handler reading them sees the
            // outcome.
            Success = true;
            Skip = true;
            Controller.CloseViewForModel(this);       
            OnClosed(new EventArgs());
        }

        private void CancelMethod()
        {
            // Only a Yes answer cancels; No or Cancel leaves the view open with no flags changed.
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MessageBoxDoYouWantToCancelTheFingerprint).Text,
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CancelFingerprint).Text,
                MessageBoxButtons.YesNoCancel, MessageBoxImages.Information, x =>
                {
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        CancelFingerprint();
                });


        }

        private void CancelFingerprint()
        {
            Success = true;
            Cancel = true;
            Controller.CloseViewForModel(this);
            OnClosed(new EventArgs());
        }

        /// <summary>
        /// Runs the configured capture program and turns its log into the outcome flags. An empty
        /// or nonexistent program path fails at once with Success false and closes the view without
        /// starting anything.
        /// </summary>
        public void GetUsbFingerprintScan(JpeggerCameraCaptureInformation cameraCaptureInfo)
        {

            // Location Of Fingerprint Scanner Program
            if (String.IsNullOrEmpty(ComputerSettings.FingerprintScannerUsbCaptureProgramPath))
            {
                Success = false;
                FailureInformation = "Fingerprint Scanner program not defined";
                Controller.CloseViewForModel(this);
                OnClosed(new EventArgs());
                // Close Window
                return;
            }

            // Verify Fingerprint Scanner Program Exists
            if (File.Exists(ComputerSettings.FingerprintScannerUsbCaptureProgramPath) == false)
            {
                Success = false;
                FailureInformation = $"Configuration for USB Fingerprint Scanner Program is invalid\r\n{ComputerSettings.FingerprintScannerUsbCaptureProgramPath}";
                Controller.CloseViewForModel(this);
                OnClosed(new EventArgs());
                // Close Window
                return;
            }


            AsyncWorker.Execute(() =>
            {
                // Build Command String
                string commandStringValue = $"{ComputerSettings.FingerprintScannerUsbDirectory}{"\\fingerprintImage.jpg"}";
                string commandStringLog = $"{Path.GetTempPath()}{"FingerprintScanLog.txt"}";
                string commandString = $"\"{commandStringValue}\" \"{commandStringLog}\"";

                var startInfo = new ProcessStartInfo
                {
                    FileName = ComputerSettings.FingerprintScannerUsbCaptureProgramPath,
                    Arguments = commandString
                };

                try
                {
                    if (File.Exists(commandStringLog))
                        File.Delete(commandStringLog);
                    using (Process proc = Process.Start(startInfo))
                    {
                        // Blocks the worker thread, not the UI, until the program exits, so the
                        // log is complete before the completion callback reads it.
                        proc.WaitForExit();
                    }
                }
                catch (Exception ex)
                {
                    // Returning null makes the completion skip reading the log, since File.Exists
                    // is false for null. It then just closes the view with the failure flags set
                    // here.
                    LoggingMediator.Log(ex);
                    Success = false;
                    FailureInformation = "Error running Fingerprint Scanner program";
                    return null;
                }

                // The log path is handed on only after the program ran; any log from an earlier
                // run is removed before it starts.
                return commandStringLog;
                
            }, commandStringLog =>
            {
                // Check If Log File Exists
                if (File.Exists(commandStringLog))
                {
                    try
                    {
                        using (var sr = new StreamReader(commandStringLog))
                        {
                            // Starts from a failure default, so if the log has no lines, or its
                            // first line holds none of the keywords, this "Unknown response"
                            // result stays.
                            Success = false;
                            FailureInformation = "Unknown response from fingerprint scanner";

                            string scanResult = sr.ReadLine();

                            if (scanResult != null)
                            {
                                // Only the first line is checked, and each keyword test is
                                // independent, so a later match overrides an earlier one. For
                                // example, a line holding both SUCCESS and FAIL ends with Success
                                // false.
                                if (scanResult.Contains("SUCCESS")) // Success - True
                                {
                                    // Save To Database
                                    SaveFingerprintToDatabase();
                                    // The database save started just above runs on its own worker;
                                    // its result does not affect Success here, only the Jpegger
                                    // capture does.
                                    if (!Classes.Jpegger.JpeggerCamera(cameraCaptureInfo))
                                    {
                                        Success = false;
                                        FailureInformation = "Failure in Jpegger Campera Capture. Please Check Jpegger Connection";
                                    }
                                    else
                                    {
                                        Success = true;
                                    }
                                }

                                if (scanResult.Contains("SKIP")) // Skip - True
                                {
                                    Success = true;
                                    Skip = true;
                                }

                                if (scanResult.Contains("CANCEL")) // Cancel - True
                                {
                                    Success = true;
                                    Cancel = true;
                                }

                                if (scanResult.Contains("FAIL")) // Failure
                                {
                                    Success = false;
                                    FailureInformation = "Error capturing fingerprint. Please try again.";
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error while reading the log is logged with a marker line and then
                        // the exception, and is treated as a capture failure.
                        LoggingMediator.Log("FingerprintWebViewModel :: GetUsbFingerprintScan ", LogEventType.Information);
                        LoggingMediator.Log(ex);
                        Success = false;
                        FailureInformation = "Error capturing fingerprint. Please try again.";
                    }

                    
                }

                // The view is closed and CloseEvent raised whether or not a log was found; with no
                // log, the flags keep the values set earlier.
                Controller.CloseViewForModel(this);
                OnClosed(new EventArgs());
            }, this);
        }
        private void OnClosed(EventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invoke.
            var handler = CloseEvent;
            if (handler != null) handler(this, e);
        }
        private static SaveCustomerFingerprintImageResponse SaveCustomerFingerprintImage(SaveCustomerFingerprintImageRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(
                service => service.SaveCustomerFingerprintImage(request)) as SaveCustomerFingerprintImageResponse;

            // As with the lookup, a null or wrongly typed result becomes the object from
            // PopulateNullResponse.
            return result ?? ServiceHelper.PopulateNullResponse<SaveCustomerFingerprintImageResponse>();
        }

        private void SaveFingerprintToDatabase()
        {
            // Save fingerprint to database in task
            if (!String.IsNullOrEmpty(ComputerSettings.FingerprintScannerUsbDirectory) && !_isCustomerIdNullOrEmpty)
            {
                var imageByteArray = Helper.GetByteArrayFromFile($"{ComputerSettings.FingerprintScannerUsbDirectory}\\fingerprintImage.jpg");
                ThumbImage = imageByteArray;
                // The bytes just read are sent as they are; a failed save only shows an error and
                // does not change the outcome flags.
                AsyncWorker.Execute(() => SaveCustomerFingerprintImage(new SaveCustomerFingerprintImageRequest
                { Id = _customerId, Image = imageByteArray}), response =>
                {
                    if (!response.Success)
                        MessageBoxHelper.ShowError(response.FailureInformation);
                });
            }
        }
    }
}
