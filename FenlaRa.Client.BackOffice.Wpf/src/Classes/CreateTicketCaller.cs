/*
 * Creates a ticket and sees it through to closing and printing. Derived classes implement Create.
 * AddLineItem saves each line item through the back-office service and closes the ticket once
 * LineItemsToBeSaved is null or empty. CloseTicket saves the ticket as Closed, reloads it into
 * CreatedTicket, applies the sales-close rules, prints the scale ticket and finally runs
 * PostClose, which by default releases the session. FreightTicketData and AdvanceTicketData carry
 * input values with preset defaults. CommodityData fills in a print description from the service
 * whenever its Id is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public abstract class CreateTicketCaller : IdentifiableViewModel
    {
        /// <summary>
        /// Set from the constructor argument and not read again in this class.
        /// </summary>
        public FreightTicketData Data;
        public AdvanceTicketData AdvanceData;
        public Boolean HoldClose;
        /// <summary>
        /// Runs through Post after a successful close and defaults to ReleaseSession; setting it to
        /// another action replaces the session release, and setting it to null skips it.
        /// </summary>
        public Action PostClose;
        /// <summary>
        /// Items still waiting to be saved; AddLineItem removes each one once its save succeeds.
        /// For example, with three pending items and three successful saves, only the third save
        /// closes the ticket. While the list is null, every successful AddLineItem closes the
        /// ticket.
        /// </summary>
        public List<LineItemInformation> LineItemsToBeSaved;

        internal abstract void Create();

        /// <summary>
        /// The advance data is optional and stays null when it is not given.
        /// </summary>
        protected CreateTicketCaller(FreightTicketData data, AdvanceTicketData adv = null)
        {
            Data = data;
            AdvanceData = adv;
            PostClose = ReleaseSession;
        }

        public TicketInformation CreatedTicket { get; set; }

        /// <summary>
        /// Builds a session from the item ids held in CurrentSession, then asks the service to
        /// clear the session identified by its model id and session id.
        /// </summary>
        void ReleaseSession()
        {
            var request = new SaveTicketRequest();
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
        }

        internal void Post()
        {
            // The null check means a caller can set PostClose to null to disable the post-close
            // step.
            if (PostClose != null)
                PostClose();
        }

        #region Create Ticket Helper Functions

        /// <summary>
        /// The `as` cast yields null for a missing or differently typed response; that case is
        /// replaced by a populated null response, so callers can read Success without a null check.
        /// </summary>
        static SaveTicketItemResponse SaveTicketItem(SaveTicketItemRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.SaveTicketItem(request)) as SaveTicketItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveTicketItemResponse>();
            return response;
        }

        public void AddLineItem(TicketInformation tkt, LineItemInformation lineItm)
        {
            // The first delegate builds the request and calls the service; the second receives
            // that response and acts on it.
            AsyncWorker.Execute(
                () =>
                {
                    var request = new SaveTicketItemRequest
                    {
                        TicketHeadId = tkt.Id,
                        TicketItem = lineItm,
                        TicketItemLogStatus = TicketItemLogStatus.Active,
                        CurrentSession = SessionHelper.ProcessSession(CurrentSession, tkt.Id, this),
                    };
                    return SaveTicketItem(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        // Removal uses the list's equality check, so only the same item instance,
                        // or an equal one, is dropped.
                        if (LineItemsToBeSaved != null && LineItemsToBeSaved.Contains(lineItm))
                            LineItemsToBeSaved.Remove(lineItm);
                        if (LineItemsToBeSaved == null || LineItemsToBeSaved.Count == 0)
                            CloseTicket(tkt);
                    }
                    else
                    {
                        // On failure the item stays in the list, so the ticket is not closed; the
                        // error is shown unless the response suppresses messages.
                        if (!response.SuppressMessage)
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    }

                });
        }

        #endregion

        #region Ticket Saving Helper Functions

        static SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.SaveTicket(request)) as SaveTicketResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveTicketResponse>();
            return response;
        }

        /// <summary>
        /// The status is set on the passed object before the save, so the caller's ticket reads
        /// Closed even if the save then fails.
        /// </summary>
        public void CloseTicket(TicketInformation ticket)
        {
            ticket.TicketStatus = TicketHeaderStatus.Closed;
            AsyncWorker.Execute(
                () =>
                {
                    var request = new SaveTicketRequest
                    {
                        Ticket = ticket,
                        TicketHeadId = ticket.Id,
                        CurrentSession = SessionHelper.ProcessSession(CurrentSession, ticket.Id, this),
                    };
                    return SaveTicket(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        
                        // First throws if TextOptions has no entry for this binding code.
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TicketCreateSaveCompleted).Text);

                        // LoadTicket returns null on failure; CloseTicketRules then returns at
                        // once, so nothing is printed, but Post still runs.
                        CreatedTicket = LoadTicket(ticket.Id);
                        CloseTicketRules(ticket.CustomerId, ticket.PrintPrices);
                        // Post runs after any successful save, even when a rule has blocked
                        // printing.
                        Post();

                    }
                    else
                    {
                        if (!response.SuppressMessage)
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    }

                });
        }

        #endregion

        #region Close Ticket Helper Functions

        /// <summary>
        /// Uses the same null-response fallback as the other service wrappers.
        /// </summary>
        static GetTicketResponse GetTicket(GetTicketRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetTicket(request)) as GetTicketResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetTicketResponse>();
            return response;
        }

        /// <summary>
        /// Fetches the ticket without locking it. On failure it shows the error unless suppressed
        /// and returns null.
        /// </summary>
        TicketInformation LoadTicket(Guid id)
        {
            // Set up the request
            var request = new GetTicketRequest
            {
                Id = id,
                LockTicket = false,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this),
            };

            // Call the service and handle the results
            var response = GetTicket(request);
            if (response.Success)
                return response.Ticket;

            if (!response.SuppressMessage)
                MessageBoxHelper.ShowError(response.FailureInformation);

            return null;
        }
        #endregion

        /// <summary>
        /// Evaluates the SalesClose rules against the reloaded ticket. It gathers the
        /// print-document rule messages by display target and passes the customer id and price flag
        /// on to printing.
        /// </summary>
        void CloseTicketRules(Guid customerId, Boolean printPrices)
        {
            if (CreatedTicket == null)
                return;
            var response = RulesHelper.EvaluateRules(RuleEventType.SalesClose, CreatedTicket);
            // A BlockAndResolve status skips the message box and printing entirely.
            if (response.StatusLevel == RuleEvaluationStatus.BlockAndResolve)
            {
                // Rule prevents close
                return;
            }
            var yardMemoText = string.Empty;
            var footNoteText = string.Empty;
            var formDiscliamerText = string.Empty;
            // Each rule message, followed by CRLF, is appended to every target it lists. For
            // example, rule A on BillOfLading and Form plus rule B on Form gives form text
            // "A\r\nB\r\n" and yard memo "A\r\n".
            foreach (var rule in response.PrintDocumentRules)
            {
                if (rule.PrintOn.Contains(RuleDisplayOn.BillOfLading))
                    yardMemoText += rule.RuleMessage + "\r\n";
                if (rule.PrintOn.Contains(RuleDisplayOn.ValueReceipt))
                    footNoteText += rule.RuleMessage + "\r\n";
                if (rule.PrintOn.Contains(RuleDisplayOn.Form))
                    formDiscliamerText += rule.RuleMessage + "\r\n" ;

            }
            // The message box appears only when at least one rule targets BillOfLading.
            if (!string.IsNullOrEmpty(yardMemoText))
                MessageBoxHelper.Show(yardMemoText);
            // Only the FormDisclaimer text is passed on, and it fills the report's Disclaimer
            // parameter; the ValueReceipt text is built but not used here, and the BillOfLading
            // text goes only to the message box.
            PrintScaleTicket(formDiscliamerText, customerId, printPrices);
        }

        /// <summary>
        /// Prints the scale ticket report when this computer is set up to do so. It returns early
        /// with a message if no report id or printer is configured. It then prints the customer
        /// copy and, if allowed, triggers a camera PDF capture.
        /// </summary>
        void PrintScaleTicket(string formdisclaimer, Guid customerId, Boolean printPrices)
        {
            if (!ComputerSettings.ScalePurchaseTicketIsPrint)
                return;
            var scaleReportId = ComputerSettings.ScalePurchaseTicketReportId;
            // The report id is nullable; null means no template is configured.
            if (scaleReportId == null)
            {
                MessageBoxHelper.Show("No ticket form template configured");
                return;
            }
            var printerName = ComputerSettings.ScalePurchaseTicketPrinter;
            // IsNullOrEmpty already covers null, so an empty printer name is rejected too.
            if (printerName == null || string.IsNullOrEmpty(printerName))
            {
                MessageBoxHelper.Show("Printer configuration for ticket is invalid");
                return;
            }
            // setup report parameters
            Byte[] userSeal = null;
            // Without the user-seal setting, the UserSeal parameter is passed with a null image.
            if (ComputerSettings.UseUserSeal)
                userSeal = Helper.LoadUserSeal();
            var reportParm = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel { ParameterName = "TicketNumber", TextValue = CreatedTicket.TicketNumber.ToString(), IsFilter = true, ParameterType = ReportParameterControlTypes.Number },
                new ReportParameterViewModel { ParameterName = "TicketHeadId", GuidValue = CreatedTicket.Id, IsFilter = true, ParameterType = ReportParameterControlTypes.Guid },
                new ReportParameterViewModel { ParameterName = "Printer", TextValue = printerName, Text1 = "scaleticket", ParameterType = ReportParameterControlTypes.Number },
                new ReportParameterViewModel { ParameterName = "MobileSignature", BoolValue = ComputerSettings.MobileSignatureEnabled, ParameterType = ReportParameterControlTypes.Bool },
                new ReportParameterViewModel { ParameterName = "Disclaimer", TextValue = formdisclaimer, ParameterType = ReportParameterControlTypes.MultiLine },
                new ReportParameterViewModel { ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.Number },
                new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = ComputerSettings.ScalePurchaseTicketPrintCopies.ToString(), ParameterType = ReportParameterControlTypes.Number },
                new ReportParameterViewModel { ParameterName = "UserSeal", ImageValue= userSeal, ParameterType = ReportParameterControlTypes.Image },
                new ReportParameterViewModel { ParameterName = "ArePricesIncluded", BoolValue = printPrices, ParameterType = ReportParameterControlTypes.Bool }
            };
            // The main report is printed first. The parameter list is then passed through Clone,
            // and CustomerScaleTicket uses the result for the customer's copy through PrintNext.
            Helper.PrintReportById(scaleReportId.Value, reportParm, true);
            var custparms = reportParm.Clone().ToList();
            var customer = new CustomerScaleTicket(customerId, custparms);
            customer.PrintNext();
            if (ComputerSettings.ScalePurchaseTicketAllowPdf)
            {
                // Camera capture for the ticket number, using the "PDF" event code, the configured
                // PDF camera and the yard's camera address, port and location code; a false result
                // only shows a message.
                var response = Jpegger.JpeggerCamera(new JpeggerCameraCaptureInformation
                {
                    SpecifyJpeggerTable = "Images",
                    CameraName = ComputerSettings.CameraPdf,
                    IpAddress = YardOptions.JpeggerIpAddress,
                    IpPort = YardOptions.JpeggerIpPort,
                    TicketNumber = CreatedTicket.TicketNumber.ToString(),
                    Location = YardOptions.JpeggerLocationCode,
                    EventCode = "PDF",
                }, true, false);

                if (!response)
                    MessageBoxHelper.Show("Failure in Jpegger Campera Capture. Please Check Jpegger Connection");
            }
        }

    }

    /// <summary>
    /// Freight values for a new ticket. Ids start empty, weights start at zero, strings start empty
    /// and rate and charge start null, with the unit of measure taken from the yard's default scale
    /// weight.
    /// </summary>
    public class FreightTicketData
    {
        public FreightTicketData()
        {
            CarrierId = Guid.Empty;
            RelatedId = Guid.Empty;
            GrossWeight = decimal.Zero;
            TareWeight = decimal.Zero;
            UnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
            FreightRate = null;
            FreightCharge = null;
            PurchaseOrderNumber = String.Empty;
            JobNumber = String.Empty;
            BolNumber = String.Empty;
            CustomerReferenceNumber = String.Empty;
            PrintPrices = false;
            CurrencyId = Guid.Empty;
        }
        public Guid RelatedId { get; set; }
        public Guid CarrierId { get; set; }
        public FreightRateDataModel FreightRate { get; set; }
        public decimal? FreightCharge { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string JobNumber { get; set; }
        public string BolNumber { get; set; }
        public string CustomerReferenceNumber { get; set; }
        public Boolean PrintPrices { get; set; }
        public Guid CurrencyId { get; set; }
    }

    /// <summary>
    /// Each instance gets a fresh NewTicketId, so two instances never share a new ticket id. The
    /// other ids start empty and the item list starts empty.
    /// </summary>
    public class AdvanceTicketData
    {
        public AdvanceTicketData()
        {
            NewTicketId = Guid.NewGuid();
            CustomerId = Guid.Empty;
            Items = new List<LineItemInformation>();
            CurrencyId = Guid.Empty;
            OriginatingTicketId = Guid.Empty;
        }

        public List<LineItemInformation> Items { get; set; }
        public Guid NewTicketId { get; set; }
        public Guid CurrencyId { get; set; }
        public Guid CustomerId { get; set; }
        public Guid OriginatingTicketId { get; set; }
    }

    /// <summary>
    /// Holds a commodity id and its print description. Setting the id triggers a synchronous
    /// service lookup.
    /// </summary>
    public class CommodityData
    {
        Guid _id = Guid.Empty;
        string _printDescription = string.Empty;

        /// <summary>
        /// Setting Id to Guid.Empty here skips the service call in the setter.
        /// </summary>
        public CommodityData()
        {
            Id = Guid.Empty;
            PrintDescription = string.Empty;
        }

        static GetCommodityListByIdsResponse GetCommodityListByIds(GetCommodityListByIdsRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetCommodityListByIds(request)) as GetCommodityListByIdsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCommodityListByIdsResponse>();
            return response;
        }
        public Guid Id
        {
            get
            {
                return _id;
            }
            // An empty id is stored without a lookup and leaves the current description unchanged.
            // Any other id fetches the description of the first commodity returned, or an empty
            // string if none comes back. A later PrintDescription assignment overrides it, and a
            // later Id assignment overwrites it again.
            set
            {
                _id = value;
                if (_id == Guid.Empty)
                    return;
                var items = GetCommodityListByIds(new GetCommodityListByIdsRequest
                {
                    CommodityIds = new List<Guid> { _id },
                });
                _printDescription = items.CommoditiesInformation.FirstOrDefault() == null ? string.Empty : items.CommoditiesInformation.First().PrintDescription;
            }
        }
        public string PrintDescription
        {
            get { return _printDescription; }
            set { _printDescription = value; }
        }

    }
}
