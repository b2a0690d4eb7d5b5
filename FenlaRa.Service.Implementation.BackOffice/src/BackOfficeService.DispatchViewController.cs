/*
 * Builds the dispatch summary for one customer. It gives the number of service addresses, the
 * containers placed at those addresses, and the end date and address of the latest completed trip.
 * It also gives the earliest work order dated today or later whose trip is missing or not yet
 * completed.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Dispatch View Controller
        public GetCustomerDispatchMenuInfoResponse GetCustomerDispatchMenuInfo(GetCustomerDispatchMenuInfoRequest request)
        {
            return Run(request, context =>
            {
                // The address Ids are loaded into a list so the container count below can filter
                // by them.
                var addressIds = context.CustomerAddresses.Where(a => a.CustomerId == request.CustomerId).Select(a => a.Id).ToList();
                // Only work orders whose trip is completed are considered; the one whose trip
                // ended last gives the last service.
                var finished = context.DispatchWorkOrders.Where(w => w.CustomerId == request.CustomerId && w.DispatchTrip != null && w.DispatchTrip.IsCompleted)
                    .OrderByDescending(w => w.DispatchTrip.EndDate).FirstOrDefault();
                var today = DateTime.Today;
                // The cast to DateTime? makes FirstOrDefault return null rather than MinValue when
                // nothing is scheduled.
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
