using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Reports  (Some of these are not in the Reports menu but they are reports)
        public BuyingActivityReportResponse BuyingActivityReport(BuyingActivityReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomersReceiptsResponse GetCustomersReceipts(GetCustomersReceiptsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerReceiptResponse GetCustomerReceipt(GetCustomerReceiptRequest request)
        {
            throw new NotImplementedException();
        }

        public PrintCheckReportResponse PrintCheckReport(PrintCheckReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReportInfoResponse GetReportInfo(GetReportInfoRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReceiptReportResponse GetReceiptReport(GetReceiptReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBasicReceiptReportResponse GetBasicReceiptReport(GetBasicReceiptReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetScaleTicketReportResponse GetScaleTicketReport(GetScaleTicketReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetHeldTicketByDateExtendedResponse GetHeldTicketByDate(GetHeldTicketByDateExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public SummaryScalePurchaseResponse SummaryScalePurchase(SummaryScalePurchaseRequest request)
        {
            throw new NotImplementedException();
        }

        public SummaryScalePurchaseExtendedResponse SummaryScalePurchaseExtended(SummaryScalePurchaseExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCommodityPriceListReportResponse CommodityPriceListReport(GetCommodityPriceListReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInnerClosedDrawerReportResponse InnerReportClosedDrawer(GetInnerClosedDrawerReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAgedPayablesReportResponse AgedPayables(GetAgedPayablesReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetDrawerCloseOutReportResponse CloseOutDrawerReport(GetDrawerCloseOutReportRequest request)
        {
            throw new NotImplementedException();
        }

        public PurchaseVehicleExtendedResponse PurchaseVehicleReport(PurchaseVehicleExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsByClosedDateReportResponse TicketsByClosedDate(GetTicketsByClosedDateReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsByClosedDateExtendedResponse TicketsByClosedDateExtended(GetTicketsByClosedDateExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetVoidedTicketReportResponse VoidedTicket(GetVoidedTicketReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPurchasesbyCommodityExtendedResponse PurchasesbyCommodityReport(GetPurchasesbyCommodityExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerSpecialPricingReportResponse CustomerSpecialPriceReport(GetCustomerSpecialPricingReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerNameAddressListReportResponse CustomerNameAddressList(GetCustomerNameAddressListReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerSettlementReportResponse CustomerSettlementReportbyDate(GetCustomerSettlementReportRequest request)
        {
            throw new NotImplementedException();
        }

        public CashierReport01SelectionResponse CashierReport01Selection(CashierReport01SelectionRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckRegisterReportResponse CheckRegisterReport(CheckRegisterReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPurchasePriceOverridesReportResponse OverridesPurchasePriceReport(GetPurchasePriceOverridesReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPurchaseScaleWeightOverridesReportResponse OverridesPurchaseScaleWeight(GetPurchaseScaleWeightOverridesReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetClearedUnClearedPaymentExtendedResponse ClearedUnClearedPayments(GetClearedUnClearedPaymentExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMTDInvTranswithBalanceReportResponse MTDInvTranswBalance(GetMTDInvTranswithBalanceReportRequest request)
        {
            throw new NotImplementedException();
        }

        public CustomerActivityReportResponse CustomerActivity(CustomerActivityReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerRankingReportResponse CustomerRanking(GetCustomerRankingReportRequest request)
        {
            throw new NotImplementedException();
        }

        public DispatchServiceHistoryReportResponse DispatchServiceHistory(DispatchServiceHistoryReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetComparativePeriodicTotalsExtendedResponse PeriodicTotals(GetComparativePeriodicTotalsExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryAdjustmentsReportResponse InventoryAdjustmentsReport(GetInventoryAdjustmentsReportRequest request)
        {
            throw new NotImplementedException();
        }

        public EditReportDefinitionResponse EditReportDefinition(EditReportDefinitionRequest request)
        {
            throw new NotImplementedException();
        }

        public ShrunkUnshrunkReportResponse ShrunkUnshrunkReport(ShrunkUnshrunkReportRequest request)
        {
            throw new NotImplementedException();
        }

        public InventoryStatusReportResponse InventoryStatusReport(InventoryStatusReportRequest request)
        {
            throw new NotImplementedException();
        }

        public MtdInventoryActivityReportResponse MtdInventoryActivityReport(MtdInventoryActivityReportRequest request)
        {
            throw new NotImplementedException();
        }

        public InventoryValuationReportResponse InventoryValuationReport(InventoryValuationReportRequest request)
        {
            throw new NotImplementedException();
        }

        public TicketsByInventoryPackReportResponse TicketsByInventoryPackReport(TicketsByInventoryPackReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSalesInvoiceReportResponse GetSalesInvoiceReport(GetSalesInvoiceReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetDeliveryTicketReportResponse GetDeliveryTicketReport(GetDeliveryTicketReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackListReportResponse GetPackListReport(GetPackListReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBillOfLadingReportResponse GetBillOfLadingReport(GetBillOfLadingReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSalesOrderReportResponse GetSalesOrderReport(GetSalesOrderReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryTagPrintResponse GetInventoryTagPrint(GetInventoryTagPrintRequest request)
        {
            throw new NotImplementedException();
        }

        public ShipmentProfitReportResponse ShipmentProfitReport(ShipmentProfitReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGeneralLedgerReportResponse GetGeneralLedgerReport(GetGeneralLedgerReportRequest request)
        {
            throw new NotImplementedException();
        }

        public ShipmentsMtdByInventoryReportResponse ShipmentsMtdByInventoryReport(ShipmentsMtdByInventoryReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryTagSlipPrintResponse GetInventoryTagSlipPrint(GetInventoryTagSlipPrintRequest request)
        {
            throw new NotImplementedException();
        }

        public PurchaseTaxExtendedResponse PurchaseTaxReport(PurchaseTaxExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public ContractStatusReportResponse ContractStatusReport(ContractStatusReportRequest request)
        {
            throw new NotImplementedException();
        }

        public YardTransferReportResponse YardTransferReport(YardTransferReportRequest request)
        {
            throw new NotImplementedException();
        }

        public YardTransferInProgressReportResponse YardTransferInProgressReport(YardTransferInProgressReportRequest request)
        {
            throw new NotImplementedException();
        }

        public InvoiceSummaryReportResponse InvoiceSummaryReport(InvoiceSummaryReportRequest request)
        {
            throw new NotImplementedException();
        }

        public ShipmentSummaryByMaterialReportResponse ShipmentSummaryByMaterialReport(ShipmentSummaryByMaterialReportRequest reqeust)
        {
            throw new NotImplementedException();
        }

        public ShipmentSummaryReportResponse ShipmentSummaryReport(ShipmentSummaryReportRequest request)
        {
            throw new NotImplementedException();
        }

        public InventoryTrendsReportResponse InventoryTrendsReport(InventoryTrendsReportRequest request)
        {
            throw new NotImplementedException();
        }

        public CustomerRewardsReportResponse CustomerRewardsReport(CustomerRewardsReportRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveReportTemplateResponse SaveReportTemplate(SaveReportTemplateRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGenericReportTemplateListResponse GetGenericReportTemplateList(GetGenericReportTemplateListRequest request)
        {
            throw new NotImplementedException();
        }

        public InventoryPackHistoryReportResponse InventoryPackHistoryReport(InventoryPackHistoryReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContainerTagPrintResponse GetContainerTagPrint(GetContainerTagPrintRequest request)
        {
            throw new NotImplementedException();
        }

        public GetUserReportsResponse GetUserReports(GetUserReportsRequest request)
        {
            throw new NotImplementedException();
        }

        public AddReportToRoleXLinkResponse AddReportToRoleXLink(AddReportToRoleXLinkRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
