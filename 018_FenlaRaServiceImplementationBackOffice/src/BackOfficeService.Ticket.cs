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
        #region Ticket
        public GetTicketListResponse GetTicketListByCustomer(GetTicketListByCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketPayListByCustomerResponse GetTicketPayListByCustomer(GetTicketPayListByCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketListResponse GetTicketList(GetTicketListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketExtendedListResponse GetTicketExtendedList(GetTicketExtendedListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketResponse GetTicket(GetTicketRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCommodityPricingResponse GetCommodityPricing(GetCommodityPricingRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTicketHeadResponse SaveTicketHead(SaveTicketHeadRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTicketItemResponse SaveTicketItem(SaveTicketItemRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTicketPayToResponse SaveTicketPayTo(SaveTicketPayToRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketHeadResponse GetTicketHead(GetTicketHeadRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReceiptDataResponse GetReceiptData(GetReceiptDataRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketCustomerInfoResponse GetTicketCustomerInfo(GetTicketCustomerInfoRequest request)
        {
            throw new NotImplementedException();
        }

        public GetHoldDescriptionsResponse GetHoldDescriptions(GetHoldDescriptionsRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveHoldDescriptionsResponse SaveHoldDescriptions(SaveHoldDescriptionsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetHeldTicketsByCustomerResponse GetHeldTicketsByCustomer(GetHeldTicketsByCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckCustomerHeldTicketsResponse CheckCustomerHeldTickets(CheckCustomerHeldTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketLinesForViewerResponse GetTicketLinesForViewer(GetTicketLinesForViewerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketLinesForRewardResponse GetTicketLinesForReward(GetTicketLinesForRewardRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketItemCommoditiesResponse GetTicketItemCommodities(GetTicketItemCommoditiesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReceiptNumberAndCustomerNameResponse GetReceiptNumberAndCustomerName(GetReceiptNumberAndCustomerNameRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTransportTypesResponse GetTransportTypes(GetTransportTypesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsByDeliveryVehicleResponse GetTicketsByDeliveryVehicle(GetTicketsByDeliveryVehicleRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketWithReceiptsResponse GetTicketWithReceipts(GetTicketWithReceiptsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketHeaderByTicketNumberResponse GetTicketHeaderByTicketNumber(GetTicketHeaderByTicketNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMostRecentTicketIdResponse GetMostRecentTicketId(GetMostRecentTicketIdRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketTotalAmountDueResponse GetTicketTotalAmountDue(GetTicketTotalAmountDueRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsByCommodityResponse GetTicketsByCommodity(GetTicketsByCommodityRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAllLockedTicetsResponse GetAllLockedTicets(GetAllLockedTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckTicketItemRelatedPackResponse CheckTicketItemRelatedPack(CheckTicketItemRelatedPackRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketItemsRewardLevelResponse GetTicketItemsRewardLevel(GetTicketItemsRewardLevelRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketItemRewardDataResponse GetTicketItemRewardData(GetTicketItemRewardDataRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReceiptNumberResponse GetReceiptNumber(GetReceiptNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetRelatedTicketsResponse GetRelatedTickets(GetRelatedTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetRelatedTicketsResponse GetAdvanceTickets(GetRelatedTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidRelatedTicketsResponse VoidRelatedTickets(VoidRelatedTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketItemLogsByDateRangeResponse GetTicketItemLogsByDateRange(GetTicketItemLogsByDateRangeRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketItemsByIdListResponse GetTicketItemsByIdList(GetTicketItemsByIdListRequest request)
        {
            throw new NotImplementedException();
        }

        public CreateTicketItemLogResponse CreateTicketItemLog(CreateTicketItemLogRequest request)
        {
            throw new NotImplementedException();
        }

        public GetDefaultTicketItemsResponse GetDefaultTicketItems(GetDefaultTicketItemsRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadCurrencyResponse UpdateTicketHeadCurrency(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadCurrencyRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateTicketHeadPayToResponse UpdateTicketHeadPayTo(UpdateTicketHeadPayToRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsResponse GetBasicTicketHeadWithTicketItems(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetCustomerTicketsResponse GetCustomerTickets(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetCustomerTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public AddTicketHeadClosedLogResponse AddTicketHeadClosedLog(AddTicketHeadClosedLogRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketCollectionResponse GetTicketCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomersByTicketsResponse GetCustomersByTickets(GetCustomersByTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketListResponse GetTicketsByCustomers(GetTicketsByCustomersRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateTicketAdvanceIdResponse UpdateTicketAdvanceId(UpdateTicketAdvanceIdRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketItemCollectionResponse GetTicketItemCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketItemCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeResponse GetTicketsWithValidationStatusByDateRange( FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketByIdResponse GetTicketById(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketByIdRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadVehicleResponse UpdateTicketHeadVehicle(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadVehicleRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsByVehicleIdentificationNumberSearchResponse GetTicketsByVehicleIdentificationNumberSearch(GetTicketsByVehicleIdentificationNumberSearchRequest request)
        {
            throw new NotImplementedException();
        }

        public UnvoidTicketResponse UnvoidTicket(UnvoidTicketRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Ticket Methods
        public LockTicketResponse LockTicket(LockTicketRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckTicketLockResponse CheckTicketLock(CheckTicketLockRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockTicketsResponse UnlockTickets(UnlockTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockAllTicketsResponse UnlockAllTickets(UnlockAllTicketsRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockItemsByUserResponse UnlockTicketsByUser(UnlockItemsByUserRequest request)
        {
            throw new NotImplementedException();
        }

        public GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCurrentNumberResponse GetCurrentNumber(GetCurrentNumberRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
