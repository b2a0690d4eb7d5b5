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
        #region Third Party Reports
        public VoidedItemsReportResponse VoidedItemsReport(VoidedItemsReportRequest request)
        {
            throw new NotImplementedException();
        }

        public TicketAdjustmentReportResponse TicketAdjustmentReport(TicketAdjustmentReportRequest request)
        {
            throw new NotImplementedException();
        }

        public PurchasesByInventoryItemResponse PurchasesByInventoryItem(PurchasesByInventoryItemRequest request)
        {
            throw new NotImplementedException();
        }

        public CustomerEzCashPostcardReportResponse CustomerEzCashPostcardReport(CustomerEzCashPostcardReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWeightOnlyTicketsResponse GetWeightOnlyTickets(GetWeightOnlyTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public PurchaseAdjustmentsExtendedResponse PurchaseAdjustment(PurchaseAdjustmentsExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public ReportShimpentBrokerageProfitabilityResponse ReportShimpentBrokerageProfitability(ReportShimpentBrokerageProfitabilityRequest request)
        {
            throw new NotImplementedException();
        }

        public AddRemoveCashReportResponse AddRemoveCashReport(AddRemoveCashReportRequest request)
        {
            throw new NotImplementedException();
        }

        public EZCashPaymentReportResponse EZCashPaymentReport(EZCashPaymentReportRequest request)
        {
            throw new NotImplementedException();
        }

        public UserPositionReportResponse UserPosition(UserPositionReportRequest request)
        {
            throw new NotImplementedException();
        }

        public CommodityPriceChangeReportResponse CommodityPriceChangeReport(CommodityPriceChangeReportRequest request)
        {
            throw new NotImplementedException();
        }

        public TicketsAwaitingApprovalExtendedResponse TicketsAwaitingApprovalReport(TicketsAwaitingApprovalExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public PurchaseOrderStatusExtendedResponse PurchaseOrderStatusReport(PurchaseOrderStatusExtendedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetEzCashPaymentsResponse GetEzCashPayments(GetEzCashPaymentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GLSalesReportResponse GLSalesReport(GLSalesReportRequest request)
        {
            throw new NotImplementedException();
        }

        public WeightVariancesByMillReportResponse WeightVariancesByMillReport(WeightVariancesByMillReportRequest request)
        {
            throw new NotImplementedException();
        }

        public ContractPositionByMaterialReportResponse ContractPositionByMaterialReport(ContractPositionByMaterialReportRequest request)
        {
            throw new NotImplementedException();
        }

        public LocalComputerScaleLogReportResponse LocalComputerScaleLogReport(LocalComputerScaleLogReportRequest request)
        {
            throw new NotImplementedException();
        }

        public TicketStatusExtendedResponse TicketStatusReport(TicketStatusExtendedRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
