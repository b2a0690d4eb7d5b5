/*
 * Fetches report and certificate data from the back-office service for the ReportGenerator partial
 * class, with one private static method per report. Every method follows the same path. It creates
 * a fresh ServiceHelper, has it invoke the matching IBackOfficeService operation with the caller's
 * request unchanged, and casts the result to the expected response type with as. When that cast
 * yields null, the method returns ServiceHelper.PopulateNullResponse for that type instead. No
 * state is shared between these methods, so they can be called in any order.
 */
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Creates a report depending on the report selected
    /// </summary>
    public partial class ReportGenerator
    {
        /// <summary>
        /// Gets data for the shipment summary report
        /// </summary>
        /// <param name="request">The report request</param>
        static ShipmentSummaryByMaterialReportResponse ShipmentSummaryByMaterialReport(ShipmentSummaryByMaterialReportRequest request)
        {
            // The as cast turns two outcomes into null. One is Call returning null, and the other
            // is Call returning an object that is not a ShipmentSummaryByMaterialReportResponse.
            // Both cases fall through to the substitute on the next lines.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.ShipmentSummaryByMaterialReport(request)) as ShipmentSummaryByMaterialReportResponse;
            // Because of this check, the method hands its ReportGenerator caller the populated
            // null response rather than a null reference.
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<ShipmentSummaryByMaterialReportResponse>();
            return ret;
        }

        /// <summary>
        /// Gets data for the invoice summary report
        /// </summary>
        /// <param name="request">The report request</param>
        static InvoiceSummaryReportResponse InvoiceSummaryReport(InvoiceSummaryReportRequest request)
        {
            // The lambda captures request and passes it to the service as is. This method does not
            // validate it, so a null request goes on to InvoiceSummaryReport unchanged.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.InvoiceSummaryReport(request)) as InvoiceSummaryReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<InvoiceSummaryReportResponse>();
            return ret;
        }

        /// <summary>
        /// Gets data for the inventory trend report
        /// </summary>
        /// <param name="request">The report request</param>
        static InventoryTrendsReportResponse InventoryTrendsReport(InventoryTrendsReportRequest request)
        {
            // A new ServiceHelper is created on every call, so this method keeps no helper
            // instance between invocations.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.InventoryTrendsReport(request)) as InventoryTrendsReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<InventoryTrendsReportResponse>();
            return ret;
        }

        /// <summary>
        /// Gets data for the EZ Cash Payment report
        /// </summary>
        /// <param name="request">The report request</param>
        static EZCashPaymentReportResponse EZCashPaymentReport(EZCashPaymentReportRequest request)
        {
            // The type named after as must match what the service call yields. If it does not,
            // even a non-null result becomes null here and is replaced by the substitute.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.EZCashPaymentReport(request)) as EZCashPaymentReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<EZCashPaymentReportResponse>();
            return ret;
        }

        /// <summary>
        /// Unlike its documented siblings, this method has no summary, but it behaves the same way.
        /// It is private by default and static, so only ReportGenerator code can call it, and no
        /// instance is needed.
        /// </summary>
        static CustomerRewardsReportResponse CustomerRewardsReport(CustomerRewardsReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.CustomerRewardsReport(request)) as CustomerRewardsReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<CustomerRewardsReportResponse>();
            return ret;
        }

        /// <summary>
        /// Gets data for the inventory pack report
        /// </summary>
        /// <param name="request">The report request</param>
        static InventoryPackHistoryReportResponse InventoryPackHistoryReport(InventoryPackHistoryReportRequest request)
        {
            // As with the other fetchers, a result of the wrong type and a missing result look the
            // same to the caller, because both end in the populated null response.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.InventoryPackHistoryReport(request)) as InventoryPackHistoryReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<InventoryPackHistoryReportResponse>();
            return ret;
        }



        /// <summary>
        /// Fetches receipt data with customer details. GetBasicReceiptReport below calls a separate
        /// service operation with its own request and response types, so the two receipt variants
        /// are not interchangeable.
        /// </summary>
        static GetReceiptReportWithCustomerDetailsResponse GetReceiptReportWithCustomerDetails(GetReceiptReportWithCustomerDetailsRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.GetReceiptReportWithCustomerDetails(request)) as GetReceiptReportWithCustomerDetailsResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<GetReceiptReportWithCustomerDetailsResponse>();
            return ret;
        }

        static GetBasicReceiptReportResponse GetBasicReceiptReport(GetBasicReceiptReportRequest request)
        {
            // Only the operation name and the response type differ from the customer-details
            // variant above; the null handling is identical.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBasicReceiptReport(request)) as GetBasicReceiptReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<GetBasicReceiptReportResponse>();
            return ret;
        }

        /// <summary>
        /// The wrapper has the same name as the GetContainerTagPrint service operation and adds
        /// only the cast and the null substitution.
        /// </summary>
        static GetContainerTagPrintResponse GetContainerTagPrint(GetContainerTagPrintRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContainerTagPrint(request)) as GetContainerTagPrintResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<GetContainerTagPrintResponse>();
            return ret;
        }

        /// <summary>
        /// The method name follows the service operation, while the request and response types
        /// carry the Extended suffix. Callers must therefore build a
        /// GetFreightTicketItemsExtendedRequest.
        /// </summary>
        static GetFreightTicketItemsExtendedResponse GetFreightTicketItems(GetFreightTicketItemsExtendedRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightTicketItems(request)) as GetFreightTicketItemsExtendedResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<GetFreightTicketItemsExtendedResponse>();
            return ret;
        }

        /// <summary>
        /// The method is named after the service operation OverridesSalesScaleWeight, not after its
        /// GetSalesScaleWeightOverridesReport request and response types.
        /// </summary>
        static GetSalesScaleWeightOverridesReportResponse OverridesSalesScaleWeight(GetSalesScaleWeightOverridesReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.OverridesSalesScaleWeight(request)) as GetSalesScaleWeightOverridesReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<GetSalesScaleWeightOverridesReportResponse>();
            return ret;
        }

        /// <summary>
        /// Fetches voided item data. A failed or mismatched result is replaced by an empty-state
        /// VoidedItemsReportResponse from ServiceHelper.
        /// </summary>
        static VoidedItemsReportResponse VoidedItemsReport(VoidedItemsReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidedItemsReport(request)) as VoidedItemsReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<VoidedItemsReportResponse>();
            return ret;
        }

        /// <summary>
        /// ServiceAgreementReport, TruckListReport and ContainerListReport differ only in the
        /// service operation they call and the types named in the cast and the substitute.
        /// </summary>
        static ServiceAgreementReportResponse ServiceAgreementReport(ServiceAgreementReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.ServiceAgreementReport(request)) as ServiceAgreementReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<ServiceAgreementReportResponse>();
            return ret;
        }

        static TruckListReportResponse TruckListReport(TruckListReportRequest request)
        {
            // The lambda is built on each call, so each invocation sends the request object passed
            // in at that moment.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.TruckListReport(request)) as TruckListReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<TruckListReportResponse>();
            return ret;
        }

        static ContainerListReportResponse ContainerListReport(ContainerListReportRequest request)
        {
            // A changed ContainerListReport service signature would surface here at compile time,
            // because the lambda names the operation directly.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.ContainerListReport(request)) as ContainerListReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<ContainerListReportResponse>();
            return ret;
        }



        /// <summary>
        /// Fetches work order data through the same call, cast and substitute sequence as the rest
        /// of this file.
        /// </summary>
        static WorkOrderReportResponse WorkOrderReport(WorkOrderReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.WorkOrderReport(request)) as WorkOrderReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<WorkOrderReportResponse>();
            return ret;
        }

        /// <summary>
        /// ContainerMovementHistoryReport and ContainerStatusReport below are separate service
        /// operations with separate response types, so one cannot stand in for the other.
        /// </summary>
        static ContainerMovementHistoryReportResponse ContainerMovementHistoryReport(ContainerMovementHistoryReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.ContainerMovementHistoryReport(request)) as ContainerMovementHistoryReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<ContainerMovementHistoryReportResponse>();
            return ret;
        }

        static ContainerStatusReportResponse ContainerStatusReport(ContainerStatusReportRequest request)
        {
            // The status result is cast on its own. A movement-history response would not pass
            // this cast and would become the substitute.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.ContainerStatusReport(request)) as ContainerStatusReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<ContainerStatusReportResponse>();
            return ret;
        }

        /// <summary>
        /// Fetches driver compliance data. The populated null response is typed as
        /// DriverComplianceReportResponse so callers can read it like a real result.
        /// </summary>
        static DriverComplianceReportResponse DriverComplianceReport(DriverComplianceReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.DriverComplianceReport(request)) as DriverComplianceReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<DriverComplianceReportResponse>();
            return ret;
        }



        /// <summary>
        /// Fetches EZ Cash postcard data for customers. This is a separate operation from
        /// EZCashPaymentReport above.
        /// </summary>
        static CustomerEzCashPostcardReportResponse CustomerEzCashPostcardReport(CustomerEzCashPostcardReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.CustomerEzCashPostcardReport(request)) as CustomerEzCashPostcardReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<CustomerEzCashPostcardReportResponse>();
            return ret;
        }

        /// <summary>
        /// This is the only certificate fetcher in this file. It uses the same retrieval and
        /// substitution path as the reports.
        /// </summary>
        static TexasDpsCertificateResponse TexasDpsCertificate(TexasDpsCertificateRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.TexasDpsCertificate(request)) as TexasDpsCertificateResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<TexasDpsCertificateResponse>();
            return ret;
        }

        /// <summary>
        /// CashTransactionCardReport and BatchPrintCashTransactionCardReport below call different
        /// operations with different request types. A caller picks single or batch data by the
        /// request it builds.
        /// </summary>
        static CashTransactionCardReportResponse CashTransactionCardReport(CashTransactionCardReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.CashTransactionCardReport(request)) as CashTransactionCardReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<CashTransactionCardReportResponse>();
            return ret;
        }

        static BatchPrintCashTransactionCardReportResponse BatchPrintCashTransactionCardReport(BatchPrintCashTransactionCardReportRequest request)
        {
            // The batch response is cast to its own type, so a single-card response returned here
            // would be discarded for the substitute.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.BatchPrintCashTransactionCardReport(request)) as BatchPrintCashTransactionCardReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<BatchPrintCashTransactionCardReportResponse>();
            return ret;
        }

        /// <summary>
        /// Mailing label data for batch printing comes from a dedicated operation, again falling
        /// back to the populated null response.
        /// </summary>
        static BatchPrintMailingLabelsReportResponse BatchPrintMailingLabelsReport(BatchPrintMailingLabelsReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.BatchPrintMailingLabelsReport(request)) as BatchPrintMailingLabelsReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<BatchPrintMailingLabelsReportResponse>();
            return ret;
        }

        /// <summary>
        /// The method name is singular while the request and response types are
        /// PurchaseAdjustmentsExtended. The service operation is PurchaseAdjustment.
        /// </summary>
        static PurchaseAdjustmentsExtendedResponse PurchaseAdjustment(PurchaseAdjustmentsExtendedRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.PurchaseAdjustment(request)) as PurchaseAdjustmentsExtendedResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<PurchaseAdjustmentsExtendedResponse>();
            return ret;
        }

        /// <summary>
        /// The method is named after the UserPosition service operation, while its types carry the
        /// UserPositionReport prefix.
        /// </summary>
        static UserPositionReportResponse UserPosition(UserPositionReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.UserPosition(request)) as UserPositionReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<UserPositionReportResponse>();
            return ret;
        }

        /// <summary>
        /// Fetches commodity price change data with the same null fallback.
        /// </summary>
        static CommodityPriceChangeReportResponse CommodityPriceChangeReport(CommodityPriceChangeReportRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.CommodityPriceChangeReport(request)) as CommodityPriceChangeReportResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<CommodityPriceChangeReportResponse>();
            return ret;
        }

        /// <summary>
        /// The request and response types carry the Extended suffix, while the method and the
        /// service operation are named TicketsAwaitingApprovalReport.
        /// </summary>
        static TicketsAwaitingApprovalExtendedResponse TicketsAwaitingApprovalReport(TicketsAwaitingApprovalExtendedRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.TicketsAwaitingApprovalReport(request)) as TicketsAwaitingApprovalExtendedResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<TicketsAwaitingApprovalExtendedResponse>();
            return ret;
        }

        /// <summary>
        /// Fetches purchase order status data. A null or mismatched result yields an empty-state
        /// PurchaseOrderStatusExtendedResponse.
        /// </summary>
        static PurchaseOrderStatusExtendedResponse PurchaseOrderStatusReport(PurchaseOrderStatusExtendedRequest request)
        {
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.PurchaseOrderStatusReport(request)) as PurchaseOrderStatusExtendedResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<PurchaseOrderStatusExtendedResponse>();
            return ret;
        }

        /// <summary>
        /// This overload shares the name EZCashPaymentReport with the method above, and C# chooses
        /// between them by the static type of the argument. For example, passing a
        /// CashierReport01SelectionRequest binds here and reaches the service's
        /// CashierReport01Selection operation. Passing an EZCashPaymentReportRequest binds to the
        /// earlier method.
        /// </summary>
        static CashierReport01SelectionResponse EZCashPaymentReport(CashierReport01SelectionRequest request)
        {
            // The cast and the substitute both use CashierReport01SelectionResponse, so this
            // overload returns a different type from its namesake.
            var ret = new ServiceHelper().Call<IBackOfficeService>(service => service.CashierReport01Selection(request)) as CashierReport01SelectionResponse;
            if (ret == null)
                ret = ServiceHelper.PopulateNullResponse<CashierReport01SelectionResponse>();
            return ret;
        }
    }
}
