/*
 * Back-office dashboard operations. They delete a customer's ID images, record the vehicle from a
 * buy ticket when the customer has no match for it yet, set the dispatch flag, and list pairs of
 * customers that look like one. They also list a yard's buy tickets in a date range with totals
 * and void details, and show each enabled drawer with its current or last cash session. The write
 * methods run their changes through the context that Run supplies and honour BypassSave. The
 * readers build their responses from projections of that context.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region DashBoard
        public DeleteIdentificationImageResponse DeleteIdentificationImage(DeleteIdentificationImageRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                // The customer check comes first, so an unknown id removes no images.
                if (customer == null) return new DeleteIdentificationImageResponse { FailureInformation = "Customer not found" };
                // ToList takes the matching images into memory before any Remove, so the query is
                // not read while entities are being removed from the set. Clearing IdImage as well
                // drops the image reference held on the customer row.
                foreach (var image in context.IdentificationImages.Where(i => i.CustomerId == request.CustomerId).ToList()) context.IdentificationImages.Remove(image);
                customer.IdImage = null;
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteIdentificationImageResponse { Success = true };
            });
        }

        public UpdateCustomerVehicleFromBuyResponse UpdateCustomerVehicleFromBuy(UpdateCustomerVehicleFromBuyRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Vehicle;
                if (information == null) return new UpdateCustomerVehicleFromBuyResponse { FailureInformation = "No vehicle was given" };
                // Only the customer's existence is checked here; the customer entity itself is not
                // loaded, because the new vehicle needs only the id.
                if (!context.Customers.Any(c => c.Id == request.CustomerId)) return new UpdateCustomerVehicleFromBuyResponse { FailureInformation = "Customer not found" };
                // The customer's vehicle is the one with the plate of the ticket (in its state), else the same make,
                // model, year and colour.
                var plate = information.Plate ?? string.Empty;
                // State and Year are treated the same way as the plate: null becomes empty. This
                // is why the queries compare stored values through ?? "" on the database side.
                var state = information.State ?? string.Empty;
                var year = information.Year ?? string.Empty;
                // With a plate, a match needs the same plate, the same state (null equal to empty)
                // and the same trailer flag. Without a plate, only the customer's plateless
                // vehicles count, and they must agree on make, model, year, colour and trailer
                // flag. For example, a ticket with plate "" and year null matches a stored vehicle
                // with Plate null and Year "" when the ids and flag agree.
                var exists = plate != string.Empty
                    ? context.Vehicles.Any(v => v.CustomerId == request.CustomerId && v.Plate == plate && (v.State ?? "") == state && v.IsTrailer == information.IsTrailer)
                    : context.Vehicles.Any(v => v.CustomerId == request.CustomerId && (v.Plate ?? "") == "" && v.VehicleMakeId == information.VehicleMakeId && v.VehicleModelId == information.VehicleModelId
                                                && (v.Year ?? "") == year && v.ColorUdlvId == information.ColorUdlvId && v.IsTrailer == information.IsTrailer);
                var response = new UpdateCustomerVehicleFromBuyResponse { Success = true, VehicleExist = exists };
                // An existing match, or CheckExistOnly, returns here with VehicleAdded left false,
                // so callers can tell "found" from "would be added".
                if (exists || request.CheckExistOnly) return response;
                context.Vehicles.Add(new Vehicle
                {
                    Id = Guid.NewGuid(),
                    CustomerId = request.CustomerId,
                    ColorUdlvId = information.ColorUdlvId,
                    VehicleMakeId = information.VehicleMakeId,
                    VehicleModelId = information.VehicleModelId,
                    BodyUdlvId = information.BodyUdlvId,
                    Year = information.Year,
                    Plate = information.Plate,
                    State = information.State,
                    Weight = information.Weight,
                    IsTrailer = information.IsTrailer,
                    LastUpdate = DateTime.Now
                });
                if (!request.BypassSave) context.SaveChanges();
                // VehicleAdded is set even when BypassSave leaves the new vehicle unsaved in the
                // context.
                response.VehicleAdded = true;
                return response;
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.UpdateCustomerIsDispatchResponse UpdateCustomerIsDispatch(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.UpdateCustomerIsDispatchRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new UpdateCustomerIsDispatchResponse { FailureInformation = "Customer not found" };
                customer.IsDispatch = request.IsDispatch;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCustomerIsDispatchResponse { Success = true };
            });
        }

        /// <summary>
        /// Pairs of customers that look like one: the same name (first and last) or the same company, with the same
        /// address line or phone.
        /// </summary>
        public DuplicateCustomerReportResponse DuplicateCustomerReport(DuplicateCustomerReportRequest request)
        {
            return Run(request, context =>
            {
                // All customers are loaded once with only the columns the report needs. The pair
                // search then runs in memory and compares every pair, so the work grows with the
                // square of the customer count.
                var customers = context.Customers.Select(c => new { c.Id, c.CustomerNumber, c.PayToId, c.Company, c.FirstName, c.LastName, c.Address1, c.Address2, c.City, c.State, c.Zip, c.Phone, c.BuyFrom, c.SellTo, c.PayTo, c.FreightCarrier, c.IsDisabled }).ToList();
                // This maps each customer id to its customer number, so a pay-to id can be shown
                // as a number without another query.
                var numbers = customers.ToDictionary(c => c.Id, c => c.CustomerNumber);
                // Comparisons ignore case and surrounding blanks, and null counts as empty. For
                // example, " smith" and "SMITH" both become "SMITH".
                Func<string, string> key = s => (s ?? string.Empty).Trim().ToUpperInvariant();
                var pairs = new List<DuplicateCustomerReportInformation>();
                // Sorting by number, then id, makes A the lower-numbered customer of each pair.
                // Because b starts after a, every pair is listed once and no customer is paired
                // with itself.
                var ordered = customers.OrderBy(c => c.CustomerNumber).ThenBy(c => c.Id).ToList();
                for (var a = 0; a < ordered.Count; a++)
                    for (var b = a + 1; b < ordered.Count; b++)
                    {
                        var x = ordered[a];
                        var y = ordered[b];
                        // A name match needs a non-empty last name, and the first names must be
                        // equal, which includes both being empty. Otherwise a non-empty company
                        // that is equal on both sides counts as a match. Two customers with blank
                        // names and blank companies never match.
                        var sameName = (key(x.LastName) != "" && key(x.LastName) == key(y.LastName) && key(x.FirstName) == key(y.FirstName)) || (key(x.Company) != "" && key(x.Company) == key(y.Company));
                        // The place side needs the same non-empty Address1 or the same non-empty
                        // phone. Both sides are required, so two "JOHN SMITH" records at different
                        // addresses and with different phones are not reported.
                        var samePlace = (key(x.Address1) != "" && key(x.Address1) == key(y.Address1)) || (key(x.Phone) != "" && key(x.Phone) == key(y.Phone));
                        if (!sameName || !samePlace) continue;
                        string payToA, payToB;
                        // When the pay-to id is not a loaded customer, TryGetValue leaves the
                        // pay-to number null instead of throwing.
                        numbers.TryGetValue(x.PayToId, out payToA);
                        numbers.TryGetValue(y.PayToId, out payToB);
                        pairs.Add(new DuplicateCustomerReportInformation
                        {
                            CustomerIdA = x.Id, CustomerNumberA = x.CustomerNumber, PayToIdA = x.PayToId, PayToCustomerNumberA = payToA, CompanyA = x.Company,
                            CustomerNameA = (x.FirstName + " " + x.LastName).Trim(), Address1A = x.Address1, Address2A = x.Address2, CityA = x.City, StateA = x.State, ZipCodeA = x.Zip, PhoneA = x.Phone,
                            BuyFromA = x.BuyFrom, SellToA = x.SellTo, PayToA = x.PayTo, CarrierA = x.FreightCarrier, IsDisabledA = x.IsDisabled,
                            CustomerIdB = y.Id, CustomerNumberB = y.CustomerNumber, PayToIdB = y.PayToId, PayToCustomerNumberB = payToB, CompanyB = y.Company,
                            CustomerNameB = (y.FirstName + " " + y.LastName).Trim(), Address1B = y.Address1, Address2B = y.Address2, CityB = y.City, StateB = y.State, ZipCodeB = y.Zip, PhoneB = y.Phone,
                            BuyFromB = y.BuyFrom, SellToB = y.SellTo, PayToB = y.PayTo, CarrierB = y.FreightCarrier, IsDisabledB = y.IsDisabled
                        });
                    }
                // The report echoes the request's parameters back, and a null parameter list
                // becomes an empty one.
                var report = new ReportInformation<DuplicateCustomerReportInformation> { Collection = pairs, ReportParameterCollection = request.Parameters ?? new List<ReportParameterInformation>() };
                return new DuplicateCustomerReportResponse { Success = true, ReportData = report };
            });
        }

        public GetDashboardBuyStatusResponse GetDashboardBuyStatus(GetDashboardBuyStatusRequest request)
        {
            return Run(request, context =>
            {
                var status = (int)request.Status;
                // The date range includes both ends and filters on DateCreated for the given yard
                // only.
                var query = context.TicketHeads.Where(t => t.YardId == request.YardId && t.DateCreated >= request.BeginningDate && t.DateCreated <= request.EndDate);
                // Unknown stands for every status.
                if (request.Status != TicketHeaderStatus.Unknown) query = query.Where(t => t.TicketStatus == status);
                if (request.MenuId.HasValue) query = query.Where(t => t.HomeMenuId == request.MenuId.Value);
                // The commodity and commodity-group filters keep a ticket when any one of its
                // items matches. Both filters can apply at once, and each may be met by a
                // different item.
                if (request.CommodityId.HasValue) query = query.Where(t => t.TicketItems.Any(i => i.CommodityId == request.CommodityId.Value));
                if (request.CommodityGroupId.HasValue) query = query.Where(t => t.TicketItems.Any(i => i.Commodity.CommodityGroupUdlvId == request.CommodityGroupId.Value));
                // Total sums over decimal?, so a ticket with no items sums to null and then
                // becomes 0 instead of failing. VoidedBy is the voiding user's name looked up
                // inside the same query. DatePaid is the latest paid date among the ticket's
                // payable lines.
                var rows = query.OrderBy(t => t.TicketNumber).Select(t => new
                {
                    t.Id, t.TicketNumber, t.TicketStatus, t.DateCreated, t.DateClosed, t.VoidedDate, t.VoidedByUserId, t.YardId,
                    YardName = t.Yard.Name,
                    VoidedBy = context.Users.Where(u => u.Id == t.VoidedByUserId).Select(u => u.UserName).FirstOrDefault(),
                    Total = t.TicketItems.Sum(i => (decimal?)i.ExtendedAmount) ?? 0m,
                    DatePaid = t.AccountPayableLineItems.Max(a => a.PaidDate)
                }).ToList();
                var information = new DashboardBuyStatusInformation { Tickets = new List<DashboardTicketStatusInformation>() };
                foreach (var row in rows)
                    information.Tickets.Add(new DashboardTicketStatusInformation
                    {
                        TicketInfo = new ShortTicketInformation { Id = row.Id, TicketNumber = row.TicketNumber, TicketStatus = row.TicketStatus, DateCreated = row.DateCreated, DateClosed = row.DateClosed, DatePaid = row.DatePaid, ExtendedAmountTotal = row.Total },
                        VoidInformation = row.VoidedDate == null ? null : new VoidedItemsInformation
                        {
                            ReferenceId = row.Id, VoidedByUserId = row.VoidedByUserId, VoidedByUser = row.VoidedBy, VoidDate = row.VoidedDate,
                            ReferenceNumber = row.TicketNumber.ToString(), YardId = row.YardId, YardName = row.YardName, Description = "Ticket"
                        }
                    });
                return new GetDashboardBuyStatusResponse { Success = true, BuyTicketStatus = information };
            });
        }

        public GetDashboardCashDrawerStatusResponse GetDashboardCashDrawerStatus(GetDashboardCashDrawerStatusRequest request)
        {
            return Run(request, context =>
            {
                // Disabled drawers are left out, and the rest appear in order of drawer name.
                var drawers = context.Drawers.Where(d => d.YardId == request.YardId && !d.IsDisabled).OrderBy(d => d.DrawerName).ToList();
                var response = new GetDashboardCashDrawerStatusResponse { Success = true, DrawerStatusList = new List<DashboardDrawerStatusInformation>() };
                foreach (var drawer in drawers)
                {
                    var drawerInformation = new DrawerInformation();
                    // CurrentDrawerStatus is excluded from the copy because the entity holds a
                    // number; the next line sets it through a cast to the enum.
                    Mapper.Map(drawer, drawerInformation, new MappingOptions { ExcludedFields = new List<string> { "CurrentDrawerStatus" } });
                    drawerInformation.CurrentDrawerStatus = (DrawerStatusType)drawer.CurrentDrawerStatus;
                    // The drawer's cash session: the open one, else the last one.
                    var cash = context.CashDrawers.Where(c => c.DrawerId == drawer.Id).OrderBy(c => c.DateClosed == null ? 0 : 1).ThenByDescending(c => c.DateOpen).FirstOrDefault();
                    CashDrawerInformation cashInformation = null;
                    if (cash != null)
                    {
                        cashInformation = new CashDrawerInformation();
                        Mapper.Map(cash, cashInformation);
                        cashInformation.CashPayments = cash.CashPayements;
                        // A session with no open date is shown with DateTime.MinValue.
                        cashInformation.DateOpened = cash.DateOpen ?? DateTime.MinValue;
                        // The user name is looked up only when the session has a user; otherwise
                        // it and the drawer's CurrentUser stay null.
                        cashInformation.UserName = cash.UserId.HasValue ? context.Users.Where(u => u.Id == cash.UserId.Value).Select(u => u.UserName).FirstOrDefault() : null;
                        drawerInformation.CurrentUser = cashInformation.UserName;
                        drawerInformation.BeginingBalance = cash.BeginingBalance;
                    }
                    // A drawer with no session at all still appears, with a null CashDrawer and
                    // cash payments of 0.
                    response.DrawerStatusList.Add(new DashboardDrawerStatusInformation { Drawer = drawerInformation, CashDrawer = cashInformation, CashDrawerPayments = new CashDrawerPaymentInformation { CashPayments = cash == null ? 0m : cash.CashPayements } });
                }
                return response;
            });
        }
        #endregion
    }
}
