/*
 * Runs a ticket payment as a queue of step actions, usually methods of this class. The caller
 * fills the queue with BuildQueue and then calls Run, which invokes the first step. Steps move on
 * by calling Next, which dequeues the following step or, once the queue is empty, raises the
 * completion callback. Failing steps raise the failure callback instead, which ends the chain.
 * Steps that open views through Controller.Action resume from ViewClosed handlers, so progress is
 * driven by callbacks rather than a loop. Steps share the Model, for example PayTicketDisclaimer
 * fills PadDisclaimer for later signature steps.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Update;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PayTicketProcedureViewModel
    {
        /// <summary>
        /// Raised by Complete when Next finds the queue empty; may be null, since Complete uses a
        /// null-conditional call.
        /// </summary>
        private Action _onComplete;
        /// <summary>
        /// Raised each time a step calls Failure; may be null. Once it fires, no further step is
        /// dequeued by this class.
        /// </summary>
        private Action _onFailure;

        public PayTicketProcedureViewModel(BatchPaymentBaseViewModel model, Action onComplete, Action onFailure)
        {
            Model = model;
            // A single queue per procedure; steps are removed as they run, so the queue is not
            // reusable once it has drained.
            Actions = new ConcurrentQueue<Action>();
            _onComplete = onComplete;
            _onFailure = onFailure;
        }

        public BatchPaymentBaseViewModel Model { get; set; }
        public ConcurrentQueue<Action> Actions { get; private set; }

        /// <summary>
        /// Appends to the queue without clearing it, so calling it twice runs both batches in
        /// order. If nothing is enqueued before Run, Run goes straight to the completion callback.
        /// </summary>
        public void BuildQueue(IEnumerable<Action> actionsToExecute)
        {
            foreach (var action in actionsToExecute)
            {
                Actions.Enqueue(action);
            }
        }

        public void Run()
        {
            Next();
        }

        /// <summary>
        /// Runs at most one step per call. The invoked step must call Next again, directly or from
        /// a view or message box callback, for the chain to continue.
        /// </summary>
        private void Next()
        {
            Action act;

            var success = Actions.TryDequeue(out act);

            if (success)
                act.Invoke();
            else
                Complete();
        }

        private void Complete()
        {
            _onComplete?.Invoke();
        }

        private void Failure()
        {
            _onFailure?.Invoke();
        }

        public void PayTicketThumbprintReader()
        {
        }

        /// <summary>
        /// Opens the fingerprint web view with Jpegger capture details for the current receipt and
        /// customer, and hands the outcome to FingerprintReaderClosedVerify when the view closes.
        /// </summary>
        public void CaptureIPFingerprint()
        {
            var information = new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                CameraName = ComputerSettings.FingerprintScanner,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                ReceiptNumber = Model.ReceiptNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "FINGERPRINT CAPTURE",
                CustomerName = Model.CustomerName,
                Amount = Model.PaymentBatch.TotalAmount.ToString()
            };

            var sinks = new ViewResultEventSinks();
            // Subscribed before the view is opened so that the close event is seen however the
            // view ends.
            sinks.ViewClosed += PayTicketThumbprintReaderClosed;

            // Blocks on the action result. If it is not a ViewResult with a
            // FingerprintWebViewModel, no status relay is attached and Load is not called, but the
            // close handler stays registered.
            var result = Controller.Action("ProgramOptions", "FingerprintWebCall", new { information, customerId = Model.SelectedCustomer.Id }, sinks).Result as ViewResult;
            if (result != null)
            {
                var model = result.Model;
                if (model != null)
                {
                    var viewModel = model as FingerprintWebViewModel;
                    if (viewModel != null)
                    {
                        // Relays status text from the fingerprint view to the status bar as
                        // warnings at idle priority.
                        viewModel.StatusEventHandler += (s, a) =>
                        {
                            StatusMessageHelper.Show(a.Status, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                        };

                        viewModel.Load();
                    }
                }
            }
        }

        private void PayTicketThumbprintReaderClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as FingerprintWebViewModel;
            FingerprintReaderClosedVerify(viewModel);
        }

        /// <summary>
        /// A missing view model or a reported failure ends the chain; a failure first shows
        /// FailureInformation. Only a success that was not cancelled advances. A successful but
        /// cancelled result calls neither Next nor a callback.
        /// </summary>
        private void FingerprintReaderClosedVerify(FingerprintWebViewModel viewModel)
        {
            if (viewModel == null)
            {
                Failure();
                return;
            }

            if (!viewModel.Success)
            {
                MessageBoxHelper.Show(viewModel.FailureInformation, "");
                Failure();
                return;
            }

            if (!viewModel.Cancel)
                Next();
        }

        /// <summary>
        /// Rebuilds both disclaimer texts from the PayTicketDisclaimer rules. Clearing them first
        /// keeps a repeated run from appending to old text.
        /// </summary>
        public void PayTicketDisclaimer()
        {
            Model.FormDisclaimer = string.Empty;
            Model.PadDisclaimer = string.Empty;

            var evaluateRulesResponse = RulesHelper.EvaluateRules(RuleEventType.PayTicketDisclaimer,
                Model.ApLineItemsToValidate,
                Model.SelectedApLineItemToValidate, null, false);

            // An Error status from rule evaluation ends the chain before any disclaimer text is
            // written.
            if (evaluateRulesResponse.StatusLevel == RuleEvaluationStatus.Error)
            {
                Failure();
                return;
            }

            // A rule can go to both targets. For example, rule A printed on the form only and rule
            // B printed on both give FormDisclaimer "A\r\nB\r\n" and PadDisclaimer "B\r\n".
            foreach (var rule in evaluateRulesResponse.PrintDocumentRules)
            {
                if (rule.PrintOn.Contains(RuleDisplayOn.Form))
                {
                    Model.FormDisclaimer += rule.RuleMessage + "\r\n";
                }
                if (rule.PrintOn.Contains(RuleDisplayOn.SignaturePad))
                {
                    Model.PadDisclaimer += rule.RuleMessage + "\r\n";
                }
            }

            Next();
        }

        /// <summary>
        /// Checks the signature camera name, then the pad address and port, and fails with a
        /// message on the first one that is missing. Otherwise it opens the mobile signature view
        /// with PadDisclaimer, so the disclaimer step must be queued earlier for that text to
        /// appear.
        /// </summary>
        public void CaptureMobileSignature()
        {
            if (string.IsNullOrEmpty(ComputerSettings.SignatureCamera))
            {
                MessageBoxHelper.Show("Configuration for Mobile Signature jpegger camera is invalid", "");
                Failure();
                return;
            }

            if (String.IsNullOrEmpty(ComputerSettings.SignaturePadIpAddress) || ComputerSettings.SignaturePadIpPort == 0)
            {
                MessageBoxHelper.Show("Configuration for Signature jpegger ip address and port is invalid", "");
                Failure();
                return;
            }

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += MobileSignatureClosed;
            Controller.Action("ProgramOptions", "MobileSignaturePayBackOffice",
                new { padDisclaimer = Model.PadDisclaimer, ReceiptNumber = Model.ReceiptNumber }, sinks);
        }

        public void CaptureSignatureFingerprintAndPicture()
        {
            // Fingerprint capture is offered only when it is enabled at close or at pay and the
            // scanner interface setting equals 1. For example, capture at pay with interface 2
            // gives false.
            var fingerprintEnabled = ComputerSettings.FingerprintCaptureAtClose || ComputerSettings.FingerprintCaptureAtPay;
            var fingerprintScannerInterface = ComputerSettings.FingerprintScannerInterface == 1;
            var fingerprintCaptureEnabled = fingerprintEnabled && fingerprintScannerInterface;

            var signatureEnabled = ComputerSettings.SignatureAtClose || ComputerSettings.SignatureAtPay;
            // Signature capture also needs USB signature support, not just the at-close or at-pay
            // switch.
            var signatureCaptureEnabled = signatureEnabled && ComputerSettings.UsbSignatureEnabled;

            // We only enable buying pictures if the image for pay is a valid camera
            //      We will only enable picture via the Cashier Camera if the Cashier Camera pauses
            var cashierCamera = !string.IsNullOrEmpty(ComputerSettings.PayTicketCamera) && ComputerSettings.AllowBuyPictureAccess && ComputerSettings.DoesCashierCameraPause;

            var information = new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                CameraName = ComputerSettings.FingerprintScanner,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                ReceiptNumber = Model.ReceiptNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "FINGERPRINT CAPTURE",
                CustomerName = Model.CustomerName,
                Amount = Model.PaymentBatch.TotalAmount.ToString()
            };

            var sinks = new ViewResultEventSinks();
            // Advances only when Continue or Skip was pressed. Any other close, or a different
            // view model type, leaves the chain stopped without a callback.
            sinks.ViewClosed += (s, args) =>
            {
                var viewModel = args.ViewResult.Model as CaptureSignatureFingerprintAndPictureViewModel;
                if (viewModel != null)
                {
                    if (viewModel.ContinuePressed || viewModel.SkipPressed)
                    {
                        Next();
                    }
                }
            };

            Controller.Action("TicketPay", "CaptureSignatureFingerprintAndPicture",
                new
                {
                    signatureCaptureEnabled,
                    fingerprintCaptureEnabled,
                    cashierCamera,
                    receiptNumber = Model.ReceiptNumber,
                    customerId = Model.SelectedCustomer.Id,
                    customerName = Model.CustomerName,
                    amount = Model.PaymentBatch.TotalAmount.ToString(),
                    disclaimer = Model.PadDisclaimer,
                    information
                }, sinks);
        }

        /// <summary>
        /// Checks the pad address and port first, then captures synchronously through Jpegger using
        /// PadDisclaimer and the receipt number.
        /// </summary>
        public void SignatureCapture()
        {
            if (String.IsNullOrEmpty(ComputerSettings.SignaturePadIpAddress) || ComputerSettings.SignaturePadIpPort == 0)
            {
                MessageBoxHelper.Show("Configuration for Signature jpegger ip address and port is invalid", "");
                Failure();
                return;
            }

            var success = Jpegger.SignatureCapture(0, Model.PadDisclaimer, Model.ReceiptNumber);

            if (success)
            {
                Next();
            }
            else
            {
                // On a failed capture the user chooses: Cancel raises the failure callback, and
                // Skip Signature continues with the next step.
                var actions = new List<IViewAction>
                {
                    new MessageBoxViewAction("Cancel", false, (a, o) => Failure()),
                    new MessageBoxViewAction("Skip Signature", false, (a, o) => Next())
                };

                MessageBoxHelper.Show("Signature Capture failed. How would you like to proceed?", "Signature Fail", actions: actions);
            }
        }

        /// <summary>
        /// A missing view model fails the chain; success or skip advances; any other result stops
        /// without a callback.
        /// </summary>
        private void MobileSignatureClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as MobileSignatureViewModel;

            if (viewModel == null)
            {
                Failure();
                return;
            }

            if (viewModel.Success || viewModel.Skip)
            {
                Next();
            }
        }

        public void JpeggerCameraCapture()
        {
            CaptureImage();
        }

        /// <summary>
        /// Captures from the pay ticket camera, with an event code built from the payment method,
        /// for example "PAY BY " followed by the selected method. A failed capture lets the user
        /// cancel or skip.
        /// </summary>
        private void CaptureImage()
        {
            var informationPdf = new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                CameraName = ComputerSettings.PayTicketCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                ReceiptNumber = Model.ReceiptNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "PAY BY " + Model.SelectedPaymentMethod,
                CustomerName = Model.CustomerName,
                Amount = Model.PaymentBatch.TotalAmount.ToString()
            };

            var capture = Jpegger.JpeggerCamera(informationPdf, true, false);

            if (!capture)
            {
                DisplayFailureMessage();
            }
            else
            {
                Next();
            }
        }

        /// <summary>
        /// Writes the stored standard image bytes as a timestamped JPEG into FormPdfDirectory, then
        /// uploads that file to Jpegger as a single capture under the PDF camera.
        /// </summary>
        private void CaptureStandardImage()
        {
            var fileName = string.Format("StandardImageForPayTicket_{0}.jpg", DateTime.Now.ToString("yyyyMMdd_hhmmss"));
            var fullPath = Path.Combine(ComputerSettings.FormPdfDirectory, fileName);
            Helper.SaveBitmapImage<JpegBitmapEncoder>(Helper.GetBitmapImageFromByteArray(YardOptions.StandardImageForPayTicketImage), fullPath);

            var informationPdf = new JpeggerInformation
            {
                Table = "Images",
                Receipt_Nbr = Model.ReceiptNumber.ToString(),
                Camera_Name = ComputerSettings.CameraPdf,
                Cust_Name = Model.CustomerName,
                Location = YardOptions.JpeggerLocationCode,
                Event_Code = "PAY BY " + Model.SelectedPaymentMethod,
                File_Name = fullPath
            };

            if (!Jpegger.SingleFileCapture(informationPdf))
            {
                DisplayFailureMessage();
            }
            else
            {
                Next();
            }
        }

        /// <summary>
        /// Shared by both image capture paths. Cancel raises Failure and skip calls Next, with
        /// button labels read from the configured text options.
        /// </summary>
        private void DisplayFailureMessage()
        {
            var actions = new List<IViewAction>();

            actions.Add(new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Failure()));
            actions.Add(new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.PayTicket_SkipCamera), false, (a, o) => Next()));

            MessageBoxHelper.ShowQuestion("Jpegger Camera Capture failed. How would you like to proceed?", "Jpegger Camera Fail", actions: actions);
        }

        /// <summary>
        /// Saves the ID image once per selected line item, keyed by that item's ticket number and
        /// payee.
        /// </summary>
        public void SaveIdToJpegger()
        {
            var saved = false;
            foreach (var item in Model.SelectedApLineItems)
            {
                var information = new JpeggerInformation
                {
                    Ticket_Nbr = item.TicketNumber.ToString(),
                    Location = YardOptions.JpeggerLocationCode,
                    Event_Code = "ID_Save",
                    Camera_Name = ComputerSettings.IdentificationCamera,
                    Cust_Name = item.PayToCustomer
                };

                // saved is overwritten on each pass, so the notification reflects only the last
                // item's result. With no selected items it stays false and the notification is
                // shown.
                saved = Jpegger.SaveIdToJPegger(information, Model.SelectedCustomer.Id,
                    Model.SelectedCustomer.CustomerNumber, true);
            }

            if (!saved)
                Controller.Notification("ID Image Failed to Save in JPEGger!!");

            // Advances whether or not the save succeeded; a failed save only raises a notification
            // and does not end the chain.
            Next();
        }
    }
}
