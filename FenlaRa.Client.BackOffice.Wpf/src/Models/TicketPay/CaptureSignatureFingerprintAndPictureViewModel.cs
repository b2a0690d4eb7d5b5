using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Behaviors;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.YardProgramOptions;
using FenlaRa.Devices;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
	/// <summary>
	/// View model for the signature capture form
	/// </summary>
	public class CaptureSignatureFingerprintAndPictureViewModel : ViewModel
	{
		public PayTicketViewModel Parent;

		private EventHandler<EventArgs> SignatureSubmittedHandler;

		public CashierCameraPauseViewModel CashierCameraPauseViewModel { get; set; }

		/// <summary>
		/// A signature display so we can have a live update
		/// on the signature screen when drawing
		/// </summary>
		private System.Windows.Ink.StrokeCollection strokes;

		/// <summary>
		/// Sig panel view model
		/// </summary>
		public UsbSignatureViewModel UsbSignatureViewModel { get; set; }

		/// <summary>
		/// View Action for when Reinitialize button is clicked
		/// </summary>
		private ViewAction ReinitializeDevicesAction { get; set; }

		/// <summary>
		/// Signature disclaimer
		/// </summary>
		public string Disclaimer { get; set; }

		/// <summary>
		/// Bool to keep track of if user clicked continue
		/// </summary>
		public bool ContinuePressed { get; set; }

		/// <summary>
		/// Bool to track if user clicked skip button (at cash register)
		/// </summary>
		public bool SkipPressed { get; set; }
		#region properties

		/// <summary>
		/// Signature image
		/// </summary>
		public StrokeCollection SignatureDisplay
		{
			get
			{
				return this.strokes;
			}
			set
			{
				this.strokes = value;
				NotifyChanged(() => SignatureDisplay);
			}
		}

		/// <summary>
		/// Signature image
		/// </summary>
		public BitmapSource SignaturePadBackgroundImage
		{
			get
			{
				// Prefers the pad's own background image and falls back to the signature view
				// model's image. The getter calls the pad method twice.
				if (this.UsbSignatureViewModel?.SignaturePad?.GetSignaturePadBackgroundImage() != null)
				{
					return this.UsbSignatureViewModel?.SignaturePad?.GetSignaturePadBackgroundImage();
				}
				return this.UsbSignatureViewModel?.SignatureImage;
			}
		}

		/// <summary>
		/// Signature image
		/// </summary>
		public BitmapSource SignatureImage
		{
			get
			{
				return this.UsbSignatureViewModel?.SignaturePad?.GetSignatureImage();
			}
		}

		/// <summary>
		/// Action for when retry button is clicked
		/// </summary>
		public ViewAction SignaturePad_RetryButtonClickedCommand { get; set; }

		/// <summary>
		/// signature visibility field
		/// </summary>
		private Visibility signaturePadVisibility;

		/// <summary>
		/// Whether or not the signature pad is visible
		/// </summary>
		public Visibility SignaturePadVisibility
		{
			get
			{
				return this.signaturePadVisibility;
			}
			set
			{
				this.signaturePadVisibility = value;
				NotifyChanged(() => SignaturePadVisibility);
			}
		}

		/// <summary>
		/// signature visibility field
		/// </summary>
		private Visibility signaturePadRetryButtonVisibility;

		/// <summary>
		/// Whether or not the signature pad retry button is visible
		/// </summary>
		public Visibility SignaturePadRetryButtonVisibility
		{
			get
			{
				return this.signaturePadRetryButtonVisibility;
			}
			set
			{
				this.signaturePadRetryButtonVisibility = value;
				NotifyChanged(() => SignaturePadRetryButtonVisibility);
			}
		}

		/// <summary>
		/// Jpegger information for signature capture
		/// </summary>
		private JpeggerCameraCaptureInformation SignatureCaptureInfo { get; set; }

		/// <summary>
		/// Id of the customer. Will be an empty guid for standalone endorsement
		/// </summary>
		private Guid CustomerId { get; set; }

		/// <summary>
		/// Fingerprint Reader Device
		/// </summary>
		public IFingerPrintReader FingerPrintReader { get; set; }

		/// <summary>
		/// Was a customer fingerprint on file
		/// </summary>
		public bool CustomerFingerPrintOnFile { get; set; }

		/// <summary>
		/// Do we need to recapture customer's fingerprint
		/// </summary>
		public bool RecaptureCustomerFingerPrint { get; set; }

		/// <summary>
		/// Preloaded Fingerprint
		/// </summary>
		public BitmapSource CustomerLoadedFingerPrintImage { get; set; }

		/// <summary>
		/// Fingerprint Live Feed Image
		/// </summary>
		public BitmapSource FingerPrintLiveImage
		{
			get
			{
				// A fingerprint on file is shown in place of the live feed until the cashier asks
				// for a recapture.
				if (CustomerFingerPrintOnFile && !RecaptureCustomerFingerPrint)
				{
					return CustomerLoadedFingerPrintImage;
				}
				return FingerPrintReader?.GetFingerPrintLiveImage();
			}
		}

		/// <summary>
		/// Fingerprint reader button label field
		/// </summary>
		private string fingerPrintReaderButtonLabel;

		/// <summary>
		/// Backing field for fingerPrintButtonColor
		/// </summary>
		private SolidColorBrush fingerPrintButtonColor { get; set; }

		/// <summary>
		/// Fingerprint button color
		/// </summary>
		public SolidColorBrush FingerPrintButtonColor
		{
			get
			{
				return this.fingerPrintButtonColor;
			}

			set
			{
				this.fingerPrintButtonColor = value;
				NotifyChanged(() => FingerPrintButtonColor);
			}
		}

		/// <summary>
		/// Fingerprint Reader Button Label
		/// </summary>
		public string FingerPrintReaderButtonLabel
		{
			get
			{
				return this.fingerPrintReaderButtonLabel;
			}
			set
			{
				this.fingerPrintReaderButtonLabel = value;
				NotifyChanged(() => FingerPrintReaderButtonLabel);
			}
		}

		/// <summary>
		/// fingerPrint visibility field
		/// </summary>
		private Visibility fingerPrintVisibility;

		/// <summary>
		/// Whether or not the finger print reader is visible
		/// </summary>
		public Visibility FingerPrintVisibility
		{
			get
			{
				return this.fingerPrintVisibility;
			}
			set
			{
				this.fingerPrintVisibility = value;
				NotifyChanged(() => FingerPrintVisibility);
			}
		}

		/// <summary>
		/// picture visibility field
		/// </summary>
		private Visibility pictureVisibility;

		/// <summary>
		/// Whether or not the picture window is visible
		/// </summary>
		public Visibility PictureVisibility
		{
			get
			{
				return this.pictureVisibility;
			}
			set
			{
				this.pictureVisibility = value;
				NotifyChanged(() => PictureVisibility);
			}
		}

		/// <summary>
		/// Action for when toggle button is clicked
		/// </summary>
		public ViewAction FingerPrintReader_ButtonClickedCommand { get; set; }

		/// <summary>
		/// Mouse down action for the background image
		/// </summary>
		public ActionCommand<MouseButtonEventArgs> SignaturePadBackgroundImage_MouseDownCommand { get; set; }

		/// <summary>
		/// Jpegger information for fingerprint capture
		/// </summary>
		private JpeggerCameraCaptureInformation FingerPrintCaptureInfo { get; set; }

		/// <summary>
		/// Bool to track whether signature window is needed
		/// </summary>
		private bool EnableSignature { get; set; }

		/// <summary>
		/// Bool to track whether fingerprint window is needed
		/// Used to make sure if fingerprint window is active then a Fingerprint has been captured
		/// </summary>
		private bool EnableFingerprint { get; set; }

		/// <summary>
		/// Bool to track whether picture window is needed
		/// Used to make sure if window is active then a picture has been captured
		/// </summary>
		private bool EnablePicture { get; set; }

		/// <summary>
		/// Bool set after the signature was submitted
		/// </summary>
		private bool SignatureWasSubmitted { get; set; }

		/// <summary>
		/// Bool to track whether the fingerprint window was captured
		/// </summary>
		private bool FingerprintWasCaptured { get; set; }

		/// <summary>
		/// Bool to track whether a picture was captured
		/// </summary>
		private bool PictureWasCaptured { get; set; }

		/// <summary>
		/// Ticket Number associated with the signature/fingerpirnt
		/// </summary>
		private long TicketNumber { get; set; }

		/// <summary>
		/// Receipt Number associate with the signature/fingerprint
		/// </summary>
		private long ReceiptNumber { get; set; }

		/// <summary>
		/// Id of the ticket head to save with fingerprint as an image in the jpegger images table
		/// </summary>
		private Guid TicketHeadId { get; set; }
		/// <summary>
		/// Name to display on the finger print capture window
		/// </summary>
		private string CustomerDisplay { get; set; }
		/// <summary>
		/// Amount to display on the finger print capture window
		/// </summary>
		private string Amount { get; set; }
		#endregion

		/// <summary>
		/// CTOR for the window if opened from the pay ticket window
		/// </summary>
		/// <param name="enableSignature">If we should get a signature</param>
		/// <param name="enableFingerprint">If we should get a fingerprint</param>
		/// <param name="enablePicture">If we should get a picture</param>
		/// <param name="parent">Parent view model for the pay ticket window. Getting the PayTicketViewModel from the parent property here doesn't seem to have a populated ticket head id so we are adding them this way</param>
		public CaptureSignatureFingerprintAndPictureViewModel(bool enableSignature, bool enableFingerprint, bool enablePicture, PayTicketViewModel parent = null)
		{
			// set enabled variables
			EnableSignature = enableSignature;
			EnableFingerprint = enableFingerprint;
			EnablePicture = enablePicture;

			//Hide device windows
			FingerPrintVisibility = Visibility.Collapsed;
			SignaturePadVisibility = Visibility.Collapsed;
			PictureVisibility = Visibility.Collapsed;

			InitializeDevices();
			LoadActions();

			//Load Parmeters from the Parent PayTicketViewModel
			if (parent != null)
			{
				Parent = parent;
				TicketHeadId = Parent.TicketHeadId;
				TicketNumber = Parent.TicketNumber;
				ReceiptNumber = Parent.ReceiptNumber;
				CustomerId = Parent.CustomerId;
				Disclaimer = Parent.PadDisclaimer;
				CustomerDisplay = Parent.CustomerDisplay;
				// Requires the parent to have a selected line item. The amount is stored as text
				// for display and upload.
				Amount = Parent.SelectedApLineItem.AmountDueInAssignedCurrency.ToString();
			}

			InitializePicture();
		}

		/// <summary>
		/// CTOR for the window if opened from the endorsement page
		/// </summary>
		/// <param name="ticketNumber">TicketNumber to save to the jpegger images table for fingerprint</param>
		/// <param name="receiptNumber">ReceiptNumber to save to the jpegger images table for fingerprint</param>
		public CaptureSignatureFingerprintAndPictureViewModel(bool enableSignature, bool enableFingerprint, bool enablePicture, JpeggerCameraCaptureInformation captureInfo = null, string disclaimer = null, Guid customerId = default(Guid), long ticketNumber = -1, long receiptNumber = -1)
		{
			// set enabled variables
			EnableSignature = enableSignature;
			EnableFingerprint = enableFingerprint;
			EnablePicture = enablePicture;

			//Hide device windows
			FingerPrintVisibility = Visibility.Collapsed;
			SignaturePadVisibility = Visibility.Collapsed;
			PictureVisibility = Visibility.Collapsed;

			InitializeDevices();

			// In the endorsement case the signature and fingerprint share one capture info object,
			// so a change to one shows up in the other.
			SignatureCaptureInfo = FingerPrintCaptureInfo = captureInfo;

			LoadActions();

			if (string.IsNullOrEmpty(disclaimer) == false)
			{
				Disclaimer = disclaimer;
			}

			TicketNumber = ticketNumber;
			ReceiptNumber = receiptNumber;
			
			InitializePicture();
		}

		/// <summary>
		/// CTOR for the window if opened from the pay ticket window
		/// (Only used by TicketOptions for testing purposes)
		/// </summary>
		/// <param name="enableSignature">If we should get a signature</param>
		/// <param name="enableFingerprint">If we should get a fingerprint</param>
		/// <param name="enablePicture">If we should get a picture</param>
		/// <param name="ticketHeadId">TicketHeadId to save in the jpegger images table for fingerprint</param>
		/// <param name="customerId">Customer's Id that we can use to fill in the picture bindings</param>
		/// <param name="customerName">Customer's name that we can use to fill in the picture bindings</param>
		/// <param name="amount">Amount that we can use to fill in the picture bindings</param>
		/// <param name="ticketNumber">TicketNumber to save to the jpegger images table for fingerprint</param>
		/// <param name="receiptNumber">ReceiptNumber to save to the jpegger images table for fingerprint</param>
		/// <param name="disclaimer">Disclaimer to display on the window under the signature and fingerprint</param>
		/// <param name="fingerPrintCaptureInfo">Capture camera info for the fingerprint</param>
		/// <param name="signatureCaptureInfo">Capture camera info for the signature</param>
		public CaptureSignatureFingerprintAndPictureViewModel(bool enableSignature, bool enableFingerprint, bool enablePicture, Guid ticketHeadId, long ticketNumber, long receiptNumber, Guid customerId, string customerName, string amount, string disclaimer, JpeggerCameraCaptureInformation fingerPrintCaptureInfo = null, JpeggerCameraCaptureInformation signatureCaptureInfo = null)
		{
			// set enabled variables
			EnableSignature = enableSignature;
			EnableFingerprint = enableFingerprint;
			EnablePicture = enablePicture;

			//Hide device windows
			FingerPrintVisibility = Visibility.Collapsed;
			SignaturePadVisibility = Visibility.Collapsed;
			PictureVisibility = Visibility.Collapsed;

			InitializeDevices();

			SignatureCaptureInfo = signatureCaptureInfo;
			FingerPrintCaptureInfo = fingerPrintCaptureInfo;

			LoadActions();

			TicketHeadId = ticketHeadId;
			TicketNumber = ticketNumber;
			ReceiptNumber = receiptNumber;
			CustomerId = customerId;
			Disclaimer = disclaimer;
			CustomerDisplay = customerName;
			Amount = amount;
			
			InitializePicture();
		}

		/// <summary>
		/// Method for initializing fingerprint reader and sigpad
		/// </summary>
		private async void InitializeDevices()
		{
			var initDevices = DeviceManager.Instance.Initialize(false);

			try
			{
				// Waits at most 10 seconds (10000 ms) for device start-up. This method is async
				// void, so the constructor carries on once it reaches this await, and it is not
				// notified when initialization finishes or fails.
				var task = await Task.WhenAny(initDevices, Task.Delay(10000));
				// WhenAny returns whichever task finished first. If the delay won, the
				// initialization task keeps running but its result is never used here.
				if (task == initDevices)
				{
					await initDevices;
					if (initDevices.IsCompleted)
					{
						LoggingMediator.Log("CaptureSignatureFingerprintAndPictureViewModel: Successfully completed device initalization.", LogEventType.Information);
						var sigPad = DeviceManager.Instance.GetConnectedDeviceByType<ISignaturePad>();
						// Passes true when no signature pad is connected. Signature set-up runs
						// before fingerprint set-up.
						InitializeSignature(sigPad == null);
						InitializeFingerprint();
					}
					else
					{
						LoggingMediator.Log("CaptureSignatureFingerprintAndPictureViewModel: Timed out trying to initialize devices.", LogEventType.Information);
					}
				}
				else
				{
					LoggingMediator.Log("CaptureSignatureFingerprintAndPictureViewModel: Timed out trying to initialize devices.", LogEventType.Information);
				}
			}
			catch (TaskCanceledException tex)
			{
				LoggingMediator.Log("CaptureSignatureFingerprintAndPictureViewModel: Caught TaskCanceledException", tex, LogEventType.Error);
			}
			catch (OperationCanceledException oex)
			{
				LoggingMediator.Log("CaptureSignatureFingerprintAndPictureViewModel: Caught OperationCanceledException", oex, LogEventType.Error);
			}
			catch (ObjectDisposedException odex)
			{
				LoggingMediator.Log("CaptureSignatureFingerprintAndPictureViewModel: Caught ObjectDisposedException", odex, LogEventType.Error);
			}
			catch (Exception ex)
			{
				LoggingMediator.Log("CaptureSignatureFingerprintAndPictureViewModel: Caught Exception", ex, LogEventType.Error);
			}
		}

		/// <summary>
		/// Method for initializing the sig panel
		/// </summary>
		/// <param name="standaloneSignature">whether or not we are at the standalone endorsement page</param>
		/// <param name="captureInfo">If we are at standalone endorsement then we pass in the capture info so we can save to jpegger images table</param>
		private void InitializeSignature(bool standaloneSignature = false, JpeggerCameraCaptureInformation captureInfo = null)
		{
			LoggingMediator.Log("InitializeSignature: Enter", LogEventType.Information);
			//Hide signature panel
			SignaturePadVisibility = Visibility.Collapsed;

			//Hide retry button
			SignaturePadRetryButtonVisibility = Visibility.Collapsed;

			// The USB signature application counts as usable only if it is enabled, has a path,
			// and at least one signature option is on.
			bool usbSigEnabled = ComputerSettings.UsbSignatureEnabled && string.IsNullOrEmpty(ComputerSettings.UsbSignatureApplicationPath) == false &&
						(ComputerSettings.SignatureAtClose || ComputerSettings.SignatureAtPay || ComputerSettings.AllowManualSignature);

			if (EnableSignature)
			{
				LoggingMediator.Log("InitializeSignature: EnabledSig", LogEventType.Information);
				// Both calls in this file pass no captureInfo, so any capture info set by a
				// constructor is kept, and only when there is none is a new one built. The object is built from the
				// current TicketNumber and ReceiptNumber.
				SignatureCaptureInfo = captureInfo ?? SignatureCaptureInfo ?? new JpeggerCameraCaptureInformation
				{
					HasFileName = true,
					SpecifyJpeggerTable = "Images",
					CameraName = ComputerSettings.SignatureCamera,
					IpAddress = YardOptions.JpeggerIpAddress,
					IpPort = YardOptions.JpeggerIpPort,
					TicketNumber = TicketNumber.ToString(),
					Location = YardOptions.JpeggerLocationCode,
					EventCode = "SIGNATURE",
					ReceiptNumber = ReceiptNumber
				};

				// create ink presenter for signature
				SignatureDisplay = new System.Windows.Ink.StrokeCollection();

				LoggingMediator.Log("InitializeSignature: USB Sig View model", LogEventType.Information);
				// signature view model
				UsbSignatureViewModel = new UsbSignatureViewModel(SignatureDisplay, Disclaimer, TicketNumber, ReceiptNumber);
				if (UsbSignatureViewModel.SignaturePad != null && UsbSignatureViewModel.SignaturePad.IsConnected())
				{
					LoggingMediator.Log("InitializeSignature: Panel Visible", LogEventType.Information);
					SignaturePadVisibility = Visibility.Visible;
					// sig pad presenter changed
					UsbSignatureViewModel.SignatureDisplayChanged += (a, o) => { NotifyChanged(() => this.SignatureDisplay); };
					UsbSignatureViewModel.SignaturePadBackgroundImageChanged += (a, o) => { NotifyChanged(() => this.SignaturePadBackgroundImage); };
					// The handler is kept in a field so CloseViewModel can unsubscribe it. The
					// display and background lambdas are not kept, so they stay attached.
					SignatureSubmittedHandler = (a, o) => { SignatureSubmitted(); };
					UsbSignatureViewModel.SignatureSubmitted += SignatureSubmittedHandler;
					NotifyChanged(() => this.SignaturePadBackgroundImage);
				}
				else if (usbSigEnabled) //usb sig pad is NOT connected. Simply show USB sig pad app's background image
				{
					SignaturePadVisibility = Visibility.Visible;
					//Subscribe to the event that will tell us when the "submit" button at the signature pad app level is clicked
					SignatureSubmittedHandler = (a, o) => { SignatureSubmitted(true); };
					UsbSignatureViewModel.SignatureSubmitted += SignatureSubmittedHandler;
					//Subscribe to the event indicating that the background image from the sigpad app was displayed.
					UsbSignatureViewModel.SignaturePadBackgroundImageChanged += (a, o) => { NotifyChanged(() => this.SignaturePadBackgroundImage); };
				}
			}
		}

		/// <summary>
		/// Method that is ran once the signature is submitted to Kiosk App
		/// </summary>
		private void SignatureSubmitted(bool skipSave = false)
		{
			SignatureWasSubmitted = true;

			// Enable retry button for signature capture
			SignaturePadRetryButtonVisibility = Visibility.Visible;

			if (!skipSave)
			{
				// Uploads run off the UI thread. The combined success value goes to an empty
				// callback, so upload failures are not reported.
				AsyncWorker.Execute(() =>
				{
					//Assign Images saved directory and Save Image with no embedded text
					SignatureCaptureInfo.FileName = Path.Combine(UsbSignatureViewModel?.SignaturePad?.SavePathJpegger, UsbSignatureViewModel?.SignaturePad?.FilenameWithoutText);

					// upload signature to jpegger server
					bool success = Jpegger.JpeggerCamera(SignatureCaptureInfo, ReceiptNumber != -1);

					//Assign Images saved directory and Save Image with embedded text to be used in the Witness Screen
					SignatureCaptureInfo.FileName = Path.Combine(UsbSignatureViewModel?.SignaturePad?.SavePathJpegger, UsbSignatureViewModel?.SignaturePad?.FilenameWithText);

					// upload signature to jpegger server
					success &= Jpegger.JpeggerCamera(SignatureCaptureInfo, ReceiptNumber != -1);

					return success;
				}, retVal =>
				{ }, this);
			}
		}

		/// <summary>
		/// FingerPrint reader method
		/// </summary>
		private void InitializeFingerprint(JpeggerCameraCaptureInformation captureInfo = null)
		{
			// Resets the button color every time, even when the fingerprint is not enabled.
			FingerPrintButtonColor = new SolidColorBrush(Colors.Transparent);

			//Collapse fingerprint view
			FingerPrintVisibility = Visibility.Collapsed;

			//Get Fingerprint Reader
			FingerPrintReader = DeviceManager.Instance.GetConnectedDeviceByType<IFingerPrintReader>();

			//Set Visible if enabled and reader connected
			if (EnableFingerprint && FingerPrintReader != null)
			{
				FingerPrintVisibility = Visibility.Visible;

				FingerPrintCaptureInfo = captureInfo ?? FingerPrintCaptureInfo ?? new JpeggerCameraCaptureInformation
				{
					SpecifyJpeggerTable = "Images",
					ReferenceId = TicketHeadId,
					CameraName = ComputerSettings.FingerprintScanner,
					IpAddress = YardOptions.JpeggerIpAddress,
					IpPort = YardOptions.JpeggerIpPort,
					TicketNumber = TicketNumber.ToString(),
					Location = YardOptions.JpeggerLocationCode,
					EventCode = "FINGERPRINT CAPTURE",
					CustomerName = CustomerDisplay,
					Amount = Amount
				};

				// Starts as "Capture". LoadCustomerFingerprint switches it to "Retry" when a print
				// is on file.
				FingerPrintReaderButtonLabel = "Capture";

				//If Customer ID exists and option enabled, Try to load fpr
				if (CustomerId != Guid.Empty && ComputerSettings.ReuseFingerprint)
				{
					// A stored fingerprint is reused only when there is a customer and the
					// ReuseFingerprint setting is on. Otherwise the live feed starts.
					LoadCustomerFingerprint();
				}
				else
				{
					//Start Live Feed
					FingerPrintReader?.StartLiveFeed();
				}

				// Every change from the reader re-reads FingerPrintLiveImage, which shows the
				// stored image until a recapture is requested.
				FingerPrintReader.FingerPrintImageChanged += (a, o) => { NotifyChanged(() => FingerPrintLiveImage); };
			}
		}

		/// <summary>
		/// Method for setting up the picture capture window
		/// </summary>
		private void InitializePicture()
		{
			PictureVisibility = EnablePicture ? Visibility.Visible : Visibility.Collapsed;

			if (EnablePicture)
			{
				// The camera view model is created only when a picture is enabled. CloseViewModel
				// unhooks both events and releases it.
				CashierCameraPauseViewModel = new CashierCameraPauseViewModel(false);
				CashierCameraPauseViewModel.PictureCaptured += CapturePicture;
				CashierCameraPauseViewModel.StandardImageCaptured += CaptureStandardImage;
			}
		}

		/// <summary>
		/// Method for loading customer's fingerprint if exists
		/// </summary>
		private void LoadCustomerFingerprint()
		{
			var customerFprResponse = GetCustomerFingerprintImage(new GetCustomerFingerprintImageRequest { Id = CustomerId });
			if (customerFprResponse.Image != null && customerFprResponse.Image.Length > 0)
			{
				// Converts the stored bytes into a bitmap. Marking the reader as captured and
				// setting FingerprintWasCaptured means Continue treats the stored print as a
				// capture and does not warn about it.
				CustomerLoadedFingerPrintImage = (BitmapSource)new ImageSourceConverter().ConvertFrom(customerFprResponse.Image);
				FingerPrintReaderButtonLabel = "Retry";
				FingerPrintButtonColor = new SolidColorBrush(Colors.Green);
				FingerPrintReader.Captured = true;
				CustomerFingerPrintOnFile = true;
				FingerprintWasCaptured = true;
				NotifyChanged(() => FingerPrintLiveImage);
			}
			else
			{
				FingerPrintReader?.StartLiveFeed();
			}
		}

		/// <summary>
		/// Method for getting customer fingerprint
		/// </summary>
		private static GetCustomerFingerprintImageResponse GetCustomerFingerprintImage(GetCustomerFingerprintImageRequest request)
		{
			var retVal = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerFingerprintImage(request)) as GetCustomerFingerprintImageResponse;
			// A null service reply is replaced by an empty response, so the Image check in
			// LoadCustomerFingerprint always has a response object to read.
			if (retVal == null) retVal = ServiceHelper.PopulateNullResponse<GetCustomerFingerprintImageResponse>();
			return retVal;
		}

		/// <summary>
		/// Method for loading all view actions
		/// </summary>
		private void LoadActions()
		{
			//Build Signature Pad Retry Button
			SignaturePad_RetryButtonClickedCommand = new ViewAction("Retry", a => SignaturePad_RetryClicked(a, null));
			SignaturePadBackgroundImage_MouseDownCommand = new ActionCommand<MouseButtonEventArgs>(SignaturePadBackgroundImage_MouseDown);

			//Build Fingerprint Reader Button
			FingerPrintReader_ButtonClickedCommand = new ViewAction("FingerPrintReader_ButtonClicked", a => FingerPrintReader_ButtonClicked(a, null));

			//Cancel Button
			Actions.Add(new ViewAction("Cancel", a => Cancel()));

			//Continue Button
			Actions.Add(new ViewAction("Continue", a => Continue()));
		}

		/// <summary>
		/// Method for redoing initalization of devices
		/// </summary>
		private void ReinitializeDevices()
		{
			//close all
			DeviceManager.Instance.CloseDevices();

			//Try to Reinitialize
			InitializeDevices();

			bool isSigMissing = EnableSignature && DeviceManager.Instance.GetConnectedDeviceByType<ISignaturePad>() == null;
			bool isFingerprintMissing = EnableFingerprint && DeviceManager.Instance.GetConnectedDeviceByType<IFingerPrintReader>() == null;

			//No Devices Missing, Remove Reinitialize Action
			if (isSigMissing == false && isFingerprintMissing == false)
			{
				// The reinitialize action is removed only when no enabled device is still missing.
				Actions.Remove(ReinitializeDevicesAction);
			}
		}

		private void Continue()
		{
			//make sure we got both the signature and fingerprint
			var fpr = DeviceManager.Instance.GetConnectedDeviceByType<IFingerPrintReader>();
			var sp = DeviceManager.Instance.GetConnectedDeviceByType<ISignaturePad>();
			// Each flag is true when that capture is enabled but still missing. The signature and
			// fingerprint are only checked when their device is connected, while the picture is
			// checked regardless of any device.
			bool checkFingerprint = EnableSignature && sp != null && SignatureWasSubmitted == false;
			bool checkSignature = EnableFingerprint && fpr != null && FingerprintWasCaptured == false;
			bool checkPicture = EnablePicture && PictureWasCaptured == false;
			// Any missing capture asks for confirmation. Only a Yes saves what was captured,
			// closes the devices and closes the view. No leaves the screen open.
			if (checkFingerprint || checkSignature || checkPicture)
			{
				var title = Helper.GetTextOptionsText(TextBindingName.TemporaryClose_ConfirmContinue);
				string message = Helper.GetTextOptionsText(TextBindingName.CaptureSignatureFingerprintAndPicture_ContinueWarning);
				MessageBoxHelper.Show(message, title, MessageBoxButtons.YesNo, MessageBoxImages.Warning, (x) =>
				{
					if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
					{
						ContinuePressed = true;
						if (EnableSignature && sp != null && SignatureWasSubmitted) SaveSignature();
						if (EnableFingerprint && fpr != null && FingerprintWasCaptured) SaveFingerprint();
						DeviceManager.Instance.CloseDevices();
						CloseViewModel();
					}
				}, 15, null, null, priority: DispatcherPriority.ApplicationIdle);
				return;
			}

			// Nothing is missing, so it saves and closes without asking. Devices are closed before
			// the view model is torn down.
			ContinuePressed = true;
			if (EnableSignature && sp != null && SignatureWasSubmitted) SaveSignature();
			if (EnableFingerprint && fpr != null && FingerprintWasCaptured) SaveFingerprint();
			DeviceManager.Instance.CloseDevices();
			CloseViewModel();
		}
		
		/// <summary>
		/// Closes down view model
		/// </summary>
		public void CloseViewModel()
		{
			// Also unhooks device and camera events so these objects stop calling back after the
			// view closes.
			Parent = null; // Unset the PayTicketViewModel parent to prevent memory leaks.
			if (UsbSignatureViewModel != null)
			{
				UsbSignatureViewModel.SignatureSubmitted -= SignatureSubmittedHandler;
				UsbSignatureViewModel.CloseViewModel();
				UsbSignatureViewModel = null;
			}
			if (CashierCameraPauseViewModel != null)
			{
				CashierCameraPauseViewModel.PictureCaptured -= CapturePicture;
				CashierCameraPauseViewModel.StandardImageCaptured -= CaptureStandardImage;
				CashierCameraPauseViewModel = null;
			}
			Controller.CloseViewForModel(this);
		}

		/// <summary>
		/// Method for saving the signature  
		/// </summary>
		private void SaveSignature()
		{
			//Jpegger's camera saving is being used insated of the sig app.
		}

		/// <summary>
		/// Fingerprint Save Method
		/// </summary>
		private void SaveFingerprint()
		{
			//save the picture to the jpegger server
			FingerPrintReader?.SaveImage(ComputerSettings.FingerprintScannerUsbDirectory);
			// Uploads the fingerprint with the flag set to false, unlike the signature and picture
			// uploads.
			Jpegger.JpeggerCamera(FingerPrintCaptureInfo, false);
		}

		private void Cancel()
		{
			// First throws if the text list has no entry for this binding, so both texts must
			// exist in TextOptions.
			string messageCancel = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DonCancel).Text;
			var messageBoxTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Caution).Text;

			MessageBoxHelper.Show(messageCancel, messageBoxTitle, MessageBoxButtons.YesNo, MessageBoxImages.Warning, (x) =>
			{
				if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
				{
					// Here the view model is closed before the devices, which is the reverse of
					// the order in Continue.
					CloseViewModel();
					DeviceManager.Instance.CloseDevices();
				}
			}, 15, null, null, priority: DispatcherPriority.ApplicationIdle);
		}

		public void SignaturePadBackgroundImage_MouseDown(MouseButtonEventArgs e)
		{
			var img = e.Source as System.Windows.Controls.Image;
			var p = e.GetPosition(img);
			var sigPad = this.UsbSignatureViewModel?.SignaturePad;

			//If signature has not been submitted, Handle Button Click
			if (SignatureWasSubmitted == false && sigPad != null)
			{
				var buttonList = sigPad.GetButtons();
				if (buttonList.Any())
				{
					foreach (var within in buttonList)
					{
						// Maps the click from displayed image pixels to the pad's 400 by 300
						// coordinate space. For example, a click at (200, 150) on an 800 by 600
						// image gives (100, 75). The position is truncated to int before scaling.
						int x = (int)p.X * 400 / (int)img.ActualWidth;
						int y = (int)p.Y * 300 / (int)img.ActualHeight;
						// Every button whose bounds contain the point is clicked, not just the
						// first one.
						if (within.ClientBounds.Contains(x, y))
						{
							within.Click(this, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets up everything so the signature is displayed
		/// to be redrawn by the cashier
		/// </summary>
		private void SignaturePad_RetryClicked(object sender, EventArgs e)
		{
			// Clears the submitted flag first, so Continue again treats the signature as missing
			// until the next submit.
			SignatureWasSubmitted = false;
			if (this.UsbSignatureViewModel != null && UsbSignatureViewModel.SignaturePad != null)
			{
				UsbSignatureViewModel.SignaturePad.ClearDisplay();

				UsbSignatureViewModel.SignaturePad.SignatureWasSubmitted = false;
				this.UsbSignatureViewModel.DisplaySignatureForm(SignatureDisplay);
			}
			else if (ComputerSettings.UsbSignatureEnabled && string.IsNullOrEmpty(ComputerSettings.UsbSignatureApplicationPath) == false &&
						(ComputerSettings.SignatureAtClose || ComputerSettings.SignatureAtPay || ComputerSettings.AllowManualSignature))
			{
				// Same condition as usbSigEnabled in InitializeSignature. This branch asks the
				// signature application for a new signature when no pad object exists.
				this.UsbSignatureViewModel.GetSignature();
			}

			// Disable retry button for signature capture
			SignaturePadRetryButtonVisibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Finger print capture click
		/// </summary>
		private void FingerPrintReader_ButtonClicked(object sender, EventArgs e)
		{
			if (FingerPrintReader != null)
			{
				// The one button toggles between capture and retry, driven by the reader's
				// Captured flag.
				FingerPrintReader.Captured = !FingerPrintReader.Captured;
				//image captured, change button color and stop feed
				if (FingerPrintReader.Captured)
				{
					FingerPrintReader.StopLiveFeed();
					FingerPrintReaderButtonLabel = "Retry";
					FingerPrintButtonColor = new SolidColorBrush(Colors.Green);
					FingerprintWasCaptured = true;
				}
				//restart feed, reset button
				else
				{
					// After a retry the live feed replaces any fingerprint loaded from file, and
					// it stays that way for the life of this view model.
					RecaptureCustomerFingerPrint = true;
					FingerPrintReader.StartLiveFeed();
					FingerPrintReaderButtonLabel = "Capture";
					FingerPrintButtonColor = new SolidColorBrush(Colors.Transparent);
					FingerprintWasCaptured = false;
				}
			}
		}

		/// <summary>
		/// Capture an image to display
		/// </summary>
		private void CapturePicture(object sender, EventArgs e)
		{
			// Ignores events that arrive after CloseViewModel has released the camera view model.
			if (CashierCameraPauseViewModel == null) return;
			// create the capture information for saving to jpegger table
			var imageCaptureInfo = new JpeggerCameraCaptureInformation
			{
				GuidId = Guid.NewGuid().ToString(),
				SpecifyJpeggerTable = "Images",
				ReferenceId = TicketHeadId,
				CameraName = ComputerSettings.PayTicketCamera,
				IpAddress = YardOptions.JpeggerIpAddress,
				IpPort = YardOptions.JpeggerIpPort,
				TicketNumber = TicketNumber.ToString(),
				ReceiptNumber = ReceiptNumber,
				Location = YardOptions.JpeggerLocationCode,
				EventCode = "PAY BY " + Parent?.SelectedApLineItem.PaymentMethod,
				CustomerName = CustomerDisplay,
				Amount = Amount,
				LiveCaptureCamera = ComputerSettings.PayTicketCamera
			};

			//Update view
			CashierCameraPauseViewModel.SetButtonVisibilities(Visibility.Collapsed, Visibility.Collapsed, Visibility.Visible);
			// Marked as captured as soon as the upload starts, before its outcome is known, so
			// Continue will not warn about the picture.
			PictureWasCaptured = true;

			// The upload result is not checked. The display is refreshed in every case.
			AsyncWorker.Execute(() => Jpegger.JpeggerCamera(imageCaptureInfo, true), retval =>
				ContinueJpegger(imageCaptureInfo)
			);

			//Stop Live Feed
			CashierCameraPauseViewModel.StopLiveFeed();
		}

		private void ContinueJpegger(JpeggerCameraCaptureInformation imageCaptureInfo)
		{
			// Prefers the live-capture bytes from Jpegger's shared last response. Only when those
			// are empty is the stored image fetched back by its GuidId.
			if (Jpegger.JpeggerCameraCaptureResponse != null && Jpegger.JpeggerCameraCaptureResponse.LiveCaptureCamera != null && Jpegger.JpeggerCameraCaptureResponse.LiveCaptureCamera.Length > 0)
			{
				UpdateLiveCaptureImage(Jpegger.JpeggerCameraCaptureResponse.LiveCaptureCamera);
				return;
			}

			var dbInfo = new JpeggerDatabaseInformation
			{
				DbName = YardOptions.JpeggerDatabaseName,
				DbTable = imageCaptureInfo.SpecifyJpeggerTable
			};
			AsyncWorker.Execute(() =>
			{
				return Jpegger.GetJpeggerReferenceImage(
					new GetJpeggerReferenceImageRequest
					{
						JpeggerDatabase = dbInfo,
						JpeggerTableId = imageCaptureInfo.GuidId
					});
			}, referenceResponse =>
			{
				// If the lookup fails or returns no image, the view is left unchanged.
				if (referenceResponse.Success && referenceResponse.Image != null)
				{
					UpdateLiveCaptureImage(referenceResponse.Image);
				}
			});
		}

		private void UpdateLiveCaptureImage(byte[] image)
		{
			// The view may have closed while the upload or lookup was running.
			if (CashierCameraPauseViewModel == null) return;
			CashierCameraPauseViewModel.LiveFeedVisibility = Visibility.Collapsed;
			CashierCameraPauseViewModel.SubmittedImageVisibility = Visibility.Visible;
			CashierCameraPauseViewModel.SubmittedImage = image;
		}

		private void CaptureStandardImage(object sender, EventArgs e)
		{
			if (CashierCameraPauseViewModel == null) return;
			// Capture is delegated to the parent. Without a parent nothing is captured, yet the
			// picture still counts as taken.
			Parent?.CaptureStandardImage();
			PictureWasCaptured = true;
		}
	}
}
