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
        #region ReportAnalyzer
        public GetAlphaCustomerReportResponse GetAlphaCustomer(GetAlphaCustomerReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPriceListCustomerReportResponse GetPriceListCustomer(GetPriceListCustomerReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetDuplicateCustomersReportResponse GetDuplicateCustomers(GetDuplicateCustomersReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerBusinessRelationshipReportResponse GetCustomerBusinessRelationshipReport(GetCustomerBusinessRelationshipReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCommodity01ReportResponse GetCommodity01Report(GetCommodity01ReportRequest request)
        {
            throw new NotImplementedException();
        }

        public CommoditySpecialPriceReportResponse CommoditySpecialPriceReport(CommoditySpecialPriceReportRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveReportDefinitionResponse SaveReportDefinition(SaveReportDefinitionRequest request)
        {
            throw new NotImplementedException();
        }

        public RenameReportResponse RenameReport(RenameReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetIxnoliaTestReportResponse GetIxnoliaTestReport(GetIxnoliaTestReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReportParameterResponse GetReportParameters(GetReportParameterRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReportParameterResponse GetReportParametersByParameterId(GetReportParameterRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPurchasingHeldTicketsReportResponse GetPurchasingHeldTicketsReport(GetPurchasingHeldTicketsReportRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveReportParameterResponse SaveReportParameterAndParameterOptions(SaveReportParameterRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveReportParameterResponse SaveReportParameterSequence(SaveReportParameterRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteReportResponse DeleteReport(DeleteReportRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteReportParameterResponse DeleteReportParameter(DeleteReportParameterRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCommodityReportResponse GetCommodityReport(GetCommodityReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCommodityReportResponse GetCommodityTaxableReportData(GetCommodityReportRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveReportTagsResponse SaveReportTags(SaveReportTagsRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
