/*
 * Fetches report data from the back-office service, with one private static method per report,
 * each taking a typed request and returning the matching typed response. Every method follows the
 * same path: it builds a new ServiceHelper and passes Call<IBackOfficeService> a lambda that hands
 * the request unchanged to one service operation. It then casts the result with as, and if the
 * cast gives null it substitutes ServiceHelper.PopulateNullResponse for that response type. No
 * state is kept between calls, because each method creates its own helper, so the methods can run
 * in any order.
 */
using CODE.Framework.Services.Client;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using FenlaRa;
using FenlaRa.Client.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public partial class ReportGenerator
    {
       
         
        /// <summary>
        /// Requests aged-payables data. The helper is created per call, so nothing from an earlier
        /// report request carries over.
        /// </summary>
        private static GetAgedPayablesReportResponse AgedPayables(GetAgedPayablesReportRequest request)
        {
            // The lambda gets the IBackOfficeService instance from Call and forwards the request
            // as given. A null result, or one of another type, makes the as-cast give null instead
            // of throwing InvalidCastException.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.AgedPayables(request)) as GetAgedPayablesReportResponse;
            // This check covers both a null result and a result of another type, such as a plain
            // base response object. In either case the caller gets the PopulateNullResponse value
            // for GetAgedPayablesReportResponse instead.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetAgedPayablesReportResponse>();

            return response;
        }



        /// <summary>
        /// Requests the customer name and address list through the same call, cast and fallback
        /// path. No field of the request is read or checked here.
        /// </summary>
        private static  GetCustomerNameAddressListReportResponse CustomerNameAddressList(GetCustomerNameAddressListReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CustomerNameAddressList(request)) as GetCustomerNameAddressListReportResponse;
            // A null or wrongly typed service result ends up here and is replaced with the value
            // built by PopulateNullResponse for the list response type.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCustomerNameAddressListReportResponse>();

            return response;
        }



        /// <summary>
        /// Named CustomerShortReport, but it forwards to the service operation GetCustomerShortList
        /// and casts to GetCustomerShortListReportResponse.
        /// </summary>
        private static  GetCustomerShortListReportResponse CustomerShortReport(GetCustomerShortListReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCustomerShortList(request)) as GetCustomerShortListReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCustomerShortListReportResponse>();

            return response;
        }




        /// <summary>
        /// Forwards to CommodityPriceListReport and falls back to PopulateNullResponse when the
        /// cast to GetCommodityPriceListReportResponse gives null.
        /// </summary>
        private static  GetCommodityPriceListReportResponse CommodityPriceListReport(GetCommodityPriceListReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CommodityPriceListReport(request)) as GetCommodityPriceListReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCommodityPriceListReportResponse>();

            return response;
        }

        /// <summary>
        /// Forwards to CustomerSpecialPriceReport, although its request and response types use the
        /// name CustomerSpecialPricing. The response type alone decides both the cast and the
        /// fallback type.
        /// </summary>
        private static  GetCustomerSpecialPricingReportResponse CustomerSpecialPriceReport(GetCustomerSpecialPricingReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CustomerSpecialPriceReport(request)) as GetCustomerSpecialPricingReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCustomerSpecialPricingReportResponse>();

            return response;
        }


        /// <summary>
        /// The method name matches the service operation CloseOutDrawerReport, while its request
        /// and response types are named GetDrawerCloseOut.
        /// </summary>
        private static GetDrawerCloseOutReportResponse CloseOutDrawerReport(GetDrawerCloseOutReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.CloseOutDrawerReport(request)) as GetDrawerCloseOutReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetDrawerCloseOutReportResponse>();

            return response;
        }


        /// <summary>
        /// Forwards to InnerReportClosedDrawer. It does not depend on CloseOutDrawerReport, so
        /// either one can be called without the other having run first.
        /// </summary>
        private static GetInnerClosedDrawerReportResponse InnerReportClosedDrawer(GetInnerClosedDrawerReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.InnerReportClosedDrawer(request)) as GetInnerClosedDrawerReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInnerClosedDrawerReportResponse>();

            return response;
        }



        /// <summary>
        /// Makes one service round trip per call and replaces a null or wrongly typed result via
        /// PopulateNullResponse&lt;GetCommodityReportResponse&gt;.
        /// </summary>
        private static GetCommodityReportResponse GetCommodityReport(GetCommodityReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCommodityReport(request)) as GetCommodityReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCommodityReportResponse>();

            return response;
        }

        /// <summary>
        /// Its request and response types have no Get prefix, but the forward, cast and fallback
        /// steps are the same.
        /// </summary>
        private static BuyingActivityReportResponse BuyingActivityReport(BuyingActivityReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.BuyingActivityReport(request)) as BuyingActivityReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<BuyingActivityReportResponse>();

            return response;
        }



        /// <summary>
        /// The parameter list sits on the next line; the body is the same forward, cast and
        /// fallback as in the other methods.
        /// </summary>
        private static  GetAlphaCustomerReportResponse GetAlphaCustomer
            (GetAlphaCustomerReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetAlphaCustomer(request)) as GetAlphaCustomerReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetAlphaCustomerReportResponse>();

            return response;
        }


        /// <summary>
        /// Forwards to SummaryScalePurchase; a null cast result is replaced with
        /// PopulateNullResponse&lt;SummaryScalePurchaseResponse&gt;.
        /// </summary>
        private static SummaryScalePurchaseResponse SummaryScalePurchase(SummaryScalePurchaseRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SummaryScalePurchase(request)) as SummaryScalePurchaseResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SummaryScalePurchaseResponse>();

            return response;
        }


        /// <summary>
        /// Uses the Extended request and response types. Any result that is not a
        /// GetHeldTicketByDateExtendedResponse, or a type derived from it, fails the cast and takes
        /// the fallback.
        /// </summary>
        private static  GetHeldTicketByDateExtendedResponse GetHeldTicketByDate(GetHeldTicketByDateExtendedRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetHeldTicketByDate(request)) as GetHeldTicketByDateExtendedResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetHeldTicketByDateExtendedResponse>();

            return response;
        }


        /// <summary>
        /// The lambda captures the request object and passes it unchanged to GetReceiptReport.
        /// </summary>
        private static GetReceiptReportResponse GetReceiptReport(GetReceiptReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetReceiptReport(request)) as GetReceiptReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetReceiptReportResponse>();

            return response;
        }


        /// <summary>
        /// A null service result and a wrongly typed one both take the same fallback branch, so the
        /// caller cannot tell them apart.
        /// </summary>
        private static AddRemoveCashReportResponse AddRemoveCashReport(AddRemoveCashReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.AddRemoveCashReport(request)) as AddRemoveCashReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<AddRemoveCashReportResponse>();

            return response;
        }

        /// <summary>
        /// Forwards to GetScaleTicketReport under the same null fallback rule.
        /// </summary>
        private static GetScaleTicketReportResponse GetScaleTicketReport(GetScaleTicketReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetScaleTicketReport(request)) as GetScaleTicketReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetScaleTicketReportResponse>();

            return response;
        }


        /// <summary>
        /// There is no retry, so a single null cast result goes straight back to the caller as the
        /// PopulateNullResponse value.
        /// </summary>
        private static GetSalesInvoiceReportResponse GetSalesInvoiceReport(GetSalesInvoiceReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetSalesInvoiceReport(request)) as GetSalesInvoiceReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetSalesInvoiceReportResponse>();

            return response;
        }

     

        /// <summary>
        /// Forwards to GetSalesOrderReport. The helper instance is not stored once the call
        /// returns.
        /// </summary>
        private static GetSalesOrderReportResponse GetSalesOrderReport(GetSalesOrderReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetSalesOrderReport(request)) as GetSalesOrderReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetSalesOrderReportResponse>();

            return response;
        }

        /// <summary>
        /// Passes the request through untouched and returns either the typed result or the fallback
        /// value.
        /// </summary>
        private static GetPurchaseOrderReportResponse GetPurchaseOrderReport(GetPurchaseOrderReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetPurchaseOrderReport(request)) as GetPurchaseOrderReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetPurchaseOrderReportResponse>();

            return response;
        }

        /// <summary>
        /// Forwards to GetDeliveryTicketReport, using the shared cast-then-fallback step.
        /// </summary>
        private static GetDeliveryTicketReportResponse GetDeliveryTicketReport(GetDeliveryTicketReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetDeliveryTicketReport(request)) as GetDeliveryTicketReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetDeliveryTicketReportResponse>();

            return response;
        }


        /// <summary>
        /// Same path, with the cast and the fallback both typed as GetPackListReportResponse.
        /// </summary>
        private static GetPackListReportResponse GetPackListReport(GetPackListReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetPackListReport(request)) as GetPackListReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetPackListReportResponse>();

            return response;
        }



        /// <summary>
        /// A null or wrongly typed result becomes
        /// PopulateNullResponse&lt;GetInventoryTagPrintResponse&gt;.
        /// </summary>
        private static GetInventoryTagPrintResponse GetInventoryTagPrint(GetInventoryTagPrintRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetInventoryTagPrint(request)) as GetInventoryTagPrintResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryTagPrintResponse>();

            return response;
        }


        /// <summary>
        /// Has its own request and response types and calls the separate operation
        /// GetInventoryTagSlipPrint; it does not go through GetInventoryTagPrint.
        /// </summary>
        private static GetInventoryTagSlipPrintResponse GetInventoryTagSlipPrint(
            GetInventoryTagSlipPrintRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetInventoryTagSlipPrint(request)) as GetInventoryTagSlipPrintResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetInventoryTagSlipPrintResponse>();

            return response;
        }



        /// <summary>
        /// Forwards to GetBillOfLadingReport, with the fallback typed to
        /// GetBillOfLadingReportResponse.
        /// </summary>
        private static GetBillOfLadingReportResponse GetBillOfLadingReport(GetBillOfLadingReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetBillOfLadingReport(request)) as GetBillOfLadingReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetBillOfLadingReportResponse>();

            return response;
        }


        /// <summary>
        /// Like BuyingActivityReport, its types have no Get prefix, and the body follows the common
        /// pattern.
        /// </summary>
        private static ShipmentProfitReportResponse ShipmentProfitReport(ShipmentProfitReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.ShipmentProfitReport(request)) as ShipmentProfitReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<ShipmentProfitReportResponse>();

            return response;
        }

        /// <summary>
        /// The signature wraps onto two lines; the cast and the fallback both use
        /// ShipmentsMtdByInventoryReportResponse.
        /// </summary>
        private static ShipmentsMtdByInventoryReportResponse ShipmentsMtdByInventoryReport(
            ShipmentsMtdByInventoryReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.ShipmentsMtdByInventoryReport(request)) as ShipmentsMtdByInventoryReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<ShipmentsMtdByInventoryReportResponse>();

            return response;
        }


        /// <summary>
        /// Forwards to GetGeneralLedgerReport, with the fallback typed to
        /// GetGeneralLedgerReportResponse.
        /// </summary>
        private static GetGeneralLedgerReportResponse GetGeneralLedgerReport(GetGeneralLedgerReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetGeneralLedgerReport(request)) as GetGeneralLedgerReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetGeneralLedgerReportResponse>();

            return response;
        }




        /// <summary>
        /// Uses the PurchaseTaxExtended request and response types, while the service operation it
        /// calls is PurchaseTaxReport.
        /// </summary>
        private static  PurchaseTaxExtendedResponse PurchaseTaxReport(PurchaseTaxExtendedRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.PurchaseTaxReport(request)) as PurchaseTaxExtendedResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<PurchaseTaxExtendedResponse>();

            return response;
        }




        /// <summary>
        /// Passes the request straight to ContractStatusReport and applies the usual null fallback.
        /// </summary>
        private static ContractStatusReportResponse ContractStatusReport(ContractStatusReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.ContractStatusReport(request)) as ContractStatusReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<ContractStatusReportResponse>();

            return response;
        }



        /// <summary>
        /// Kept apart from YardTransferInProgressReport below; each of the two makes its own
        /// service call.
        /// </summary>
        private static YardTransferReportResponse YardTransferReport(YardTransferReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.YardTransferReport(request)) as YardTransferReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<YardTransferReportResponse>();

            return response;
        }


        /// <summary>
        /// Forwards to YardTransferInProgressReport and casts to its own response type, so a result
        /// of the plain yard transfer type would fail the cast unless it derives from this type.
        /// </summary>
        private static YardTransferInProgressReportResponse YardTransferInProgressReport(YardTransferInProgressReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.YardTransferInProgressReport(request)) as YardTransferInProgressReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<YardTransferInProgressReportResponse>();

            return response;
        }



        /// <summary>
        /// Forwards to ShipmentSummaryReport, with the null fallback via
        /// PopulateNullResponse&lt;ShipmentSummaryReportResponse&gt;.
        /// </summary>
        private static ShipmentSummaryReportResponse ShipmentSummaryReport(ShipmentSummaryReportRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.ShipmentSummaryReport(request)) as ShipmentSummaryReportResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<ShipmentSummaryReportResponse>();

            return response;
        }
    }
}
