/*
 * Builds dispatch reports and print data: container lists, histories and status, trucks, mileage,
 * drivers, trips, work orders and service agreements, plus a state sales report over ticket lines.
 * Each public method makes a ReportFilter from the request parameters and runs its query through
 * Run. It usually loads the entities with their related rows into anonymous projections, applies
 * the ReportFilter.In filters on the loaded list, and fills rows of a report-specific type. List
 * reports hand their rows to ReportInformationOf, while print methods return the rows together
 * with filter.NamedValues. The private helpers gather tasks, work orders, agreements and place
 * names into name-to-value dictionaries that ReportSet copies onto rows of any type, so several
 * reports share one loader.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Dispatch Reports
        public ContainerListReportResponse ContainerListReport(ContainerListReportRequest request)
        {
            return Run(request, context =>
            {
                // The dispatch containers of the chosen yards, types and statuses, with their last move.
                var filter = new ReportFilter(request.Parameters);
                // Read once into locals, so the per-row filter below does not go back to the
                // filter's properties for every container.
                var types = filter.ContainerTypes;
                var containers = filter.Containers;
                // Collects the enum values of every option of every container-status parameter. An
                // empty list means no status filter, as the test in the next statement shows.
                var statuses = filter.Parameters.Where(p => p.ParameterType == ReportParameterControlTypes.ContainerStatusList).SelectMany(p => p.ReportParameterOptions.Select(o => o.EnumValue)).ToList();
                // Only the IsDisabled test runs in the database. Yard, type, container and status
                // filters run on the loaded list after ToList, so every enabled container is read
                // first.
                var list = context.DispatchContainers.Where(c => !c.IsDisabled).Select(c => new { Container = c, Type = c.DispatchContainerType, Commodity = c.Commodity, Yard = c.Yard }).ToList()
                    .Where(c => ReportFilter.In(filter.Yards, c.Container.OriginatingYardId) && ReportFilter.In(types, c.Container.DispatchContainerTypeId) && ReportFilter.In(containers, c.Container.Id) && (statuses.Count == 0 || statuses.Contains(c.Container.DispatchContainerStatus))).ToList();
                // Movement logs of all chosen containers are loaded in one query, through Contains
                // on the id list; each row then picks its own newest move from memory.
                var ids = list.Select(c => c.Container.Id).ToList();
                var moves = context.DispatchContainerMovementLogs.Where(m => ids.Contains(m.DispatchContainerId)).ToList();
                var rows = list.OrderBy(c => c.Container.DispatchContainerNumber).Select(c =>
                {
                    var row = ReportRow<ContainerListReportInformation>(c.Container);
                    // The latest EntryDate wins. A container with no moves gets null, which leaves
                    // LastMove empty and Company and CustomerNumber as empty strings.
                    var last = moves.Where(m => m.DispatchContainerId == c.Container.Id).OrderByDescending(m => m.EntryDate).FirstOrDefault();
                    row.ContainerId = c.Container.Id;
                    row.ContainerTypeId = c.Container.DispatchContainerTypeId;
                    // A user-assigned number, when present, replaces the system number as shown
                    // text. This text is also the sort string set below.
                    row.ContainerNumber = !string.IsNullOrEmpty(c.Container.UserDispatchContainerNumber) ? c.Container.UserDispatchContainerNumber : c.Container.DispatchContainerNumber.ToString();
                    row.ContainerType = c.Type != null ? c.Type.Type : string.Empty;
                    row.Commodity = c.Commodity != null ? c.Commodity.PrintDescription : string.Empty;
                    row.Status = ((DispatchContainerStatus)c.Container.DispatchContainerStatus).ToString();
                    row.Yard = c.Yard != null ? c.Yard.YardName : string.Empty;
                    row.LastMove = last != null ? last.EntryDate : null;
                    row.Company = last != null && last.Customer != null ? last.Customer.Company : string.Empty;
                    row.CustomerNumber = last != null && last.Customer != null ? last.Customer.CustomerNumber : string.Empty;
                    // Rows group by container type and sort within the group by the shown number
                    // and the last move date.
                    row.GroupId = c.Container.DispatchContainerTypeId;
                    row.GroupName = row.ContainerType;
                    row.OrderByString = row.ContainerNumber;
                    row.OrderByDate = row.LastMove;
                    return row;
                });
                // rows is still a lazy Select over the sorted list; it is enumerated only when
                // ReportInformationOf walks it.
                return new ContainerListReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public ServiceAgreementReportResponse ServiceAgreementReport(ServiceAgreementReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Service agreements share the loader that PrintServiceAgreement also uses, here
                // filtered by the request's dates, yards and customers.
                var rows = DispatchReportAgreementsOf<ServiceAgreementReportInformation>(context, filter);
                return new ServiceAgreementReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public TruckListReportResponse TruckListReport(TruckListReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var trucks = filter.Trucks;
                var types = filter.TruckTypes;
                var statuses = filter.TruckStatuses;
                // All user-defined list values are loaded keyed by id, so fuel type and status
                // names cost one query in total rather than one per truck.
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                // Disabled trucks are dropped in the database; the yard, truck, type and status
                // filters apply in memory. The status filter compares against the status
                // list-value id.
                var rows = context.Trucks.Where(t => !t.IsDisabled).Select(t => new { Truck = t, Type = t.TruckType, Yard = t.Yard }).ToList()
                    .Where(t => ReportFilter.In(filter.Yards, t.Truck.OriginatingYardId) && ReportFilter.In(trucks, t.Truck.Id) && ReportFilter.In(types, t.Truck.TruckTypeId) && ReportFilter.In(statuses, t.Truck.TruckStatusUdlvId))
                    .OrderBy(t => t.Truck.TruckNumber).Select(t =>
                    {
                        var row = ReportRow<TruckListReportInformation>(t.Truck);
                        UserDefinedListValue value;
                        row.Vin = t.Truck.VehicleIdentificationNumber;
                        row.NextServiceMileage = t.Truck.NextServiceMilage;
                        row.Yard = t.Yard != null ? t.Yard.YardName : string.Empty;
                        row.TruckType = t.Type != null ? t.Type.Type : string.Empty;
                        // TryGetValue leaves FuelType empty both when the truck has no fuel type
                        // id and when the id is not in the dictionary.
                        row.FuelType = t.Truck.FuelTypeUdlvId.HasValue && codes.TryGetValue(t.Truck.FuelTypeUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                        row.Status = t.Truck.TruckStatusUdlvId.HasValue && codes.TryGetValue(t.Truck.TruckStatusUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                        row.GroupId = t.Truck.TruckTypeId;
                        row.GroupName = row.TruckType;
                        row.OrderByString = t.Truck.TruckNumber;
                        // Within a truck type group, rows sort by truck number and next service
                        // date.
                        row.OrderByDate = t.Truck.NextServiceDate;
                        return row;
                    });
                return new TruckListReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public WorkOrderReportResponse WorkOrderReport(WorkOrderReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // byId false selects work orders by WorkOrderDate in the filter's range, with the
                // yard, customer and status filters applied.
                var rows = DispatchReportWorkOrdersOf<WorkOrderReportInformation>(context, filter, false);
                return new WorkOrderReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public ContainerMovementHistoryReportResponse ContainerMovementHistoryReport(ContainerMovementHistoryReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                var containers = filter.Containers;
                // The date range runs in the database, while container and yard filters run in
                // memory. Sorting by container number and then EntryDate lists each container's
                // moves oldest first.
                var moves = context.DispatchContainerMovementLogs.Where(m => m.EntryDate >= start && m.EntryDate <= end).Select(m => new { Move = m, Container = m.DispatchContainer, Customer = m.Customer, Task = m.DispatchTask }).ToList()
                    .Where(m => ReportFilter.In(containers, m.Move.DispatchContainerId) && ReportFilter.In(filter.Yards, m.Container.OriginatingYardId)).OrderBy(m => m.Container.DispatchContainerNumber).ThenBy(m => m.Move.EntryDate).ToList();
                // Ids of work orders and trips reached through the moves' tasks are made distinct,
                // so each is read once in the two dictionary queries below.
                var orderIds = moves.Where(m => m.Task != null).Select(m => m.Task.WorkOrderId).Distinct().ToList();
                var tripIds = moves.Where(m => m.Task != null).Select(m => m.Task.DispatchTripId).Distinct().ToList();
                var orders = context.DispatchWorkOrders.Where(w => orderIds.Contains(w.Id)).ToDictionary(w => w.Id);
                var trips = context.DispatchTrips.Where(t => tripIds.Contains(t.Id)).ToDictionary(t => t.Id);
                var rows = moves.Select(m =>
                {
                    var row = ReportRow<ContainerMovementHistoryReportInformation>(m.Move);
                    row.ContainerNumber = m.Container.DispatchContainerNumber.ToString();
                    row.Description = m.Container.Description;
                    row.Customer = ReportPersonNameOf(m.Customer);
                    row.ContainerStatus = ((DispatchContainerStatus)m.Move.ContainerStatus).ToString();
                    // Empty or null address parts are skipped, so a move with Address1, City,
                    // State and Zip but no Address2 gives one line such as "12 Main St Springfield
                    // IL 62701" with single spaces.
                    row.FullAddress = string.Join(" ", new[] { m.Move.Address1, m.Move.Address2, m.Move.City, m.Move.State, m.Move.Zip }.Where(s => !string.IsNullOrEmpty(s)));
                    // Stays null when the move has no task or its work order was not among those
                    // loaded.
                    row.WorkOrderNumber = m.Task != null && orders.ContainsKey(m.Task.WorkOrderId) ? orders[m.Task.WorkOrderId].WorkOrderNumber : null;
                    row.TripNumber = m.Task != null && trips.ContainsKey(m.Task.DispatchTripId) ? trips[m.Task.DispatchTripId].TripNumber : null;
                    // A task's notes are shown as its text; a move with no task gets an empty
                    // string rather than null.
                    row.Task = m.Task != null ? m.Task.Notes : string.Empty;
                    return row;
                });
                return new ContainerMovementHistoryReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public ContainerStatusReportResponse ContainerStatusReport(ContainerStatusReportRequest request)
        {
            return Run(request, context =>
            {
                // Each deployed container where it now is (its last move) and how long since.
                var filter = new ReportFilter(request.Parameters);
                var types = filter.ContainerTypes;
                // Only enabled containers are read; the yard and type filters apply in memory. No
                // status filter applies here, unlike the container list.
                var containers = context.DispatchContainers.Where(c => !c.IsDisabled).Select(c => new { Container = c, Type = c.DispatchContainerType, Commodity = c.Commodity }).ToList()
                    .Where(c => ReportFilter.In(filter.Yards, c.Container.OriginatingYardId) && ReportFilter.In(types, c.Container.DispatchContainerTypeId)).ToList();
                var ids = containers.Select(c => c.Container.Id).ToList();
                // Moves come with their customer so the location can be named after a customer
                // without another query per row.
                var moves = context.DispatchContainerMovementLogs.Where(m => ids.Contains(m.DispatchContainerId)).Select(m => new { Move = m, Customer = m.Customer }).ToList();
                // Agreements are read only for these containers and matched in memory per row.
                var agreements = context.DispatchAgreements.Where(a => a.ContainerId.HasValue && ids.Contains(a.ContainerId.Value)).ToList();
                var rows = containers.OrderBy(c => c.Container.DispatchContainerNumber).Select(c =>
                {
                    // Built from no source entity; every field below is set by hand.
                    var row = ReportRow<ContainerStatusReportInformation>();
                    var last = moves.Where(m => m.Move.DispatchContainerId == c.Container.Id).OrderByDescending(m => m.Move.EntryDate).FirstOrDefault();
                    // When several agreements name the container, the first one in loaded order is
                    // shown.
                    var agreement = agreements.FirstOrDefault(a => a.ContainerId == c.Container.Id);
                    row.ContainerId = c.Container.Id;
                    row.ContainerNumber = c.Container.DispatchContainerNumber.ToString();
                    row.ContainerType = c.Type != null ? c.Type.Type : string.Empty;
                    row.Commodity = c.Commodity != null ? c.Commodity.PrintDescription : string.Empty;
                    row.ServiceAgreement = agreement != null ? agreement.DispatchAgreementNumber : null;
                    // With no move the container's own LocationId, Location and Address1 stand in.
                    // The location counts as a customer only when the last move has a customer.
                    row.LocationId = last != null ? last.Move.LocationId : c.Container.LocationId;
                    row.LocationIsCustomer = last != null && last.Customer != null;
                    row.LocationName = last != null ? (last.Customer != null ? ReportPersonNameOf(last.Customer) : last.Move.Location) : c.Container.Location;
                    // A container with no moves is labelled "Yard" as well, since
                    // LocationIsCustomer is false for it.
                    row.LocationType = row.LocationIsCustomer ? "Customer" : "Yard";
                    row.CustomerNumber = last != null && last.Customer != null ? last.Customer.CustomerNumber : string.Empty;
                    row.LastMoveDate = last != null ? last.Move.EntryDate : null;
                    // Whole days are truncated: a move 2.9 days ago shows 2. The value is null
                    // when there is no move.
                    row.DaysSince = last != null ? (int)(DateTime.Now - last.Move.EntryDate).TotalDays : null;
                    row.LocationAddress = last != null ? last.Move.Address1 : c.Container.Address1;
                    // Leaves out Address2, unlike the movement history, and is empty when the
                    // container has no move.
                    row.FullAddress = last != null ? string.Join(" ", new[] { last.Move.Address1, last.Move.City, last.Move.State, last.Move.Zip }.Where(s => !string.IsNullOrEmpty(s))) : string.Empty;
                    return row;
                });
                return new ContainerStatusReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public DriverComplianceReportResponse DriverComplianceReport(DriverComplianceReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var drivers = filter.Drivers;
                // All yards are loaded once for the name lookup; a driver whose YardId is missing
                // from it gets an empty yard name.
                var yards = context.Yards.ToDictionary(y => y.Id);
                // Disabled drivers are dropped in the database; the yard and driver filters apply
                // in memory, and rows sort by last name.
                var rows = context.Drivers.Where(d => !d.IsDisabled).ToList().Where(d => ReportFilter.In(filter.Yards, d.YardId) && ReportFilter.In(drivers, d.Id)).OrderBy(d => d.LastName).Select(d =>
                {
                    var row = ReportRow<DriverComplianceReportInformation>(d);
                    row.DriverName = ReportPersonNameOf(d);
                    row.YardName = yards.ContainsKey(d.YardId) ? yards[d.YardId].YardName : string.Empty;
                    return row;
                });
                return new DriverComplianceReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public PrintWorkOrderResponse PrintWorkOrder(PrintWorkOrderRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var response = new PrintWorkOrderResponse { Success = true };
                // byId true loads exactly the chosen work orders. Dates, yard, customer and status
                // are then ignored.
                response.Report = DispatchReportWorkOrdersOf<PrintWorkOrderInformation>(context, filter, true);
                response.Parameters = filter.NamedValues;
                return response;
            });
        }

        public PrintTripTicketResponse PrintTripTicket(PrintTripTicketRequest request)
        {
            return Run(request, context =>
            {
                // The tasks of the chosen trips in their order.
                var filter = new ReportFilter(request.Parameters);
                // The chosen ids are matched against both the trip id and the work order id of
                // each task, and the loader skips its date, yard, customer and driver tests when
                // ids are given.
                var ids = filter.ChosenIds;
                var response = new PrintTripTicketResponse { Success = true };
                response.Report = DispatchReportTasksOf<PrintTripInformation>(context, filter, ids).Select(t =>
                {
                    // A task with no trip gets Guid.Empty and trip number 0, so it sorts before
                    // every real trip.
                    t.Row.TripId = t.Trip != null ? t.Trip.Id : Guid.Empty;
                    t.Row.TripNumber = t.Trip != null ? t.Trip.TripNumber : 0;
                    t.Row.TripDate = t.Trip != null ? t.Trip.BeginDate : null;
                    // StartTime repeats the trip's begin date, like TripDate.
                    t.Row.StartTime = t.Trip != null ? t.Trip.BeginDate : null;
                    t.Row.EndTime = t.Trip != null ? t.Trip.EndDate : null;
                    t.Row.Status = t.Trip != null ? ((TripStatus)t.Trip.TripStatus).ToString() : string.Empty;
                    return t.Row;
                }).OrderBy(r => r.TripNumber).ThenBy(r => r.Sequence).ToList();
                response.Parameters = filter.NamedValues;
                return response;
            });
        }

        public PrintServiceAgreementResponse PrintServiceAgreement(PrintServiceAgreementRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                // Every parameter with a non-empty GuidValue counts as a chosen agreement id,
                // whatever the parameter's type.
                var ids = filter.Parameters.Select(p => p.GuidValue).Where(g => g != Guid.Empty).ToList();
                var response = new PrintServiceAgreementResponse { Success = true };
                // The loader gets a filter built from null rather than from the request, and the
                // result is then narrowed to the chosen ids. With no ids every row it returns is
                // printed.
                response.Report = DispatchReportAgreementsOf<ServiceAgreementFormInformation>(context, new ReportFilter(null)).Where(r => ids.Count == 0 || ids.Contains(r.AgreementId)).ToList();
                response.Parameters = filter.NamedValues;
                return response;
            });
        }

        public PrintDispatchContainerResponse PrintDispatchContainer(PrintDispatchContainerRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var ids = filter.ChosenIds;
                var response = new PrintDispatchContainerResponse { Success = true };
                // Only the chosen containers are read, in the database's order, with no sort and
                // no IsDisabled test.
                foreach (var c in context.DispatchContainers.Where(c => ids.Contains(c.Id)).Select(c => new { Container = c, Type = c.DispatchContainerType, Commodity = c.Commodity, Yard = c.Yard }).ToList())
                {
                    var row = ReportRow<DispatchContainerPrintInformation>(c.Yard, c.Container);
                    row.ContainerNumber = c.Container.DispatchContainerNumber;
                    row.UserAssignedNumber = c.Container.UserDispatchContainerNumber;
                    row.CommodityName = c.Commodity != null ? c.Commodity.PrintDescription : string.Empty;
                    row.CommodityCode = c.Commodity != null ? c.Commodity.Code : string.Empty;
                    row.Type = c.Type != null ? c.Type.Type : string.Empty;
                    row.YardName = c.Yard != null ? c.Yard.YardName : string.Empty;
                    row.Phone = c.Yard != null ? c.Yard.Phone : string.Empty;
                    row.Address = c.Container.Address1;
                    // Rows are added to the Report list that the response already holds.
                    response.Report.Add(row);
                }
                response.Parameters = filter.NamedValues;
                return response;
            });
        }

        public StateByCountyOrZipExtendedResponse StateByCountyOrZipReport(StateByCountyOrZipExtendedRequest request)
        {
            return Run(request, context =>
            {
                // The ticket lines in the dates with the seller's county, state and zip, for the state's report.
                var filter = new ReportFilter(request.Parameters);
                // Reads the state parameter with a default of 0, which leaves the state filter
                // off.
                var stateValue = filter.Enum(ReportParameterControlTypes.SearchCustomerbyState, 0);
                // A positive value is turned into the enum member's name, and that name is
                // compared with the customer's State, ignoring case.
                var state = stateValue > 0 ? ((AbbreviatedUSTerritoriesandStates)stateValue).ToString() : null;
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                // Ticket lines are chosen by closed date. Lines of void tickets and lines without
                // a customer are dropped, so County, State and Zip below always have a customer to
                // read.
                var rows = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date)
                    .Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void && l.Customer != null && (string.IsNullOrEmpty(state) || string.Equals(l.Customer.State, state, StringComparison.OrdinalIgnoreCase)))
                    .Select(l =>
                    {
                        var row = ReportTicketRow<StateByCountyOrZipReportInformation>(l);
                        UserDefinedListValue value;
                        row.County = l.Customer.County;
                        row.State = l.Customer.State;
                        row.Zip = l.Customer.Zip;
                        row.CommCode = l.Commodity != null ? l.Commodity.Code : string.Empty;
                        row.GovMetalUdlvId = l.Commodity != null ? l.Commodity.GovMetalUdlvId : null;
                        // Government metal and commodity group names come from the list-value
                        // dictionary; a missing commodity or an id not found leaves them empty.
                        row.GovMetalDesc = row.GovMetalUdlvId.HasValue && codes.TryGetValue(row.GovMetalUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                        row.CommodityGroupUdlvId = l.Commodity != null ? l.Commodity.CommodityGroupUdlvId : null;
                        row.CommGroupDesc = row.CommodityGroupUdlvId.HasValue && codes.TryGetValue(row.CommodityGroupUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                        return row;
                    }).ToList();
                // RecordCount is the count before paging; ReportPage then cuts the page from
                // CurrentPage, Take and GetRecordCount.
                return new StateByCountyOrZipExtendedResponse { RecordCount = rows.Count, ReportData = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        public TruckMileageReportResponse TruckMileageReport(TruckMileageReportRequest request)
        {
            return Run(request, context =>
            {
                // The miles each truck drove on its tasks in the dates, by state of the task's route.
                var filter = new ReportFilter(request.Parameters);
                var trucks = filter.Trucks;
                // No ids are passed, so the tasks come from the report's dates, yards, customers
                // and drivers. Tasks without a truck, or whose truck is not chosen, are dropped.
                var tasks = DispatchReportTasksOf<TruckMileageReportInformation>(context, filter, null).Where(t => t.Truck != null && ReportFilter.In(trucks, t.Truck.Id)).ToList();
                // Only routes that tasks use are loaded, and each is loaded once.
                var routeIds = tasks.Where(t => t.Task.RouteId.HasValue).Select(t => t.Task.RouteId.Value).Distinct().ToList();
                var mileages = context.RouteStateMileageXLinks.Where(m => routeIds.Contains(m.RouteId)).ToList();
                var rows = new List<TruckMileageReportInformation>();
                foreach (var t in tasks)
                {
                    t.Row.TruckId = t.Truck.Id;
                    t.Row.TruckNumber = t.Truck.TruckNumber;
                    t.Row.TruckDescription = t.Truck.Description;
                    t.Row.CurrentMileage = t.Truck.CurrentMileage;
                    // A route's per-state mileages are taken in Sequence order, so the rows follow
                    // the route.
                    var states = mileages.Where(m => m.RouteId == t.Task.RouteId).OrderBy(m => m.Sequence).ToList();
                    if (states.Count == 0)
                    {
                        // With no state split, the odometer difference is used and clamped at
                        // zero. A start of 1000 and an end of 1180 gives 180, while an end below
                        // the start gives 0. The whole figure goes to the starting state.
                        t.Row.Mileage = Math.Max(t.Task.EndingMileage - t.Task.StartingMileage, 0);
                        t.Row.MileageState = t.Task.StartingState.ToString();
                        rows.Add(t.Row);
                        continue;
                    }
                    // A route through three states adds three rows, one per state, and the
                    // odometer difference is not used.
                    foreach (var state in states)
                    {
                        // A new row is made from the task's row for each state, so that the state
                        // rows do not share one object.
                        var row = ReportRow<TruckMileageReportInformation>(t.Row);
                        row.Mileage = state.Mileage;
                        row.MileageState = state.State.ToString();
                        rows.Add(row);
                    }
                }
                return new TruckMileageReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public DriverTripsReportResponse DriverTripsReport(DriverTripsReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                var drivers = filter.Drivers;
                // The begin-date range runs in the database, and the driver and yard filters in
                // memory. The truck type is read through the trip's truck in the same projection.
                var trips = context.DispatchTrips.Where(t => t.BeginDate >= start && t.BeginDate <= end).Select(t => new { Trip = t, Driver = t.Driver, Truck = t.Truck, Type = t.Truck.TruckType }).ToList()
                    .Where(t => ReportFilter.In(drivers, t.Trip.DriverId) && ReportFilter.In(filter.Yards, t.Trip.YardId)).OrderBy(t => t.Trip.TripNumber).ToList();
                var tripIds = trips.Select(t => t.Trip.Id).ToList();
                // Kept as a query and not executed here, so both the task load and the place
                // lookup use it as a subquery on these trips.
                var tripTasks = context.DispatchTasks.Where(t => tripIds.Contains(t.DispatchTripId));
                var tasks = tripTasks.Select(t => new { Task = t, t.DispatchWorkOrder.WorkOrderNumber, Function = t.DispatchTaskType.DispatchTaskTypeFunction.Name }).ToList();
                var places = DispatchReportPlacesOf(context, tripTasks);
                // Each trip's tasks are matched in memory from the loaded list and sorted by
                // Sequence. A place id without a name gives an empty string.
                var rows = trips.Select(t => new DriverTripsReportInformation
                {
                    TripId = t.Trip.Id, TripNumber = t.Trip.TripNumber, DriverId = t.Trip.DriverId, TripBeginDate = t.Trip.BeginDate, TripEndDate = t.Trip.EndDate,
                    Driver = ReportPersonNameOf(t.Driver),
                    TruckNumber = t.Truck != null ? t.Truck.TruckNumber : string.Empty, TruckType = t.Type != null ? t.Type.Type : string.Empty,
                    TripTasks = tasks.Where(x => x.Task.DispatchTripId == t.Trip.Id).OrderBy(x => x.Task.Sequence).Select(x => new DriverTripTaskInformation
                    {
                        TripId = t.Trip.Id, Sequence = x.Task.Sequence, TaskDescription = x.Function, WorkOrderNumber = x.WorkOrderNumber,
                        FromLocation = places.ContainsKey(x.Task.FromLocationId) ? places[x.Task.FromLocationId] : string.Empty,
                        ToLocation = places.ContainsKey(x.Task.ToLocationId) ? places[x.Task.ToLocationId] : string.Empty
                    }).ToList()
                });
                return new DriverTripsReportResponse { Report = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }
        #endregion
        /// <summary>
        /// The names of the places the tasks go from or to (yards, yard locations, locations and customer addresses), by id;
        /// only those places are read, through the tasks' own query.
        /// </summary>
        private static Dictionary<Guid, string> DispatchReportPlacesOf(FenlaRaEntities context, IQueryable<DispatchTask> tasks)
        {
            // A composed query, not a list, so each Contains below becomes a subquery and only the
            // referenced places are read.
            var ids = tasks.Select(t => t.FromLocationId).Concat(tasks.Select(t => t.ToLocationId));
            var places = new Dictionary<Guid, string>();
            // The four tables fill one dictionary in turn, so an id found in more than one of them
            // keeps the name from the last table read: customer addresses, then locations, then
            // yard locations, then yards.
            foreach (var yard in context.Yards.Where(y => ids.Contains(y.Id)).ToList()) places[yard.Id] = yard.YardName;
            foreach (var location in context.YardLocations.Where(y => ids.Contains(y.Id)).ToList()) places[location.Id] = location.Description;
            foreach (var location in context.Locations.Where(l => ids.Contains(l.Id)).ToList()) places[location.Id] = location.Name;
            // The address name joins company, Address1 and city, skipping the empty ones.
            foreach (var address in context.CustomerAddresses.Where(a => ids.Contains(a.Id)).ToList()) places[address.Id] = string.Join(" ", new[] { address.Company, address.Address1, address.City }.Where(s => !string.IsNullOrEmpty(s)));
            return places;
        }

        /// <summary>A dispatch task of a report with what it rests on and its row.</summary>
        private sealed class DispatchReportTask<T>
        {
            /// <summary>
            /// Kept beside the row so that callers such as the trip ticket and mileage reports can
            /// read the trip, truck and task after the row is built.
            /// </summary>
            public DispatchTask Task { get; set; }
            public DispatchWorkOrder WorkOrder { get; set; }
            public DispatchTrip Trip { get; set; }
            public Truck Truck { get; set; }
            public T Row { get; set; }
        }

        /// <summary>
        /// The dispatch tasks done in the report's dates (their last log, else their trip's begin date), or those of the
        /// given trips or work orders, with the work order's customer, container, commodity and the trip's truck and driver.
        /// </summary>
        private static List<DispatchReportTask<T>> DispatchReportTasksOf<T>(FenlaRaEntities context, ReportFilter filter, List<Guid> tripOrWorkOrderIds = null) where T : new()
        {
            // With ids, a task is taken when either its trip or its work order is in the list;
            // without ids every task is read and filtered later in memory.
            var tasks = tripOrWorkOrderIds != null
                ? context.DispatchTasks.Where(t => tripOrWorkOrderIds.Contains(t.DispatchTripId) || tripOrWorkOrderIds.Contains(t.WorkOrderId))
                : context.DispatchTasks.AsQueryable();
            // One query brings each task with its work order, trip, truck, driver, customer,
            // address, commodity, container, agreement and function name.
            var list = tasks.Select(t => new
            {
                Task = t, WorkOrder = t.DispatchWorkOrder, Trip = t.DispatchTrip, Truck = t.DispatchTrip.Truck, TruckType = t.DispatchTrip.Truck.TruckType, Driver = t.DispatchTrip.Driver,
                Customer = t.DispatchWorkOrder.Customer, Address = t.DispatchWorkOrder.CustomerAddress, Commodity = t.DispatchWorkOrder.Commodity, Container = t.DispatchWorkOrder.DispatchContainer,
                ContainerType = t.DispatchWorkOrder.DispatchContainerType, Agreement = t.DispatchWorkOrder.DispatchAgreement, Function = t.DispatchTaskType.DispatchTaskTypeFunction.Name,
                Logged = t.DispatchTaskLogs.Max(l => (DateTime?)l.ActionDateTime)
            }).ToList();
            // Uses the same task query as the load above, so place names are read only for these
            // tasks.
            var places = DispatchReportPlacesOf(context, tasks);
            // All yards are loaded once; the work order's SourceYardId picks the yard's values and
            // name.
            var yards = context.Yards.ToDictionary(y => y.Id);
            var rows = new List<DispatchReportTask<T>>();
            foreach (var t in list)
            {
                // The action date is the latest log time, else the trip's begin date, else the
                // work order date. A task with no logs and no trip dates by its work order.
                var actionDate = t.Logged ?? (t.Trip != null ? t.Trip.BeginDate : null) ?? t.WorkOrder.WorkOrderDate;
                // The date, yard, customer and driver filters apply only when no ids were given;
                // chosen trips and work orders are never narrowed.
                if (tripOrWorkOrderIds == null && !filter.InRange(actionDate)) continue;
                if (tripOrWorkOrderIds == null && (!ReportFilter.In(filter.Yards, t.WorkOrder.SourceYardId) || !ReportFilter.In(filter.Customers, t.WorkOrder.CustomerId) || !ReportFilter.In(filter.Drivers, t.Trip != null ? t.Trip.DriverId : null))) continue;
                var values = new Dictionary<string, object>();
                // The bulk copies run first, and every key set by hand below replaces a same-named
                // key they wrote.
                ReportValuesOf(values, "Customer", t.Customer);
                ReportValuesOf(values, "Yard", yards.ContainsKey(t.WorkOrder.SourceYardId) ? yards[t.WorkOrder.SourceYardId] : null);
                // The customer address is copied with an empty prefix, so its values land under
                // its plain property names.
                if (t.Address != null) ReportValuesOf(values, string.Empty, t.Address);
                values["TaskId"] = t.Task.Id;
                values["Task"] = t.Function;
                values["TaskType"] = t.Function;
                values["ActionDate"] = actionDate;
                values["CustomerId"] = t.WorkOrder.CustomerId;
                values["CustomerAddressId"] = t.WorkOrder.CustomerAddressId;
                values["CustomerName"] = ReportPersonNameOf(t.Customer);
                values["Customer"] = ReportPersonNameOf(t.Customer);
                values["Company"] = t.Customer != null ? t.Customer.Company : string.Empty;
                values["CustomerNumber"] = t.Customer != null ? t.Customer.CustomerNumber : string.Empty;
                // The work order's address wins over the customer's own Address1. CustomerLocation
                // repeats the same text.
                values["CustomerAddress"] = t.Address != null ? t.Address.Address1 : (t.Customer != null ? t.Customer.Address1 : string.Empty);
                values["CustomerLocation"] = values["CustomerAddress"];
                values["Commodity"] = t.Commodity != null ? t.Commodity.PrintDescription : string.Empty;
                values["CommodityId"] = t.WorkOrder.CommodityId ?? Guid.Empty;
                values["ContainerId"] = t.WorkOrder.DispatchContainerId ?? Guid.Empty;
                values["Container"] = t.Container != null ? t.Container.DispatchContainerNumber.ToString() : string.Empty;
                values["ContainerNumber"] = t.Container != null ? t.Container.DispatchContainerNumber : (long?)null;
                values["ContainerTypeId"] = t.WorkOrder.ContainerTypeId;
                values["ContainerType"] = t.ContainerType != null ? t.ContainerType.Type : string.Empty;
                // An agreement number of 0 stands for "no agreement", and trip number 0 below
                // stands for "no trip".
                values["DispatchAgreementNumber"] = t.Agreement != null ? t.Agreement.DispatchAgreementNumber : 0L;
                values["WorkOrderId"] = t.WorkOrder.Id;
                values["WorkOrderNumber"] = t.WorkOrder.WorkOrderNumber;
                values["UserWorkOrderNumber"] = t.WorkOrder.UserWorkOrderNumber;
                values["WorkOrderDate"] = t.WorkOrder.WorkOrderDate;
                values["SourceYardId"] = t.WorkOrder.SourceYardId;
                values["YardName"] = yards.ContainsKey(t.WorkOrder.SourceYardId) ? yards[t.WorkOrder.SourceYardId].YardName : string.Empty;
                values["TripNumber"] = t.Trip != null ? t.Trip.TripNumber : 0L;
                values["TruckNumber"] = t.Truck != null ? t.Truck.TruckNumber : string.Empty;
                values["TruckType"] = t.TruckType != null ? t.TruckType.Type : string.Empty;
                values["DriverId"] = t.Trip != null ? t.Trip.DriverId : null;
                values["Driver"] = ReportPersonNameOf(t.Driver);
                values["FromLocationId"] = t.Task.FromLocationId;
                values["ToLocationId"] = t.Task.ToLocationId;
                values["FromLocation"] = places.ContainsKey(t.Task.FromLocationId) ? places[t.Task.FromLocationId] : string.Empty;
                values["ToLocation"] = places.ContainsKey(t.Task.ToLocationId) ? places[t.Task.ToLocationId] : string.Empty;
                values["Sequence"] = t.Task.Sequence;
                values["Directions"] = t.Task.Notes;
                // ReportSet copies the dictionary onto a new T, which is why T must have a
                // parameterless constructor.
                rows.Add(new DispatchReportTask<T> { Task = t.Task, WorkOrder = t.WorkOrder, Trip = t.Trip, Truck = t.Truck, Row = ReportSet(new T(), values) });
            }
            // Tasks without a trip sort as trip 0, ahead of all others. Within a trip they follow
            // Sequence.
            return rows.OrderBy(r => r.Trip != null ? r.Trip.TripNumber : 0).ThenBy(r => r.Task.Sequence).ToList();
        }

        /// <summary>The work orders dated in the report's dates (or the chosen ones, when byId), with their customer, trip, truck, driver and container.</summary>
        private static List<T> DispatchReportWorkOrdersOf<T>(FenlaRaEntities context, ReportFilter filter, bool byId) where T : new()
        {
            var start = filter.Start;
            var end = filter.End;
            var ids = filter.ChosenIds;
            // byId loads the chosen work orders; otherwise the WorkOrderDate range runs in the
            // database.
            var orders = byId ? context.DispatchWorkOrders.Where(w => ids.Contains(w.Id)) : context.DispatchWorkOrders.Where(w => w.WorkOrderDate >= start && w.WorkOrderDate <= end);
            // Statuses come from the options of the work-order status parameters; an empty list
            // means no status filter.
            var statuses = filter.Parameters.Where(p => p.ParameterType == ReportParameterControlTypes.WorkOrderStatusList).SelectMany(p => p.ReportParameterOptions.Select(o => o.EnumValue)).ToList();
            // The yard comes from the dictionary by SourceYardId and not from the projected Yard1,
            // which is loaded but not read below.
            var list = orders.Select(w => new
            {
                Order = w, Customer = w.Customer, Address = w.CustomerAddress, Trip = w.DispatchTrip, Truck = w.DispatchTrip.Truck, TruckType = w.DispatchTrip.Truck.TruckType, Driver = w.DispatchTrip.Driver,
                Container = w.DispatchContainer, ContainerType = w.DispatchContainerType, Commodity = w.Commodity, Agreement = w.DispatchAgreement, Function = w.DispatchTaskTypeFunction.Name, Yard = w.Yard1
            }).ToList()
                .Where(w => byId || (ReportFilter.In(filter.Yards, w.Order.SourceYardId) && ReportFilter.In(filter.Customers, w.Order.CustomerId) && (statuses.Count == 0 || statuses.Contains(w.Order.WorkOrderStatus))))
                .OrderBy(w => w.Order.WorkOrderNumber).ToList();
            var yards = context.Yards.ToDictionary(y => y.Id);
            return list.Select(w =>
            {
                var values = new Dictionary<string, object>();
                Yard yard;
                // TryGetValue leaves yard null for an unknown SourceYardId, and the yard fields
                // below then fall back to empty strings.
                yards.TryGetValue(w.Order.SourceYardId, out yard);
                ReportValuesOf(values, "Customer", w.Customer);
                ReportValuesOf(values, "Yard", yard);
                // The address is copied under the same "Customer" prefix after the customer, so
                // its values replace the customer's same-named ones.
                if (w.Address != null) ReportValuesOf(values, "Customer", w.Address);
                values["YardName"] = yard != null ? yard.YardName : string.Empty;
                values["Customer"] = ReportPersonNameOf(w.Customer);
                values["CustomerNumber"] = w.Customer != null ? w.Customer.CustomerNumber : string.Empty;
                // Shows the address's company, or its Address1 when the company is null.
                values["CustomerLocation"] = w.Address != null ? w.Address.Company ?? w.Address.Address1 : string.Empty;
                values["CustomerAddress"] = w.Address != null ? w.Address.Address1 : (w.Customer != null ? w.Customer.Address1 : string.Empty);
                values["Address1"] = values["CustomerAddress"];
                values["City"] = w.Address != null ? w.Address.City : (w.Customer != null ? w.Customer.City : string.Empty);
                values["State"] = w.Address != null ? w.Address.State : (w.Customer != null ? w.Customer.State : string.Empty);
                values["Zip"] = w.Address != null ? w.Address.Zip : (w.Customer != null ? w.Customer.Zip : string.Empty);
                values["TripNumber"] = w.Trip != null ? w.Trip.TripNumber : (long?)null;
                values["TripDate"] = w.Trip != null ? w.Trip.BeginDate : null;
                values["ContainerType"] = w.ContainerType != null ? w.ContainerType.Type : string.Empty;
                values["ContainerNumber"] = w.Container != null ? w.Container.DispatchContainerNumber : (long?)null;
                values["TruckType"] = w.TruckType != null ? w.TruckType.Type : string.Empty;
                values["TruckNumber"] = w.Truck != null ? w.Truck.TruckNumber : string.Empty;
                values["Driver"] = ReportPersonNameOf(w.Driver);
                values["Commodity"] = w.Commodity != null ? w.Commodity.PrintDescription : string.Empty;
                values["Agreement"] = w.Agreement != null ? w.Agreement.DispatchAgreementNumber : (long?)null;
                values["HaulingFee"] = w.Agreement != null ? w.Agreement.HaulingFee : (decimal?)null;
                values["Status"] = ((WorkOrderStatus)w.Order.WorkOrderStatus).ToString();
                values["Priority"] = ((PriorityType)w.Order.PriorityType).ToString();
                values["TaskType"] = w.Function;
                values["WorkOrderId"] = w.Order.Id;
                values["WorkOrderPhone"] = w.Order.Phone;
                values["Phone"] = yard != null ? yard.Phone : string.Empty;
                values["Fax"] = yard != null ? yard.Fax : string.Empty;
                // The row starts from the work order's own values, and ReportSet then lays the
                // dictionary over them.
                var row = ReportRow<T>(w.Order);
                ReportSet(row, values);
                var number = row.GetType().GetProperty("WorkOrderNumber");
                // Only a string WorkOrderNumber property is overwritten: a user number if present,
                // else the system number as text. A numeric property keeps the value it already
                // received.
                if (number != null && number.PropertyType == typeof(string)) number.SetValue(row, !string.IsNullOrEmpty(w.Order.UserWorkOrderNumber) ? w.Order.UserWorkOrderNumber : w.Order.WorkOrderNumber.ToString(), null);
                return row;
            }).ToList();
        }

        /// <summary>The service agreements in force in the report's dates with their container, last swap and open work order.</summary>
        private static List<T> DispatchReportAgreementsOf<T>(FenlaRaEntities context, ReportFilter filter) where T : new()
        {
            var start = filter.Start;
            var end = filter.End;
            // An agreement is in force in the range when it begins on or before its end and ends
            // on or after its start. Days 10 to 20 against a report of days 15 to 25 overlap and
            // are kept.
            var agreements = context.DispatchAgreements.Where(a => !a.IsDisabled && a.BeginDate <= end && a.EndDate >= start)
                .Select(a => new { Agreement = a, Customer = a.Customer, Address = a.CustomerAddress, AddressType = a.CustomerAddress.UserDefinedListValue, Container = a.DispatchContainer, Type = a.DispatchContainerType, Commodity = a.Commodity, Yard = a.Yard }).ToList()
                .Where(a => ReportFilter.In(filter.Yards, a.Agreement.OriginatingYardId) && ReportFilter.In(filter.Customers, a.Agreement.CustomerId)).OrderBy(a => a.Agreement.DispatchAgreementNumber).ToList();
            var ids = agreements.Select(a => a.Agreement.Id).ToList();
            // The work orders of all chosen agreements are read in one query and split per
            // agreement in memory.
            var orders = context.DispatchWorkOrders.Where(w => w.AgreementId.HasValue && ids.Contains(w.AgreementId.Value)).Select(w => new { Order = w, Commodity = w.Commodity, Function = w.DispatchTaskTypeFunction.Name, Trip = w.DispatchTrip }).ToList();
            return agreements.Select(a =>
            {
                // Each agreement's own orders, newest WorkOrderDate first.
                var mine = orders.Where(o => o.Order.AgreementId == a.Agreement.Id).OrderByDescending(o => o.Order.WorkOrderDate).ToList();
                // The pickup date of the newest order that has one. Null when none has, which
                // leaves DaysSinceLastSwap null too.
                var lastSwap = mine.Where(o => o.Order.DatePickedUp.HasValue).Select(o => o.Order.DatePickedUp).FirstOrDefault();
                // The newest order whatever its status; the work order fields below are empty when
                // the agreement has none.
                var open = mine.FirstOrDefault();
                var values = new Dictionary<string, object>();
                ReportValuesOf(values, "Yard", a.Yard);
                values["AgreementId"] = a.Agreement.Id;
                values["AgreementNumber"] = a.Agreement.DispatchAgreementNumber;
                values["CustomerName"] = ReportPersonNameOf(a.Customer);
                values["CustomerNumber"] = a.Customer != null ? a.Customer.CustomerNumber : string.Empty;
                values["AddressType"] = a.AddressType != null ? a.AddressType.CodeValue : string.Empty;
                values["Address1"] = a.Address != null ? a.Address.Address1 : (a.Customer != null ? a.Customer.Address1 : string.Empty);
                values["City"] = a.Address != null ? a.Address.City : (a.Customer != null ? a.Customer.City : string.Empty);
                values["State"] = a.Address != null ? a.Address.State : (a.Customer != null ? a.Customer.State : string.Empty);
                values["Zip"] = a.Address != null ? a.Address.Zip : (a.Customer != null ? a.Customer.Zip : string.Empty);
                // Joins the city, state and zip chosen above, skipping empty parts.
                values["CityStateZip"] = string.Join(" ", new[] { (string)values["City"], (string)values["State"], (string)values["Zip"] }.Where(s => !string.IsNullOrEmpty(s)));
                values["ContainerType"] = a.Type != null ? a.Type.Type : string.Empty;
                values["ContainerNumber"] = a.Container != null ? a.Container.DispatchContainerNumber.ToString() : string.Empty;
                values["Commodity"] = a.Commodity != null ? a.Commodity.PrintDescription : string.Empty;
                values["LastSwap"] = lastSwap;
                // Whole days since the last pickup, truncated: a pickup 6.5 days ago shows 6.
                values["DaysSinceLastSwap"] = lastSwap.HasValue ? (int)(DateTime.Now - lastSwap.Value).TotalDays : (int?)null;
                values["WorkOrderNumber"] = open != null ? open.Order.WorkOrderNumber.ToString() : string.Empty;
                values["WorkOrderDate"] = open != null ? open.Order.WorkOrderDate : (DateTime?)null;
                values["WorkOrderCommodity"] = open != null && open.Commodity != null ? open.Commodity.PrintDescription : string.Empty;
                values["TaskType"] = open != null ? open.Function : string.Empty;
                values["WorkOrderStatus"] = open != null ? ((WorkOrderStatus)open.Order.WorkOrderStatus).ToString() : string.Empty;
                // The raw status number, 0 when there is no order; WorkOrderStatus above holds its
                // enum name.
                values["Status"] = open != null ? open.Order.WorkOrderStatus : 0;
                values["TripNumber"] = open != null && open.Trip != null ? open.Trip.TripNumber : (long?)null;
                values["YardId"] = a.Agreement.OriginatingYardId;
                values["YardName"] = a.Yard != null ? a.Yard.YardName : string.Empty;
                values["Phone"] = a.Yard != null ? a.Yard.Phone : string.Empty;
                values["Fax"] = a.Yard != null ? a.Yard.Fax : string.Empty;
                // The row starts from the agreement's own values, and the dictionary is then laid
                // over it.
                return ReportSet(ReportRow<T>(a.Agreement), values);
            }).ToList();
        }
}
}
