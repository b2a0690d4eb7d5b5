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
        #region WorkOrder
        public SaveWorkOrderResponse SaveWorkOrder(SaveWorkOrderRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrderResponse GetWorkOrder(GetWorkOrderRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrderForEditResponse GetWorkOrderForEdit(GetWorkOrderForEditRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrderListResponse GetWorkOrderList(GetWorkOrderListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrderListInformationResponse GetWorkOrderListInformation(GetWorkOrderListInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public SearchWorkOrderResponse SearchWorkOrder(SearchWorkOrderRequest request)
        {
            throw new NotImplementedException();
        }

        public SearchWorkOrderForTripResponse SearchWorkOrderForTrip(SearchWorkOrderForTripRequest request)
        {
            throw new NotImplementedException();
        }

        public SearchWorkOrdersForBuyResponse SearchWorkOrdersForBuy(SearchWorkOrdersForBuyRequest request)
        {
            throw new NotImplementedException();
        }

        public AutoCompleteSuggestionsResponse GetWorkOrderAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrdersForTripPlanningResponse GetWorkOrdersForTripPlanning(GetWorkOrdersForTripPlanningRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateWorkOrderTripInfoResponse UpdateWorkOrderTripInfo(UpdateWorkOrderTripInfoRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateWorkOrderStatusResponse UpdateWorkOrderStatus(UpdateWorkOrderStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrdersForBuyResponse GetWorkOrdersForBuy(GetWorkOrdersForBuyRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrderQuickForTripResponse GetWorkOrderQuickForTrip(GetWorkOrderQuickForTripRequest request)
        {
            throw new NotImplementedException();
        }

        public GetWorkOrderImagesByWorkOrderIdResponse GetWorkOrderImagesByWorkOrderId(GetWorkOrderImagesByWorkOrderIdRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteWorkOrderImageResponse DeleteWorkOrderImage(DeleteWorkOrderImageRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateWorkOrderAgreementResponse UpdateWorkOrderAgreement(UpdateWorkOrderAgreementRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateWorkOrderTaskByTripResponse UpdateWorkOrderTaskByTrip(UpdateWorkOrderTaskByTripRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetUserWorkOrderCollectionResponse GetUserWorkOrderCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetUserWorkOrderCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.AddWorkOrderTaskImageResponse AddWorkOrderTaskImage(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.AddWorkOrderTaskImageRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageIdCollectionResponse GetWorkOrderTaskImageIdCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageIdCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageResponse GetWorkOrderTaskImage(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder.GetWorkOrderTaskImageRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
