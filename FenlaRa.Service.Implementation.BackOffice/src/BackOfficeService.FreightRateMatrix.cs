/*
 * Manages freight rates: saving, listing, copying and deleting them, maintaining the yard and
 * customer link lists of a rate, and building the freight-ticket report rows. The list queries
 * share one rule: a rate with no yard links applies to every yard, and a rate with no customer
 * links applies to every customer. FreightRateInForce supplies the active-rate filter to the
 * carrier-based queries, and FreightRateInfos turns rate entities into contract objects with their
 * commodity's yard attached. Each write goes through the context and is committed with SaveChanges
 * only when BypassSave is false.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Freight Rate Matrix
        public SaveFreightRateResponse SaveFreightRate(SaveFreightRateRequest request)
        {
            return Run(request, context =>
            {
                // A null rate is rejected before anything is added to the context.
                if (request.Rate == null) return new SaveFreightRateResponse { FailureInformation = "No freight rate to save" };
                // FreightRateSave adds or updates the tracked entity; nothing is persisted until
                // the SaveChanges below.
                FreightRateSave(context, request.Rate, request.UserId);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveFreightRateResponse { Success = true };
            });
        }

        public SaveFreightRatesResponse SaveFreightRates(SaveFreightRatesRequest request)
        {
            return Run(request, context =>
            {
                // A null Rates list is treated as empty, and the call still reports success.
                foreach (var rate in request.Rates ?? new List<FreightRateInformation>())
                {
                    // When the request carries a ContractHeadId, it overrides the ContractHeadId
                    // of each incoming rate object, changing the caller's objects in place.
                    if (request.ContractHeadId != null) rate.ContractHeadId = request.ContractHeadId;
                    FreightRateSave(context, rate, request.UserId);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveFreightRatesResponse { Success = true };
            });
        }

        public GetFreightRateResponse GetFreightRate(GetFreightRateRequest request)
        {
            return Run(request, context =>
            {
                var rate = context.FreightRates.FirstOrDefault(r => r.Id == request.Id);
                if (rate == null) return new GetFreightRateResponse { FailureInformation = "Freight rate not found" };
                // FreightRateInfos maps one rate to one item, so First always finds it.
                return new GetFreightRateResponse { Rate = FreightRateInfos(context, new List<FreightRate> { rate }).First(), Success = true };
            });
        }

        public GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request)
        {
            return Run(request, context =>
            {
                var yardIds = (request.YardIdList ?? new List<Guid>()).ToList();
                // The base yard joins the explicit list. For example, YardIdList [A] with
                // BaseYardId B filters on [A, B].
                if (request.BaseYardId != Guid.Empty) yardIds.Add(request.BaseYardId);
                // Empty customer ids are dropped, so a list holding only Guid.Empty behaves like
                // no customers at all.
                var customerIds = (request.CustomerIdList ?? new List<Guid>()).Where(c => c != Guid.Empty).ToList();
                // Only rates in force that are not bound to a contract are listed here; contract
                // rates come from GetFreightRatesByContract.
                var query = FreightRateInForce(context).Where(r => r.ContractHeadId == null);
                if (request.CarrierId != Guid.Empty) query = query.Where(r => r.CarrierId == request.CarrierId);
                // A rate passes if it has no yard links at all, or if it links to one of the
                // requested yards. With no yards requested, the yard filter is skipped.
                if (yardIds.Count > 0)
                    query = query.Where(r => !context.FreightRateYardXLinks.Any(x => x.FreightRateId == r.Id) || context.FreightRateYardXLinks.Any(x => x.FreightRateId == r.Id && yardIds.Contains(x.YardId)));
                // Unlike the yard filter, this one always applies. With no customers requested,
                // only rates without customer links survive. A rate linked to customers C1 and C2
                // appears only when C1 or C2 is in the request.
                query = query.Where(r => !context.FreightRateCustomerXLinks.Any(x => x.FreightRateId == r.Id) || context.FreightRateCustomerXLinks.Any(x => x.FreightRateId == r.Id && customerIds.Contains(x.CustomerId)));
                var response = new GetFreightRatesResponse { Success = true };
                response.Rates.AddRange(FreightRateInfos(context, query.OrderBy(r => r.Sequence).ToList()));
                return response;
            });
        }

        public GetFreightRatesByCarrierResponse GetFreightRatesByCarrier(GetFreightRatesByCarrierRequest request)
        {
            return Run(request, context =>
            {
                var query = FreightRateInForce(context).Where(r => r.CarrierId == request.CarrierId && r.ContractHeadId == null);
                // Same yard rule as GetFreightRates, but for a single yard and with no customer
                // filter.
                if (request.YardId != Guid.Empty)
                    query = query.Where(r => !context.FreightRateYardXLinks.Any(x => x.FreightRateId == r.Id) || context.FreightRateYardXLinks.Any(x => x.FreightRateId == r.Id && x.YardId == request.YardId));
                var response = new GetFreightRatesByCarrierResponse { Success = true };
                response.Rates.AddRange(FreightRateInfos(context, query.OrderBy(r => r.Sequence).ToList()));
                return response;
            });
        }

        public GetFreightRatesByContractResponse GetFreightRatesByContract(GetFreightRatesByContractRequest request)
        {
            return Run(request, context =>
            {
                var voided = (int)FreightRateStatus.Void;
                // Contract rates drop only void ones; expired or out-of-date rates are still
                // returned, unlike FreightRateInForce. Results go through
                // ShippingFreightRatesExpanded rather than FreightRateInfos.
                var query = context.FreightRates.Where(r => r.ContractHeadId == request.ContractHeadId && r.Status != voided);
                // A null CarrierId returns the contract's rates for every carrier.
                if (request.CarrierId != null) query = query.Where(r => r.CarrierId == request.CarrierId);
                var response = new GetFreightRatesByContractResponse { Success = true };
                response.Rates.AddRange(ShippingFreightRatesExpanded(context, query.ToList()));
                return response;
            });
        }

        public GetFreightTicketItemsExtendedResponse GetFreightTicketItems(GetFreightTicketItemsExtendedRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetFreightTicketItemsExtendedResponse { Success = true };
                response.FreightTicketItemInformationList.ReportParameterCollection = request.Parameters ?? new List<ReportParameterInformation>();
                var items = FreightTicketItemRows(context, request.Parameters ?? new List<ReportParameterInformation>(), request.GetShipmentFreight);
                // RecordCount is the total before paging, so the client can count pages.
                response.RecordCount = items.Count;
                // Pages are zero-based and a negative page is treated as 0. For example, Take 50
                // with CurrentPage 2 skips 100 rows and returns the next 50. A Take of 0 or less
                // returns every row.
                if (request.Take > 0) items = items.Skip(Math.Max(request.CurrentPage, 0) * request.Take).Take(request.Take).ToList();
                response.FreightTicketItemInformationList.Collection = items;
                return response;
            });
        }

        public GetFreightRateListResponse GetFreightRateList(GetFreightRateListRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchString ?? string.Empty;
                var yardIds = request.YardIds ?? new List<Guid>();
                var voided = (int)FreightRateStatus.Void;
                // Void and contract rates are excluded, but expired and out-of-date rates are
                // kept, so this list shows more than FreightRateInForce.
                var query = context.FreightRates.Where(r => r.ContractHeadId == null && r.Status != voided);
                if (yardIds.Count > 0)
                    query = query.Where(r => !context.FreightRateYardXLinks.Any(x => x.FreightRateId == r.Id) || context.FreightRateYardXLinks.Any(x => x.FreightRateId == r.Id && yardIds.Contains(x.YardId)));
                if (text != string.Empty)
                {
                    // commodityIds stays an unexecuted query, so it is composed into the rate
                    // query as a subquery rather than loaded first.
                    var commodityIds = context.Commodities.Where(c => c.Code.Contains(text) || c.PrintDescription.Contains(text)).Select(c => c.Id);
                    // A rate matches on its carrier name, its description, or the code or print
                    // description of its commodity.
                    query = query.Where(r => r.CarrierName.Contains(text) || r.Description.Contains(text) || commodityIds.Contains(r.CommodityId));
                }
                var response = new GetFreightRateListResponse { Success = true };
                response.FreightRateInformationList.AddRange(FreightRateInfos(context, query.OrderBy(r => r.CarrierName).ThenBy(r => r.Sequence).ToList()));
                return response;
            });
        }

        public GetFreightRateYardListResponse GetFreightRateYardList(GetFreightRateYardListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetFreightRateYardListResponse { Success = true };
                // The inner join drops any link whose yard row no longer exists.
                var yards = from x in context.FreightRateYardXLinks
                            where x.FreightRateId == request.FreightRateId
                            join y in context.Yards on x.YardId equals y.Id
                            select y;
                foreach (var yard in yards.ToList())
                {
                    var information = new YardListInformation();
                    ShippingCopy(yard, information);
                    // Name is set after the copy from the entity's YardName.
                    information.Name = yard.YardName;
                    response.YardListInformationList.Add(information);
                }
                return response;
            });
        }

        public GetFreightRateCustomerListResponse GetFreightRateCustomerList(GetFreightRateCustomerListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetFreightRateCustomerListResponse { Success = true };
                var customers = from x in context.FreightRateCustomerXLinks
                                where x.FreightRateId == request.FreightRateId
                                join c in context.Customers on x.CustomerId equals c.Id
                                select c;
                foreach (var customer in customers.ToList())
                {
                    var information = new CustomerInformation();
                    ShippingCopy(customer, information);
                    response.CustomerInformationList.Add(information);
                }
                return response;
            });
        }

        public UpdateFreightRateYardListResponse UpdateFreightRateYardList(UpdateFreightRateYardListRequest request)
        {
            return Run(request, context =>
            {
                // The rate must exist before its links are touched; otherwise the request fails
                // without changes.
                if (!context.FreightRates.Any(r => r.Id == request.FreightRateId)) return new UpdateFreightRateYardListResponse { FailureInformation = "Freight rate not found" };
                // Distinct keeps duplicate ids in the request from producing duplicate links.
                var yardIds = (request.YardIds ?? new List<Guid>()).Distinct().ToList();
                var links = context.FreightRateYardXLinks.Where(x => x.FreightRateId == request.FreightRateId).ToList();
                // Links are diffed against the request: links for yards no longer listed are
                // removed, yards not yet linked get new links, and matching links keep their ids.
                // For example, existing {A, B} and requested {B, C} removes A, adds C and keeps B.
                // An empty or null list removes every link, which makes the rate apply to all
                // yards.
                foreach (var link in links.Where(l => !yardIds.Contains(l.YardId))) context.FreightRateYardXLinks.Remove(link);
                // links is the snapshot taken before the removals, so each new yard is checked
                // against the original link set.
                foreach (var yardId in yardIds.Where(y => links.All(l => l.YardId != y)))
                    context.FreightRateYardXLinks.Add(new FreightRateYardXLink { Id = Guid.NewGuid(), FreightRateId = request.FreightRateId, YardId = yardId });
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateFreightRateYardListResponse { Success = true };
            });
        }

        public UpdateFreightRateCustomerListResponse UpdateFreightRateCustomerList(UpdateFreightRateCustomerListRequest request)
        {
            return Run(request, context =>
            {
                if (!context.FreightRates.Any(r => r.Id == request.FreightRateId)) return new UpdateFreightRateCustomerListResponse { FailureInformation = "Freight rate not found" };
                // Same diff as the yard list: duplicates are collapsed, stale links are removed
                // and missing ones are added. An empty list leaves the rate open to every
                // customer.
                var customerIds = (request.CustomerIds ?? new List<Guid>()).Distinct().ToList();
                var links = context.FreightRateCustomerXLinks.Where(x => x.FreightRateId == request.FreightRateId).ToList();
                foreach (var link in links.Where(l => !customerIds.Contains(l.CustomerId))) context.FreightRateCustomerXLinks.Remove(link);
                foreach (var customerId in customerIds.Where(c => links.All(l => l.CustomerId != c)))
                    context.FreightRateCustomerXLinks.Add(new FreightRateCustomerXLink { Id = Guid.NewGuid(), FreightRateId = request.FreightRateId, CustomerId = customerId });
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateFreightRateCustomerListResponse { Success = true };
            });
        }

        public CopyFreightRateResponse CopyFreightRate(CopyFreightRateRequest request)
        {
            return Run(request, context =>
            {
                var rate = context.FreightRates.FirstOrDefault(r => r.Id == request.FreightRateId);
                if (rate == null) return new CopyFreightRateResponse { FailureInformation = "Freight rate not found" };
                // The copy gets every value of the source rate, then a fresh Id, the requesting
                // user and the current local time.
                var copy = new FreightRate();
                ShippingCopy(rate, copy);
                copy.Id = Guid.NewGuid();
                copy.UserId = request.UserId;
                copy.LastModified = DateTime.Now;
                context.FreightRates.Add(copy);
                // The links come from a query and are listed first. Each link gets a new id but
                // points to the copy, so the copy is limited to the same yards and customers as
                // the source.
                foreach (var link in context.FreightRateYardXLinks.Where(x => x.FreightRateId == rate.Id).ToList())
                    context.FreightRateYardXLinks.Add(new FreightRateYardXLink { Id = Guid.NewGuid(), FreightRateId = copy.Id, YardId = link.YardId });
                foreach (var link in context.FreightRateCustomerXLinks.Where(x => x.FreightRateId == rate.Id).ToList())
                    context.FreightRateCustomerXLinks.Add(new FreightRateCustomerXLink { Id = Guid.NewGuid(), FreightRateId = copy.Id, CustomerId = link.CustomerId });
                if (!request.BypassSave) context.SaveChanges();
                return new CopyFreightRateResponse { Success = true };
            });
        }

        public DeleteFreightRateResponse DeleteFreightRate(DeleteFreightRateRequest request)
        {
            return Run(request, context =>
            {
                var rate = context.FreightRates.FirstOrDefault(r => r.Id == request.FreightRateId);
                if (rate == null) return new DeleteFreightRateResponse { FailureInformation = "Freight rate not found" };
                // The link rows are removed along with the rate, so the same SaveChanges leaves no
                // links pointing at the deleted rate.
                foreach (var link in context.FreightRateYardXLinks.Where(x => x.FreightRateId == rate.Id).ToList()) context.FreightRateYardXLinks.Remove(link);
                foreach (var link in context.FreightRateCustomerXLinks.Where(x => x.FreightRateId == rate.Id).ToList()) context.FreightRateCustomerXLinks.Remove(link);
                context.FreightRates.Remove(rate);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteFreightRateResponse { Success = true };
            });
        }

        /// <summary>
        /// Rates that are neither void nor expired and whose begin and end dates (where set) hold today.
        /// </summary>
        private static IQueryable<FreightRate> FreightRateInForce(FenlaRaEntities context)
        {
            var voided = (int)FreightRateStatus.Void;
            var expired = (int)FreightRateStatus.Expired;
            // Comparing BeginDate with tomorrow keeps a rate that starts later today in force for
            // all of today. Comparing EndDate with today keeps a rate ending at 00:00 today, but
            // drops one that ended at 23:59 yesterday. A null date leaves that side open.
            var today = DateTime.Today;
            var tomorrow = today.AddDays(1);
            return context.FreightRates.Where(r => r.Status != voided && r.Status != expired && (r.BeginDate == null || r.BeginDate < tomorrow) && (r.EndDate == null || r.EndDate >= today));
        }

        private static void FreightRateSave(FenlaRaEntities context, FreightRateInformation information, Guid userId)
        {
            // An existing rate is updated in place. If none matches, a new one is added, and an
            // empty incoming Id gets a fresh Guid.
            var rate = context.FreightRates.FirstOrDefault(r => r.Id == information.Id);
            if (rate == null)
            {
                rate = new FreightRate { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                context.FreightRates.Add(rate);
            }
            ShippingCopy(information, rate, "Id");
            // A carrier name left blank after the copy is filled from the carrier's customer
            // record. If no customer matches, ShippingCustomerName receives null.
            if (string.IsNullOrEmpty(rate.CarrierName))
                rate.CarrierName = ShippingCustomerName(context.Customers.FirstOrDefault(c => c.Id == rate.CarrierId));
            // User and timestamp are stamped on every save, whether the rate is new or updated.
            rate.UserId = userId;
            rate.LastModified = DateTime.Now;
        }

        private static List<FreightRateInformation> FreightRateInfos(FenlaRaEntities context, List<FreightRate> rates)
        {
            // Two batched lookups are made: the commodities of all rates, then the yards of those
            // commodities, instead of one query per rate. ToList runs each query before the
            // dictionary is built in memory.
            var commodityIds = rates.Select(r => r.CommodityId).Distinct().ToList();
            var commodities = context.Commodities.Where(c => commodityIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var yardIds = commodities.Values.Select(c => c.YardId).Distinct().ToList();
            var yards = context.Yards.Where(y => yardIds.Contains(y.Id)).ToList().ToDictionary(y => y.Id);
            return rates.Select(r =>
            {
                var information = new FreightRateInformation();
                ShippingCopy(r, information);
                Commodity commodity;
                Yard yard;
                // CommodityYard stays null when the commodity or its yard is not found.
                if (commodities.TryGetValue(r.CommodityId, out commodity) && yards.TryGetValue(commodity.YardId, out yard))
                {
                    information.CommodityYard = new YardListInformation();
                    ShippingCopy(yard, information.CommodityYard);
                    information.CommodityYard.Name = yard.YardName;
                }
                return information;
            }).ToList();
        }

        /// <summary>
        /// The freight items of tickets (items whose commodity is freight) and, when asked, the freight cost of
        /// shipments, within the report's date range and yards.
        /// </summary>
        private static List<FenlaRa.Service.Contracts.BackOffice.Information.FreightTicketItemInformation> FreightTicketItemRows(FenlaRaEntities context, List<ReportParameterInformation> parameters, bool withShipments)
        {
            // The first parameter with both dates set defines the range. The end is moved to
            // midnight after the second date so the whole last day counts. For example, a range
            // from the 3rd at 10:00 to the 5th becomes the 3rd at 00:00 up to, but not including,
            // the 6th. With no such parameter the range is unbounded.
            var dates = parameters.FirstOrDefault(p => p.DateValue != default(DateTime) && p.SecondaryDateValue != default(DateTime));
            var fromDate = dates == null ? DateTime.MinValue : dates.DateValue.Date;
            var toDate = dates == null ? DateTime.MaxValue : dates.SecondaryDateValue.Date.AddDays(1);
            // Yard filters come from every parameter whose name contains "Yard" in any case and
            // whose Guid is set.
            var yardIds = parameters.Where(p => p.GuidValue != Guid.Empty && p.ParameterName != null && p.ParameterName.IndexOf("Yard", StringComparison.OrdinalIgnoreCase) >= 0).Select(p => p.GuidValue).ToList();
            var rows = (from i in context.TicketItems
                        join c in context.Commodities on i.CommodityId equals c.Id
                        join t in context.TicketHeads on i.TicketHeadId equals t.Id
                        where c.IsFreight && t.DateCreated >= fromDate && t.DateCreated < toDate
                        select new { Item = i, Ticket = t, c.PrintDescription }).ToList();
            // The yard filter runs in memory after the date-bounded rows are loaded.
            if (yardIds.Count > 0) rows = rows.Where(r => yardIds.Contains(r.Ticket.YardId)).ToList();
            var customers = ShippingCustomers(context, rows.Select(r => r.Ticket.CustomerId));
            // All yards are loaded once and looked up by id for both the ticket and shipment rows.
            var yards = context.Yards.ToList().ToDictionary(y => y.Id);
            var result = rows.Select(r =>
            {
                Customer carrier;
                Yard yard;
                // For ticket rows, the ticket's customer is reported as the carrier. When it is
                // not found, carrier stays null and the name and number fall back.
                customers.TryGetValue(r.Ticket.CustomerId, out carrier);
                yards.TryGetValue(r.Ticket.YardId, out yard);
                return new FenlaRa.Service.Contracts.BackOffice.Information.FreightTicketItemInformation
                {
                    RefNumber = r.Ticket.TicketNumber.ToString(),
                    FreightNumber = r.Ticket.TicketNumber,
                    PrintDescription = r.PrintDescription,
                    GrossWeight = r.Item.GrossWeight,
                    TareWeight = r.Item.TareWeight,
                    NetWeight = r.Item.NetWeight,
                    Price = r.Item.Price,
                    ExtendedAmount = r.Item.ExtendedAmount,
                    UnitOfMeasure = r.Item.UnitOfMeasure,
                    CarrierName = ShippingCustomerName(carrier),
                    CarrierCustomerNumber = carrier == null ? string.Empty : carrier.CustomerNumber,
                    CarrierCustomerId = r.Ticket.CustomerId,
                    FreightTicketDate = r.Ticket.DateCreated,
                    FreightTicketId = r.Ticket.Id,
                    PurchaseOrderNumber = r.Ticket.PurchaseOrderNumber,
                    ContainerNumber = r.Ticket.Container,
                    YardId = r.Ticket.YardId,
                    YardName = yard == null ? string.Empty : yard.YardName,
                    TicketStatus = ((TicketHeaderStatus)r.Ticket.TicketStatus).ToString()
                };
            }).ToList();
            if (withShipments)
            {
                // Only shipments with a nonzero freight cost and a carrier are included, so the
                // CarrierId.Value reads below cannot fail.
                var shipments = context.ShipmentHeads.Where(s => s.FreightCost != 0 && s.CarrierId != null && s.DateCreated >= fromDate && s.DateCreated < toDate).ToList();
                if (yardIds.Count > 0) shipments = shipments.Where(s => yardIds.Contains(s.YardId)).ToList();
                var carriers = ShippingCustomers(context, shipments.Select(s => s.CarrierId.Value));
                foreach (var shipment in shipments)
                {
                    Customer carrier;
                    Yard yard;
                    carriers.TryGetValue(shipment.CarrierId.Value, out carrier);
                    yards.TryGetValue(shipment.YardId, out yard);
                    // For shipment rows, ExtendedAmount is the freight cost and Price is left
                    // unset. The date is the ship date, or the creation date when no ship date is
                    // set. IsShipment marks these rows apart from ticket rows.
                    result.Add(new FenlaRa.Service.Contracts.BackOffice.Information.FreightTicketItemInformation
                    {
                        RefNumber = shipment.ShipmentNumber.ToString(),
                        FreightNumber = shipment.ShipmentNumber,
                        PrintDescription = shipment.Description,
                        GrossWeight = shipment.GrossWeight,
                        TareWeight = shipment.TareWeight,
                        NetWeight = shipment.NetWeight,
                        ExtendedAmount = shipment.FreightCost,
                        UnitOfMeasure = shipment.UnitOfMeasure,
                        CarrierName = ShippingCustomerName(carrier),
                        CarrierCustomerNumber = carrier == null ? string.Empty : carrier.CustomerNumber,
                        CarrierCustomerId = shipment.CarrierId.Value,
                        CarrierOrderNumber = shipment.OrderNumber,
                        FreightTicketDate = shipment.DateShipped ?? shipment.DateCreated,
                        FreightTicketId = shipment.Id,
                        BookingNumber = shipment.BookingNumber,
                        ContainerNumber = shipment.ContainerNumber,
                        YardId = shipment.YardId,
                        YardName = yard == null ? string.Empty : yard.YardName,
                        TicketStatus = ((ShipmentStatus)shipment.ShipmentStatus).ToString(),
                        IsShipment = true
                    });
                }
            }
            // Totals are summed per carrier across ticket and shipment rows and written onto each
            // of that carrier's rows. For example, rows of 10 and 15 for one carrier both get 25.
            foreach (var group in result.GroupBy(r => r.CarrierCustomerId))
            {
                var total = group.Sum(r => r.ExtendedAmount);
                foreach (var row in group) row.TotalExtendedAmountByCarrier = total;
            }
            // Ticket and shipment rows are interleaved, sorted by carrier name and then date.
            return result.OrderBy(r => r.CarrierName).ThenBy(r => r.FreightTicketDate).ToList();
        }
        #endregion
    }
}
