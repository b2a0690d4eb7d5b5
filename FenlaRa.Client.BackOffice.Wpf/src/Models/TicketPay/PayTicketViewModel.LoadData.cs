/*
 * Loads a payable ticket into the pay-ticket view model and fills in the display data around it.
 * LoadData fetches the ticket head and its payable lines, maps them onto this model and new line
 * models, then chains further loads: a cash card or ID image for the pay-to customer, then the
 * cash drawer. When the drawer load succeeds, LoadTicketInfo runs, which fetches customer messages
 * and may start automatic payment. The static service wrappers replace a null service result with
 * a populated null response, so the callbacks only branch on Success. RerunApRules evaluates rules
 * again and reloads through LoadData unless a rule stops the transaction.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Client.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    /// <summary>
    /// ViewModel - PayTicketViewModel
    /// 
    /// </summary>
    public partial class PayTicketViewModel : IdentifiableViewModel
    {

        #region properties

        /// <summary>
        /// True only when HasTouchInput finds no touch tablet device, so hover-based UI is offered
        /// only on machines without touch input.
        /// </summary>
        public bool HoverAvailable
        {
            get
            {
                return !HasTouchInput();
            }
        }

        #endregion


        #region Load Data

        /// <summary>
        /// Loads the ap ticket.
        /// </summary>
        /// <param name="initialLoad">if set to <c>true</c> [initial load].</param>
        private void LoadData(bool initialLoad = false)
        {
            // The first delegate builds the request and calls the service, and its result is
            // handed to the second delegate as response.
            AsyncWorker.Execute(() =>
            {
                var request = new GetAccountPayableRequest { TicketHeadId = TicketHeadId, TicketNumber = TicketNumber, YardId = YardOptions.YardId };
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, TicketHeadId, this);
                // Asks the service to report whether a cash card applies; the response's
                // ShowCashCard flag then chooses between the card image and the ID image further
                // down.
                request.CheckForCashCard = true;
                var result = GetAccountPayable(request);
                return result;
            }, response =>
            {
                if (response.Success)
                {
                    // Ids of the lines shown before this load are captured before clearing, so a
                    // line paid during this session stays visible on reload. On the first load the
                    // list is empty, so only lines not yet Paid are kept.
                    var apIdList = ApLineItems.Select(s => s.Id).ToList();
                    ApLineItems.Clear();
                    _ticketLoaded = true;
                    Mapper.Map(response.ApTicketHead, this);
                    // TicketHeadId is taken back from the response because the request may have
                    // identified the ticket by TicketNumber.
                    TicketHeadId = response.ApTicketHead.TicketHeadId;
                    // Lines are listed newest first by CreatedDate.
                    foreach (var ap in response.ApLineItems.Where(l => l.PaymentStatus != PaymentStatus.Paid || apIdList.Contains(l.Id)).OrderByDescending(ap => ap.CreatedDate))
                    {
                        var apLineModel = new AccountPayableLineModel(this);
                        Mapper.Map(ap, apLineModel);
                        apLineModel.Alert += OnAccountPayableLineAlert;
                        // A negative amount due, for example -12.50, is set to the Adjustment
                        // payment method instead of a cash or check method.
                        if (apLineModel.AmountDue < 0)
                        {
                            apLineModel.PaymentMethod = PaymentMethod.Adjustment;
                        }
                        ApLineItems.Add(apLineModel);
                    }

                    // This tests the raw response count, not the filtered list. It runs only after
                    // the loop, so an empty response still adds no lines before the view is
                    // closed.
                    if (response.ApLineItems.Count == 0)
                    {
                        StatusMessageHelper.Show(
                            Helper.GetTextOptionsText(TextBindingName.TicketPayModelLineItemsNull));
                        Controller.CloseViewForModel(this);
                        return;
                    }

                    // Preselect the first line whose status is Open. If there is none, the selection
                    // is null.
                    SelectedApLineItem = ApLineItems.FirstOrDefault(a => a.PaymentStatus == PaymentStatus.Open);
                    NotifyChanged("");
                    UpdateViewApTotals();
                   
                    // For the yard's default customer, the balance and the cash paid today are
                    // shown as zero whatever the mapping set.
                    if (PayToId == YardOptions.DefaultCustomerId)
                    {
                        ApBalance = 0;
                        CashPaidToday = 0;
                    }

                    TicketChanged = false;

                    // Both branches end in SetIdVisibility, so the image and placeholder
                    // visibilities are refreshed either way.
                    if (response.ShowCashCard)
                    {
                        LoadCertificate(response.ApTicketHead.PayToId);
                    }
                    else
                    {
                        LoadDriversLicense(response.ApTicketHead.PayToId);
                    }

                    // Ticket info and automatic payment load only through this callback, after the
                    // cash drawer step succeeds.
                    DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse, CurrencyId);
                    UnpaidTickets = response.UnpaidTickets;
                    // Actions load only when the caller asks for it; RerunApRules calls LoadData
                    // with the default false, so a reload does not add them again.
                    if (initialLoad)
                    {
                        LoadActions();
                    }
                }
                else
                {
                    // On failure the form is closed with the service error unless the response
                    // asks to suppress the message.
                    _ticketLoaded = false;
                    if (!response.SuppressMessage)
                    {
                        CloseFormWithServiceError(response);
                    }
                }
            }, this);
        }

        /// <summary>
        /// Fetches the customer's certificates and shows the chosen card's image, falling back to a
        /// generated card image or a placeholder.
        /// </summary>
        public void LoadCertificate(Guid custId)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetCertificatesByCustomerRequest { CustomerId = custId };
                return GetCertificatesByCustomer(request);
            }, response =>
            {
                if (response.Success && response.Certificates.Any())
                {
                    // Use the most recently modified card that is not an application, does not
                    // have the Inactive status, and was not provided by the customer.
                    var cert =
                        response.Certificates.Where(
                            c => c.IsApplication == false && c.Status != (int)CertificateStatus.Inactive && !c.IsProvidedByCustomer)
                            .OrderByDescending(c => c.LastModifiedDate)
                            .FirstOrDefault();
                    if (cert != null)
                    {
                        _certificateNumber = cert.CertificateNumber;
                        // This image call runs directly inside the response delegate, not as a
                        // separate asynchronous step.
                        var imageResponse = GetCertificateImage(new GetCertificateImageRequest
                        {
                            CertificateId = cert.Id,
                            JpeggerDbInfo = new JpeggerDatabaseInformation
                            {
                                DbName = YardOptions.JpeggerDatabaseName,
                                DbTable = "images_data"
                            }
                        });

                        if (imageResponse.Success)
                        {
                            // When the service succeeds but returns no image data, an image is
                            // built from the certificate itself through
                            // CertificateHelper.PdfForTxCard.
                            if (imageResponse.CertificateImage != null && imageResponse.CertificateImage.CertificateImage != null)
                            {
                                CertificateImage = imageResponse.CertificateImage.CertificateImage;
                            }
                            else
                            {
                                var image = CertificateHelper.PdfForTxCard(cert);
                                if (image != null)
                                {
                                    CertificateImage = image;
                                }
                            }
                        }
                        else
                        {
                            // A failed image call is reported as a status message, not an error
                            // dialog.
                            StatusMessageHelper.Show(imageResponse.FailureInformation, type: ApplicationStatus.Success);
                        }
                    }
                }
                else if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
                // This check covers every path that set no image: no certificates, none that
                // qualify, a failed image call, or a fallback that returned null.
                if (CertificateImage == null)
                {
                    NoImageText = "No Cash Card";
                    NoCertificateImage = GetBrushFromResource("CODE.Framework-Icon-Contact2");
                }
                SetIdVisibility();

            });
        }

        #region Service calls

        /// <summary>
        /// Like the other service wrappers here, this swaps a null or differently typed result for
        /// ServiceHelper.PopulateNullResponse, so callers can test Success without a null check.
        /// </summary>
        private static GetCertificateImageResponse GetCertificateImage(GetCertificateImageRequest request)
        {
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCertificateImage(request)) as GetCertificateImageResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCertificateImageResponse>();
            }

            return response;
        }

        private static GetCertificatesByCustomerResponse GetCertificatesByCustomer(GetCertificatesByCustomerRequest request)
        {
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCertificatesByCustomer(request)) as GetCertificatesByCustomerResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCertificatesByCustomerResponse>();
            }

            return response;
        }

        #endregion

        /// <summary>
        /// Raises change notifications for the four visibility properties, so the view reads them
        /// again after the image fields change.
        /// </summary>
        private void SetIdVisibility()
        {
            NotifyChanged("CertificateImageVisibility");
            NotifyChanged("NoCertificateImageVisibility");
            NotifyChanged("HoverVisibility");
            NotifyChanged("ClickVisibility");
        }

        /// <summary>
        /// Shows the customer's ID image, or the "No ID Image" placeholder when there is no ID
        /// record or it has no image.
        /// </summary>
        private void LoadDriversLicense(Guid custId)
        {
            var customerId = Helper.GetCustomerIdImage(custId);
            if (customerId != null)
            {
                CertificateImage = customerId.Image;
            }

            // Both cases fall back to the placeholder: no ID record at all, or a record without
            // image data.
            if (customerId == null || customerId.Image == null)
            {
                NoImageText = "No ID Image";
                NoCertificateImage = GetBrushFromResource("CODE.Framework-Icon-Contact2");
            }


            SetIdVisibility();
        }

        /// <summary>
        /// Returns true as soon as any tablet device reports the Touch type; no devices, or an
        /// exception while reading them, gives false.
        /// </summary>
        public bool HasTouchInput()
        {
            try
            {
                foreach (var tabletDevice in Tablet.TabletDevices)
                {
                    if (((TabletDevice)tabletDevice).Type == System.Windows.Input.TabletDeviceType.Touch)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                //if the tablet device is not available
                return false;
            }
        }

        /// <summary>
        /// Only ChangePayTo is handled: the line whose Id matches RefId becomes the selection
        /// before the pay-to change runs. Other alert types are ignored.
        /// </summary>
        private void OnAccountPayableLineAlert(object sender, AlertEventArgs e)
        {
            switch (e.AlertType)
            {
                case AlertType.ChangePayTo:
                    SelectedApLineItem = ApLineItems.FirstOrDefault(i => i.Id == e.RefId);
                    ChangeLineItemPayTo();
                    break;
            }
        }

        /// <summary>
        /// Callback for the cash drawer load: on success, ticket info loads; otherwise the view
        /// closes.
        /// </summary>
        private void HandleLoadCashDrawerResponse(bool success)
        {
            //they have a cash drawer and they clicked ok
            if (success)
            {
                LoadTicketInfo();
                //they are in bank drops there is no balance
                if (YardOptions.EnableCashDrawer && LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId).CashDrawerId != Guid.Empty)
                {
                    var response = DrawerHelper.GetCashDrawerBalance();
                    // A null balance response leaves DrawerBalance unchanged.
                    if (response != null)
                    {
                        DrawerBalance = response.Balance;
                    }
                }
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
        }

        #endregion

        #region WCF Service Methods

        private static GetTicketWithReceiptsResponse GetTicketWithReceipts(GetTicketWithReceiptsRequest request)
        {
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetTicketWithReceipts(request)) as GetTicketWithReceiptsResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketWithReceiptsResponse>();
            }

            return response;
        }
        /// <summary>
        /// Gets the ticket info.
        /// </summary>
        private void LoadTicketInfo()
        {
            // The request sets SkipSessionValidation and still passes the processed session.
            AsyncWorker.Execute(() =>
            {
                var request = new GetTicketWithReceiptsRequest { Id = TicketHeadId };
                request.SkipSessionValidation = true;
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, TicketHeadId, this);
                return GetTicketWithReceipts(request);
            }, response =>
            {
                if (response.Success)
                {
                    // The ticket is mapped onto TicketInfo before GetMessage runs, because
                    // GetMessage reads TicketInfo.CustomerId.
                    Mapper.Map(response.Ticket, TicketInfo);
                    GetMessage();
                    LastPaymentDate = response.Ticket.CustomerLastPaymentDate;
                    LastPaymentMethod = response.Ticket.CustomerLastPaymentMethod;
                    // Certificates are checked against the ticket only when certificate rules are
                    // on.
                    if (_certificateRulesOn)
                    {
                        GetCertificates(response.Ticket);
                    }

                    // A rejected ticket turns off automatic payment before the check below. When
                    // both auto-pay options are enabled, check payment wins over cash.
                    if (TicketHeaderStatus == TicketHeaderStatus.Rejected)
                    {
                        _isAutoPay = false;
                    }
                    if (_isAutoPay)
                    {
                        if (YardOptions.EnableCheckAutoPay)
                        {
                            AutoCheckPay();
                        }
                        else if (YardOptions.EnableCashAutoPay)
                        {
                            AutoCashPay();
                        }
                    }
                }
                else if (!response.SuppressMessage)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private static GetMessagesByCustomerResponse GetMessagesByCustomer(GetMessagesByCustomerRequest request)
        {
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetMessagesByCustomer(request)) as GetMessagesByCustomerResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetMessagesByCustomerResponse>();
            }

            return response;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        private void GetMessage()
        {
            AsyncWorker.Execute(() =>
            {
                // OnCashier is set so the request asks for the messages meant for the cashier.
                var request = new GetMessagesByCustomerRequest { CustomerId = TicketInfo.CustomerId, OnCashier = true };
                return GetMessagesByCustomer(request);
            }, response =>
            {
                if (response.Success)
                {
                    // Each message is mapped to its own data model and displayed in turn.
                    if (response.Messages.Any())
                    {
                        foreach (var model in response.Messages)
                        {
                            var customerMessageModel = new CustomerMessageDataModel();
                            Mapper.Map(model, customerMessageModel);
                            DisplayCustomerMessage(customerMessageModel);
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        /// <summary>
        /// Does nothing when certificate rules are off. Otherwise it unlocks the ticket, evaluates
        /// the rules for the AP ticket screen-loaded event on TicketInfo, and reloads unless a rule
        /// returns StopTransaction.
        /// </summary>
        private void RerunApRules()
        {
            if (_certificateRulesOn == false)
            {
                return;
            }

            this.UnlockTicket(false);

            var apticketHead = TicketInfo;

            var results = RulesHelper.EvaluateRules(RuleEventType.AfterApTicketHeadMaintenanceScreenLoaded, apticketHead, null);


            if (results.StatusLevel == RuleEvaluationStatus.StopTransaction)
            {
                return;
            }

            // Called without initialLoad, so the reload keeps the ticket's actions as they are.
            LoadData();
        }

        #endregion
    }
}
