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
        #region Account Payable Methods
        public GetAccountPayableResponse GetAccountPayable(GetAccountPayableRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByCustomerResponse GetApLineItemsByCustomer(GetApLineItemsByCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByCustomersResponse GetApLineItemsByCustomers(GetApLineItemsByCustomersRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByTicketNumberResponse GetApLineItemsByTicketNumber(GetApLineItemsByTicketNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByTicketNumbersResponse GetApLineItemsByTicketNumbers(GetApLineItemsByTicketNumbersRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByCashierLineResponse GetApLineItemsByCashierLine(GetApLineItemsByCashierLineRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveAccountPayableResponse SaveAccountPayable(SaveAccountPayableRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveAccountPayableCashierFromApLineResponse SaveAccountPayableCashierFromApLine(SaveAccountPayableCashierFromApLineRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidAccountPayableCheckFromApLineResponse VoidAccountPayableCheckFromApLine(VoidAccountPayableCheckFromApLineRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidAccountPayableAndCashierResponse VoidAccountPayableAndCashier(VoidAccountPayableAndCashierRequest reqeust)
        {
            throw new NotImplementedException();
        }

        public GetApCashierLinesResponse GetApCashierLines(GetApCashierLinesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPaymentMethodFromReceiptNumberResponse GetPaymentMethodFromReceiptNumber(GetPaymentMethodFromReceiptNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBatchCheckLineItemsResponse GetBatchCheckLineItems(GetBatchCheckLineItemsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByTicketIdResponse GetApLineItemsByTicketId(GetApLineItemsByTicketIdRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByTicketIdsResponse GetApLineItemsByTicketIds(GetApLineItemsByTicketIdsRequest request)
        {
            throw new NotImplementedException();
        }

        public ShowCustomerCertificateResponse ShowCustomerCertificate(ShowCustomerCertificateRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByTicketRangeResponse GetApLineItemsByTicketRange(GetApLineItemsByTicketRangeRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApLineItemsByDateRangeResponse GetApLineItemsByDateRange(GetApLineItemsByDateRangeRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidAccountPayableCreditCardFromApLineResponse VoidAccountPayableCreditCardFromApLine(VoidAccountPayableCreditCardFromApLineRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
