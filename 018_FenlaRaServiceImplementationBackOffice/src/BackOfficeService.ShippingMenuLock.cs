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
        #region ShippingMenu Lock Methods
        public LockShipmentResponse LockShipment(LockShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckShipmentLockResponse CheckShipmentLock(CheckShipmentLockRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockShipmentResponse UnlockShipment(UnlockShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockAllShipmentsResponse UnlockAllShipments(UnlockAllShipmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAllLockedShipmentsResponse GetAllLockedShipments(GetAllLockedShipmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockItemsByUserResponse UnlockShipmentsByUser(UnlockItemsByUserRequest request)
        {
            throw new NotImplementedException();
        }

        public LockTransferSentResponse LockTransferSent(LockTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckTransferSentLockResponse CheckTransferSentLock(CheckTransferSentLockRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockTransferSentResponse UnlockTransferSent(UnlockTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockAllTransferSentResponse UnlockAllTransferSent(UnlockAllTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockItemsByUserResponse UnlockTransferSentByUser(UnlockItemsByUserRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAllLockedTransferSentResponse GetAllLockedTransferSent(GetAllLockedTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public LockBookingResponse LockBooking(LockBookingRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckBookingLockResponse CheckBookingLock(CheckBookingLockRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockBookingResponse UnlockBooking(UnlockBookingRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockAllBookingsResponse UnlockAllBookings(UnlockAllBookingsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAllLockedBookingsResponse GetAllLockedBookings(GetAllLockedBookingsRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockItemsByUserResponse UnlockBookingsByUser(UnlockItemsByUserRequest request)
        {
            throw new NotImplementedException();
        }

        public LockPackListResponse LockPackList(LockPackListRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckPackListLockResponse CheckPackListLock(CheckPackListLockRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockPackListResponse UnlockPackList(UnlockPackListRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockAllPackListsResponse UnlockAllPackLists(UnlockAllPackListsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAllLockedPackListsResponse GetAllLockedPackLists(GetAllLockedPackListsRequest request)
        {
            throw new NotImplementedException();
        }

        public UnlockItemsByUserResponse UnlockPackListsByUser(UnlockItemsByUserRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
