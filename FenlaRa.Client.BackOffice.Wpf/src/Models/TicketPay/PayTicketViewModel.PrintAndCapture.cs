/*
 * Prints the invoice and cashier receipt from report templates, then runs the signature capture
 * and Jpegger camera capture steps of paying a ticket, and exposes the certificate, customer and
 * command properties the pay view binds to. Each print method checks the report id and printer in
 * ComputerSettings, builds a list of named report parameters from ComputerSettings, YardOptions
 * and the ticket's receipt and ticket numbers, and passes it to Helper.PrintReportById. When
 * enabled, the receipt is also saved as a PDF whose completion callback, SingleFileCapture, sends
 * it to a Jpegger camera. A successful signature pad capture leads into JpeggerCameraCapture,
 * which either maps the receipt to the ticket and calls SaveForm or captures a camera image;
 * capture failures ask the user how to continue. The methods share _receiptNumber, _padDisclaimer,
 * _formDisclaimer, _barcode and TicketInfo with the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    /// <summary>
    /// Model for Ticket Pay
    /// </summary>
    public partial class PayTicketViewModel : IdentifiableViewModel
    {
        #region PrintInvoice and Print Receipt

        /// <summary>
        /// Prints Invoice
        /// </summary>
        private void PrintInvoice()
        {
            // Invoice printing is switched on per computer. When it is off the method returns
            // silently, while a missing template or printer shows an error instead.
            if (!ComputerSettings.InvoiceIsPrint)
                return;

            // The template id is nullable. Without a configured template nothing is printed, and
            // the user is told why.
            var reportId = ComputerSettings.InvoiceReportId;
            if (!reportId.HasValue)
            {
                Helpers.MessageBoxHelper.ShowError("No receipt form template selected to print");
                return;
            }

            // A null or empty printer name stops printing before any parameters are built.
            var printer = ComputerSettings.InvoicePrinter;
            if (string.IsNullOrEmpty(printer))
            {
                Helpers.MessageBoxHelper.ShowError("Printer configuration for Invoice is invalid");
                return;
            }

            // With UseUserSeal off, userSeal stays null. The UserSeal parameter is still added,
            // just with no image.
            byte[] userSeal = null;
            if(ComputerSettings.UseUserSeal)
                userSeal = Helper.LoadUserSeal();

            // ReceiptNumber and Yard are flagged IsFilter. Yard uses the ticket's YardId and falls
            // back to YardOptions.YardId when the ticket's value is Guid.Empty. ReceiptNumber here
            // is _receiptNumber formatted with the current culture and no substitution for zero.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "ReceiptNumber",
                    TextValue = _receiptNumber.ToString(),
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Printer",
                    TextValue = printer,
                    Text1 = "invoice",
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "IsReprint",
                    BoolValue = false,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "TicketNumber",
                    TextValue = TicketNumber.ToString(),
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "NumberPrintCopies",
                    TextValue = ComputerSettings.InvoicePrintCopies.ToString(),
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Disclaimer",
                    TextValue = _formDisclaimer,
                    ParameterType = ReportParameterControlTypes.MemoBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    GuidValue = TicketInfo.YardId == Guid.Empty ? YardOptions.YardId : TicketInfo.YardId,
                    ParameterType = ReportParameterControlTypes.TextBox,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "YardMemo",
                    TextValue = YardOptions.YardMemo,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                 new ReportParameterViewModel
                {
                    ParameterName = "UserSeal",
                    ImageValue = userSeal,
                    ParameterType = ReportParameterControlTypes.Image
                }
            };

            // Value is safe to read because the HasValue check above returned early for a missing
            // id.
            Helper.PrintReportById(reportId.Value, parameters);
        }

        /// <summary>
        /// Prints Receipt
        /// </summary>
        private void PrintReceipt(bool withBarcode = false)
        {
            // There is no InvoiceIsPrint-style gate here. The receipt is attempted on every call
            // and stops only on a missing template id or printer.
            var reportId = ComputerSettings.CashierReceiptReportId;
            if (!reportId.HasValue)
            {
                Helpers.MessageBoxHelper.ShowError("No receipt form template selected to print");
                return;
            }

            var printer = ComputerSettings.CashierReceiptPrinter;
            if (string.IsNullOrEmpty(printer))
            {
                Helpers.MessageBoxHelper.ShowError("Printer configuration for Receipt is invalid");
                return;
            }

            // The seal is loaded only when UseUserSeal is set. Otherwise the UserSeal parameter
            // carries null.
            byte[] userSeal = null;
            if (ComputerSettings.UseUserSeal)
                userSeal = Helper.LoadUserSeal();

            // With no check data, CheckNumber is sent as "0".
            var checkNumber = _checkData == null ? 0 : _checkData.CheckNumber;
            // A zero receipt number becomes -999999 before being sent as the ReceiptNumber filter.
            // For example, 0 is sent as "-999999" and 1052 as "1052", both formatted with the
            // invariant culture.
            var receiptNumber = _receiptNumber == 0 ? -999999 : _receiptNumber;

            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    // Compared with the invoice, TicketNumber is also a filter here, and
                    // MobileSignature, CheckNumber and Barcode are added. The parameters are given
                    // in the same name-keyed form.
                    ParameterName = "ReceiptNumber",
                    TextValue = receiptNumber.ToString(CultureInfo.InvariantCulture),
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Printer",
                    TextValue = printer,
                    Text1 = "receipt",
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "IsReprint",
                    BoolValue = false,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "TicketNumber",
                    TextValue = TicketNumber.ToString(),
                    ParameterType = ReportParameterControlTypes.TextBox,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "MobileSignature",
                    BoolValue = ComputerSettings.MobileSignatureEnabled,
                    ParameterType = ReportParameterControlTypes.CheckBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "NumberPrintCopies",
                    TextValue = ComputerSettings.CashierReceiptPrintCopies.ToString(),
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Disclaimer",
                    TextValue = _formDisclaimer,
                    ParameterType = ReportParameterControlTypes.MemoBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    GuidValue = TicketInfo.YardId == Guid.Empty ? YardOptions.YardId : TicketInfo.YardId,
                    ParameterType = ReportParameterControlTypes.TextBox,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "YardMemo",
                    TextValue = YardOptions.YardMemo,
                    ParameterType = ReportParameterControlTypes.TextBox
                },
                new ReportParameterViewModel
                {
                    ParameterName = "UserSeal",
                    ImageValue = userSeal,
                    ParameterType = ReportParameterControlTypes.Image
                },
                new ReportParameterViewModel{
                    ParameterName = "CheckNumber" ,
                    TextValue = checkNumber.ToString(),
                    ParameterType = ReportParameterControlTypes.TextBox
                }, new ReportParameterViewModel{
                    ParameterName = "Barcode" ,
                    TextValue = _barcode,
                    ParameterType = ReportParameterControlTypes.TextBox
                }
            };

            // The printed copy is sent first. The PDF below reuses the same parameter list, so
            // both come from identical values.
            Helper.PrintReportById(reportId.Value, parameters);

            // When PDF output is enabled, the report is saved to FormPdfDirectory under the ticket
            // number. On completion SingleFileCapture receives the JpeggerInformation built here:
            // camera CameraPdf, event code "Cashier_Receipt", and the raw _receiptNumber rather
            // than the -999999 substitute used for printing.
            if (ComputerSettings.CashierReceiptPrintWithPdf)
                ReportHelper.SaveReportAsPdfWithCallBack(new SaveReportAsPdfRequest<JpeggerInformation>
                {
                    ReportId = reportId.Value,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = parameters,
                    UniqueIdentifier = TicketNumber.ToString(CultureInfo.InvariantCulture),
                    OnComplete = SingleFileCapture,
                    OnCompleteParameter = new JpeggerInformation
                    {
                        Table = "Images",
                        Camera_Name = ComputerSettings.CameraPdf,
                        Receipt_Nbr = _receiptNumber.ToString(CultureInfo.InvariantCulture),
                        Ticket_Nbr = TicketNumber.ToString(CultureInfo.InvariantCulture),
                        Location = YardOptions.JpeggerLocationCode,
                        Event_Code = "Cashier_Receipt"
                    }
                });
        }

        #endregion

        #region Jpegger and Signature Capture Methods

        /// <summary>
        /// Sends the saved Pdf to the selected Jpegger camera
        /// </summary>
        /// <param name="jpeggerInformation"></param>
        public void SingleFileCapture(JpeggerInformation jpeggerInformation)
        {
            // A failed transfer only shows a status message from the configured text options.
            // Nothing else in the flow is stopped or retried.
            if (!Jpegger.SingleFileCapture(jpeggerInformation))
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.JpeggerFail));
        }

        /// <summary>
        /// Determines which signature capture option to use: Mobile, Usb or Signature Pad.
        /// If Mobile option: opens the mobile signature view for the ticket
        /// If Usb option: only validates the signature camera configuration
        /// If Signature Pad Option: captures the signature on the Jpegger signature pad and continues with the camera capture, asking the user how to proceed on failure
        /// </summary>
        /// <param name="isManualCapture">if true, then signature capture will be marked as Manual Capture</param>
        public void SignatureCapture(bool isManualCapture = false)
        {
            // The disclaimer text is refreshed before any branch reads _padDisclaimer.
            SetDisclaimerText();

            // The options are checked in a fixed order: mobile wins over USB, and USB wins over
            // the network signature pad. Only one path runs per call.
            if (ComputerSettings.MobileSignatureEnabled)
            {
                // The mobile path needs SignatureCamera configured, even though the camera name is
                // not among the values passed to the mobile view.
                if (string.IsNullOrEmpty(ComputerSettings.SignatureCamera))
                {
                    Helpers.MessageBoxHelper.ShowError(
                         "Configuration for Mobile Signature jpegger camera is invalid");

                    return;
                }

                // The lambda captures isManualCapture so that the close handler knows whether to
                // continue with the pay ticket disclaimer.
                var sinks = new ViewResultEventSinks();
                sinks.ViewClosed +=
                    (sender, args) => MobileSignatureClosed(sender, args, isManualCapture);
                // Opens the MobileSignaturePay view with the ticket number, pad disclaimer and
                // receipt number. The flow continues only when that view closes, through
                // MobileSignatureClosed, not on return from this call.
                Controller.Action("ProgramOptions", "MobileSignaturePay",
                    new { ticketNumber = TicketNumber, disclaimer = _padDisclaimer, receiptNumber = _receiptNumber }, sinks);
            }
            else if (ComputerSettings.UsbSignatureEnabled)
            {
                // The USB path only validates the camera name. It starts no capture and does not
                // call JpeggerCameraCapture.
                if (string.IsNullOrEmpty(ComputerSettings.SignatureCamera))
                {
                    Helpers.MessageBoxHelper.ShowError(
                        "Configuration for USB Signature Jpegger camera is invalid.");
                    return;
                }
            }
            else
            {
                // The pad is reached over the network, so both an IP address and a non-zero port
                // are required. A port of 0 counts as unconfigured.
                if (string.IsNullOrEmpty(ComputerSettings.SignaturePadIpAddress) ||
                    ComputerSettings.SignaturePadIpPort == 0)
                {
                    Helpers.MessageBoxHelper.ShowError(
                        "Configuration for Signature jpegger ip address and port is invalid");
                    return;
                }

                // On success the camera step runs immediately. isManualCapture plays no part in
                // this branch.
                if (Jpegger.SignatureCapture(TicketNumber, _padDisclaimer, _receiptNumber))
                    JpeggerCameraCapture();
                else
                {
                    // On failure the user picks Cancel, which ends the flow, or Skip Signature,
                    // which carries on to the camera capture without a signature.
                    var actionsSig = new List<IViewAction>
                    {
                        new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
                            {
                                // The model result is set before the box is closed so that the
                                // message box reports Cancel. Nothing further runs on this path.
                                var expA = a as MessageBoxViewAction;
                                if (expA != null)
                                {
                                    expA.Model.Result = MessageBoxResults.Cancel;
                                    Controller.CloseViewForModel(expA.Model);
                                }
                            }),
                        new MessageBoxViewAction("Skip Signature", false, (a, o) =>
                            {
                                var expA = a as MessageBoxViewAction;
                                if (expA != null)
                                {
                                    // Yes is recorded as the result, the box is closed, and then
                                    // the same camera step as a successful capture runs.
                                    expA.Model.Result = MessageBoxResults.Yes;
                                    Controller.CloseViewForModel(expA.Model);

                                    JpeggerCameraCapture();
                                }
                            })
                    };
                    // The question box is non-blocking in the sense that all continuation happens
                    // inside the two action callbacks above.
                    Helpers.MessageBoxHelper.ShowQuestion("Signature Capture failed. How would you like to proceed?", "Signature Fail", actions: actionsSig);
                }
            }
        }

        /// <summary>
        /// Handles the closing of the mobile signature window; on success or skip continues with the pay ticket disclaimer unless it is a manual capture
        /// </summary>
        /// <param name="sender">MobileSignature instance</param>
        /// <param name="args">The event args passed from the sender</param>
        /// <param name="isManualCapture">if true, then signature will be marked as Manual Capture</param>
        private void MobileSignatureClosed(object sender, ViewResultEventArgs args, bool isManualCapture)
        {
            // Any other model type, or none, ends the flow without action.
            var result = args.ViewResult.Model as MobileSignatureViewModel;
            if (result == null)
                return;
            // A failed and unskipped signature stops here. A manual capture also stops after the
            // signature, without running PayTicketDisclaimer.
            if (result.Success || result.Skip)
            {
                if (!isManualCapture)
                    PayTicketDisclaimer();
            }
        }

        /// <summary>
        /// Used for JPEGGER handling
        /// Without a pay ticket camera, maps the receipt to the ticket and saves the form;
        /// otherwise captures an image from the selected Jpegger Camera unless the cashier camera pauses
        /// </summary>
        public void JpeggerCameraCapture()
        {
            // With no pay ticket camera configured, the receipt is mapped to the ticket in Jpegger
            // and the form is saved with no image taken.
            if (string.IsNullOrEmpty(ComputerSettings.PayTicketCamera))
            {
                Jpegger.JpeggerMapper(_receiptNumber, TicketNumber.ToString());
                SaveForm();
            }
            else
            {
                // When the cashier camera is set to pause, this method does nothing on the camera
                // path.
                if(!ComputerSettings.DoesCashierCameraPause)
                    CaptureImage();
            }
        }

        /// <summary>
        /// Capture Image using the Jpegger class handler
        /// </summary>
        public void CaptureImage()
        {
            // The capture details are kept in ImageCaptureInfo with a new GUID per call.
            // SelectedApLineItem must be set. For example, PaymentMethod "Check" gives event code
            // "PAY BY Check", and an amount of 1234.5 is sent as "1234.5" using the invariant
            // culture.
            ImageCaptureInfo = new JpeggerCameraCaptureInformation
            {
                GuidId = Guid.NewGuid().ToString(),
                SpecifyJpeggerTable = "Images",
                ReferenceId = TicketHeadId,
                CameraName = ComputerSettings.PayTicketCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = TicketNumber.ToString(),
                ReceiptNumber = _receiptNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "PAY BY " + SelectedApLineItem.PaymentMethod,
                CustomerName = PayToCompany,
                Amount = SelectedApLineItem.AmountDueInAssignedCurrency.ToString(CultureInfo.InvariantCulture)
            };

            // A failed capture hands control to the user through DisplayFailureMessage instead of
            // saving the form.
            if (!Jpegger.JpeggerCamera(ImageCaptureInfo))
                DisplayFailureMessage();
        }

        /// <summary>
        /// Saves the YardOptions Standard Image For Pay Ticket to the form directory and sends it to the Jpegger Pdf camera
        /// </summary>
        public void CaptureStandardImage()
        {
            // The file name carries a timestamp in yyyyMMdd_hhmmss form, where hh is the 12-hour
            // clock hour with no AM/PM marker.
            var formName = string.Format("StandardImageForPayTicket_{0}.jpg", DateTime.Now.ToString("yyyyMMdd_hhmmss"));
            var fullPath = Path.Combine(ComputerSettings.FormPdfDirectory, formName);
            // The yard's standard image bytes are decoded and written to FormPdfDirectory as a
            // JPEG. File_Name below points Jpegger at that written file.
            var bitmap = Helper.GetBitmapImageFromByteArray(YardOptions.StandardImageForPayTicketImage);
            Helper.SaveBitmapImage<JpegBitmapEncoder>(bitmap, fullPath);

            var jpeggerInfo = new JpeggerInformation
            {
                Table = "Images",
                Ticket_Nbr = TicketNumber.ToString(),
                Receipt_Nbr = _receiptNumber.ToString(),
                Camera_Name = ComputerSettings.CameraPdf,
                Cust_Name = PayToCompany,
                Location = YardOptions.JpeggerLocationCode,
                Event_Code = "PAY BY " + SelectedApLineItem.PaymentMethod,
                File_Name = fullPath

            };

            // A failure here shows the same Cancel / StandardImage choice as a failed camera
            // capture.
            if (!Jpegger.SingleFileCapture(jpeggerInfo))
                DisplayFailureMessage();

        }

        /// <summary>
        /// Offers two actions after a failed capture. Cancel unlocks the ticket through
        /// UnlockTicket(false), but only for an auto-pay. The StandardImage choice calls SaveForm.
        /// </summary>
        private void DisplayFailureMessage()
        {
            var action = new List<IViewAction>();
            action.Add(new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
                {
                    if (a is MessageBoxViewAction && _isAutoPay)
                        UnlockTicket(false);
                }));
            action.Add(new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.StandardImage), false, (a, o) =>
               {
                   if (a is MessageBoxViewAction)
                       SaveForm();
               }));

            Helpers.MessageBoxHelper.ShowQuestion(
                    "Jpegger Camera Capture failed. How would you like to proceed?",
                    "Jpegger Camera Fail", actions: action);
        }
        #endregion

        /// <summary>
        /// Loads Authorized Permissions for current user
        /// </summary>
        public void LoadRolePermissions()
        {
           // Both flags are read once for the current user's roles and are kept in fields for the
           // command checks elsewhere in the class.
           _canVoidPayment = Helper.LoadRolePermission((int)RoleType.Void_Payments);
           _canUnlockTicket = Helper.LoadRolePermission((int)RoleType.Unlock_Ticket);
        }

        /// <summary>
        /// Edits customer
        /// </summary>
        private void EditCustomer()
        {
            // The customer edit view opens modally for the ticket's customer. Its result is
            // handled in EditCustomerClosed once it closes.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditCustomerClosed;

            Controller.Action("Customer", "EditModal", new { tempId = TicketInfo.CustomerId }, sinks);
        }
        
        /// <summary>
        /// Handles return from edit customer. If saved, updates the pay to information of all AP lines
        /// </summary>
        /// <param name="sender">CustomerEditViewModel</param>
        /// <param name="args">ViewResultEventArgs</param>
        private void EditCustomerClosed(object sender, ViewResultEventArgs args)
        {
            // Cancelled or unsaved edits leave the ticket unchanged.
            var result = args.ViewResult.Model as CustomerEditViewModel;
            if (result == null || !result.IsSaved)
                return;

            // The saved customer is fetched again by Id and converted to the list view model. If
            // that yields null, no AP line is touched.
            var customer = Helper.GetCustomerListInfo(result.Id).ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
            if (customer == null)
                return;
            // The ticket is marked changed, then every AP line gets the edited customer's pay-to
            // information, not just the selected line.
            TicketChanged = true;
            foreach (var ap in ApLineItems)
            {
                SetApPayToInformation(customer, ap);
            }
        }

        #region PROPERTIES

        /// <summary>
        /// Hover Visibility
        /// </summary>
        public Visibility HoverVisibility
        {
            get 
            {
                // Hover and Click visibility are complementary whenever a certificate image
                // exists, and HoverAvailable picks which one shows. With no image, both are
                // collapsed.
                if (CertificateImageVisibility != Visibility.Visible || !HoverAvailable)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Enables displaying of click image and capturing of image
        /// </summary>
        public Visibility ClickVisibility
        {
            get
            {
                // Shown only when an image exists and hovering is unavailable, so that clicking
                // becomes the way to view the image.
                if (CertificateImageVisibility != Visibility.Visible || HoverAvailable)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Certificate Image.
        /// </summary>
        public Visibility CertificateImageVisibility
        {
            // Derived from CertificateImage alone: a null byte array collapses the image area.
            get { return CertificateImage == null ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// No Image Certificate
        /// </summary>
        public Visibility NoCertificateImageVisibility
        {
            get { return NoCertificateImage == null ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// No Image Certificate
        /// </summary>
        public Brush NoCertificateImage
        {
            get { return _noCertificateImage; }
            set
            {
                _noCertificateImage = value;
                // Setters of this kind notify only under their own property name.
                NotifyChanged("NoCertificateImage");
            }
        }

        /// <summary>
        /// The No Image Text
        /// </summary>
        public string NoImageText
        {
            get { return _noImageText; }
            set
            {
                _noImageText = value;
                NotifyChanged("NoImageText");
            }
        }

        /// <summary>
        /// Holds the Certificate Image Byte Array
        /// </summary>
        public byte[] CertificateImage
        {
            get { return _certificateImage; }
            set
            {
                _certificateImage = value;
                NotifyChanged("CertificateImage");
            }
        }

        /// <summary>
        /// If user has permission and there is not a certificate, user may update the customer
        /// </summary>
        public bool CanChangeCustomer
        {
            // Editing the customer requires line edit rights and a ticket that needs no
            // certificates.
            get { return CanEditLine() && !CertificatesAvailable; }
        }

        /// <summary>
        /// Used for Jpegger Camera
        /// </summary>
        public TicketInformation TicketInfo
        {
            get { return _ticketInfo; }
            set
            {
                _ticketInfo = value;
                // Setting the ticket re-evaluates the enabled state of all actions instead of
                // raising a property change notification.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Contains Jpegger Camera Information for Upload
        /// </summary>
        public JpeggerCameraCaptureInformation ImageCaptureInfo { get; set; }

        /// <summary>
        /// Disclaimer Text
        /// </summary>
        public string PadDisclaimer
        {
            get { return _padDisclaimer; }
        }

        /// <summary>
        /// Receipt Number
        /// </summary>
        public long ReceiptNumber
        {
            get { return _receiptNumber; }
        }

        /// <summary>
        /// Returns true if Certificates are available
        /// </summary>
        public bool CertificatesAvailable
        {
            // A null or empty CertificatesNeeded list counts as none. TicketInfo itself must be
            // set before this is read.
            get { return TicketInfo.CertificatesNeeded != null &&
                         TicketInfo.CertificatesNeeded.Any(); }
        }

        /// <summary>
        /// Certificates visibility.
        /// </summary>
        public Visibility CertificatesVisibility
        {
            get { return _certificatesVisibility; }
            set
            {
                _certificatesVisibility = value;
                NotifyChanged("CertificatesVisibility");
            }
        }

        /// <summary>
        /// Image used for Jpegger Upload
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// Command of ViewAction
        /// </summary>
        public ViewAction ViewCertificatesCommand
        {
            get { return _viewCertificatesCommand; }
            set
            {
                _viewCertificatesCommand = value;
                NotifyChanged("ViewCertificatesCommand");
            }
        }

        /// <summary>
        /// Customer Id view command
        /// </summary>
        public ViewAction ViewCustomerIdCmd
        {
            get { return _viewCustomerIdCmd; }
            set
            {
                _viewCustomerIdCmd = value;
                NotifyChanged("ViewCustomerIdCmd");
            }
        }

        /// <summary>
        ///  Edit Customer ViewAction Command
        /// </summary>
        public ViewAction EditCustomerCmd
        {
            get { return _editCustomerCmd; }
            set
            {
                _editCustomerCmd = value;
                NotifyChanged("EditCustomerCmd");
            }
        }

        /// <summary>
        /// View Command to Pay an AP line
        /// </summary>
        public ViewAction PayLineCommand
        {
            get { return payLineCommand; }
            set { payLineCommand = value; NotifyChanged("PayLineCommand"); }
        }

        /// <summary>
        /// Ids of tickets to be paid, belonging to the same customer
        /// </summary>
        public List<long> UnpaidTickets
        {
            get { return unpaidTickets; }
            set
            {
                // The button visibility depends on this list, so both names are raised whenever
                // the list is replaced.
                unpaidTickets = value;
                NotifyChanged("UnpaidTickets");
                NotifyChanged("PayMultipleCustomerTicketsButtonVisibility");
            }
        }

        /// <summary>
        /// Makes the button to pay customer tickets
        /// visible when there are 2 or more 
        /// tickets to be paid belonging to the same customer
        /// </summary>
        public Visibility PayMultipleCustomerTicketsButtonVisibility
        {
            get
            {
                // A null list or a single ticket keeps the button hidden. For example, a Count of
                // 1 collapses it and a Count of 2 shows it.
                if (UnpaidTickets != null && UnpaidTickets.Count > 1)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Button to pay tickets of a single customer
        /// </summary>
        public ViewAction PayMultipleCustomerTicketsCommand
        {
            get { return payMultipleCustomerTicketsCommand; }
            set { payMultipleCustomerTicketsCommand = value; NotifyChanged("PayMultipleCustomerTicketsCommand"); }
        }

        /// <summary>
        /// View Command to Void an AP line
        /// </summary>
        public ViewAction VoidLineCommand
        {
            get { return voidLineCommand; }
            set { voidLineCommand = value; NotifyChanged("VoidLineCommand"); }
        }

        /// <summary>
        /// TicketHeadId Propery for currency assignment
        /// </summary>
        public Guid TicketHeadId
        {
            get { return _ticketHeadId; }
            set
            {
                _ticketHeadId = value;
                // The id is also passed to TicketCurrencyHandler for currency assignment. No
                // change notification is raised for this property.
                TicketCurrencyHandler.TicketHeadId = value;
            }
        }
        #endregion
    }
}
