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
        #region Dispatch Mobility Methods
        public GetMobileDispatchInformationResponse GetMobileDispatchInformation(GetMobileDispatchInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileTripResponse GetMobileTrip(GetMobileTripRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileTaskResponse GetMobileTask(GetMobileTaskRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileWorkOrderResponse GetMobileWorkOrder(GetMobileWorkOrderRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileContainersResponse GetMobileContainers(GetMobileContainersRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileCustomerAddressesResponse GetMobileCustomerAddresses(GetMobileCustomerAddressesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileYardLocationsResponse GetMobileYardLocations(GetMobileYardLocationsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileCustomerPhysicalAddressResponse GetMobileCustomerPhysicalAddress(GetMobileCustomerPhysicalAddressRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateMobileDispatchTaskResponse UpdateMobileDispatchTask(UpdateMobileDispatchTaskRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateMobileDispatchContainerXLinkResponse UpdateMobileDispatchContainerXLink(UpdateMobileDispatchContainerXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public ApiGetDispatchTaskContainersResponse ApiGetDispatchTaskContainers(ApiGetDispatchTaskContainersRequest request)
        {
            throw new NotImplementedException();
        }

        public ApiGetDispatchContainerResponse ApiGetDispatchContainer(ApiGetDispatchContainerRequest request)
        {
            throw new NotImplementedException();
        }

        public ApiGetDispatchContainersByLocationIdResponse ApiGetDispatchContainersByLocationId(ApiGetDispatchContainersByLocationIdRequest request)
        {
            throw new NotImplementedException();
        }

        public ApiGetDispatchWorkOrderResponse ApiGetDispatchWorkOrder(ApiGetDispatchWorkOrderRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
