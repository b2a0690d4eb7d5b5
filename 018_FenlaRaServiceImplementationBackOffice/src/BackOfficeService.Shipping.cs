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
        #region Shipping
        public SaveInvoiceResponse SaveInvoice(SaveInvoiceRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInvoiceIsPaidResponse SaveInvoiceIsPaid(SaveInvoiceIsPaidRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInvoiceResponse GetInvoice(GetInvoiceRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractsByDocumentNumberResponse GetContractsByDocumentNumber(GetContractsByDocumentNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractByInventoryResponse GetContractByInventory(GetContractByInventoryRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentExtendedListResponse GetShipmentExtendedList(GetShipmentExtendedListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentByShipmentNumberResponse GetShipmentByShipmentNumber(GetShipmentByShipmentNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentLinesForViewerResponse GetShipmentLinesForViewer(GetShipmentLinesForViewerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSearchContractsResponse GetSearchContracts(GetSearchContractsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSearchShipmentsResponse GetSearchShipments(GetSearchShipmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackListsByShipmentResponse GetPackListsByShipment(GetPackListsByShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public CopyContractResponse CopyContract(CopyContractRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentForEditResponse GetShipmentForEdit(GetShipmentForEditRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveSpotContractResponse SaveSpotContract(SaveSpotContractRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidSpotContractResponse VoidSpotContract(VoidSpotContractRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateContractHeadResponse UpdateContractHead(UpdateContractHeadRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferSentItemResponse SaveTransferSentItem(SaveTransferSentItemRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferReceivedResponse SaveTransferReceived(SaveTransferReceivedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSentTransfersForReceivedResponse GetSentTransfersForReceived(GetSentTransfersForReceivedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTransferSentResponse GetTransferSent(GetTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTransferPackingListResponse GetTransferPackingList(GetTransferPackingListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPacksByInventoryItemResponse GetPacksByInventoryItem(GetPacksByInventoryItemRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidTransferSentResponse VoidTransferSent(VoidTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetExistingTransferReceivablesResponse GetExistingTransferReceivables(GetExistingTransferReceivablesRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckTransfersResponse CheckTransfers(CheckTransfersRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferSentHeadResponse SaveTransferSentHead(SaveTransferSentHeadRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractFromShipmentResponse GetContractFromShipment(GetContractFromShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractForShipmentInfoResponse GetContractForShipmentInfo(GetContractForShipmentInfoRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentsByBookingResponse GetShipmentsByBooking(GetShipmentsByBookingRequest request)
        {
            throw new NotImplementedException();
        }

        public SetPackListStatusResponse SetPackListStatus(SetPackListStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentsByContainerResponse GetShipmentsByContainer(GetShipmentsByContainerRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentContainerResponse UpdateShipmentContainer(UpdateShipmentContainerRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentPictureReviewResponse UpdateShipmentPictureReview(UpdateShipmentPictureReviewRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentFetchStatusResponse UpdateShipmentFetchStatus(UpdateShipmentFetchStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public CreateInvoiceFromShipmentsResponse CreateInvoiceFromShipments(CreateInvoiceFromShipmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckPackListInvoiceStatusResponse CheckPackListInvoiceStatus(CheckPackListInvoiceStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public SetContractAutoSendEmailResponse SetContractAutoSendEmail(SetContractAutoSendEmailRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateTransferPackListByItemResponse UpdateTransferPackListByItem(UpdateTransferPackListByItemRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RemoveTransferPackListItemsByTransferSentItemIdResponse RemoveTransferPackListItemsByTransferSentItemId(FenlaRa.Service.Contracts.BackOffice.Information.RemoveTransferPackListItemsByTransferSentItemIdRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.GetTransferSentItemsResponse GetTransferSentItems(FenlaRa.Service.Contracts.BackOffice.Information.GetTransferSentItemsRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemResponse RejectTransferSentItem(FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemRequest request)
        {
            throw new NotImplementedException();
        }

        public ChangeShipmentContractResponse ChangeShipmentContract(ChangeShipmentContractRequest request)
        {
            throw new NotImplementedException();
        }

        public ChangeShipmentItemsContractItemsResponse ChangeShipmentItemsContractItems(ChangeShipmentItemsContractItemsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCommodityForLooseShipmentResponse GetCommodityForLooseShipment(GetCommodityForLooseShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveContractItemResponse SaveContractItem(SaveContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractItemShippedAmountsResponse GetContractItemShippedAmounts(GetContractItemShippedAmountsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsAssignableToShipmentResponse GetTicketsAssignableToShipment(GetTicketsAssignableToShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public AddShipmentHeadTicketHeadXLinkResponse AddShipmentHeadTicketHeadXLink(AddShipmentHeadTicketHeadXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteShipmentHeadTicketHeadXLinkResponse DeleteShipmentHeadTicketHeadXLink(DeleteShipmentHeadTicketHeadXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsAssociatedWithShipmentResponse GetTicketsAssociatedWithShipment(GetTicketsAssociatedWithShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentHeadFreightCostResponse UpdateShipmentHeadFreightCost(UpdateShipmentHeadFreightCostRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractItemResponse GetContractItem(GetContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckPackListOnShipmentResponse CheckPackListOnShipment(CheckPackListOnShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileContractsResponse GetMobileContracts(GetMobileContractsRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveMobilePackListResponse SaveMobilePackList(SaveMobilePackListRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveMobilePacksByTagResponse SaveMobilePacksByTag(SaveMobilePacksByTagRequest request)
        {
            throw new NotImplementedException();
        }

        public GetHeldShipmentCountResponse GetHeldShipmentCount(GetHeldShipmentCountRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryForShippingMenuResponse GetInventoryForShippingMenu(GetInventoryForShippingMenuRequest request)
        {
            throw new NotImplementedException();
        }

        public AddPackToContractItemResponse AddPackToContractItem(AddPackToContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public AddPackToContractItemResponse AddPackAsAdditionalContractItem(AddPackToContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public AddPackToPackingListResponse AddPackToPackingList(AddPackToPackingListRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidContractItemResponse VoidContractItem(VoidContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public RemovePackFromPackListResponse RemovePackFromPackList(RemovePackFromPackListRequest request)
        {
            throw new NotImplementedException();
        }

        public AddEmtpyPackListToShipmentResponse AddEmptyPackListToShipment(AddEmtpyPackListToShipmentRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
