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
        #region Dispatch View Controller
        public GetCustomerDispatchMenuInfoResponse GetCustomerDispatchMenuInfo(GetCustomerDispatchMenuInfoRequest request)
        {
            return Run(request, context =>
            {
                var addressIds = context.CustomerAddresses.Where(a => a.CustomerId == request.CustomerId).Select(a => a.Id).ToList();
                var finished = context.DispatchWorkOrders.Where(w => w.CustomerId == request.CustomerId && w.DispatchTrip != null && w.DispatchTrip.IsCompleted)
                    .OrderByDescending(w => w.DispatchTrip.EndDate).FirstOrDefault();
                var today = DateTime.Today;
                var next = context.DispatchWorkOrders.Where(w => w.CustomerId == request.CustomerId && w.WorkOrderDate >= today && (w.DispatchTrip == null || !w.DispatchTrip.IsCompleted))
                    .OrderBy(w => w.WorkOrderDate).Select(w => (DateTime?)w.WorkOrderDate).FirstOrDefault();
                return new GetCustomerDispatchMenuInfoResponse
                {
                    Info = new GetCustomerDispatchMenuInformation
                    {
                        CustomerId = request.CustomerId, LocationsCount = addressIds.Count,
                        ContainersOnSiteCount = context.DispatchContainers.Count(c => addressIds.Contains(c.LocationId)),
                        LastServiceDate = finished != null ? finished.DispatchTrip.EndDate : null,
                        LastLocationServiced = finished != null ? DispatchAddressLine(finished.CustomerAddress) : string.Empty,
                        NextServiceScheduled = next
                    },
                    Success = true
                };
            });
        }
        #endregion
    }
}
