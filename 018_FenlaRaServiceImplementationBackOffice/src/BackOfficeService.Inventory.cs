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
        #region Inventory
        public AutoCompleteSuggestionsResponse GetInventoryAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            throw new NotImplementedException();
        }

        public SearchInventoryResponse SearchInventory(SearchInventoryRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetValidYardsForInventoryResponse GetValidYardsForInventory(GetValidYardsForInventoryRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryListWithoutAdjustmentsResponse GetInventoryListWithoutAdjustments(GetInventoryListWithoutAdjustmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryListItemResponse GetInventoryListItem(GetInventoryListItemRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSuggestedInventoryForAdjustmentResponse GetSuggestedInventoryForAdjustment(GetSuggestedInventoryForAdjustmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryItemResponse SaveInventoryItem(SaveInventoryItemRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryAdjustmentResponse GetInventoryAdjustment(GetInventoryAdjustmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryAdjustmentsResponse GetInventoryAdjustments(GetInventoryAdjustmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryAdjustmentListResponse GetInventoryAdjustmentList(GetInventoryAdjustmentListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetGroupInventoryAdjustmentsResponse GetGroupInventoryAdjustments(GetGroupInventoryAdjustmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryItemAdjustedDateInfoResponse GetInventoryItemAdjustedDateInfo(GetInventoryItemAdjustedDateInfoRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryAdjustmentsResponse SaveInventoryAdjustments(SaveInventoryAdjustmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public RecalculateStaticInventoryResponse RecalculateStaticInventory(RecalculateStaticInventoryRequest request)
        {
            throw new NotImplementedException();
        }

        public CanDeleteInventoryCommodityResponse CanDeleteInventoryCommodity(CanDeleteInventoryCommodityRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteInventoryCommodityResponse DeleteInventoryCommodity(DeleteInventoryCommodityRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteAllInventoryChildCommoditiesResponse DeleteAllInventoryChildCommodities(DeleteAllInventoryChildCommoditiesRequest request)
        {
            throw new NotImplementedException();
        }

        public LoadChildCommoditiesResponse LoadChildCommodities(LoadChildCommoditiesRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryAdjustmentFromLineItemResponse SaveInventoryAdjustmentFromLineItem(SaveInventoryAdjustmentFromLineItemRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryAdjustmentFromShippingItemResponse SaveInventoryAdjustmentFromShippingItem(SaveInventoryAdjustmentFromShippingItemRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryAdjustmentFromTransferItemResponse SaveInventoryAdjustmentFromTransferItem(SaveInventoryAdjustmentFromTransferItemRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryNegativesResponse GetInventoryNegatives(GetInventoryNegativesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryAdjustmentStatusResponse GetInventoryAdjustmentStatus(GetInventoryAdjustmentStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveRollInventoryMonthResponse SaveRollInventoryMonth(SaveRollInventoryMonthRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryStatusResponse GetInventoryStatus(GetInventoryStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryDisplayResponse SaveInventoryDisplay(SaveInventoryDisplayRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
