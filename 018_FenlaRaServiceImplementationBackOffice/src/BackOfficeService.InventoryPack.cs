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
        #region InventoryPack
        public SavePackResponse SavePack(SavePackRequest request)
        {
            throw new NotImplementedException();
        }

        public SavePacksResponse SavePacks(SavePacksRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackResponse GetPack(GetPackRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobilePackByTagResponse GetMobilePackByTag(GetMobilePackByTagRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackByTagNumberResponse GetPackByTagNumber(GetPackByTagNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackBySearchStringResponse GetPackBySearchString(GetPackBySearchStringRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackListResponse GetPackList(GetPackListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPacksByInventoryIdResponse GetPacksByInventoryId(GetPacksByInventoryIdRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryQuickFromCommodityResponse GetInventoryQuickFromCommodity(GetInventoryQuickFromCommodityRequest request)
        {
            throw new NotImplementedException();
        }

        public UnVoidPackResponse UnVoidPack(UnVoidPackRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidPackResponse VoidPack(VoidPackRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryMonthsByYardResponse GetInventoryMonthsByYard(GetInventoryMonthsByYardRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPacksByInventoryIdAndMonthResponse GetPacksByInventoryIdAndMonth(GetPacksByInventoryIdAndMonthRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSuggestedInventoryForTransferResponse GetSuggestedInventoryForTransfer(GetSuggestedInventoryForTransferRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryAdjustmentFromTransferReceivableResponse SaveInventoryAdjustmentFromTransferReceivable(SaveInventoryAdjustmentFromTransferReceivableRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCurrentInventoryMonthsResponse GetCurrentInventoryMonths(GetCurrentInventoryMonthsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryForPriceOnlyResponse GetInventoryForPriceOnly(GetInventoryForPriceOnlyRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackLinesForViewerResponse GetPackLinesForViewer(GetPackLinesForViewerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetYardTransfersByStatusResponse GetYardTransfersByStatus(GetYardTransfersByStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryListByIdsResponse GetInventoryListByIds(GetInventoryListByIdsRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInventoryPricesResponse SaveInventoryPrices(SaveInventoryPricesRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckInventoryTolerancesResponse CheckInventoryTolerances(CheckInventoryTolerancesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetLatestInventoryMonthByYardResponse GetLatestInventoryMonthByYard(GetLatestInventoryMonthByYardRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryBeginningMonthAdjustmentResponse GetInventoryBeginningMonthAdjustment(GetInventoryBeginningMonthAdjustmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetFirstInventoryAdjustmentResponse GetFirstInventoryAdjustment(GetFirstInventoryAdjustmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPreviousInventoryAdjustmentResponse GetPreviousInventoryAdjustment(GetPreviousInventoryAdjustmentRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveAdjustmentFromPackResponse SaveAdjustmentFromPack(SaveAdjustmentFromPackRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBasicInventoryByYardResponse GetBasicInventoryByYard(GetBasicInventoryByYardRequest request)
        {
            throw new NotImplementedException();
        }

        public RecalculateInventoryByIdResponse RecalculateInventoryById(RecalculateInventoryByIdRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdatePackBoughtFromCustomerResponse UpdatePackBoughtFromCustomer(UpdatePackBoughtFromCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPacksByPackStatusResponse GetPacksByPackStatus(GetPacksByPackStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public LockPackResponse LockPack(LockPackRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckPackLockResponse CheckPackLock(CheckPackLockRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockPackResponse UnlockPack(UnlockPackRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockAllPacksResponse UnlockAllPacks(UnlockAllPacksRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAllLockedPacksResponse GetAllLockedPacks(GetAllLockedPacksRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
