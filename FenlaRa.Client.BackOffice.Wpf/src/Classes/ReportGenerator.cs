/*
 * Loads a Telerik report layout from an XML string, converts it to the application's report type,
 * binds data and parameter values to it, and holds static wrappers that fetch report data from the
 * back-office service. LoadReport runs the steps in order. SetReportDefinition parses
 * ReportDefinition into Report, and SetupDataSource supplies a data source. That source is set on
 * the report itself (unless the report is flagged extended) and on every Table item named
 * "table1". Values from PassThroughParameters are then copied onto report parameters with the same
 * name. Each fetch method wraps one IBackOfficeService operation the same way, and loading
 * failures are logged and shown to the user rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Telerik.Reporting;
using Report = Telerik.Reporting.Report;
using ReportParameter = Telerik.Reporting.ReportParameter;
using Table = Telerik.Reporting.Table;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public partial class ReportGenerator
    {
        private List<ReportParameterInformation> _filterList;
        /// <summary>
        /// When true, LoadReport neither sets Report.DataSource nor stores the SetupDataSource
        /// result, so the tables get whatever _dataSource already holds.
        /// </summary>
        private bool _isExtendedReport;
        /// <summary>
        /// Shared by the report and its "table1" tables; it keeps its earlier value when
        /// SetupDataSource does not succeed, which is null if no setup has ever succeeded.
        /// </summary>
        private ObjectDataSource _dataSource;
        /// <summary>
        /// Values to carry into the loaded report, matched to report parameters by name; LoadReport
        /// needs this list to be non-null, or the lookup throws and the load returns false.
        /// </summary>
        public List<ReportParameter> PassThroughParameters { get; private set; }
        public List<ReportParameterViewModel> ReportParameters { get; set; }
        /// <summary>
        /// XML text of the Telerik report layout, read by SetReportDefinition; it must be set
        /// before LoadReport runs.
        /// </summary>
        public string ReportDefinition { get; set; }
        public String ReportTypeName { get; set; }
        public String ReportName { get; set; }
        /// <summary>
        /// Replaced with a new instance each time SetReportDefinition runs, so changes made to an
        /// earlier instance do not carry over on reload.
        /// </summary>
        public FenlaRaReport Report { get; set; }
        public bool ConnectionStringPassed { get; set; }
        /// <summary>
        /// Returns true once the layout is parsed, data bound and parameters copied. Any exception
        /// in these steps, including a null or malformed ReportDefinition, is logged, reported with
        /// a message box and turned into false, so callers check the result instead of catching.
        /// </summary>
        public bool LoadReport()
        {
            try
            {
                // Must run first, because every later step works on the Report instance this
                // creates.
                SetReportDefinition();

                var result = SetupDataSource();

                // Extended reports get no report-level data source here; only the tables below are
                // bound.
                if (!_isExtendedReport)
                {
                    // On failure the previous _dataSource is kept, so a reload after a failed
                    // setup binds the last successful source, or null.
                    if (result.Success)
                    {
                        _dataSource = result.DataSource;
                    }

                    Report.DataSource = _dataSource;
                }

                // Passing true makes Find search nested items as well, so a table named table1
                // inside a panel or group is found too, and more than one match can come back.
                var tables = Report.Items.Find("table1", true);

                if (tables != null)
                {
                    foreach (var table in tables)
                    {
                        var tempTable = table as Table;
                        // Items named table1 that are not Table instances are skipped without
                        // error.
                        if (tempTable != null)
                        {
                            tempTable.DataSource = _dataSource;
                        }
                    }
                }

                // Report parameters with no same-named pass-through entry keep the value they got
                // from the layout. For example, if the report defines StartDate and EndDate and
                // PassThroughParameters holds only EndDate, only EndDate is overwritten.
                foreach (var reportParameter in Report.ReportParameters)
                {
                    var parameter = reportParameter;
                    // String == compares ordinally and case-sensitively, so "enddate" does not
                    // match "EndDate"; if names are duplicated in the list, the first entry wins.
                    var passThroughParameter =
                    PassThroughParameters.FirstOrDefault(candidate => candidate.Name == parameter.Name);
                    if (passThroughParameter != null)
                    {
                        reportParameter.Value = passThroughParameter.Value;
                    }
                }
                
                return true;
            }
            catch (Exception exception)
            {
                // The exception is logged first so its details are recorded, while the user sees
                // only a generic message.
                LoggingMediator.Log(exception, LogEventType.Exception);
                MessageBoxHelper.Show("Error loading report xml");
                return false;
            }
        }

        /// <summary>
        /// Unlike LoadReport, this method catches nothing, so a null or invalid ReportDefinition
        /// surfaces as an exception to a direct caller.
        /// </summary>
        public void SetReportDefinition()
        {
            // IgnoreWhitespace drops whitespace-only nodes such as indentation, so the serializer
            // reads only elements and their content.
            var settings = new XmlReaderSettings {
                IgnoreWhitespace = true
            };

            // The string is turned into ASCII bytes and read from an in-memory stream; the using
            // block disposes the reader once deserialization ends.
            using (var xmlReader = XmlReader.Create(new MemoryStream(Encoding.ASCII.GetBytes(ReportDefinition)), settings))
            {
                // The layout deserializes as the base Telerik report type, and the mapper then
                // copies it into the application's FenlaRaReport type.
                var originalReport = (Report) new Telerik.Reporting.XmlSerialization.ReportXmlSerializer().Deserialize(xmlReader);
                Report = FenlaRaMapper.Map<FenlaRaReport>(originalReport);
            }
        }

        public Telerik.Reporting.Drawing.SizeU PaperSize;

        #region Get Data
        /// <summary>
        /// Every Get Data wrapper follows this pattern. It creates a new ServiceHelper for each
        /// call, invokes one IBackOfficeService operation through Call, and applies an as-cast to
        /// the concrete response type. When the cast yields null, because nothing came back or the
        /// type differs, PopulateNullResponse supplies the response instead.
        /// </summary>
        private static GetInventoryAdjustmentsReportResponse InventoryAdjustmentsReport(GetInventoryAdjustmentsReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.InventoryAdjustmentsReport(request)) as GetInventoryAdjustmentsReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetInventoryAdjustmentsReportResponse>();

            return response;
        }

        /// <summary>
        /// Uses the Extended request and response pair; the request is handed to PeriodicTotals
        /// exactly as received.
        /// </summary>
        private static GetComparativePeriodicTotalsExtendedResponse PeriodicTotals(GetComparativePeriodicTotalsExtendedRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PeriodicTotals(request)) as GetComparativePeriodicTotalsExtendedResponse ??
                        ServiceHelper.PopulateNullResponse<GetComparativePeriodicTotalsExtendedResponse>();
            return response;
        }

        /// <summary>
        /// Because the cast uses as rather than a direct cast, an unexpected response type falls
        /// through to the fallback instead of raising InvalidCastException.
        /// </summary>
        private static CustomerActivityReportResponse CustomerActivity(CustomerActivityReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CustomerActivity(request)) as CustomerActivityReportResponse ??
                        ServiceHelper.PopulateNullResponse<CustomerActivityReportResponse>();
            return response;
        }

        /// <summary>
        /// Static like the other wrappers, so it touches none of the instance fields and can run
        /// before any report is loaded.
        /// </summary>
        private static GetCustomerRankingReportResponse CustomerRanking(GetCustomerRankingReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CustomerRanking(request)) as GetCustomerRankingReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetCustomerRankingReportResponse>();
            return response;
        }

        /// <summary>
        /// Calls the service operation of the same name, MTDInvTranswBalance, with its own request
        /// type, separate from MtdInventoryActivityReport below.
        /// </summary>
        private static GetMTDInvTranswithBalanceReportResponse MTDInvTranswBalance(GetMTDInvTranswithBalanceReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.MTDInvTranswBalance(request)) as GetMTDInvTranswithBalanceReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetMTDInvTranswithBalanceReportResponse>();
            return response;
        }

        /// <summary>
        /// The request object is captured by the lambda and sent unchanged; no validation happens
        /// at this level.
        /// </summary>
        private static ShrunkUnshrunkReportResponse ShrunkUnshrunkReport(ShrunkUnshrunkReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.ShrunkUnshrunkReport(request)) as ShrunkUnshrunkReportResponse ??
                        ServiceHelper.PopulateNullResponse<ShrunkUnshrunkReportResponse>();
            return response;
        }

        /// <summary>
        /// Same call and fallback shape; only the request and response types differ.
        /// </summary>
        private static InventoryStatusReportResponse InventoryStatusReport(InventoryStatusReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.InventoryStatusReport(request)) as InventoryStatusReportResponse ??
                        ServiceHelper.PopulateNullResponse<InventoryStatusReportResponse>();
            return response;
        }

        /// <summary>
        /// The print wrappers use the same call shape as the report wrappers, so they fall back the
        /// same way.
        /// </summary>
        private static PrintWorkOrderResponse PrintWorkOrder(PrintWorkOrderRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PrintWorkOrder(request)) as PrintWorkOrderResponse ??
                        ServiceHelper.PopulateNullResponse<PrintWorkOrderResponse>();
            return response;
        }

        /// <summary>
        /// A new ServiceHelper is created here as in every wrapper; none is cached between calls.
        /// </summary>
        private static PrintTripTicketResponse PrintTripTicket(PrintTripTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PrintTripTicket(request)) as PrintTripTicketResponse ??
                        ServiceHelper.PopulateNullResponse<PrintTripTicketResponse>();
            return response;
        }

        /// <summary>
        /// Passes the request straight to PrintServiceAgreement and applies the usual fallback.
        /// </summary>
        private static PrintServiceAgreementResponse PrintServiceAgreement(PrintServiceAgreementRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PrintServiceAgreement(request)) as PrintServiceAgreementResponse ??
                        ServiceHelper.PopulateNullResponse<PrintServiceAgreementResponse>();
            return response;
        }

        /// <summary>
        /// Same fallback rule: a null or differently typed result is replaced by
        /// PopulateNullResponse.
        /// </summary>
        private static PrintDispatchContainerResponse PrintDispatchContainer(PrintDispatchContainerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PrintDispatchContainer(request)) as PrintDispatchContainerResponse ??
                        ServiceHelper.PopulateNullResponse<PrintDispatchContainerResponse>();
            return response;
        }

        /// <summary>
        /// Distinct from MTDInvTranswBalance above; this calls MtdInventoryActivityReport with
        /// MtdInventoryActivityReportRequest.
        /// </summary>
        private static MtdInventoryActivityReportResponse MtdInventoryActivityReport(MtdInventoryActivityReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.MtdInventoryActivityReport(request)) as MtdInventoryActivityReportResponse ??
                        ServiceHelper.PopulateNullResponse<MtdInventoryActivityReportResponse>();
            return response;
        }

        /// <summary>
        /// Same pattern for InventoryValuationReport.
        /// </summary>
        private static InventoryValuationReportResponse InventoryValuationReport(InventoryValuationReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.InventoryValuationReport(request)) as InventoryValuationReportResponse ??
                        ServiceHelper.PopulateNullResponse<InventoryValuationReportResponse>();
            return response;
        }

        /// <summary>
        /// Same pattern for TicketsByInventoryPackReport.
        /// </summary>
        private static TicketsByInventoryPackReportResponse TicketsByInventoryPackReport(TicketsByInventoryPackReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.TicketsByInventoryPackReport(request)) as TicketsByInventoryPackReportResponse ??
                        ServiceHelper.PopulateNullResponse<TicketsByInventoryPackReportResponse>();
            return response;
        }


        /// <summary>
        /// Unlike its neighbours, the local name keeps the Get prefix of the service operation it
        /// calls.
        /// </summary>
        private static GetCustomerBusinessRelationshipReportResponse GetCustomerBusinessRelationshipReport(GetCustomerBusinessRelationshipReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCustomerBusinessRelationshipReport(request)) as GetCustomerBusinessRelationshipReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetCustomerBusinessRelationshipReportResponse>();
            return response;
        }

        /// <summary>
        /// Scale weight overrides and price overrides take different request types, so each has its
        /// own wrapper.
        /// </summary>
        private static GetPurchaseScaleWeightOverridesReportResponse OverridesPurchaseScaleWeight(GetPurchaseScaleWeightOverridesReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.OverridesPurchaseScaleWeight(request)) as GetPurchaseScaleWeightOverridesReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetPurchaseScaleWeightOverridesReportResponse>();

            return response;
        }

        private static GetPurchasePriceOverridesReportResponse OverridesPurchasePriceReport(GetPurchasePriceOverridesReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.OverridesPurchasePriceReport(request)) as GetPurchasePriceOverridesReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetPurchasePriceOverridesReportResponse>();

            return response;
        }

        /// <summary>
        /// The local name differs from the service operation it calls,
        /// CustomerSettlementReportbyDate; use that name when tracing the server side.
        /// </summary>
        private static GetCustomerSettlementReportResponse CustomerSettlementsReport(GetCustomerSettlementReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CustomerSettlementReportbyDate(request)) as GetCustomerSettlementReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetCustomerSettlementReportResponse>();

            return response;
        }
        
        /// <summary>
        /// Uses the Extended request and response pair, like PeriodicTotals.
        /// </summary>
        private static GetClearedUnClearedPaymentExtendedResponse ClearedUnClearedPayments(GetClearedUnClearedPaymentExtendedRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.ClearedUnClearedPayments(request)) as GetClearedUnClearedPaymentExtendedResponse ??
                        ServiceHelper.PopulateNullResponse<GetClearedUnClearedPaymentExtendedResponse>();

            return response;
        }

        /// <summary>
        /// Same pattern; the request is forwarded to CashierReport01Selection unchanged.
        /// </summary>
        private static CashierReport01SelectionResponse CashierReport01Selection(CashierReport01SelectionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CashierReport01Selection(request)) as CashierReport01SelectionResponse ??
                        ServiceHelper.PopulateNullResponse<CashierReport01SelectionResponse>();

            return response;
        }

        /// <summary>
        /// Same pattern for CheckRegisterReport.
        /// </summary>
        private static CheckRegisterReportResponse CheckRegisterReport(CheckRegisterReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CheckRegisterReport(request)) as CheckRegisterReportResponse ??
                        ServiceHelper.PopulateNullResponse<CheckRegisterReportResponse>();

            return response;
        }

        /// <summary>
        /// Another Extended request and response pair, handled with the same as-cast and fallback.
        /// </summary>
        private static GetPurchasesbyCommodityExtendedResponse PurchasesbyCommodityReport(GetPurchasesbyCommodityExtendedRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PurchasesbyCommodityReport(request)) as GetPurchasesbyCommodityExtendedResponse ??
                        ServiceHelper.PopulateNullResponse<GetPurchasesbyCommodityExtendedResponse>();

            return response;
        }

        /// <summary>
        /// Same pattern for VoidedTicket.
        /// </summary>
        private static GetVoidedTicketReportResponse VoidedTicket(GetVoidedTicketReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.VoidedTicket(request)) as GetVoidedTicketReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetVoidedTicketReportResponse>();

            return response;
        }

        /// <summary>
        /// Same pattern for TicketsByClosedDate.
        /// </summary>
        private static GetTicketsByClosedDateReportResponse TicketsByClosedDate(GetTicketsByClosedDateReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.TicketsByClosedDate(request)) as GetTicketsByClosedDateReportResponse ??
                        ServiceHelper.PopulateNullResponse<GetTicketsByClosedDateReportResponse>();

            return response;
        }

        /// <summary>
        /// Extended pair again; a result of another type is replaced by the fallback.
        /// </summary>
        private static PurchaseVehicleExtendedResponse PurchaseVehicleReport(PurchaseVehicleExtendedRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PurchaseVehicleReport(request)) as PurchaseVehicleExtendedResponse ??
                        ServiceHelper.PopulateNullResponse<PurchaseVehicleExtendedResponse>();

            return response;
        }

        /// <summary>
        /// Last wrapper in the region, following the same call-then-fallback shape as the others.
        /// </summary>
        private static PrintCheckReportResponse PrintCheckReport(PrintCheckReportRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PrintCheckReport(request)) as PrintCheckReportResponse ??
                        ServiceHelper.PopulateNullResponse<PrintCheckReportResponse>();
            return response;
        }

        #endregion Get Data
    }
}
