/*
 * Exercises the dispatch back-office operations from start to finish. Each test opens a
 * TestDatabase scope, inserts rows directly with Add, then drives the operations through Call. It
 * then checks the responses or reads tables back through FenlaRaEntities. Shared Guid fields give
 * every test the same yard, customer, address and yard location, and AddYardAndCustomer must
 * insert these before anything refers to them. The tests cover work order and trip planning, truck
 * and driver availability, container movement history, work order locks, truck and driver lists,
 * agreements, routes and yard locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Xunit;
using static FenlaRa.Tests.BackOffice;

namespace FenlaRa.Tests
{
    /// <summary>Dispatch: work orders, trips, trucks and drivers, containers and their places, record locks.</summary>
    public class DispatchTests
    {
        /// <summary>
        /// These ids are static, so every test reuses the same values. Each test therefore has to
        /// call AddYardAndCustomer inside its own database scope before using them.
        /// </summary>
        private static readonly Guid YardId = Guid.NewGuid();
        private static readonly Guid CustomerId = Guid.NewGuid();
        private static readonly Guid AddressId = Guid.NewGuid();
        private static readonly Guid YardLocationId = Guid.NewGuid();

        /// <summary>
        /// The address coordinates matter later: 43.01 is the latitude a container reports once it
        /// is dropped at this address.
        /// </summary>
        private static void AddYardAndCustomer()
        {
            Add(new Yard { Id = YardId, Name = "North", CreationDate = DateTime.Now },
                new Customer { Id = CustomerId, Company = "Acme Demolition", CustomerNumber = "C100" },
                new CustomerAddress { Id = AddressId, CustomerId = CustomerId, Address1 = "1 Main St", City = "Flint", Latitude = 43.01m, Longitude = -83.69m },
                new YardLocation { Id = YardLocationId, YardId = YardId, Description = "Back lot", Latitude = 43.1m, Longitude = -83.7m, IsDefault = true, DateCreated = DateTime.Now });
        }

        [Fact]
        public void PlansWorkOrderWithTwoTasksOnTripForTruckAndDriver()
        {
            using (new TestDatabase())
            {
                AddYardAndCustomer();
                var function = new DispatchTaskTypeFunction { Id = Guid.NewGuid(), Name = "Swap", LastModified = DateTime.Now };
                // Pickup has sequence 1 and dropoff has sequence 2 under one function, and the
                // trip's tasks later come back in that order.
                var pickup = new DispatchTaskType { Id = Guid.NewGuid(), DispatchTaskTypeFunctionId = function.Id, InternalTaskType = (int)InternalTaskType.Pickup_container, Sequence = 1 };
                var dropoff = new DispatchTaskType { Id = Guid.NewGuid(), DispatchTaskTypeFunctionId = function.Id, InternalTaskType = (int)InternalTaskType.Dropoff_container, Sequence = 2 };
                var truckType = new TruckType { Id = Guid.NewGuid(), Type = "Roll-off" };
                var truck = new Truck { Id = Guid.NewGuid(), TruckTypeId = truckType.Id, OriginatingYardId = YardId, TruckNumber = "T7", InServiceDate = DateTime.Now, DateCreated = DateTime.Now };
                var driver = new Driver { Id = Guid.NewGuid(), YardId = YardId, FirstName = "Sam", LastName = "Hauler", EmploymentDate = DateTime.Now, DateOfBirth = DateTime.Now, LicenseExpiration = DateTime.Now };
                Add(function, pickup, dropoff, truckType, truck, driver);

                // No Id is set here. The test reads workOrder.Id after saving and expects it to
                // match the stored order.
                var workOrder = new WorkOrderInformation { CustomerId = CustomerId, CustomerAddressId = AddressId, TaskTypeFunctionId = function.Id, SourceYardId = YardId, WorkOrderDate = DateTime.Today };
                // This is the first work order in the scope, so its number is expected to be 1.
                Assert.Equal(1, Call(s => s.SaveWorkOrder(new SaveWorkOrderRequest { WorkOrder = workOrder })).WorkOrderNumber);
                Assert.Equal(new[] { workOrder.Id }, Call(s => s.GetWorkOrdersForBuy(new GetWorkOrdersForBuyRequest { YardId = YardId, StartDate = DateTime.Today })).WorkOrders.Select(w => w.Id));
                // The priority was never set on the input, and it reads back as Unknown.
                Assert.Equal(PriorityType.Unknown, (PriorityType)Call(s => s.GetWorkOrder(new GetWorkOrderRequest { WorkOrderId = workOrder.Id })).WorkOrder.PriorityType);

                // The trip begins at 08:00 today, and the availability check below asks about
                // 11:00 on the same day.
                var day = DateTime.Today.AddHours(8);
                var trip = new DispatchTripInformation
                {
                    YardId = YardId, DriverId = driver.Id, TruckId = truck.Id, BeginDate = day, TripStatus = (int)TripStatus.Scheduled,
                    WorkOrders = new List<WorkOrderTripRelatedListInformation> { new WorkOrderTripRelatedListInformation { Id = workOrder.Id } },
                    Tasks = new List<DispatchTaskInformation>
                    {
                        new DispatchTaskInformation { WorkOrderId = workOrder.Id, TaskTypeId = pickup.Id, Sequence = 1, FromLocationId = YardLocationId, ToLocationId = AddressId },
                        new DispatchTaskInformation { WorkOrderId = workOrder.Id, TaskTypeId = dropoff.Id, Sequence = 2, FromLocationId = AddressId, ToLocationId = YardLocationId }
                    }
                };
                var saved = Call(s => s.SaveTrip(new SaveTripRequest { Trip = trip }));
                // FailureInformation is passed as the assertion message, so a refused save shows
                // its reason.
                Assert.True(saved.Success, saved.FailureInformation);
                Assert.Equal(1, saved.TripNumber);
                Assert.Equal(new[] { workOrder.Id }, saved.WorkOrders);

                // The list is filtered to today and to this driver. IncludeTasks is needed, or
                // RelatedTasks would not be filled.
                var listed = Call(s => s.GetTripList(new GetTripListRequest { StartDate = DateTime.Today, EndDate = DateTime.Today, IncludeTasks = true, Drivers = new List<Guid> { driver.Id } })).Trips.Single();
                Assert.Equal("Sam Hauler", listed.Driver);
                Assert.Equal("T7", listed.Truck);
                // Task descriptions are the InternalTaskType enum names, in task sequence order.
                Assert.Equal(new[] { "Pickup_container", "Dropoff_container" }, listed.RelatedTasks.Select(t => t.TaskDescription));
                // A related work order's Description is its work order number as text, here "1".
                Assert.Equal("1", listed.RelatedWorkOrders.Single().Description);
                // A yard location shows its Description, while a customer address shows "Address1,
                // City". So the pickup starts at "Back lot" and the dropoff starts at "1 Main St,
                // Flint".
                Assert.Equal(new[] { "Back lot", "1 Main St, Flint" }, Call(s => s.GetTrip(new GetTripRequest { TripId = trip.Id })).Trip.Tasks.Select(t => t.FromLocation));

                // Another trip that day finds both busy with trip 1.
                var check = new TruckAndDriverForTripInformation { TripNumber = 2, TripBeginDate = day.AddHours(3), TruckId = truck.Id, DriverId = driver.Id };
                var availability = Call(s => s.CheckTruckAndDriverAvailable(new CheckTruckAndDriverAvailableRequest { TruckAndDriverForTrips = new List<TruckAndDriverForTripInformation> { check } })).TruckAndDriverForTrips.Single();
                Assert.False(availability.DriverAvailability.IsAvailable);
                // The truck is reported busy by listing the trip numbers that hold it, here only
                // trip 1.
                Assert.Equal(new long[] { 1 }, availability.TruckAvailability.ScheduledTripNumbers);
                // Moving the begin date to the next day leaves no trip for that day, so the driver
                // becomes available.
                check.TripBeginDate = day.AddDays(1);
                Assert.True(Call(s => s.CheckTruckAndDriverAvailable(new CheckTruckAndDriverAvailableRequest { TruckAndDriverForTrips = new List<TruckAndDriverForTripInformation> { check } })).TruckAndDriverForTrips.Single().DriverAvailability.IsAvailable);

                // Scheduling with status WorkOrdersIssued returns the ids of the work orders on
                // the trip.
                Assert.Equal(new[] { workOrder.Id }, Call(s => s.ScheduleTrip(new ScheduleTripRequest { TripId = trip.Id, BeginDate = day, Status = (int)TripStatus.WorkOrdersIssued })).WorkOrders);
                Assert.Equal(new[] { workOrder.Id }, Call(s => s.GetWorkOrdersByTripId(new GetWorkOrdersByTripIdRequest { TripId = trip.Id })).WorkOrders.Select(w => w.Id));
                // "Haul" appears only in the driver's last name, so the search finds trip 1
                // through its driver.
                Assert.Equal("1", Call(s => s.SearchTrip(new SearchTripRequest { SearchText = "Haul" })).Trips.Single().TripNumber.ToString());
            }
        }

        [Fact]
        public void DropsContainerAtCustomerAndKeepsItsLocationHistory()
        {
            using (new TestDatabase())
            {
                AddYardAndCustomer();
                var type = new DispatchContainerType { Id = Guid.NewGuid(), Type = "20 yd" };
                Add(type);
                // The container starts at the yard location, which becomes the first entry in its
                // movement history.
                var container = new DispatchContainerInformation { DispatchContainerTypeId = type.Id, OriginatingYardId = YardId, UserDispatchContainerNumber = "D-20", LocationId = YardLocationId };
                Assert.True(Call(s => s.SaveDispatchContainer(new SaveDispatchContainerRequest { Container = container })).Success);

                // Moving the container to a customer address marks it Deployed. Its Location then
                // shows the customer's company, and its latitude is the address's 43.01.
                Assert.True(Call(s => s.UpdateDispatchContainerLocation(new UpdateDispatchContainerLocationRequest { ContainerId = container.Id, LocationId = AddressId })).Success);
                var read = Call(s => s.GetDispatchContainer(new GetDispatchContainerRequest { ContainerId = container.Id })).Container;
                Assert.Equal(DispatchContainerStatus.Deployed, read.DispatchContainerStatus);
                Assert.Equal("Acme Demolition", read.Location);
                Assert.Equal(43.01m, read.Latitude);
                Assert.Equal(AddressId, Call(s => s.GetDispatchContainerListForCustomer(new GetDispatchContainerListForCustomerRequest { CustomerId = CustomerId })).Containers.Single().LocationId);
                // The customer menu counts containers whose current location is one of the
                // customer's addresses, here exactly one.
                Assert.Equal(1, Call(s => s.GetCustomerDispatchMenuInfo(new GetCustomerDispatchMenuInfoRequest { CustomerId = CustomerId })).Info.ContainersOnSiteCount);

                // Returning the container to a yard location sets it back to Available.
                Assert.True(Call(s => s.UpdateDispatchContainerLocation(new UpdateDispatchContainerLocationRequest { ContainerId = container.Id, LocationId = YardLocationId })).Success);
                Assert.Equal(DispatchContainerStatus.Available, Call(s => s.GetDispatchContainer(new GetDispatchContainerRequest { ContainerId = container.Id })).Container.DispatchContainerStatus);
                using (var context = new FenlaRaEntities())
                {
                    // Three rows are expected: the initial save at the yard, the move to the
                    // customer, and the move back. The rows are sorted by EntryDate to get that
                    // order.
                    var history = context.DispatchContainerMovementLogs.Where(l => l.DispatchContainerId == container.Id).OrderBy(l => l.EntryDate).ToList();
                    Assert.Equal(new[] { YardLocationId, AddressId, YardLocationId }, history.Select(l => l.LocationId));
                    // Only the move to the customer address records the customer in
                    // RelatedCustomerId.
                    Assert.Equal(CustomerId, history[1].RelatedCustomerId);
                }

                // An id that is neither a yard location nor a customer address is refused with
                // this message.
                Assert.Equal("Location not found", Call(s => s.UpdateDispatchContainerLocation(new UpdateDispatchContainerLocationRequest { ContainerId = container.Id, LocationId = Guid.NewGuid() })).FailureInformation);
                // An empty container is refused first for its missing type.
                Assert.Equal("Select a container type", Call(s => s.SaveDispatchContainer(new SaveDispatchContainerRequest { Container = new DispatchContainerInformation() })).FailureInformation);
            }
        }

        [Fact]
        public void RefusesLockedWorkOrderToAnotherWorkstation()
        {
            using (new TestDatabase())
            {
                AddYardAndCustomer();
                var user = new User { Id = Guid.NewGuid(), UserName = "dispatcher" };
                // The order is given the explicit number 5, which appears in the lock refusal
                // message.
                var workOrder = new DispatchWorkOrder { Id = Guid.NewGuid(), CustomerId = CustomerId, TaskTypeFunctionId = Guid.NewGuid(), SourceYardId = YardId, WorkOrderNumber = 5, WorkOrderDate = DateTime.Today, DateCreated = DateTime.Now };
                Add(user, workOrder);

                var locked = Call(s => s.LockWorkOrder(new LockWorkOrderRequest { Id = workOrder.Id, UserId = user.Id, Workstation = "DESK1" }));
                // The first lock reports the state it found, so ItemIsNotLocked means the order
                // was free before this call.
                Assert.Equal(ItemLockEnum.ItemIsNotLocked, locked.ItemLockEnum);
                // The same user on another workstation is still refused, so a lock is bound to
                // both the user and the workstation.
                var refused = Call(s => s.LockWorkOrder(new LockWorkOrderRequest { Id = workOrder.Id, UserId = user.Id, Workstation = "DESK2" }));
                Assert.False(refused.Success);
                Assert.Equal("Work order 5 is locked by dispatcher on DESK1", refused.FailureInformation);
                var info = Call(s => s.GetWorkOrder(new GetWorkOrderRequest { WorkOrderId = workOrder.Id })).WorkOrder;
                // While the lock is held, saving or unlocking from another user and workstation
                // fails.
                Assert.False(Call(s => s.SaveWorkOrder(new SaveWorkOrderRequest { WorkOrder = info, UserId = Guid.NewGuid(), Workstation = "DESK3" })).Success);
                Assert.False(Call(s => s.UnlockWorkOrder(new UnlockWorkOrderRequest { Id = workOrder.Id, UserId = Guid.NewGuid(), Workstation = "DESK3" })).Success);
                Assert.Equal("dispatcher", Call(s => s.GetAllLockedWorkOrders(new GetAllLockedWorkOrdersRequest())).LockedWorkOrders.Single().LockedUser);
                // When the holder checks from its own workstation, it gets the same-workstation
                // state rather than a refusal.
                Assert.Equal(ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation,
                    Call(s => s.CheckWorkOrderLock(new CheckWorkOrderLockRequest { Id = workOrder.Id, UserId = user.Id, Workstation = "DESK1" })).ItemLockEnum);

                // Only the holder's unlock frees the order, and after that DESK2 can take the
                // lock.
                Assert.True(Call(s => s.UnlockWorkOrder(new UnlockWorkOrderRequest { Id = workOrder.Id, UserId = user.Id, Workstation = "DESK1" })).Success);
                Assert.True(Call(s => s.LockWorkOrder(new LockWorkOrderRequest { Id = workOrder.Id, UserId = user.Id, Workstation = "DESK2" })).Success);
            }
        }

        [Fact]
        public void ListsTrucksAndDriversByStatusYardAndSearch()
        {
            using (new TestDatabase())
            {
                AddYardAndCustomer();
                // Truck statuses are the values of the user-defined list whose CodeMastEnum is the
                // VehicleStatus name.
                var statuses = new UserDefinedList { Id = Guid.NewGuid(), CodeMast = "Truck status", CodeMastEnum = UserDefinedType.VehicleStatus.ToString(), LastUpdate = DateTime.Now };
                var inShop = new UserDefinedListValue { Id = Guid.NewGuid(), ListId = statuses.Id, CodeValue = "In shop", LastUpdate = DateTime.Now };
                var truckType = new TruckType { Id = Guid.NewGuid(), Type = "Roll-off" };
                Add(statuses, inShop, truckType);
                Assert.Equal(new[] { "In shop" }, Call(s => s.GetTruckStatusList(new GetTruckStatusListRequest())).Statuses.Select(v => v.CodeValue));

                var truck = new TruckInformation { TruckTypeId = truckType.Id, OriginatingYardId = YardId, TruckNumber = "T7", TruckStatusUdlvId = inShop.Id, InServiceDate = DateTime.Now };
                Assert.True(Call(s => s.SaveTruck(new SaveTruckRequest { Truck = truck })).Success);
                // A reused truck number is refused with this message, even when the rest of the
                // request is empty.
                Assert.Equal("Truck number T7 is already in use", Call(s => s.SaveTruck(new SaveTruckRequest { Truck = new TruckInformation { TruckNumber = "T7" } })).FailureInformation);
                var listed = Call(s => s.GetTruckList(new GetTruckListRequest { TruckStatusList = new List<Guid> { inShop.Id } })).Trucks.Single();
                Assert.Equal("In shop", listed.TruckStatus);
                Assert.Equal("Roll-off", listed.TruckType);
                // Filtering by a status id that no truck has gives an empty list, not every truck.
                Assert.Empty(Call(s => s.GetTruckList(new GetTruckListRequest { TruckStatusList = new List<Guid> { Guid.NewGuid() } })).Trucks);

                var driver = new DriverInformation { YardId = YardId, FirstName = "Sam", LastName = "Hauler", EmployeeNumber = "E9", IsDisabled = true };
                Assert.True(Call(s => s.SaveDriver(new SaveDriverRequest { Driver = driver })).Success);
                // The driver is disabled, so the default list leaves it out.
                Assert.Empty(Call(s => s.GetDriverList(new GetDriverListRequest())).Drivers);
                // Searching with lowercase "haul" finds "Hauler" once inactive drivers are
                // included.
                Assert.Equal(driver.Id, Call(s => s.SearchDriver(new SearchDriverRequest { SearchText = "haul", IncludeInactive = true })).Drivers.Single().Id);
                // Auto-complete matches "Sa" to the first name and returns the name itself as the
                // suggestion.
                Assert.Equal(new[] { "Sam" }, Call(s => s.GetDriverAutoCompleteSuggestions(new AutoCompleteSuggestionsRequest { SearchText = "Sa", MaxReturn = 5 })).AutoCompleteSuggestionsList.Select(x => x.Suggestion));
            }
        }

        [Fact]
        public void SavesAgreementsRoutesAndYardLocations()
        {
            using (new TestDatabase())
            {
                AddYardAndCustomer();
                var agreement = new DispatchAgreementInformation { CustomerId = CustomerId, CustomerAddressId = AddressId, CommodityId = Guid.NewGuid(), BeginDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1), RentalFee = 75m, PriorityType = PriorityType.B };
                Assert.True(Call(s => s.SaveDispatchAgreement(new SaveDispatchAgreementRequest { DispatchAgreement = agreement })).Success);
                var read = Call(s => s.GetDispatchAgreement(new GetDispatchAgreementRequest { DispatchAgreementId = agreement.Id })).DispatchAgreement;
                // This is the first agreement in the scope, so its number is expected to be 1.
                Assert.Equal(1, read.DispatchAgreementNumber);
                Assert.Equal(PriorityType.B, read.PriorityType);
                var listed = Call(s => s.GetDispatchAgreementList(new GetDispatchAgreementListRequest { CustomerId = CustomerId })).DispatchAgreements.Single();
                Assert.Equal("1 Main St, Flint", listed.CustomerAddress);
                // The arrays are compared element by element with Equals, so the expected values
                // must match the boxed types exactly: a long agreement number and an int priority.
                Assert.Equal(new object[] { "Acme Demolition", 1L, (int)PriorityType.B, agreement.EndDate }, new object[] { listed.Customer, listed.DispatchAgreementNumber, listed.PriorityType, listed.EndDate });
                // The same agreement is saved again with an end date before its begin date, and it
                // is refused.
                agreement.EndDate = DateTime.Today.AddDays(-1);
                Assert.Equal("The agreement ends before it begins", Call(s => s.SaveDispatchAgreement(new SaveDispatchAgreementRequest { DispatchAgreement = agreement })).FailureInformation);

                var route = new RouteInformation { YardId = YardId, Name = "North loop", StartLocationId = YardLocationId, EndLocationId = AddressId, States = new List<RouteStateMileageInformation> { new RouteStateMileageInformation { State = 22, Mileage = 12.5m } } };
                Assert.True(Call(s => s.SaveRoute(new SaveRouteRequest { Route = route })).Success);
                // Routes are filtered by the state codes in their mileage entries, here code 22.
                var routes = Call(s => s.GetRouteList(new GetRouteListRequest { RouteStateList = new List<int> { 22 } })).Routes;
                Assert.Equal("1 Main St, Flint", routes.Single().EndLocation);
                Assert.Equal(12.5m, routes.Single().States.Single().Mileage);

                var second = new YardLocationInformation { YardId = YardId, Description = "Scale house", IsDefault = true };
                Assert.True(Call(s => s.SaveYardLocation(new SaveYardLocationRequest { Location = second })).Success);
                // Both "Back lot" and "Scale house" are marked default, and the one saved last is
                // the one returned.
                Assert.Equal(second.Id, Call(s => s.GetDefaultYardLocationForYard(new GetDefaultYardLocationForYardRequest { YardId = YardId })).YardLocation.Id);
                // For a customer address, the dispatch location's Description is the customer's
                // company name.
                Assert.Equal("Acme Demolition", Call(s => s.GetDispatchLocation(new GetDispatchLocationRequest { LocationId = AddressId })).DispatchLocationInformation.Description);
            }
        }
    }
}
