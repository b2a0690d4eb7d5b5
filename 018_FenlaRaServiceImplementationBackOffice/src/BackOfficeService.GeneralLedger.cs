using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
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
        #region GeneralLedger
        public SetGeneralLedgerTransferDateResponse SetGeneralLedgerTransferDate(SetGeneralLedgerTransferDateRequest request)
        {
            throw new NotImplementedException();
        }

        public SetGeneralLedgerItemTransferDateResponse SetGeneralLedgerItemTransferDate(SetGeneralLedgerItemTransferDateRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveGeneralLedgerTransferLogResponse SaveGeneralLedgerTransferLog(SaveGeneralLedgerTransferLogRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateGenericPropertiesResponse UpdateGenericProperties(UpdateGenericPropertiesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGeneralLedgerLogsResponse GetGeneralLedgerLogs(GetGeneralLedgerLogsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetLastGeneralLedgerTransferLogResponse GetLastGeneralLedgerTransferLog(GetLastGeneralLedgerTransferLogRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGlAccountNumbersByYardResponse GetGlAccountNumbersByYard(GetGlAccountNumbersByYardRequest request)
        {
            throw new NotImplementedException();
        }

        public RemoveGeneralLedgerTransferStatusResponse RemoveGeneralLedgerTransferStatus(RemoveGeneralLedgerTransferStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public GetVoidedChecksAfterTransferResponse GetVoidedChecksAfterTransfer(GetVoidedChecksAfterTransferRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGeneralLedgerInvoiceResponse GetGeneralLedgerInvoice(GetGeneralLedgerInvoiceRequest request)
        {
            throw new NotImplementedException();
        }

        public SetGeneralLedgerInvoiceTransferResponse SetGeneralLedgerInvoiceTransfer(SetGeneralLedgerInvoiceTransferRequest request)
        {
            throw new NotImplementedException();
        }

        public AddInvoiceTransferLogResponse AddInvoiceTransferLog(AddInvoiceTransferLogRequest request)
        {
            throw new NotImplementedException();
        }

        public GetYardAccountingSystemResponse GetYardAccountingSystem(GetYardAccountingSystemRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateCurrencyFactorsResponse UpdateCurrencyFactors(UpdateCurrencyFactorsRequest request)
        {
            throw new NotImplementedException();
        }

        public IsBuyTransferValidResponse IsBuyTransferValid(IsBuyTransferValidRequest request)
        {
            throw new NotImplementedException();
        }

        public SetBuyTransferStatusByDateRangeResponse SetBuyTransferStatusByDateRange(SetBuyTransferStatusByDateRangeRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGeneralLedgerVendorsResponse GetGeneralLedgerVendors(GetGeneralLedgerVendorsRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.UpdateGeneralLedgerVendorResponse UpdateGeneralLedgerVendor(FenlaRa.Service.Contracts.BackOffice.Information.UpdateGeneralLedgerVendorRequest request)
        {
            throw new NotImplementedException();
        }

        public AddGeneralLedgerVendorResponse AddGeneralLedgerVendor(AddGeneralLedgerVendorRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchases(GetGeneralLedgerPurchasesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchaseAdjustments(GetGeneralLedgerPurchasesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCashPaymentsResponse GetCashPayments(GetCashPaymentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWriteOffPaymentsResponse GetWriteOffPayments(GetWriteOffPaymentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCreditCardPaymentsResponse GetCreditCardPayments(GetCreditCardPaymentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCheckPaymentsResponse GetCheckPayments(GetCheckPaymentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGeneralLedgerFileNameResponse GetGeneralLedgerFileName(GetGeneralLedgerFileNameRequest request)
        {
            throw new NotImplementedException();
        }

        public InsertGenericTableItemResponse InsertGenericTableItem(InsertGenericTableItemRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGenericPropertiesResponse GetGenericProperties(GetGenericPropertiesRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveGenericPropertiesResponse SaveGenericProperties(SaveGenericPropertiesRequest request)
        {
            throw new NotImplementedException();
        }

        public IsForeignKeyAbleToBeDeletedResponse IsForeignKeyAbleToBeDeleted(IsForeignKeyAbleToBeDeletedRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
