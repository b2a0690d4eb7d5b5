/*
 * Gathers what the mobile dispatch client and its API read: a driver's open trips with their tasks
 * and work orders plus reference lists, as well as single trips, tasks, work orders, containers,
 * addresses and yard locations. MobileTripOf calls MobileTaskOf for each task and
 * MobileWorkOrderOf for each work order. GetMobileDispatchInformation then reads the built trips
 * to decide which customer addresses and customers to send. Three endpoints return success without
 * touching data.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.Mobile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Dispatch Mobility Methods
        /// <summary>
        /// The driver is looked up first because the driver's yard scopes most of the lists built
        /// below.
        /// </summary>
        public GetMobileDispatchInformationResponse GetMobileDispatchInformation(GetMobileDispatchInformationRequest request)
        {
            return Run(request, context =>
            {
                var driver = context.Drivers.FirstOrDefault(d => d.Id == request.DriverId);
                if (driver == null) return new GetMobileDispatchInformationResponse { FailureInformation = "Driver not found" };
                // Open trips are those not completed and neither cancelled nor merged, ordered by
                // begin date. ToList runs the query before MobileTripOf, which needs the context
                // and plain C# calls.
                var trips = context.DispatchTrips.Where(t => t.DriverId == driver.Id && !t.IsCompleted && t.TripStatus != (int)TripStatus.Cancelled && t.TripStatus != (int)TripStatus.Merged)
                    .OrderBy(t => t.BeginDate).ToList().Select(t => MobileTripOf(context, t)).ToList();
                // Work order ids come from the trips just built, so addresses and customers follow
                // what the driver is sent.
                var workOrderIds = trips.SelectMany(t => t.WorkOrders).Select(w => w.Id).ToList();
                // Only work orders that have an address contribute, and Distinct sends each shared
                // address once.
                var addressIds = context.DispatchWorkOrders.Where(w => workOrderIds.Contains(w.Id) && w.CustomerAddressId != null).Select(w => w.CustomerAddressId.Value).Distinct().ToList();
                // Customer ids are read from the converted work orders, so the Customers list
                // holds only customers on the driver's open trips.
                var customerIds = trips.SelectMany(t => t.WorkOrders).Select(w => w.CustomerId).Distinct().ToList();
                // Containers, yard locations, commodities and trucks come from the driver's yard
                // only and skip disabled rows. Containers pass through DispatchContainerInfoOf
                // before being mapped into the mobile type. Task types are sent whole in Sequence
                // order, task functions only when enabled and ordered by name, and container types
                // whole.
                var info = new MobileDispatchInformation
                {
                    Trips = trips,
                    Containers = context.DispatchContainers.Where(c => !c.IsDisabled && c.OriginatingYardId == driver.YardId).OrderBy(c => c.DispatchContainerNumber).ToList()
                        .Select(c => { var container = new MobileDispatchContainerInformation(); Mapper.Map(DispatchContainerInfoOf(c), container); return container; }).ToList(),
                    YardLocations = MobileYardLocationsOf(context.YardLocations.Where(y => y.YardId == driver.YardId && !y.IsDisabled)),
                    CustomerAddresses = MobileCustomerAddressesOf(context, addressIds),
                    Commodities = context.Commodities.Where(c => c.YardId == driver.YardId && !c.IsDisabled).OrderBy(c => c.Code).ToList()
                        .Select(c => { var commodity = new CommodityInformation(); Mapper.Map(c, commodity); return commodity; }).ToList(),
                    Trucks = TruckListOf(context.Trucks.Where(t => !t.IsDisabled && t.OriginatingYardId == driver.YardId)),
                    Customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToList().Select(c => { var customer = new BasicCustomerInformation(); Mapper.Map(c, customer); return customer; }).ToList(),
                    TaskTypes = context.DispatchTaskTypes.OrderBy(t => t.Sequence).ToList().Select(t => { var type = new DispatchTaskTypeInformation(); Mapper.Map(t, type); return type; }).ToList(),
                    TaskFunctions = DispatchTaskFunctionsOf(context, context.DispatchTaskTypeFunctions.Where(f => !f.IsDisabled).OrderBy(f => f.Name).ToList()),
                    ContainerTypes = ContainerTypesOf(context, context.DispatchContainerTypes.OrderBy(c => c.Type).ToList())
                };
                return new GetMobileDispatchInformationResponse { MobileDispatchInformation = info, Success = true };
            });
        }

        /// <summary>
        /// Returns one trip in the same shape GetMobileDispatchInformation uses, but without the
        /// open-trip filter, so a completed or cancelled trip is still returned.
        /// </summary>
        public GetMobileTripResponse GetMobileTrip(GetMobileTripRequest request)
        {
            return Run(request, context =>
            {
                var trip = context.DispatchTrips.FirstOrDefault(t => t.Id == request.TripId);
                if (trip == null) return new GetMobileTripResponse { FailureInformation = "Trip not found" };
                return new GetMobileTripResponse { MobileDispatchTripInformation = MobileTripOf(context, trip), Success = true };
            });
        }

        public GetMobileTaskResponse GetMobileTask(GetMobileTaskRequest request)
        {
            return Run(request, context =>
            {
                var task = context.DispatchTasks.FirstOrDefault(t => t.Id == request.TaskId);
                if (task == null) return new GetMobileTaskResponse { FailureInformation = "Task not found" };
                return new GetMobileTaskResponse { MobileDispatchTaskInformation = MobileTaskOf(context, task), Success = true };
            });
        }

        public GetMobileWorkOrderResponse GetMobileWorkOrder(GetMobileWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                var workOrder = context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.WorkOrderId);
                if (workOrder == null) return new GetMobileWorkOrderResponse { FailureInformation = "Work order not found" };
                // Uses the same work order conversion as ApiGetDispatchWorkOrder.
                return new GetMobileWorkOrderResponse { MobileWorkOrderInformation = MobileWorkOrderOf(workOrder), Success = true };
            });
        }

        public GetMobileContainersResponse GetMobileContainers(GetMobileContainersRequest request)
        {
            // Returns every container that is not disabled, across all yards, ordered by number.
            return Run(request, context => new GetMobileContainersResponse
            {
                DispatchContainerInformationList = context.DispatchContainers.Where(c => !c.IsDisabled).OrderBy(c => c.DispatchContainerNumber).ToList().Select(DispatchContainerInfoOf).ToList(), Success = true
            });
        }

        public GetMobileCustomerAddressesResponse GetMobileCustomerAddresses(GetMobileCustomerAddressesRequest request)
        {
            // A null id list becomes empty and yields no addresses.
            return Run(request, context => new GetMobileCustomerAddressesResponse { CustomerAddressInformationList = MobileCustomerAddressesOf(context, request.CustomerAddressIdList ?? new List<Guid>()), Success = true });
        }

        public GetMobileYardLocationsResponse GetMobileYardLocations(GetMobileYardLocationsRequest request)
        {
            return Run(request, context =>
            {
                // A null yard list becomes empty, so no locations are returned; disabled locations
                // are always left out.
                var yardIds = request.YardIdList ?? new List<Guid>();
                return new GetMobileYardLocationsResponse { YardLocationInformationList = MobileYardLocationsOf(context.YardLocations.Where(y => yardIds.Contains(y.YardId) && !y.IsDisabled)), Success = true };
            });
        }

        public GetMobileCustomerPhysicalAddressResponse GetMobileCustomerPhysicalAddress(GetMobileCustomerPhysicalAddressRequest request)
        {
            // The request names no customer and the response carries no address: there is nothing to look up.
            return Run(request, context => new GetMobileCustomerPhysicalAddressResponse { Success = true });
        }

        public UpdateMobileDispatchTaskResponse UpdateMobileDispatchTask(UpdateMobileDispatchTaskRequest request)
        {
            // The request carries no task: the mobile client updates a task through ApiUpdateDispatchTaskDetails.
            return Run(request, context => new UpdateMobileDispatchTaskResponse { Success = true });
        }

        public UpdateMobileDispatchContainerXLinkResponse UpdateMobileDispatchContainerXLink(UpdateMobileDispatchContainerXLinkRequest request)
        {
            // The request carries no link: containers are put on a task through SaveTask.
            return Run(request, context => new UpdateMobileDispatchContainerXLinkResponse { Success = true });
        }

        public ApiGetDispatchTaskContainersResponse ApiGetDispatchTaskContainers(ApiGetDispatchTaskContainersRequest request)
        {
            // Reads containers through the task's link rows, so each link yields its container,
            // ordered by number.
            return Run(request, context => new ApiGetDispatchTaskContainersResponse
            {
                DispatchContainers = context.DispatchTaskContainerXLinks.Where(x => x.DispatchTaskId == request.DispatchTaskId).Select(x => x.DispatchContainer).OrderBy(c => c.DispatchContainerNumber).ToList()
                    .Select(DispatchContainerInfoOf).ToList(), Success = true
            });
        }

        public ApiGetDispatchContainerResponse ApiGetDispatchContainer(ApiGetDispatchContainerRequest request)
        {
            return Run(request, context =>
            {
                var container = context.DispatchContainers.FirstOrDefault(c => c.Id == request.DispatchContainerId);
                if (container == null) return new ApiGetDispatchContainerResponse { FailureInformation = "Container not found" };
                return new ApiGetDispatchContainerResponse { DispatchContainer = DispatchContainerInfoOf(container), Success = true };
            });
        }

        public ApiGetDispatchContainersByLocationIdResponse ApiGetDispatchContainersByLocationId(ApiGetDispatchContainersByLocationIdRequest request)
        {
            // Only enabled containers currently at the location are returned.
            return Run(request, context => new ApiGetDispatchContainersByLocationIdResponse
            {
                DispatchContainers = context.DispatchContainers.Where(c => c.LocationId == request.LocationId && !c.IsDisabled).OrderBy(c => c.DispatchContainerNumber).ToList().Select(DispatchContainerInfoOf).ToList(), Success = true
            });
        }

        public ApiGetDispatchWorkOrderResponse ApiGetDispatchWorkOrder(ApiGetDispatchWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                // A non-empty work order id wins. Otherwise the work order is reached through the
                // task, which gives null and a failure when the task is missing or has no work
                // order.
                var workOrder = request.DispatchWorkOrderId != Guid.Empty
                    ? context.DispatchWorkOrders.FirstOrDefault(w => w.Id == request.DispatchWorkOrderId)
                    : context.DispatchTasks.Where(t => t.Id == request.DispatchTaskId).Select(t => t.DispatchWorkOrder).FirstOrDefault();
                if (workOrder == null) return new ApiGetDispatchWorkOrderResponse { FailureInformation = "Work order not found" };
                return new ApiGetDispatchWorkOrderResponse { DispatchWorkOrder = MobileWorkOrderOf(workOrder), Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Builds the mobile view of a trip, with tasks in sequence order and work orders in work
        /// order number order.
        /// </summary>
        private static MobileDispatchTripInformation MobileTripOf(FenlaRaEntities context, DispatchTrip trip)
        {
            var info = new MobileDispatchTripInformation();
            Mapper.Map(trip, info);
            // Missing driver or truck ids are sent as Guid.Empty rather than null.
            info.DriverId = trip.DriverId ?? Guid.Empty;
            info.TruckId = trip.TruckId ?? Guid.Empty;
            info.CreatedBy = trip.User != null ? trip.User.UserName : string.Empty;
            info.Tasks = trip.DispatchTasks.OrderBy(t => t.Sequence).Select(t => MobileTaskOf(context, t)).ToList();
            info.WorkOrders = trip.DispatchWorkOrders.OrderBy(w => w.WorkOrderNumber).Select(MobileWorkOrderOf).ToList();
            // The destination shown for the trip is the to-location of the highest-sequence task;
            // a trip with no tasks gets an empty description.
            var last = trip.DispatchTasks.OrderByDescending(t => t.Sequence).FirstOrDefault();
            info.ToDescription = last != null ? DispatchLocationName(context, last.ToLocationId) : string.Empty;
            return info;
        }

        /// <summary>
        /// Starts from the full task information built by DispatchTaskInfoOf, then adds the mobile
        /// link list and the customer name.
        /// </summary>
        private static MobileDispatchTaskInformation MobileTaskOf(FenlaRaEntities context, DispatchTask task)
        {
            var info = new MobileDispatchTaskInformation();
            // ContainerXLinks is excluded from mapping because the mobile type gets its own link
            // objects, built below, which carry UserDispatchContainerNumber instead of the
            // container itself.
            Mapper.Map(DispatchTaskInfoOf(context, task), info, new MappingOptions { ExcludedFields = new List<string> { "ContainerXLinks" } });
            info.ContainerXLinks = task.DispatchTaskContainerXLinks.Select(x => new MobileDispatchTaskContainerXLinkInformation
            {
                Id = x.Id, DispatchTaskId = x.DispatchTaskId, ContainerId = x.ContainerId, Container = x.DispatchContainer != null ? x.DispatchContainer.UserDispatchContainerNumber : string.Empty
            }).ToList();
            // The customer name needs both a work order and its customer; otherwise it is empty.
            info.Customer = task.DispatchWorkOrder != null && task.DispatchWorkOrder.Customer != null ? DispatchCustomerName(task.DispatchWorkOrder.Customer) : string.Empty;
            return info;
        }

        /// <summary>
        /// Maps the work order and fills in the creator's user name, the commodity's yard and the
        /// container number, each empty or null when the related record is missing.
        /// </summary>
        private static MobileWorkOrderInformation MobileWorkOrderOf(DispatchWorkOrder workOrder)
        {
            var info = new MobileWorkOrderInformation();
            Mapper.Map(workOrder, info);
            info.CreatedBy = workOrder.User != null ? workOrder.User.UserName : string.Empty;
            info.CommodityYardId = workOrder.Commodity != null ? workOrder.Commodity.YardId : null;
            info.DispatchContainer = workOrder.DispatchContainer != null ? workOrder.DispatchContainer.UserDispatchContainerNumber : string.Empty;
            return info;
        }

        /// <summary>
        /// Orders by description in the query, then maps each row in memory.
        /// </summary>
        private static List<YardLocationInformation> MobileYardLocationsOf(IQueryable<YardLocation> locations)
        {
            return locations.OrderBy(y => y.Description).ToList().Select(y => { var info = new YardLocationInformation(); Mapper.Map(y, info); return info; }).ToList();
        }

        /// <summary>
        /// Reads only the addresses whose ids are listed; ids with no matching address yield
        /// nothing.
        /// </summary>
        private static List<CustomerAddressInformation> MobileCustomerAddressesOf(FenlaRaEntities context, List<Guid> addressIds)
        {
            return context.CustomerAddresses.Where(a => addressIds.Contains(a.Id)).ToList().Select(a =>
            {
                var info = new CustomerAddressInformation();
                Mapper.Map(a, info);
                // Missing coordinates become 0 rather than null.
                info.Latitude = a.Latitude ?? 0;
                info.Longitude = a.Longitude ?? 0;
                info.CustomerNumber = a.Customer != null ? a.Customer.CustomerNumber : string.Empty;
                info.CustomerName = a.Customer != null ? DispatchCustomerName(a.Customer) : string.Empty;
                // The address type is the code of the linked user-defined list value, or empty
                // when none is linked.
                info.AddressType = a.UserDefinedListValue != null ? a.UserDefinedListValue.CodeValue : string.Empty;
                return info;
            }).ToList();
        }
    }
}
