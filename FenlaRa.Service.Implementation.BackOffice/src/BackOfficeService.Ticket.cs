/*
 * Serves the back office's ticket calls: listing and paging tickets, reading one ticket in full
 * with its lines, approvals and logs, saving heads and lines, voiding and unvoiding, ticket locks,
 * and handing out yard numbers. Each public method passes `Run` a lambda that works on the data
 * context it is given and builds a response, which reports failure through `FailureInformation`
 * rather than by throwing. Writes stay in that context until `SaveChanges`; most writers skip
 * saving when `BypassSave` is set, so a caller can batch several calls into one save. Saving
 * follows a fixed order: check the lock, write the head with `TicketSaveHead`, write each line
 * with `TicketSaveItem`, then cascade a void with `TicketVoid`. Locks live in three fields on the
 * head, and numbers come from the yard's `UniqueNumbers` rows.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Ticket
        /// <summary>
        /// Lists one customer's tickets created between `StartDate` and the end that
        /// `TicketEndOfDay` derives from `EndDate`, newest first. `TicketListInformations` then
        /// adds each ticket's customer names, total and balance due.
        /// </summary>
        public GetTicketListResponse GetTicketListByCustomer(GetTicketListByCustomerRequest request)
        {
            return Run(request, context =>
            {
                // An end date at midnight is widened to the last tick of that day, and a missing
                // end date means no upper bound, so an end date equal to the start date still
                // returns that whole day.
                var end = TicketEndOfDay(request.EndDate);
                // `ToList` runs the query before the per-ticket lookups in
                // `TicketListInformations`, which each issue their own queries against the
                // context.
                var heads = context.TicketHeads.Where(t => t.CustomerId == request.CustomerId && t.DateCreated >= request.StartDate && t.DateCreated <= end)
                    .OrderByDescending(t => t.DateCreated).ToList();
                return new GetTicketListResponse { Tickets = TicketListInformations(context, heads), Success = true };
            });
        }

        /// <summary>
        /// Lists a customer's tickets whose status is one of `TicketPayableStatuses`, ordered by
        /// ascending ticket number, each with the amount still to pay and its currency code.
        /// </summary>
        public GetTicketPayListByCustomerResponse GetTicketPayListByCustomer(GetTicketPayListByCustomerRequest request)
        {
            return Run(request, context =>
            {
                // The static list is copied into a local so the query's `Contains` works on a
                // plain captured list and becomes a set test in the database query.
                var payable = TicketPayableStatuses;
                // No date filter applies here: every payable-status ticket of the customer is
                // returned, however old.
                var heads = context.TicketHeads.Where(t => t.CustomerId == request.CustomerId && payable.Contains(t.TicketStatus)).OrderBy(t => t.TicketNumber).ToList();
                var response = new GetTicketPayListByCustomerResponse { Success = true };
                foreach (var head in heads)
                {
                    // A ticket without a currency, or whose currency row is missing, reports an
                    // empty currency code rather than failing.
                    var currency = head.CurrencyId.HasValue ? context.Currencies.FirstOrDefault(c => c.Id == head.CurrencyId.Value) : null;
                    response.TicketIdList.Add(new TicketPayListInformation
                    {
                        Id = head.Id,
                        TicketNumber = head.TicketNumber,
                        TicketHeaderStatus = (TicketHeaderStatus)head.TicketStatus,
                        DateCreated = head.DateCreated,
                        Amount = TicketBalanceDue(context, head.Id),
                        CurrencyId = head.CurrencyId,
                        CurrencyCode = currency == null ? string.Empty : currency.Code
                    });
                }
                return response;
            });
        }

        /// <summary>
        /// Returns every ticket head, newest first, with no filter or paging; each head costs
        /// several further queries in `TicketListInformations`.
        /// </summary>
        public GetTicketListResponse GetTicketList(GetTicketListRequest request)
        {
            return Run(request, context =>
            {
                var heads = context.TicketHeads.OrderByDescending(t => t.DateCreated).ToList();
                return new GetTicketListResponse { Tickets = TicketListInformations(context, heads), Success = true };
            });
        }

        /// <summary>
        /// Lists tickets of one status, optionally narrowed to a yard and a home menu, applies the
        /// search term in memory, and returns one page of the matches.
        /// </summary>
        public GetTicketExtendedListResponse GetTicketExtendedList(GetTicketExtendedListRequest request)
        {
            return Run(request, context =>
            {
                // The enum is cast to `int` outside the query because `TicketStatus` is stored as
                // an integer.
                var status = (int)request.TicketStatus;
                var query = context.TicketHeads.Where(t => t.TicketStatus == status);
                // An empty yard or home-menu id means that filter is not applied.
                if (request.YardId != Guid.Empty) query = query.Where(t => t.YardId == request.YardId);
                if (request.HomeMenuId != Guid.Empty) query = query.Where(t => t.HomeMenuId == request.HomeMenuId);
                // The search runs after the database query because it matches on built fields such
                // as the customer name and license plate; `TicketExtendedInformations` drops the
                // rows that do not match.
                var tickets = TicketExtendedInformations(context, query.OrderByDescending(t => t.DateCreated).ToList(), request.SearchTerm);
                var response = new GetTicketExtendedListResponse { Success = true, PaginatedId = request.PaginatedId };
                // Paging comes after the search, so `TotalPages` counts only matching tickets;
                // `TicketPage` also writes `Page` and `TotalPages` onto the response.
                response.Tickets = TicketPage(tickets, request.Page, request.Take, response);
                return response;
            });
        }

        /// <summary>
        /// Reads one ticket in full. When `LockTicket` is asked for, it first takes the ticket's
        /// lock, or fails with text naming who holds it.
        /// </summary>
        public GetTicketResponse GetTicket(GetTicketRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.Id);
                if (head == null) return new GetTicketResponse { FailureInformation = "Ticket not found" };
                if (request.LockTicket)
                {
                    // Only a lock held by another user, or by the caller on another workstation,
                    // blocks the call. A free lock, an expired one, or the caller's own on the
                    // same workstation is taken again, which refreshes `TicketLockedOn`.
                    var state = TicketLockState(head, request, TicketLockHours);
                    if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                        return new GetTicketResponse { FailureInformation = TicketLockedText(context, head) };
                    TicketSetLock(head, request);
                    // The lock is saved here regardless of `BypassSave`, so other callers see it
                    // at once.
                    context.SaveChanges();
                }
                return new GetTicketResponse
                {
                    Ticket = TicketToInformation(context, head, request.GetVoidedLineItems, request.IncludeItemLogs),
                    AccountPyblExist = context.AccountPayableLineItems.Any(a => a.TicketHeadId == head.Id),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Builds a commodity's ticket pricing: its mapped fields, scale and max-price unit codes,
        /// the reward per unit at the customer's award level, and its image fields.
        /// </summary>
        public GetCommodityPricingResponse GetCommodityPricing(GetCommodityPricingRequest request)
        {
            return Run(request, context =>
            {
                var commodity = context.Commodities.FirstOrDefault(c => c.Id == request.Id);
                if (commodity == null) return new GetCommodityPricingResponse { FailureInformation = "Commodity not found" };
                var pricing = new CommodityTicketPricingInformation();
                // The mapper copies matching fields from the commodity; the unit codes are then
                // set apart because the entity holds unit ids, not codes.
                Mapper.Map(commodity, pricing);
                pricing.ScaleUnit = TicketUnitCode(context, commodity.ScaleUomId);
                pricing.MaxUnit = TicketUnitCode(context, commodity.MaxPriceUomId);
                pricing.NeedsImageVerification = commodity.RequireVerifyImage;
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                // A reward applies only when the customer is found and the commodity is flagged as
                // a reward. An unknown customer id simply leaves the reward fields unset.
                if (customer != null && commodity.IsReward)
                {
                    // The reward row is chosen by the customer's `AwardLevel`; when no row exists
                    // for that level, the reward fields stay unset.
                    var reward = context.CommodityRewards.FirstOrDefault(r => r.CommodityId == commodity.Id && r.RewardLevel == customer.AwardLevel);
                    if (reward != null)
                    {
                        pricing.CustomerRewardPerUnit = reward.Points;
                        pricing.CommodityRewardUom = TicketUnitCode(context, reward.UomId);
                    }
                }
                var image = context.CommodityImages.FirstOrDefault(i => i.CommodityId == commodity.Id);
                // The image is mapped over the same pricing object with `Id` excluded, so the
                // pricing keeps the commodity's id and is not given the image row's id.
                if (image != null) Mapper.Map(image, pricing, new MappingOptions { ExcludedFields = new List<string> { "Id" } });
                return new GetCommodityPricingResponse
                {
                    CommodityTicketPricing = pricing,
                    NeedsVehicleIdentificationNumber = commodity.NeedsVehicleIdentificationNumber,
                    NeedsImageVerification = commodity.RequireVerifyImage,
                    Success = true
                };
            });
        }

        /// <summary>
        /// Saves a full ticket in this order: lock check, head, lines, approvals, a void cascade,
        /// optional pack voids, then one `SaveChanges`. Lines missing from the request are neither
        /// removed nor voided.
        /// </summary>
        public SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            return Run(request, context =>
            {
                if (request.Ticket == null) return new SaveTicketResponse { FailureInformation = "No ticket given" };
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.Ticket.Id);
                // A new ticket has no row yet, so no lock is checked; for an existing one, the
                // same two lock states as in `GetTicket` block the save.
                if (head != null)
                {
                    var state = TicketLockState(head, request, TicketLockHours);
                    if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                        return new SaveTicketResponse { FailureInformation = TicketLockedText(context, head) };
                }
                // The old void state must be read before `TicketSaveHead` copies the client's
                // status onto the head; without it, a void ticket saved again would re-void its
                // lines.
                var wasVoid = head != null && head.TicketStatus == (int)TicketHeaderStatus.Void;
                // `TicketSaveHead` returns either the updated head or a new one already added to
                // the context, and its `Id` is what the lines are bound to.
                head = TicketSaveHead(context, request.Ticket, request, head);
                // A null `LineItems` writes no lines. Each line goes through `TicketSaveItem`,
                // which adds or updates it and writes its log, with no explicit log status.
                foreach (var item in request.Ticket.LineItems ?? new List<LineItemInformation>())
                    TicketSaveItem(context, head, item, request.UserId, null);
                // An approver's pending row that comes back with a date is approved, and the ticket released, as SaveTicketApprovalByTicketHeadId does.
                var pending = (int)TicketApprovalStatus.Pending;
                // Only approvals that come back with a `DateApproved` are acted on; undated ones
                // are ignored.
                var approvals = (request.Ticket.Approvals ?? new List<ApprovalListTicketInformation>()).Where(a => a.DateApproved.HasValue).ToList();
                // Each dated approval approves every pending link row for its list and approver on
                // this ticket. Rows already approved or in any other status are left alone.
                foreach (var approval in approvals)
                    foreach (var row in context.ApprovalListTicketHeadXLinks.Where(x => x.TicketHeadId == head.Id && x.ListId == approval.ListId && x.ApproverId == approval.ApproverId && x.Status == pending).ToList())
                        ApprovalSetStatus(row, (int)TicketApprovalStatus.Approved, approval.DateApproved);
                // The release is asked for once whenever any dated approval came in, even when no
                // pending row matched it.
                if (approvals.Count > 0) ApprovalReleaseTicket(context, head.Id);
                // Only the move into void voids the lines and stamps `VoidedDate` through
                // `TicketVoid`; saving a ticket that was already void changes neither.
                if (head.TicketStatus == (int)TicketHeaderStatus.Void && !wasVoid) TicketVoid(context, head, request.UserId);
                // Pack voiding depends on the saved status being void, not on the move into void,
                // so it also runs when a void ticket is saved again.
                if (head.TicketStatus == (int)TicketHeaderStatus.Void && request.VoidCorrespondingPacks)
                {
                    // The packs are found through the ticket's lines that carry a `PackId`; lines
                    // without a pack are skipped.
                    var packIds = context.TicketItems.Where(i => i.TicketHeadId == head.Id && i.PackId != null).Select(i => i.PackId.Value).ToList();
                    foreach (var pack in context.Packs.Where(p => packIds.Contains(p.Id)).ToList())
                    {
                        pack.PackStatus = (int)PackStatus.Void;
                        pack.VoidDate = DateTime.Now;
                        pack.VoidedByUserId = request.UserId;
                    }
                }
                // With `BypassSave` set, every change above stays pending in the context for the
                // caller to save.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTicketResponse { Success = true };
            });
        }

        /// <summary>
        /// Saves only the head. It checks no lock and writes no lines or approvals, but a move into
        /// void still voids the lines through `TicketVoid`.
        /// </summary>
        public SaveTicketHeadResponse SaveTicketHead(SaveTicketHeadRequest request)
        {
            return Run(request, context =>
            {
                if (request.Ticket == null) return new SaveTicketHeadResponse { FailureInformation = "No ticket given" };
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.Ticket.Id);
                var wasVoid = head != null && head.TicketStatus == (int)TicketHeaderStatus.Void;
                head = TicketSaveHead(context, request.Ticket, request, head);
                if (head.TicketStatus == (int)TicketHeaderStatus.Void && !wasVoid) TicketVoid(context, head, request.UserId);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTicketHeadResponse { Success = true };
            });
        }

        /// <summary>
        /// Saves one line of an existing ticket; the given `TicketItemLogStatus` can force the log
        /// action that `TicketSaveItem` writes.
        /// </summary>
        public SaveTicketItemResponse SaveTicketItem(SaveTicketItemRequest request)
        {
            return Run(request, context =>
            {
                if (request.TicketItem == null) return new SaveTicketItemResponse { FailureInformation = "No ticket item given" };
                // The head id comes from the request, or from the line's own `ItemTicketHeadId`
                // when the request's id is empty.
                var headId = request.TicketHeadId != Guid.Empty ? request.TicketHeadId : request.TicketItem.ItemTicketHeadId;
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == headId);
                if (head == null) return new SaveTicketItemResponse { FailureInformation = "Ticket not found" };
                TicketSaveItem(context, head, request.TicketItem, request.UserId, request.TicketItemLogStatus);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTicketItemResponse { Success = true };
            });
        }

        public SaveTicketPayToResponse SaveTicketPayTo(SaveTicketPayToRequest request)
        {
            // The request carries no ticket and no pay-to party: there is nothing to store.
            return Run(request, context => new SaveTicketPayToResponse { Success = true });
        }

        /// <summary>
        /// Returns the head alone, with its shipment link, receipt numbers and customer notes,
        /// built by `TicketHeadToInformation`.
        /// </summary>
        public GetTicketHeadResponse GetTicketHead(GetTicketHeadRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.Id);
                if (head == null) return new GetTicketHeadResponse { FailureInformation = "Ticket not found" };
                return new GetTicketHeadResponse { TicketInfo = TicketHeadToInformation(context, head), Success = true };
            });
        }

        /// <summary>
        /// Rebuilds receipts for reprinting: one per cashier payment that paid a line of this
        /// ticket, ordered by paid date. Each receipt lists every line that cashier row paid,
        /// including lines of other tickets.
        /// </summary>
        public GetReceiptDataResponse GetReceiptData(GetReceiptDataRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketId);
                if (head == null) return new GetReceiptDataResponse { FailureInformation = "Ticket not found" };
                var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
                // `Distinct` keeps a cashier row that paid several of this ticket's lines from
                // producing several receipts.
                var cashierIds = context.AccountPayableLineItems.Where(a => a.TicketHeadId == head.Id && a.CashierId != null).Select(a => a.CashierId.Value).Distinct().ToList();
                var response = new GetReceiptDataResponse { Success = true };
                foreach (var cashier in context.AccountsPayableCashiers.Where(c => cashierIds.Contains(c.Id)).OrderBy(c => c.PaidDate).ToList())
                {
                    int receiptNumber;
                    // A receipt number that is not a whole number leaves `receiptNumber` at 0,
                    // because `TryParse` sets its out value to 0 on failure.
                    int.TryParse(cashier.ReceiptNumber, out receiptNumber);
                    // Only the first check tied to the cashier row is shown; none gives check
                    // number 0.
                    var check = context.AccountsPayableChecks.FirstOrDefault(c => c.AccountsPayableCashierId == cashier.Id);
                    var receipt = new ReceiptReprintInformation
                    {
                        Id = cashier.Id,
                        CustomerId = head.CustomerId,
                        CustomerNumber = customer == null ? string.Empty : customer.CustomerNumber,
                        Company = customer == null ? string.Empty : customer.Company,
                        FirstName = customer == null ? string.Empty : customer.FirstName,
                        LastName = customer == null ? string.Empty : customer.LastName,
                        PayToCompany = cashier.PayToCompany,
                        PaidDate = cashier.PaidDate,
                        ReceiptNumber = receiptNumber,
                        CheckNumber = check == null ? 0 : check.CheckNumber,
                        LineItems = new List<QuickReceiptLineItemInformation>()
                    };
                    // The id is copied into a local so the inner query compares against a plain
                    // value.
                    var cashierId = cashier.Id;
                    foreach (var line in context.AccountPayableLineItems.Where(a => a.CashierId == cashierId).ToList())
                    {
                        // Each paid line's own ticket is looked up, because a cashier row can pay
                        // lines of several tickets; a missing head gives number 0 and no date.
                        var lineHead = context.TicketHeads.FirstOrDefault(t => t.Id == line.TicketHeadId);
                        receipt.LineItems.Add(new QuickReceiptLineItemInformation
                        {
                            TicketNumber = lineHead == null ? 0 : lineHead.TicketNumber,
                            TicketDate = lineHead == null ? null : lineHead.DateCreated,
                            PaidAmount = line.PaidAmount
                        });
                    }
                    response.ReceiptReprintDataList.Add(receipt);
                }
                return response;
            });
        }

        /// <summary>
        /// `Id` may name a ticket or a customer. When a ticket with that id exists its customer is
        /// used; otherwise the id itself is taken as a customer id.
        /// </summary>
        public GetTicketCustomerInfoResponse GetTicketCustomerInfo(GetTicketCustomerInfoRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.Id);
                var customerId = head == null ? request.Id : head.CustomerId;
                var customer = context.Customers.FirstOrDefault(c => c.Id == customerId);
                if (customer == null) return new GetTicketCustomerInfoResponse { FailureInformation = "Customer not found" };
                var response = new GetTicketCustomerInfoResponse { Success = true };
                // The customer's fields are mapped onto the `CustomerInfo` object the response
                // already holds.
                Mapper.Map(customer, response.CustomerInfo);
                return response;
            });
        }

        /// <summary>
        /// The rows are loaded, ordered by description, before the projection, so the `Select` runs
        /// in memory.
        /// </summary>
        public GetHoldDescriptionsResponse GetHoldDescriptions(GetHoldDescriptionsRequest request)
        {
            return Run(request, context => new GetHoldDescriptionsResponse
            {
                HoldDescriptions = context.HoldDescriptions.OrderBy(h => h.Description).ToList()
                    .Select(h => new HoldDescriptionInformation { Id = h.Id, Description = h.Description }).ToList(),
                Success = true
            });
        }

        /// <summary>
        /// Treats the given list as the full set of hold descriptions. For example, with rows A, B
        /// and C stored and a request holding A renamed plus one entry with an empty id, B and C
        /// are deleted, A is renamed and a new row gets a fresh id.
        /// </summary>
        public SaveHoldDescriptionsResponse SaveHoldDescriptions(SaveHoldDescriptionsRequest request)
        {
            return Run(request, context =>
            {
                var given = request.HoldDescriptions ?? new List<HoldDescriptionInformation>();
                // Only ids that are not empty count as kept; every stored row outside this list is
                // removed.
                var keep = given.Where(h => h.Id != Guid.Empty).Select(h => h.Id).ToList();
                foreach (var old in context.HoldDescriptions.Where(h => !keep.Contains(h.Id)).ToList()) context.HoldDescriptions.Remove(old);
                // Entries with a blank description write nothing. A blank entry whose id is kept
                // is neither removed nor changed.
                foreach (var description in given.Where(h => !string.IsNullOrWhiteSpace(h.Description)))
                {
                    // An empty id means a new row; an id not found in the table also makes a new
                    // row, and that row keeps the given id.
                    var row = description.Id == Guid.Empty ? null : context.HoldDescriptions.FirstOrDefault(h => h.Id == description.Id);
                    if (row == null)
                    {
                        row = new HoldDescription { Id = description.Id == Guid.Empty ? Guid.NewGuid() : description.Id };
                        context.HoldDescriptions.Add(row);
                    }
                    row.Description = description.Description;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveHoldDescriptionsResponse { Success = true };
            });
        }

        /// <summary>
        /// Like `GetTicketExtendedList` with an optional customer filter. It adds a tile view of
        /// the current page only, with `TileFields` left empty.
        /// </summary>
        public GetHeldTicketsByCustomerResponse GetHeldTicketsByCustomer(GetHeldTicketsByCustomerRequest request)
        {
            return Run(request, context =>
            {
                var status = (int)request.TicketStatus;
                var query = context.TicketHeads.Where(t => t.TicketStatus == status);
                // An empty customer id here means all customers, unlike
                // `CheckCustomerHeldTickets`, where the customer filter is always applied.
                if (request.CustomerId != Guid.Empty) query = query.Where(t => t.CustomerId == request.CustomerId);
                if (request.YardId != Guid.Empty) query = query.Where(t => t.YardId == request.YardId);
                if (request.HomeMenuId != Guid.Empty) query = query.Where(t => t.HomeMenuId == request.HomeMenuId);
                var tickets = TicketExtendedInformations(context, query.OrderByDescending(t => t.DateCreated).ToList(), request.SearchTerm);
                var response = new GetHeldTicketsByCustomerResponse { Success = true, PaginatedId = request.PaginatedId, TileFields = new List<FenlaRa.Service.Contracts.BackOffice.Information.TicketViewListFieldInformation>() };
                response.Tickets = TicketPage(tickets, request.Page, request.Take, response);
                // The tiles are built from `response.Tickets`, which already holds just the
                // current page, so they match that page row for row.
                response.CustomTickets = response.Tickets.Select(t => new TicketListCustomTileInformation
                {
                    Id = t.Id,
                    TicketNumber = t.TicketNumber,
                    CompanyName = t.CompanyName,
                    Description = t.HoldDescription,
                    DateInFilter = t.DateInFilter,
                    Text1 = t.CustomerName,
                    Text2 = t.LicensePlate,
                    Text3 = t.DeliveryVehicle,
                    Text4 = t.TicketAmount.HasValue ? t.TicketAmount.Value.ToString("0.00") : string.Empty
                }).ToList();
                return response;
            });
        }

        /// <summary>
        /// Counts a customer's tickets in the given status, optionally in one yard, without loading
        /// them.
        /// </summary>
        public CheckCustomerHeldTicketsResponse CheckCustomerHeldTickets(CheckCustomerHeldTicketsRequest request)
        {
            return Run(request, context =>
            {
                var status = (int)request.TicketStatus;
                var query = context.TicketHeads.Where(t => t.CustomerId == request.CustomerId && t.TicketStatus == status);
                if (request.YardId != Guid.Empty) query = query.Where(t => t.YardId == request.YardId);
                return new CheckCustomerHeldTicketsResponse { TicketCount = query.Count(), Success = true };
            });
        }

        public GetTicketLinesForViewerResponse GetTicketLinesForViewer(GetTicketLinesForViewerRequest request)
        {
            // Neither the request nor the response carries a member: there is nothing to read or answer.
            return Run(request, context => new GetTicketLinesForViewerResponse { Success = true });
        }

        public GetTicketLinesForRewardResponse GetTicketLinesForReward(GetTicketLinesForRewardRequest request)
        {
            // Neither the request nor the response carries a member: there is nothing to read or answer.
            return Run(request, context => new GetTicketLinesForRewardResponse { Success = true });
        }

        public GetTicketItemCommoditiesResponse GetTicketItemCommodities(GetTicketItemCommoditiesRequest request)
        {
            // Neither the request nor the response carries a member: there is nothing to read or answer.
            return Run(request, context => new GetTicketItemCommoditiesResponse { Success = true });
        }

        public GetReceiptNumberAndCustomerNameResponse GetReceiptNumberAndCustomerName(GetReceiptNumberAndCustomerNameRequest request)
        {
            return Run(request, context =>
            {
                // The customer is looked up only when one is named: paying or voiding one ticket asks for the number alone.
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                // A missing customer fails only when one was named; with an empty `CustomerId`,
                // the call goes on to hand out a number with an empty customer.
                if (customer == null && request.CustomerId != Guid.Empty) return new GetReceiptNumberAndCustomerNameResponse { FailureInformation = "Customer not found" };
                var info = new CustomerListInformation();
                Mapper.Map(customer, info);
                // The pay-to party's names are copied onto the customer information only when the
                // customer and its `PayToId` row both exist.
                var payTo = customer == null ? null : context.Customers.FirstOrDefault(c => c.Id == customer.PayToId);
                if (payTo != null)
                {
                    info.PayToCompany = payTo.Company;
                    info.PayToFirstName = payTo.FirstName;
                    info.PayToLastName = payTo.LastName;
                }
                // With no number request given, a receipt number is drawn; note that the yard id
                // on that default request is left unset.
                var numberRequest = request.NextNumberRequest ?? new GetNextNumberRequest { NumberType = NextNumberType.Receipt };
                // The request is handed this call's context, so the number draw works on the same
                // context as the customer lookup.
                numberRequest.Context = context;
                // This advances the yard's counter through `TicketNextNumber` and saves it, so
                // every call uses up a number even if the caller never prints the receipt.
                var number = GetNextNumber(numberRequest);
                return new GetReceiptNumberAndCustomerNameResponse
                {
                    CustomerListResponse = new GetCustomerListInformationResponse { Customer = info, Success = true },
                    NextNumberResponse = number,
                    Success = number.Success,
                    FailureInformation = number.FailureInformation
                };
            });
        }

        /// <summary>
        /// Returns the enabled values of the user-defined list whose `CodeMastEnum` equals the name
        /// of `UserDefinedType.Transport`, ordered by `CodeValue`.
        /// </summary>
        public GetTransportTypesResponse GetTransportTypes(GetTransportTypesRequest request)
        {
            return Run(request, context =>
            {
                var listName = UserDefinedType.Transport.ToString();
                var list = context.UserDefinedLists.FirstOrDefault(l => l.CodeMastEnum == listName);
                var response = new GetTransportTypesResponse { Success = true, TransportTypes = new List<UserDefinedListValueQuickInformation>() };
                // With no such list, the call still succeeds, with an empty list of transport
                // types.
                if (list == null) return response;
                response.TransportTypes = context.UserDefinedListValues.Where(v => v.ListId == list.Id && !v.IsDisabled).OrderBy(v => v.CodeValue).ToList()
                    .Select(v => new UserDefinedListValueQuickInformation { Id = v.Id, CodeValue = v.CodeValue, ReportDescription = v.ReportDescription }).ToList();
                return response;
            });
        }

        /// <summary>
        /// Finds tickets created in a date range by vehicle. Yards, plate text and year are
        /// filtered in the database; make, model, body and color are filtered in memory afterwards.
        /// </summary>
        public GetTicketsByDeliveryVehicleResponse GetTicketsByDeliveryVehicle(GetTicketsByDeliveryVehicleRequest request)
        {
            return Run(request, context =>
            {
                var end = TicketEndOfDay(request.EndDate);
                var query = context.TicketHeads.Where(t => t.DateCreated >= request.StartDate && t.DateCreated <= end);
                // An empty or null yard list means every yard.
                if (request.Yards != null && request.Yards.Count > 0) query = query.Where(t => request.Yards.Contains(t.YardId));
                // The plate text is matched as a substring of either the vehicle plate or the
                // trailer plate.
                if (!string.IsNullOrWhiteSpace(request.LicenseSearchText)) query = query.Where(t => t.VehiclePlate.Contains(request.LicenseSearchText) || t.TrailerPlate.Contains(request.LicenseSearchText));
                // The year must equal the text exactly, with no trimming.
                if (!string.IsNullOrWhiteSpace(request.YearSearchText)) query = query.Where(t => t.VehicleYear == request.YearSearchText);
                // `ToList` comes first because `TicketMatchesValue` runs its own queries against
                // the context and cannot be part of the database query.
                var heads = query.OrderByDescending(t => t.DateCreated).ToList()
                    .Where(t => TicketMatchesValue(context, request.VehicleMake, t.VehicleMakeId)
                             && TicketMatchesValue(context, request.VehicleModel, t.VehicleModelId)
                             && TicketMatchesValue(context, request.VehicleBody, t.VehicleBodyId)
                             && TicketMatchesValue(context, request.VehicleColor, t.VehicleColorId)).ToList();
                var response = new GetTicketsByDeliveryVehicleResponse { Success = true, Tickets = new List<TicketDeliveryVehicleInformation>() };
                foreach (var head in heads)
                {
                    var info = new TicketDeliveryVehicleInformation();
                    Mapper.Map(head, info);
                    response.Tickets.Add(info);
                }
                return response;
            });
        }

        /// <summary>
        /// Returns a ticket with its receipt numbers and tries to lock it. When someone else holds
        /// the lock, the ticket is still returned, together with who holds it and on which
        /// workstation.
        /// </summary>
        public GetTicketWithReceiptsResponse GetTicketWithReceipts(GetTicketWithReceiptsRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.Id);
                if (head == null) return new GetTicketWithReceiptsResponse { FailureInformation = "Ticket not found", ItemLockEnum = ItemLockEnum.ItemDoesNotExist };
                // The lock holder fields start as empty strings, so a free ticket answers with
                // empty text rather than nulls.
                var response = new GetTicketWithReceiptsResponse { Success = true, TicketLockedBy = string.Empty, TicketLockedWorkstation = string.Empty };
                var state = TicketLockState(head, request, TicketLockHours);
                if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                {
                    response.ItemLockEnum = state;
                    response.TicketLockedBy = TicketUserName(context, head.TicketLockedBy);
                    response.TicketLockedWorkstation = head.TicketLockedWorkstation ?? string.Empty;
                }
                else
                {
                    // Free (or the caller's own, or expired): the caller takes the lock.
                    TicketSetLock(head, request);
                    // The new lock is saved at once, whatever `BypassSave` holds.
                    context.SaveChanges();
                    // The answer is not-locked even when the lock had expired or was the caller's
                    // own, since the caller now holds it.
                    response.ItemLockEnum = ItemLockEnum.ItemIsNotLocked;
                }
                response.Ticket = TicketToInformation(context, head, false, false);
                // The cashier ids may repeat, but each cashier row is matched once, so each
                // receipt number appears once.
                var cashierIds = context.AccountPayableLineItems.Where(a => a.TicketHeadId == head.Id && a.CashierId != null).Select(a => a.CashierId.Value).ToList();
                response.ReceiptNumbers = context.AccountsPayableCashiers.Where(c => cashierIds.Contains(c.Id)).Select(c => c.ReceiptNumber).ToList();
                return response;
            });
        }

        /// <summary>
        /// Finds a head by its ticket number as text, optionally within a yard. Numbers are counted
        /// per yard, so without a yard the newest ticket carrying that number wins.
        /// </summary>
        public GetTicketHeaderByTicketNumberResponse GetTicketHeaderByTicketNumber(GetTicketHeaderByTicketNumberRequest request)
        {
            return Run(request, context =>
            {
                long number;
                // Surrounding spaces are trimmed before parsing; text that is not a whole number,
                // or a null one, fails with a message quoting the input.
                if (!long.TryParse((request.TicketNumber ?? string.Empty).Trim(), out number)) return new GetTicketHeaderByTicketNumberResponse { FailureInformation = "Not a ticket number: " + request.TicketNumber };
                var query = context.TicketHeads.Where(t => t.TicketNumber == number);
                if (request.YardId != Guid.Empty) query = query.Where(t => t.YardId == request.YardId);
                var head = query.OrderByDescending(t => t.DateCreated).FirstOrDefault();
                if (head == null) return new GetTicketHeaderByTicketNumberResponse { FailureInformation = "Ticket " + number + " not found" };
                return new GetTicketHeaderByTicketNumberResponse { TicketHead = TicketHeadToInformation(context, head), Success = true };
            });
        }

        /// <summary>
        /// Returns the id of the newest ticket, optionally in one yard; tickets created at the same
        /// moment are ranked by the higher ticket number.
        /// </summary>
        public GetMostRecentTicketIdResponse GetMostRecentTicketId(GetMostRecentTicketIdRequest request)
        {
            return Run(request, context =>
            {
                var query = context.TicketHeads.AsQueryable();
                if (request.YardId != Guid.Empty) query = query.Where(t => t.YardId == request.YardId);
                var head = query.OrderByDescending(t => t.DateCreated).ThenByDescending(t => t.TicketNumber).FirstOrDefault();
                if (head == null) return new GetMostRecentTicketIdResponse { FailureInformation = "No ticket found" };
                return new GetMostRecentTicketIdResponse { TicketId = head.Id, Success = true };
            });
        }

        public GetTicketTotalAmountDueResponse GetTicketTotalAmountDue(GetTicketTotalAmountDueRequest request)
        {
            // Neither the request nor the response carries a member: there is no ticket to total and no field for a total.
            return Run(request, context => new GetTicketTotalAmountDueResponse { Success = true });
        }

        /// <summary>
        /// Lists tickets created in the range that have at least one non-void line of the
        /// commodity.
        /// </summary>
        public GetTicketsByCommodityResponse GetTicketsByCommodity(GetTicketsByCommodityRequest request)
        {
            return Run(request, context =>
            {
                var end = TicketEndOfDay(request.EndDate);
                var voidItem = (int)TicketItemStatus.Void;
                // `Distinct` keeps a ticket with several lines of the commodity from appearing
                // more than once.
                var headIds = context.TicketItems.Where(i => i.CommodityId == request.CommodityId && i.TicketItemStatus != voidItem).Select(i => i.TicketHeadId).Distinct().ToList();
                var heads = context.TicketHeads.Where(t => headIds.Contains(t.Id) && t.DateCreated >= request.StartDate && t.DateCreated <= end).OrderByDescending(t => t.DateCreated).ToList();
                return new GetTicketsByCommodityResponse { Tickets = TicketListInformations(context, heads), Success = true };
            });
        }

        /// <summary>
        /// Lists every locked ticket, ordered by number, with the lock holder's name, lock time,
        /// workstation and yard name. Expired locks are listed as well, since the lock age is not
        /// checked.
        /// </summary>
        public GetAllLockedTicetsResponse GetAllLockedTicets(GetAllLockedTicketsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetAllLockedTicetsResponse { Success = true };
                // `TicketLockedBy` is not null here, so reading `.Value` cannot fail.
                foreach (var head in context.TicketHeads.Where(t => t.TicketLockedBy != null).OrderBy(t => t.TicketNumber).ToList())
                {
                    var yard = context.Yards.FirstOrDefault(y => y.Id == head.YardId);
                    response.TicketList.Add(new TicketUnlockViewerInformation
                    {
                        Id = head.Id,
                        TicketNumber = head.TicketNumber,
                        TicketLockedUser = TicketUserName(context, head.TicketLockedBy.Value),
                        TicketLockedOn = head.TicketLockedOn,
                        TicketLockedWorkstation = head.TicketLockedWorkstation,
                        YardName = yard == null ? string.Empty : yard.Name
                    });
                }
                return response;
            });
        }

        /// <summary>
        /// Reports whether any of the given lines points at a pack that is not void; lines without
        /// a pack, and unknown line ids, are ignored.
        /// </summary>
        public CheckTicketItemRelatedPackResponse CheckTicketItemRelatedPack(CheckTicketItemRelatedPackRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TicketItemIds ?? new List<Guid>();
                var packIds = context.TicketItems.Where(i => ids.Contains(i.Id) && i.PackId != null).Select(i => i.PackId.Value).ToList();
                var voidPack = (int)PackStatus.Void;
                return new CheckTicketItemRelatedPackResponse { ValidPacksExist = context.Packs.Any(p => packIds.Contains(p.Id) && p.PackStatus != voidPack), Success = true };
            });
        }

        /// <summary>
        /// Works out reward points for each non-void line of a ticket at the award level the
        /// request gives, not the customer's level. Lines without a matching reward still get an
        /// entry, with zero points.
        /// </summary>
        public GetTicketItemsRewardLevelResponse GetTicketItemsRewardLevel(GetTicketItemsRewardLevelRequest request)
        {
            return Run(request, context =>
            {
                var voidItem = (int)TicketItemStatus.Void;
                var items = context.TicketItems.Where(i => i.TicketHeadId == request.TicketId && i.TicketItemStatus != voidItem).ToList();
                var response = new GetTicketItemsRewardLevelResponse { Success = true, PointsInfo = new List<LineItemPointsInformation>() };
                foreach (var item in items)
                {
                    var commodityId = item.CommodityId;
                    var commodity = context.Commodities.FirstOrDefault(c => c.Id == commodityId);
                    // A reward row counts only when the commodity exists and is flagged as a
                    // reward.
                    var reward = commodity != null && commodity.IsReward
                        ? context.CommodityRewards.FirstOrDefault(r => r.CommodityId == commodityId && r.RewardLevel == request.AwardLevel)
                        : null;
                    var points = new LineItemPointsInformation { Id = item.Id, AwardLevel = request.AwardLevel };
                    if (reward != null)
                    {
                        points.RewardPerUnit = reward.Points;
                        points.AwardUnitOfMeasure = TicketUnitCode(context, reward.UomId);
                        // Points are the reward's points times the quantity, or times the net
                        // weight when the quantity is 0; for example, 2 points per unit on a line
                        // with quantity 0 and net weight 650 gives 1300 points.
                        points.PointsAwarded = reward.Points * (item.Quantity != 0 ? item.Quantity : item.NetWeight);
                    }
                    response.PointsInfo.Add(points);
                }
                return response;
            });
        }

        /// <summary>
        /// Returns the reward rows at the customer's award level whose `CommodityId` is among the
        /// ids in `ItemIds`; an unknown customer uses level 0.
        /// </summary>
        public GetTicketItemRewardDataResponse GetTicketItemRewardData(GetTicketItemRewardDataRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                var level = customer == null ? 0 : customer.AwardLevel;
                var ids = request.ItemIds ?? new List<Guid>();
                var response = new GetTicketItemRewardDataResponse { Success = true, RewardInfo = new List<CommodityRewardInformation>() };
                foreach (var reward in context.CommodityRewards.Where(r => ids.Contains(r.CommodityId) && r.RewardLevel == level).ToList())
                {
                    var commodityId = reward.CommodityId;
                    var commodity = context.Commodities.FirstOrDefault(c => c.Id == commodityId);
                    response.RewardInfo.Add(new CommodityRewardInformation
                    {
                        Id = reward.Id,
                        CommodityId = reward.CommodityId,
                        Points = reward.Points,
                        UomId = reward.UomId,
                        RewardLevel = reward.RewardLevel,
                        RewardsUnitOfMeasure = TicketUnitCode(context, reward.UomId),
                        IsReward = commodity != null && commodity.IsReward
                    });
                }
                return response;
            });
        }

        /// <summary>
        /// Draws the next number, a receipt number by default, through `GetNextNumber` on this
        /// call's context, and mirrors its success and failure text.
        /// </summary>
        public GetReceiptNumberResponse GetReceiptNumber(GetReceiptNumberRequest request)
        {
            return Run(request, context =>
            {
                var numberRequest = request.NextNumberRequest ?? new GetNextNumberRequest { NumberType = NextNumberType.Receipt };
                numberRequest.Context = context;
                var number = GetNextNumber(numberRequest);
                return new GetReceiptNumberResponse { NextNumberResponse = number, Success = number.Success, FailureInformation = number.FailureInformation };
            });
        }

        /// <summary>
        /// Returns the ids of non-void tickets whose `RelatedTicketHeadId` names the given ticket.
        /// </summary>
        public GetRelatedTicketsResponse GetRelatedTickets(GetRelatedTicketsRequest request)
        {
            return Run(request, context =>
            {
                var voidStatus = (int)TicketHeaderStatus.Void;
                return new GetRelatedTicketsResponse
                {
                    RelatedTickets = context.TicketHeads.Where(t => t.RelatedTicketHeadId == request.TicketId && t.TicketStatus != voidStatus).Select(t => t.Id).ToList(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Same as `GetRelatedTickets`, but follows `AdvanceTicketHeadId`, and answers with the
        /// same response type.
        /// </summary>
        public GetRelatedTicketsResponse GetAdvanceTickets(GetRelatedTicketsRequest request)
        {
            return Run(request, context =>
            {
                var voidStatus = (int)TicketHeaderStatus.Void;
                return new GetRelatedTicketsResponse
                {
                    RelatedTickets = context.TicketHeads.Where(t => t.AdvanceTicketHeadId == request.TicketId && t.TicketStatus != voidStatus).Select(t => t.Id).ToList(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Voids each named ticket that is not void yet, through `TicketVoid`, so their lines are
        /// voided and logged as voided with the ticket. Unknown ids are ignored.
        /// </summary>
        public VoidRelatedTicketsResponse VoidRelatedTickets(VoidRelatedTicketsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TicketIds ?? new List<Guid>();
                var heads = context.TicketHeads.Where(t => ids.Contains(t.Id)).ToList();
                // The voiding user is `VoidedByUserId` when given, otherwise the caller.
                foreach (var head in heads.Where(t => t.TicketStatus != (int)TicketHeaderStatus.Void)) TicketVoid(context, head, request.VoidedByUserId != Guid.Empty ? request.VoidedByUserId : request.UserId);
                if (!request.BypassSave) context.SaveChanges();
                return new VoidRelatedTicketsResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns every line log whose action time falls in the range, oldest first, each with the
        /// acting user's name.
        /// </summary>
        public GetTicketItemLogsByDateRangeResponse GetTicketItemLogsByDateRange(GetTicketItemLogsByDateRangeRequest request)
        {
            return Run(request, context =>
            {
                var end = TicketEndOfDay(request.EndDate);
                var response = new GetTicketItemLogsByDateRangeResponse { Success = true, TicketItemLogInformationList = new List<FenlaRa.Service.Contracts.BackOffice.Information.TicketItemLogInformation>() };
                foreach (var log in context.TicketItemLogs.Where(l => l.ActionDateTime >= request.StartDate && l.ActionDateTime <= end).OrderBy(l => l.ActionDateTime).ToList())
                    response.TicketItemLogInformationList.Add(TicketLogToInformation(context, log));
                return response;
            });
        }

        /// <summary>
        /// Loads lines by id and maps each through `TicketItemToInformation`. `ToList` runs first
        /// because that mapping is plain code that cannot run in the database.
        /// </summary>
        public GetTicketItemsByIdListResponse GetTicketItemsByIdList(GetTicketItemsByIdListRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TicketItemIdList ?? new List<Guid>();
                return new GetTicketItemsByIdListResponse
                {
                    TicketItemInformationList = context.TicketItems.Where(i => ids.Contains(i.Id)).ToList().Select(TicketItemToInformation).ToList(),
                    Success = true
                };
            });
        }

        /// <summary>
        /// Stores one line log as given. An empty id gets a fresh one, and an empty user id becomes
        /// the caller's.
        /// </summary>
        public CreateTicketItemLogResponse CreateTicketItemLog(CreateTicketItemLogRequest request)
        {
            return Run(request, context =>
            {
                var info = request.TicketItemLogInformation;
                if (info == null) return new CreateTicketItemLogResponse { FailureInformation = "No ticket item log given" };
                var log = new TicketItemLog();
                Mapper.Map(info, log);
                if (log.Id == Guid.Empty) log.Id = Guid.NewGuid();
                if (log.UserId == Guid.Empty) log.UserId = request.UserId;
                context.TicketItemLogs.Add(log);
                if (!request.BypassSave) context.SaveChanges();
                return new CreateTicketItemLogResponse { Success = true };
            });
        }

        /// <summary>
        /// Builds unsaved default lines for a yard, one per commodity flagged to add automatically
        /// and not disabled, ordered by commodity code.
        /// </summary>
        public GetDefaultTicketItemsResponse GetDefaultTicketItems(GetDefaultTicketItemsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetDefaultTicketItemsResponse { Success = true, ItemList = new List<LineItemInformation>() };
                var sequence = 0;
                foreach (var commodity in context.Commodities.Where(c => c.YardId == request.YardId && c.IsAutoAdd && !c.IsDisabled).OrderBy(c => c.Code).ToList())
                {
                    var unit = TicketUnitCode(context, commodity.ScaleUomId);
                    response.ItemList.Add(new LineItemInformation
                    {
                        Id = Guid.NewGuid(),
                        Commodity = TicketCommodityInformation(context, commodity),
                        PrintDescription = commodity.PrintDescription,
                        Price = commodity.ScalePrice,
                        PriceInAssignedCurrency = commodity.ScalePrice,
                        UnitOfMeasure = string.IsNullOrEmpty(unit) ? "LB" : unit,
                        NeedsVehicleIdentificationNumber = commodity.NeedsVehicleIdentificationNumber,
                        IsAdvance = commodity.IsAdvance,
                        Sequence = ++sequence
                    });
                }
                return response;
            });
        }

        /// <summary>
        /// Sets a ticket's currency and copies it onto every one of its lines, void lines included.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadCurrencyResponse UpdateTicketHeadCurrency(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadCurrencyRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketHeadId);
                if (head == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadCurrencyResponse { FailureInformation = "Ticket not found" };
                // An empty currency id clears the currency to null on the head and, through the
                // loop below, on every line.
                head.CurrencyId = request.CurrencyId == Guid.Empty ? null : request.CurrencyId;
                foreach (var item in context.TicketItems.Where(i => i.TicketHeadId == head.Id).ToList()) item.CurrencyId = head.CurrencyId;
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadCurrencyResponse { Success = true };
            });
        }

        public UpdateTicketHeadPayToResponse UpdateTicketHeadPayTo(UpdateTicketHeadPayToRequest request)
        {
            // The request carries no ticket and no pay-to party: there is nothing to change.
            return Run(request, context => new UpdateTicketHeadPayToResponse { Success = true });
        }

        /// <summary>
        /// Returns a ticket's basic head with all of its lines in `Sequence` order, void lines
        /// included, each mapped by `TicketItemToInformation`.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsResponse GetBasicTicketHeadWithTicketItems(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketHeadId);
                if (head == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsResponse { FailureInformation = "Ticket not found" };
                var info = new FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.BasicTicketHeadInformation();
                TicketFillBasic(context, head, info);
                foreach (var item in context.TicketItems.Where(i => i.TicketHeadId == head.Id).OrderBy(i => i.Sequence).ToList())
                    info.TicketItemCollection.Add(TicketItemToInformation(item));
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsResponse { TicketHead = info, Success = true };
            });
        }

        /// <summary>
        /// Lists a customer's tickets, optionally limited to yards, without void ones unless
        /// `IsShowAll` is set, and optionally without tickets already linked to a shipment. It then
        /// applies the search in memory and returns one page.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetCustomerTicketsResponse GetCustomerTickets(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetCustomerTicketsRequest request)
        {
            return Run(request, context =>
            {
                var query = context.TicketHeads.Where(t => t.CustomerId == request.CustomerId);
                if (request.YardIdCollection != null && request.YardIdCollection.Count > 0)
                {
                    // The collection is copied into a list so the query captures a plain list for
                    // its `Contains`.
                    var yards = request.YardIdCollection.ToList();
                    query = query.Where(t => yards.Contains(t.YardId));
                }
                if (!request.IsShowAll)
                {
                    var voidStatus = (int)TicketHeaderStatus.Void;
                    query = query.Where(t => t.TicketStatus != voidStatus);
                }
                if (request.IsForShipmentAssociation)
                {
                    // This query is not run on its own; it becomes a subquery, so linked tickets
                    // are excluded inside the database.
                    var linked = context.ShipmentHeadTicketHeadXLinks.Select(x => x.TicketHeadId);
                    query = query.Where(t => !linked.Contains(t.Id));
                }
                var heads = query.OrderByDescending(t => t.DateCreated).ToList();
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetCustomerTicketsResponse { Success = true };
                var infos = new List<FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.BasicTicketHeadInformation>();
                foreach (var head in heads)
                {
                    var info = new FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.BasicTicketHeadInformation();
                    TicketFillBasic(context, head, info);
                    // The search term is matched against the ticket number, description and
                    // customer name, case-insensitively; a blank term keeps all.
                    if (TicketSearchMatches(request.SearchTerm, info.TicketNumber.ToString(), info.Description, info.CustomerName)) infos.Add(info);
                }
                // Paging runs after the search, so the page count reflects only the matches.
                response.TicketHeadCollection = TicketPage(infos, request.Page, request.Take, response);
                return response;
            });
        }

        public AddTicketHeadClosedLogResponse AddTicketHeadClosedLog(AddTicketHeadClosedLogRequest request)
        {
            return Run(request, context =>
            {
                // The ticket must exist before a closed-log row is added for it; the date is taken
                // as given.
                if (!context.TicketHeads.Any(t => t.Id == request.TicketHeadId)) return new AddTicketHeadClosedLogResponse { FailureInformation = "Ticket not found" };
                context.TicketHeadClosedLogs.Add(new TicketHeadClosedLog { Id = Guid.NewGuid(), TicketHeadId = request.TicketHeadId, DateClosed = request.DateClosed });
                if (!request.BypassSave) context.SaveChanges();
                return new AddTicketHeadClosedLogResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists tickets in a date range, optionally filtered by yard, customers and statuses, then
        /// keeps those matching every search term, and returns one page.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketCollectionResponse GetTicketCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketCollectionRequest request)
        {
            return Run(request, context =>
            {
                var end = TicketEndOfDay(request.EndDate);
                var query = context.TicketHeads.Where(t => t.DateCreated >= request.StartDate && t.DateCreated <= end);
                // The yard filter applies only when `ShowAllYards` is off and a yard is given.
                if (!request.ShowAllYards && request.YardId != Guid.Empty) query = query.Where(t => t.YardId == request.YardId);
                if (request.CustomerIds != null && request.CustomerIds.Count > 0) query = query.Where(t => request.CustomerIds.Contains(t.CustomerId));
                if (request.TicketStatuses != null && request.TicketStatuses.Count > 0)
                {
                    // The status enums are turned into integers before the query, since the column
                    // holds integers.
                    var statuses = request.TicketStatuses.Select(s => (int)s).ToList();
                    query = query.Where(t => statuses.Contains(t.TicketStatus));
                }
                var infos = new List<FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.TicketHeadExtendedInformation>();
                foreach (var head in query.OrderByDescending(t => t.DateCreated).ToList())
                {
                    var info = TicketExtendedHead(context, head);
                    var terms = request.SearchTerms == null ? new List<string>() : request.SearchTerms.ToList();
                    // Each term must match the ticket number, description or customer company;
                    // with no terms, `All` over an empty list is true, so every ticket passes.
                    if (terms.All(term => TicketSearchMatches(term, info.TicketNumber.ToString(), info.Description, info.Customer.Company))) infos.Add(info);
                }
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketCollectionResponse { Success = true };
                response.Collection = TicketPage(infos, request.Page, request.Take, response);
                return response;
            });
        }

        /// <summary>
        /// Returns the distinct customers who own tickets in the date range and statuses, ordered
        /// by company and then last name, optionally limited to given account groups.
        /// </summary>
        public GetCustomersByTicketsResponse GetCustomersByTickets(GetCustomersByTicketsRequest request)
        {
            return Run(request, context =>
            {
                var end = TicketEndOfDay(request.EndDate);
                var query = context.TicketHeads.Where(t => t.DateCreated >= request.StartDate && t.DateCreated <= end);
                if (request.TicketStatusList != null && request.TicketStatusList.Count > 0) query = query.Where(t => request.TicketStatusList.Contains(t.TicketStatus));
                var customerIds = query.Select(t => t.CustomerId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id));
                if (request.CustomerAccountGroupFilter != null && request.CustomerAccountGroupFilter.Count > 0)
                    customers = customers.Where(c => c.AccountUdlvId != null && request.CustomerAccountGroupFilter.Contains(c.AccountUdlvId.Value));
                var response = new GetCustomersByTicketsResponse { Success = true, Customers = new List<CustomerListInformation>() };
                foreach (var customer in customers.OrderBy(c => c.Company).ThenBy(c => c.LastName).ToList())
                {
                    var info = new CustomerListInformation();
                    Mapper.Map(customer, info);
                    info.AccountUdlv = customer.AccountUdlvId;
                    response.Customers.Add(info);
                }
                return response;
            });
        }

        /// <summary>
        /// Lists tickets of the given customers created in the range, optionally limited to
        /// statuses, ordered by ascending ticket number. With no customer ids, nothing matches.
        /// </summary>
        public GetTicketListResponse GetTicketsByCustomers(GetTicketsByCustomersRequest request)
        {
            return Run(request, context =>
            {
                var end = TicketEndOfDay(request.EndDate);
                var ids = request.CustomerIds ?? new List<Guid>();
                var query = context.TicketHeads.Where(t => ids.Contains(t.CustomerId) && t.DateCreated >= request.StartDate && t.DateCreated <= end);
                if (request.TicketStatusList != null && request.TicketStatusList.Count > 0) query = query.Where(t => request.TicketStatusList.Contains(t.TicketStatus));
                return new GetTicketListResponse { Tickets = TicketListInformations(context, query.OrderBy(t => t.TicketNumber).ToList()), Success = true };
            });
        }

        public UpdateTicketAdvanceIdResponse UpdateTicketAdvanceId(UpdateTicketAdvanceIdRequest request)
        {
            // The request carries no ticket and no advance ticket: there is nothing to link.
            return Run(request, context => new UpdateTicketAdvanceIdResponse { Success = true });
        }

        /// <summary>
        /// Returns the lines of all the given heads in one list, ordered by `Sequence` across all
        /// heads rather than grouped by head.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketItemCollectionResponse GetTicketItemCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketItemCollectionRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TicketHeadIds ?? new List<Guid>();
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketItemCollectionResponse { Success = true };
                foreach (var item in context.TicketItems.Where(i => ids.Contains(i.TicketHeadId)).OrderBy(i => i.Sequence).ToList())
                    response.InformationCollection.Add(TicketItemToInformation(item));
                return response;
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeResponse GetTicketsWithValidationStatusByDateRange( FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeRequest request)
        {
            // The work is done by `TicketsWithValidationStatus`, run inside `Run` with this call's
            // context.
            return Run(request, context => TicketsWithValidationStatus(context, request));
        }

        /// <summary>
        /// Returns one ticket's extended head, with customer, pay-to, yard, amounts and paid date,
        /// built by `TicketExtendedHead`.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketByIdResponse GetTicketById(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketByIdRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketHeadId);
                if (head == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketByIdResponse { FailureInformation = "Ticket not found" };
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketByIdResponse { Information = TicketExtendedHead(context, head), Success = true };
            });
        }

        /// <summary>
        /// Copies the vehicle and trailer fields onto a head. A missing ticket and a missing
        /// `Information` both fail with the same "Ticket not found" text.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadVehicleResponse UpdateTicketHeadVehicle(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadVehicleRequest request)
        {
            return Run(request, context =>
            {
                var head = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketHeadId);
                if (head == null || request.Information == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadVehicleResponse { FailureInformation = "Ticket not found" };
                var vehicle = request.Information;
                // The mapper copies matching fields, after which the optional ids below are set
                // again, so that an empty id clears the link to null instead of storing an empty
                // id.
                Mapper.Map(vehicle, head);
                head.VehicleMakeId = TicketOptionalId(vehicle.VehicleMakeId);
                head.VehicleModelId = TicketOptionalId(vehicle.VehicleModelId);
                head.VehicleColorId = TicketOptionalId(vehicle.VehicleColorId);
                head.VehicleBodyId = TicketOptionalId(vehicle.VehicleBodyId);
                head.TrailerMakeId = TicketOptionalId(vehicle.TrailerMakeId);
                head.TrailerModelId = TicketOptionalId(vehicle.TrailerModelId);
                head.TrailerBodyId = TicketOptionalId(vehicle.TrailerBodyId);
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.UpdateTicketHeadVehicleResponse { Success = true };
            });
        }

        /// <summary>
        /// Finds VIN records on lines of tickets created in the range, by yard, VIN text, year and
        /// make, model, body and color. The answer holds one row per VIN, so a ticket with several
        /// VINs appears several times.
        /// </summary>
        public GetTicketsByVehicleIdentificationNumberSearchResponse GetTicketsByVehicleIdentificationNumberSearch(GetTicketsByVehicleIdentificationNumberSearchRequest request)
        {
            return Run(request, context =>
            {
                var end = TicketEndOfDay(request.EndDate);
                // A yard list wins when given; otherwise a single `YardId` is used when not empty;
                // with neither, every yard is searched.
                var yards = request.Yards != null && request.Yards.Count > 0 ? request.Yards : (request.YardId != Guid.Empty ? new List<Guid> { request.YardId } : new List<Guid>());
                var query = from vin in context.VehicleIdentificationNumbers
                            join item in context.TicketItems on vin.TicketItemsId equals item.Id
                            join head in context.TicketHeads on item.TicketHeadId equals head.Id
                            where head.DateCreated >= request.StartDate && head.DateCreated <= end
                            select new { vin, head };
                if (yards.Count > 0) query = query.Where(x => yards.Contains(x.head.YardId));
                // The VIN text is matched as a substring and is not trimmed.
                if (!string.IsNullOrWhiteSpace(request.VinSearchText)) query = query.Where(x => x.vin.VehicleIdNumber.Contains(request.VinSearchText));
                var response = new GetTicketsByVehicleIdentificationNumberSearchResponse { Success = true, Tickets = new List<TicketVehicleIdentificationNumberInformation>() };
                foreach (var row in query.ToList())
                {
                    // The year is compared as text with the trimmed search text; a VIN without a
                    // year compares as "0".
                    if (!string.IsNullOrWhiteSpace(request.YearSearchText) && (row.vin.Year ?? 0).ToString() != request.YearSearchText.Trim()) continue;
                    var info = new TicketVehicleIdentificationNumberInformation();
                    Mapper.Map(row.vin, info);
                    // The mapped VIN's id is replaced with the ticket's id, so `Id` names the
                    // ticket, not the VIN.
                    info.Id = row.head.Id;
                    info.TicketNumber = row.head.TicketNumber;
                    info.TicketStatus = row.head.TicketStatus;
                    info.DateClosed = row.head.DateClosed;
                    info.YardId = row.head.YardId;
                    // A VIN's make and model are rows of VehicleMakes and VehicleModels, not list values.
                    var makeId = row.vin.VehicleMakeId;
                    var modelId = row.vin.VehicleModelId;
                    // A make or model id that names no row gives an empty name.
                    info.VehicleMake = context.VehicleMakes.Where(m => m.Id == makeId).Select(m => m.Make).FirstOrDefault() ?? string.Empty;
                    info.VehicleModel = context.VehicleModels.Where(m => m.Id == modelId).Select(m => m.Model).FirstOrDefault() ?? string.Empty;
                    info.VehicleColor = GeneralLedgerCode(context, row.vin.ColorId);
                    info.VehicleBody = GeneralLedgerCode(context, row.vin.BodyStyleId);
                    // The filters run on the VIN's own make, model, body style and color ids,
                    // after the names have been filled in; a row that fails any of them is
                    // skipped.
                    if (!TicketMatchesValue(context, request.VehicleMake, row.vin.VehicleMakeId)
                        || !TicketMatchesValue(context, request.VehicleModel, row.vin.VehicleModelId)
                        || !TicketMatchesValue(context, request.VehicleBody, row.vin.BodyStyleId)
                        || !TicketMatchesValue(context, request.VehicleColor, row.vin.ColorId)) continue;
                    response.Tickets.Add(info);
                }
                return response;
            });
        }

        /// <summary>
        /// Unvoids the named tickets as a group. It first refuses when any of them is not void or
        /// missing, and changes nothing in that case.
        /// </summary>
        public UnvoidTicketResponse UnvoidTicket(UnvoidTicketRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TicketIds ?? new List<Guid>();
                var heads = context.TicketHeads.Where(t => ids.Contains(t.Id)).ToList();
                var notVoid = heads.FirstOrDefault(t => t.TicketStatus != (int)TicketHeaderStatus.Void);
                // The first non-void ticket found is named in the failure text.
                if (notVoid != null) return new UnvoidTicketResponse { FailureInformation = "Ticket " + notVoid.TicketNumber + " is not void" };
                // Ids are de-duplicated before counting; for example, the ids A, A and B with only
                // A found give 1 against 2, so the call fails.
                if (heads.Count < ids.Distinct().Count()) return new UnvoidTicketResponse { FailureInformation = "Ticket not found" };
                foreach (var head in heads)
                {
                    var headId = head.Id;
                    var voidItem = (int)TicketItemStatus.Void;
                    var closedItem = (int)TicketItemStatus.Closed;
                    // The items voided with the ticket (at its void time) come back with it.
                    foreach (var item in context.TicketItems.Where(i => i.TicketHeadId == headId && i.TicketItemStatus == voidItem).ToList())
                    {
                        var itemId = item.Id;
                        // Only the newest log of the line decides whether it comes back.
                        var lastLog = context.TicketItemLogs.Where(l => l.TicketItemId == itemId).OrderByDescending(l => l.ActionDateTime).FirstOrDefault();
                        var voidedWithTicket = lastLog != null && lastLog.Action == TicketVoidedWithTicketAction;
                        // A line whose newest log is anything other than the void-with-ticket
                        // action was voided on its own, or changed later, and stays void.
                        if (!voidedWithTicket) continue;
                        // Restored lines become closed, whatever status they had before the void,
                        // and each gets an UnVoid log.
                        item.TicketItemStatus = closedItem;
                        context.TicketItemLogs.Add(TicketNewLog(item, head, request.UserId, TicketItemLogStatus.UnVoid.ToString()));
                    }
                    // The head returns to closed when it has a closed date, otherwise to open; its
                    // earlier status is not restored. Rows in `VoidReasons` remain.
                    head.TicketStatus = (int)(head.DateClosed.HasValue ? TicketHeaderStatus.Closed : TicketHeaderStatus.Open);
                    head.VoidedDate = null;
                    head.VoidedByUserId = null;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new UnvoidTicketResponse { Success = true };
            });
        }
        #endregion

        #region Ticket region helpers
        /// <summary>Log action of the items that a ticket void voided with it, so that an unvoid brings back just those.</summary>
        private const string TicketVoidedWithTicketAction = "VoidWithTicket";

        /// <summary>Ticket statuses that leave an amount to pay.</summary>
        private static readonly List<int> TicketPayableStatuses = new List<int>
        {
            (int)TicketHeaderStatus.Closed, (int)TicketHeaderStatus.Partial_Paid, (int)TicketHeaderStatus.ClosedWgtOnly,
            (int)TicketHeaderStatus.Approved, (int)TicketHeaderStatus.Unpaid, (int)TicketHeaderStatus.AccountsPayable
        };

        private static DateTime TicketEndOfDay(DateTime date)
        {
            // An end date without a time takes in its whole day; no end date takes in all.
            if (date == DateTime.MinValue) return DateTime.MaxValue;
            // A midnight value is widened to one tick before the next midnight, so the range takes
            // in that whole day; a value with any time of day is used as given.
            return date.TimeOfDay == TimeSpan.Zero ? date.AddDays(1).AddTicks(-1) : date;
        }

        /// <summary>
        /// Turns an empty id into null, so optional links are stored as no link instead of an empty
        /// id.
        /// </summary>
        private static Guid? TicketOptionalId(Guid id)
        {
            return id == Guid.Empty ? null : id;
        }

        /// <summary>
        /// A blank term matches anything. Otherwise the trimmed term must occur, ignoring case, in
        /// one of the non-null values; for example, "ab" matches "Cab Co".
        /// </summary>
        private static bool TicketSearchMatches(string term, params string[] values)
        {
            if (string.IsNullOrWhiteSpace(term)) return true;
            return values.Any(v => v != null && v.IndexOf(term.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Pages a built list in memory. A `take` of 0 or less means 50 rows, and a `page` of 0 or
        /// less means page 1; both corrected values and the page count are written to the response.
        /// </summary>
        private static List<T> TicketPage<T>(List<T> rows, short page, short take, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other.PaginatedResponse response)
        {
            if (take <= 0) take = 50;
            if (page <= 0) page = 1;
            response.Page = page;
            // The page count rounds up: 101 rows at 50 per page give (101 + 49) / 50 = 3 pages,
            // and page 3 skips 100 rows and holds 1. An empty list gives 0 pages.
            response.TotalPages = (rows.Count + take - 1) / take;
            // A page past the end returns an empty list, not an error.
            return rows.Skip((page - 1) * take).Take(take).ToList();
        }

        /// <summary>
        /// Returns a unit's code, or an empty string when no id is given or no unit row has it.
        /// </summary>
        private static string TicketUnitCode(FenlaRaEntities context, Guid? unitId)
        {
            if (!unitId.HasValue) return string.Empty;
            var unit = context.UnitsOfMeasures.FirstOrDefault(u => u.Id == unitId.Value);
            return unit == null ? string.Empty : unit.Code;
        }

        /// <summary>
        /// A filter is the chosen make, model, body or color, mapped from the client's combo item onto its id; an
        /// unchosen one keeps the random id of a new UserDefinedListInformation, which names no row, and passes all.
        /// </summary>
        private static bool TicketMatchesValue(FenlaRaEntities context, UserDefinedListInformation filter, Guid? valueId)
        {
            // No filter object passes every row.
            if (filter == null) return true;
            var id = filter.Id;
            // One filter type serves for make, model, body and color, so the id is looked up in
            // all three tables; an id that is in none of them counts as not chosen.
            var chosen = context.VehicleMakes.Any(m => m.Id == id) || context.VehicleModels.Any(m => m.Id == id) || context.UserDefinedListValues.Any(v => v.Id == id);
            if (!chosen) return true;
            // A chosen filter matches only when the row has a value with exactly that id; a row
            // without a value never matches it.
            return valueId.HasValue && valueId.Value == id;
        }

        /// <summary>Sum of the ticket's active lines (void lines left out).</summary>
        private static decimal TicketTotal(FenlaRaEntities context, Guid ticketId)
        {
            var voidItem = (int)TicketItemStatus.Void;
            // The sum is taken over nullable values so that a ticket with no active lines gives 0
            // instead of failing on an empty sum.
            return context.TicketItems.Where(i => i.TicketHeadId == ticketId && i.TicketItemStatus != voidItem).Select(i => (decimal?)i.ExtendedAmount).Sum() ?? 0m;
        }

        /// <summary>What the ticket's payables still owe; a ticket without payables owes its total.</summary>
        private static decimal TicketBalanceDue(FenlaRaEntities context, Guid ticketId)
        {
            // Void payable lines are left out, both from the owed amount and from the test for
            // whether any payables exist.
            var lines = context.AccountPayableLineItems.Where(a => a.TicketHeadId == ticketId && a.VoidDate == null).ToList();
            if (lines.Count == 0) return ApTicketTotal(context, ticketId).Item1;
            // For example, a line due 100 with 40 paid and one due 50 with 50 paid leave 60 owed.
            return lines.Sum(a => a.AmountDue - a.PaidAmount);
        }

        /// <summary>
        /// Maps each head in the given order. The company is taken from the customer row; the first
        /// and last names fall back to the head's own names when the customer is missing.
        /// </summary>
        private static List<TicketListInformation> TicketListInformations(FenlaRaEntities context, List<TicketHead> heads)
        {
            var list = new List<TicketListInformation>();
            foreach (var head in heads)
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
                list.Add(new TicketListInformation
                {
                    Id = head.Id,
                    CustomerId = head.CustomerId,
                    Description = head.Description,
                    TicketStatus = (TicketHeaderStatus)head.TicketStatus,
                    DateCreated = head.DateCreated,
                    TicketNumber = head.TicketNumber,
                    Company = customer == null ? string.Empty : customer.Company,
                    FirstName = customer == null ? head.FirstName : customer.FirstName,
                    LastName = customer == null ? head.LastName : customer.LastName,
                    YardId = head.YardId,
                    TicketTotal = TicketTotal(context, head.Id),
                    TotalPayableAmount = TicketBalanceDue(context, head.Id),
                    CurrencyId = head.CurrencyId ?? Guid.Empty
                });
            }
            return list;
        }

        /// <summary>
        /// Builds the extended list rows and keeps only those matching the search term, keeping the
        /// order of the heads given.
        /// </summary>
        private static List<TicketExtendedListInformation> TicketExtendedInformations(FenlaRaEntities context, List<TicketHead> heads, string searchTerm)
        {
            var list = new List<TicketExtendedListInformation>();
            foreach (var head in heads)
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
                var headId = head.Id;
                // `Max` and `Min` over nullable dates give null when the ticket has no paid or due
                // payable lines.
                var paid = context.AccountPayableLineItems.Where(a => a.TicketHeadId == headId && a.PaidDate != null).Select(a => a.PaidDate).Max();
                var due = context.AccountPayableLineItems.Where(a => a.TicketHeadId == headId && a.DueDate != null).Select(a => a.DueDate).Min();
                var info = new TicketExtendedListInformation
                {
                    Id = head.Id,
                    CustomerId = head.CustomerId,
                    TicketNumber = head.TicketNumber,
                    BalanceDue = TicketBalanceDue(context, head.Id),
                    TicketAmount = TicketTotal(context, head.Id),
                    BarCode = customer == null ? string.Empty : customer.BarCode,
                    CompanyName = customer == null ? string.Empty : customer.Company,
                    CustomerName = customer == null ? (head.FirstName + " " + head.LastName).Trim() : (customer.FirstName + " " + customer.LastName).Trim(),
                    CustomerNumber = customer == null ? string.Empty : customer.CustomerNumber,
                    FirstName = customer == null ? head.FirstName : customer.FirstName,
                    LastName = customer == null ? head.LastName : customer.LastName,
                    DatePaid = paid,
                    DueDate = due,
                    DateTimeIn = head.DateCreated,
                    DateInFilter = head.DateCreated.Date,
                    DateTimeOut = head.DateClosed,
                    DeliveryVehicle = string.Join(" ", new[] { head.VehicleYear, head.VehicleMake, head.VehicleModel, head.VehicleColor }.Where(s => !string.IsNullOrWhiteSpace(s))),
                    HoldDescription = head.Description,
                    LicensePlate = head.VehiclePlate,
                    Passengers = head.Passengers,
                    HomeMenuId = head.HomeMenuId,
                    VoidedDate = head.VoidedDate
                };
                // The search covers the ticket number, company, customer name and number, hold
                // description and license plate.
                if (TicketSearchMatches(searchTerm, info.TicketNumber.ToString(), info.CompanyName, info.CustomerName, info.CustomerNumber, info.HoldDescription, info.LicensePlate))
                    list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// A missing commodity gives an empty information object rather than null, so callers can
        /// always assign it.
        /// </summary>
        private static CommodityListInformation TicketCommodityInformation(FenlaRaEntities context, Commodity commodity)
        {
            var info = new CommodityListInformation();
            if (commodity == null) return info;
            Mapper.Map(commodity, info);
            // The unit ids and codes are set after mapping, because the entity stores the scale
            // and max-price unit ids under other names.
            info.UnitOfMeasureId = commodity.ScaleUomId;
            info.UnitOfMeasure = TicketUnitCode(context, commodity.ScaleUomId);
            info.MaxUnitId = commodity.MaxPriceUomId;
            info.MaxUnit = TicketUnitCode(context, commodity.MaxPriceUomId);
            return info;
        }

        /// <summary>
        /// Maps a line with its deductions and taxes, read from the line's own collections rather
        /// than queried by id. A line without a currency gets an empty currency id.
        /// </summary>
        private static FenlaRa.Service.Contracts.BackOffice.Information.TicketItemInformation TicketItemToInformation(TicketItem item)
        {
            var info = new FenlaRa.Service.Contracts.BackOffice.Information.TicketItemInformation();
            Mapper.Map(item, info);
            info.CurrencyId = item.CurrencyId ?? Guid.Empty;
            info.TicketItemDeductionCollection = item.TicketItemDeductions.Select(d =>
            {
                var deduction = new FenlaRa.Service.Contracts.BackOffice.Information.TicketItem.TicketItemDeductionInformation();
                Mapper.Map(d, deduction);
                deduction.CurrencyId = d.CurrencyId ?? Guid.Empty;
                return deduction;
            }).ToList();
            info.TicketItemTaxCollection = item.TicketItemTaxes.Select(t =>
            {
                var tax = new TicketItemTaxInformation();
                Mapper.Map(t, tax);
                return tax;
            }).ToList();
            return info;
        }

        private static FenlaRa.Service.Contracts.BackOffice.Information.TicketItemLogInformation TicketLogToInformation(FenlaRaEntities context, TicketItemLog log)
        {
            var info = new FenlaRa.Service.Contracts.BackOffice.Information.TicketItemLogInformation();
            // `User` is excluded from the mapping because the log's user field is replaced by the
            // user's name on the next line.
            Mapper.Map(log, info, new MappingOptions { ExcludedFields = new List<string> { "User" } });
            info.User = TicketUserName(context, log.UserId);
            return info;
        }

        /// <summary>
        /// Makes a log that snapshots the line's current fields. Navigation members and `Id` are
        /// excluded, so the log gets its own fresh id and points back to the line and head by id.
        /// </summary>
        private static TicketItemLog TicketNewLog(TicketItem item, TicketHead head, Guid userId, string action)
        {
            var log = new TicketItemLog();
            Mapper.Map(item, log, new MappingOptions { ExcludedFields = new List<string> { "Id", "Commodity", "Currency", "TicketHead", "QuoteCommodityXLink" } });
            log.Id = Guid.NewGuid();
            log.TicketItemId = item.Id;
            log.TicketHeadId = head.Id;
            log.UserId = userId;
            log.ActionDateTime = DateTime.Now;
            log.Action = action;
            // The pay-to party is taken from the head at the time of logging.
            log.PayToCustomerId = head.PayToId;
            return log;
        }

        /// <summary>
        /// Builds the full ticket: mapped head fields, currency code, customer, pay-to and carrier
        /// details, yard, operator, the newest void reason, the related ticket number, shipment
        /// link, lines and approvals.
        /// </summary>
        private static TicketInformation TicketToInformation(FenlaRaEntities context, TicketHead head, bool includeVoidedItems, bool includeLogs)
        {
            var info = new TicketInformation();
            Mapper.Map(head, info, new MappingOptions { ExcludedFields = new List<string> { "Currency" } });
            info.TicketStatus = (TicketHeaderStatus)head.TicketStatus;
            // The head stores `UsePercent` as a number, and any non-zero value reads as true.
            info.UsePercent = head.UsePercent != 0;
            info.GrossWeightManual = head.GrossWeightManual ?? 0m;
            info.TareWeightManual = head.TareWeightManual ?? 0m;
            info.CurrencyId = head.CurrencyId ?? Guid.Empty;
            var currency = head.CurrencyId.HasValue ? context.Currencies.FirstOrDefault(c => c.Id == head.CurrencyId.Value) : null;
            info.Currency = currency == null ? string.Empty : currency.Code;
            var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
            if (customer != null)
            {
                info.Company = customer.Company;
                info.CustomerNumber = customer.CustomerNumber;
                info.CustomerNote = customer.Note;
                info.AwardBalance = customer.AwardBalance;
                info.AwardLevel = customer.AwardLevel;
            }
            var payTo = head.PayToId.HasValue ? context.Customers.FirstOrDefault(c => c.Id == head.PayToId.Value) : null;
            if (payTo != null)
            {
                info.PayToCompany = payTo.Company;
                info.PayToNumber = payTo.CustomerNumber;
                info.PayToNotes = payTo.Note;
            }
            var carrier = head.CarrierId.HasValue ? context.Customers.FirstOrDefault(c => c.Id == head.CarrierId.Value) : null;
            if (carrier != null)
            {
                info.CarrierCompany = carrier.Company;
                info.CarrierNumber = carrier.CustomerNumber;
                info.CarrierNotes = carrier.Note;
            }
            var yard = context.Yards.FirstOrDefault(y => y.Id == head.YardId);
            info.YardName = yard == null ? string.Empty : yard.Name;
            info.Operator = TicketUserName(context, head.UserId);
            if (head.VoidedByUserId.HasValue) info.VoidedByOperator = TicketUserName(context, head.VoidedByUserId.Value);
            var headId = head.Id;
            // Void reasons are matched by the ticket's id as reference, and the newest entry wins.
            var voidReason = context.VoidReasons.Where(v => v.ReferenceId == headId).OrderByDescending(v => v.EntryDate).FirstOrDefault();
            if (voidReason != null)
            {
                info.VoidReason = new VoidReasonInformation();
                Mapper.Map(voidReason, info.VoidReason);
            }
            if (head.RelatedTicketHeadId.HasValue)
                info.RelatedTicketNumber = context.TicketHeads.Where(t => t.Id == head.RelatedTicketHeadId.Value).Select(t => (long?)t.TicketNumber).FirstOrDefault();
            var shipment = context.ShipmentHeadTicketHeadXLinks.FirstOrDefault(x => x.TicketHeadId == headId);
            if (shipment != null) info.ShipmentHeadId = shipment.ShipmentHeadId;
            var voidItem = (int)TicketItemStatus.Void;
            // Void lines are left out unless `includeVoidedItems` is set; the flag is part of the
            // query, so no void rows are loaded when it is off.
            var items = context.TicketItems.Where(i => i.TicketHeadId == headId && (includeVoidedItems || i.TicketItemStatus != voidItem)).OrderBy(i => i.Sequence).ToList();
            info.LineItems = items.Select(i => TicketLineToInformation(context, i, includeLogs)).ToList();
            info.Approvals = TicketApprovalsOf(context, headId);
            return info;
        }

        /// <summary>
        /// Maps one line with its commodity, pack number, deductions, taxes and, when asked, its
        /// logs in time order. Deductions and taxes are queried by line id.
        /// </summary>
        private static LineItemInformation TicketLineToInformation(FenlaRaEntities context, TicketItem item, bool includeLogs)
        {
            var line = new LineItemInformation();
            Mapper.Map(item, line, new MappingOptions { ExcludedFields = new List<string> { "Commodity" } });
            line.ItemTicketHeadId = item.TicketHeadId;
            var commodity = context.Commodities.FirstOrDefault(c => c.Id == item.CommodityId);
            line.Commodity = TicketCommodityInformation(context, commodity);
            if (commodity != null)
            {
                line.NeedsVehicleIdentificationNumber = commodity.NeedsVehicleIdentificationNumber;
                line.IsAdvance = commodity.IsAdvance;
            }
            var pack = item.PackId.HasValue ? context.Packs.FirstOrDefault(p => p.Id == item.PackId.Value) : null;
            // A pack that is not found leaves `PackNumber` unset.
            if (pack != null) line.PackNumber = pack.InternalPackNumber;
            var itemId = item.Id;
            line.LineItemDeduction = context.TicketItemDeductions.Where(d => d.TicketItemId == itemId).ToList().Select(d =>
            {
                var deduction = new LineItemDeductionInformation();
                Mapper.Map(d, deduction);
                return deduction;
            }).ToList();
            line.LineItemTax = context.TicketItemTaxes.Where(t => t.TicketItemId == itemId).ToList().Select(t =>
            {
                var tax = new TicketItemTaxInformation();
                Mapper.Map(t, tax);
                return tax;
            }).ToList();
            if (includeLogs)
                line.Logs = context.TicketItemLogs.Where(l => l.TicketItemId == itemId).OrderBy(l => l.ActionDateTime).ToList().Select(l => TicketLogToInformation(context, l)).ToList();
            return line;
        }

        private static List<ApprovalListTicketInformation> TicketApprovalsOf(FenlaRaEntities context, Guid ticketId)
        {
            // Every approval link row of the ticket is returned, whatever its status.
            var rows = context.ApprovalListTicketHeadXLinks.Where(x => x.TicketHeadId == ticketId).ToList();
            var listIds = rows.Select(r => r.ListId).Distinct().ToList();
            // The list names are loaded once into a dictionary instead of being queried per row; a
            // row whose list is missing gets an empty name.
            var names = context.ApprovalLists.Where(l => listIds.Contains(l.Id)).ToList().ToDictionary(l => l.Id, l => l.Name);
            return rows.Select(row => TicketApprovalInformation(context, row, names.ContainsKey(row.ListId) ? names[row.ListId] : string.Empty)).ToList();
        }

        private static ApprovalListTicketInformation TicketApprovalInformation(FenlaRaEntities context, ApprovalListTicketHeadXLink row, string listName)
        {
            return new ApprovalListTicketInformation
            {
                TicketHeadId = row.TicketHeadId,
                ListId = row.ListId,
                ListName = listName,
                ApproverId = row.ApproverId,
                ApproverName = TicketUserName(context, row.ApproverId),
                Status = row.Status,
                DateApproved = row.DateApproved
            };
        }

        /// <summary>
        /// Maps the head for the head-only calls, renaming a few fields whose names differ between
        /// entity and contract.
        /// </summary>
        private static FenlaRa.Service.Contracts.BackOffice.TicketHeadInformation TicketHeadToInformation(FenlaRaEntities context, TicketHead head)
        {
            var info = new FenlaRa.Service.Contracts.BackOffice.TicketHeadInformation();
            Mapper.Map(head, info);
            info.TicketHeaderStatus = (TicketHeaderStatus)head.TicketStatus;
            info.Freightcost = head.FreightCost;
            info.UserPercent = head.UsePercent != 0;
            info.TruckGrossweight = head.TruckGrossWeight;
            info.TruckScaleUsedId = head.TruckScaleUsedId ?? Guid.Empty;
            var headId = head.Id;
            var shipment = context.ShipmentHeadTicketHeadXLinks.FirstOrDefault(x => x.TicketHeadId == headId);
            if (shipment != null) info.ShipmentHeadId = shipment.ShipmentHeadId;
            var cashierIds = context.AccountPayableLineItems.Where(a => a.TicketHeadId == headId && a.CashierId != null).Select(a => a.CashierId.Value).ToList();
            // All receipt numbers of the ticket's paid lines are joined with a comma and a space;
            // a ticket with none gives an empty string.
            info.ReceiptNumber = string.Join(", ", context.AccountsPayableCashiers.Where(c => cashierIds.Contains(c.Id)).Select(c => c.ReceiptNumber).ToList());
            var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
            if (customer != null) info.CustomerNotes = customer.Note;
            return info;
        }

        /// <summary>
        /// Fills the basic head fields shared by the basic and extended head views. The customer
        /// name is the company, or first and last name when the company is blank, and empty when
        /// the customer is missing.
        /// </summary>
        private static void TicketFillBasic(FenlaRaEntities context, TicketHead head, FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.BasicTicketHeadInformation info)
        {
            info.Id = head.Id;
            info.CustomerId = head.CustomerId;
            var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
            info.CustomerName = customer == null ? string.Empty : (string.IsNullOrWhiteSpace(customer.Company) ? (customer.FirstName + " " + customer.LastName).Trim() : customer.Company);
            info.CreatedByUserId = head.UserId;
            info.UserName = TicketUserName(context, head.UserId);
            info.HomeMenuId = head.HomeMenuId;
            var menu = head.HomeMenuId.HasValue ? context.Menus.FirstOrDefault(m => m.Id == head.HomeMenuId.Value) : null;
            info.MenuName = menu == null ? string.Empty : menu.Name;
            info.TicketNumber = head.TicketNumber;
            info.Description = head.Description;
            info.TicketHeaderStatus = (TicketHeaderStatus)head.TicketStatus;
            info.DateClosed = head.DateClosed;
            info.DateCreated = head.DateCreated;
        }

        /// <summary>
        /// Builds the extended head on top of `TicketFillBasic`, adding yard, customer and pay-to
        /// details, reference numbers, the last paid date, balance due and ticket total.
        /// </summary>
        private static FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.TicketHeadExtendedInformation TicketExtendedHead(FenlaRaEntities context, TicketHead head)
        {
            var info = new FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.TicketHeadExtendedInformation();
            TicketFillBasic(context, head, info);
            info.YardId = head.YardId;
            var yard = context.Yards.FirstOrDefault(y => y.Id == head.YardId);
            info.YardName = yard == null ? string.Empty : yard.Name;
            var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
            if (customer != null) Mapper.Map(customer, info.Customer);
            info.PayToCustomerId = head.PayToId ?? Guid.Empty;
            var payTo = head.PayToId.HasValue ? context.Customers.FirstOrDefault(c => c.Id == head.PayToId.Value) : null;
            if (payTo != null) Mapper.Map(payTo, info.PayToCustomer);
            info.OperatorId = head.UserId;
            // The operator name is reused from the user name already filled by `TicketFillBasic`,
            // which saves a second user lookup.
            info.Operator = info.UserName;
            info.CurrencyId = head.CurrencyId ?? Guid.Empty;
            info.JobNumber = head.JobNumber;
            info.BolNumber = head.BolNumber;
            info.PurchaseOrderNumber = head.PurchaseOrderNumber;
            info.CustomerReferenceNumber = head.CustomerReferanceNumber;
            info.CustomerShipDate = head.CustomerShipDate;
            var headId = head.Id;
            info.DatePaid = context.AccountPayableLineItems.Where(a => a.TicketHeadId == headId && a.PaidDate != null).Select(a => a.PaidDate).Max();
            info.BalanceDue = TicketBalanceDue(context, head.Id);
            info.TicketAmount = TicketTotal(context, head.Id);
            return info;
        }

        /// <summary>
        /// Writes a ticket's head from the client's ticket: a new head takes the yard's next ticket number when it
        /// comes without one; the status moving to closed (or paid) stamps DateClosed with a closed log, to void
        /// voids the ticket and its lines.
        /// </summary>
        private static TicketHead TicketSaveHead(FenlaRaEntities context, TicketInformation ticket, BaseRequest request, TicketHead head)
        {
            var isNew = head == null;
            // A new head has no old status, so a new ticket saved straight as void still gets its
            // void reason written below.
            var oldStatus = isNew ? (int?)null : head.TicketStatus;
            // The number is drawn (and its counter saved) before the head joins the context, so no half-written ticket is saved with it.
            var number = ticket.TicketNumber != 0 ? ticket.TicketNumber : (isNew || head.TicketNumber == 0 ? TicketNextNumber(context, ticket.YardId, NextNumberType.Ticket, 1) : head.TicketNumber);
            if (isNew)
            {
                // A new head keeps the client's id and creation time when given, so lines and
                // approvals sent with it can refer to that id.
                head = new TicketHead { Id = ticket.Id == Guid.Empty ? Guid.NewGuid() : ticket.Id, DateCreated = ticket.DateCreated == DateTime.MinValue ? DateTime.Now : ticket.DateCreated };
                context.TicketHeads.Add(head);
            }
            var dateCreated = head.DateCreated;
            // Lock fields, creation and closed dates and void stamps are excluded, so a client
            // cannot overwrite them through this mapping.
            Mapper.Map(ticket, head, new MappingOptions { ExcludedFields = new List<string> { "Id", "Currency", "TicketLockedBy", "TicketLockedOn", "TicketLockedWorkstation", "DateCreated", "DateClosed", "VoidedDate", "VoidedByUserId" } });
            // The creation time is restored after mapping, so it never changes once the head
            // exists.
            head.DateCreated = dateCreated;
            // A closed date from the client is taken, but a missing one never clears the date
            // already stored.
            head.DateClosed = ticket.DateClosed ?? head.DateClosed;
            head.TicketStatus = (int)ticket.TicketStatus;
            head.UsePercent = (byte)(ticket.UsePercent ? 1 : 0);
            // With no pay-to party given, the customer is its own pay-to party.
            head.PayToId = TicketOptionalId(ticket.PayToId == Guid.Empty ? ticket.CustomerId : ticket.PayToId);
            head.CarrierId = TicketOptionalId(ticket.CarrierId);
            head.CurrencyId = TicketOptionalId(ticket.CurrencyId);
            // The creating user is set only once; later saves by other users do not change it.
            if (head.UserId == Guid.Empty) head.UserId = request.UserId;
            head.TicketNumber = number;
            // Every status other than Open, Hold, Void and Buy counts as closing, for example
            // Closed, Partial_Paid or Unpaid.
            var closing = head.TicketStatus != (int)TicketHeaderStatus.Open && head.TicketStatus != (int)TicketHeaderStatus.Hold
                && head.TicketStatus != (int)TicketHeaderStatus.Void && head.TicketStatus != (int)TicketHeaderStatus.Buy;
            // Only a head without a closed date is stamped, so moving between closing statuses
            // writes no second closed log.
            if (closing && !head.DateClosed.HasValue)
            {
                head.DateClosed = DateTime.Now;
                context.TicketHeadClosedLogs.Add(new TicketHeadClosedLog { Id = Guid.NewGuid(), TicketHeadId = head.Id, DateClosed = head.DateClosed.Value });
            }
            // The void reason is written only on the move into void and only when the client sends
            // one.
            if (ticket.VoidReason != null && head.TicketStatus == (int)TicketHeaderStatus.Void && oldStatus != (int)TicketHeaderStatus.Void)
            {
                context.VoidReasons.Add(new VoidReason
                {
                    Id = Guid.NewGuid(),
                    ReferenceId = head.Id,
                    UserListValueId = ticket.VoidReason.UserListValueId,
                    Description = ticket.VoidReason.Description,
                    VoidType = (int)VoidType.TicketHead,
                    EntryDate = DateTime.Now,
                    AssociatedVoidReasonId = ticket.VoidReason.AssociatedVoidReasonId
                });
            }
            return head;
        }

        /// <summary>
        /// Writes one line of a ticket with its deductions and taxes, and logs what happened to it (added, edited,
        /// voided, unvoided). The net weight is gross less tare less the weight deductions.
        /// </summary>
        private static void TicketSaveItem(FenlaRaEntities context, TicketHead head, LineItemInformation line, Guid userId, TicketItemLogStatus? logStatus)
        {
            // A line without an id is always new, with a fresh id.
            var itemId = line.Id == Guid.Empty ? Guid.NewGuid() : line.Id;
            // The context's local rows are searched first, so a line added earlier in the same
            // call, and not yet saved, is updated instead of added a second time.
            var item = context.TicketItems.Local.FirstOrDefault(i => i.Id == itemId) ?? context.TicketItems.FirstOrDefault(i => i.Id == itemId);
            var isNew = item == null;
            var oldStatus = isNew ? (int?)null : item.TicketItemStatus;
            // The change test must run before the mapping overwrites the stored values. A change
            // of commodity counts only when the line names one.
            var changed = isNew || item.Price != line.Price || item.GrossWeight != line.GrossWeight || item.TareWeight != line.TareWeight
                || item.ExtendedAmount != line.ExtendedAmount || item.Quantity != line.Quantity || (line.Commodity != null && item.CommodityId != line.Commodity.Id);
            if (isNew)
            {
                item = new TicketItem { Id = itemId, DateCreated = line.DateCreated == DateTime.MinValue ? DateTime.Now : line.DateCreated };
                context.TicketItems.Add(item);
            }
            var dateCreated = item.DateCreated;
            Mapper.Map(line, item, new MappingOptions { ExcludedFields = new List<string> { "Id", "Commodity", "DateCreated" } });
            // The creation time is restored after mapping, so a saved line keeps its first
            // creation time.
            item.DateCreated = dateCreated;
            item.TicketHeadId = head.Id;
            // A line sent without a commodity keeps its stored commodity.
            item.CommodityId = line.Commodity != null ? line.Commodity.Id : item.CommodityId;
            // An empty print description is filled from the commodity's, when a commodity is sent.
            if (string.IsNullOrEmpty(item.PrintDescription) && line.Commodity != null) item.PrintDescription = line.Commodity.PrintDescription;
            // A line with no currency of its own takes the head's.
            if (item.CurrencyId == null) item.CurrencyId = head.CurrencyId;
            var deductions = line.LineItemDeduction ?? new List<LineItemDeductionInformation>();
            var keep = deductions.Where(d => d.Id != Guid.Empty).Select(d => d.Id).ToList();
            // Stored deductions whose ids are not among the sent ones are deleted; new deductions
            // sent with empty ids never match and are added below.
            foreach (var old in context.TicketItemDeductions.Where(d => d.TicketItemId == itemId && !keep.Contains(d.Id)).ToList()) context.TicketItemDeductions.Remove(old);
            foreach (var deduction in deductions)
            {
                var row = deduction.Id == Guid.Empty ? null : context.TicketItemDeductions.FirstOrDefault(d => d.Id == deduction.Id);
                if (row == null)
                {
                    row = new TicketItemDeduction { Id = deduction.Id == Guid.Empty ? Guid.NewGuid() : deduction.Id };
                    context.TicketItemDeductions.Add(row);
                }
                var rowId = row.Id;
                Mapper.Map(deduction, row);
                // The row id is restored after mapping, so a new row keeps its generated id even
                // when the sent deduction had an empty one.
                row.Id = rowId;
                row.TicketItemId = itemId;
            }
            // Void deductions are not subtracted from the weight.
            var deductWeight = deductions.Where(d => d.TicketItemDeductionStatus != (int)TicketItemDeductionStatus.Void).Sum(d => d.DeductWeight);
            // For example, gross 1000, tare 300 and deductions of 50 give a net weight of 650.
            // When gross and tare are both 0, the net weight keeps the mapped value.
            if (line.GrossWeight != 0 || line.TareWeight != 0) item.NetWeight = line.GrossWeight - line.TareWeight - deductWeight;
            var taxes = line.LineItemTax ?? new List<TicketItemTaxInformation>();
            // The kept tax ids include empty ones, and every stored tax of the line not among them
            // is deleted.
            var keepTaxes = taxes.Select(t => t.Id).ToList();
            foreach (var old in context.TicketItemTaxes.Where(t => t.TicketItemId == itemId && !keepTaxes.Contains(t.Id)).ToList()) context.TicketItemTaxes.Remove(old);
            foreach (var tax in taxes)
            {
                var row = context.TicketItemTaxes.FirstOrDefault(t => t.Id == tax.Id);
                if (row == null)
                {
                    row = new TicketItemTax { Id = tax.Id == Guid.Empty ? Guid.NewGuid() : tax.Id };
                    context.TicketItemTaxes.Add(row);
                }
                var rowId = row.Id;
                Mapper.Map(tax, row);
                row.Id = rowId;
                row.TicketItemId = itemId;
            }
            string action = null;
            // The log action is chosen in this order: a given status other than Active, then Add
            // for a new line, then Void or UnVoid on a status change, then Edited for a changed
            // value. A price change made while voiding is therefore logged only as Void.
            if (logStatus.HasValue && logStatus.Value != TicketItemLogStatus.Active) action = logStatus.Value.ToString();
            else if (isNew) action = TicketItemLogStatus.Add.ToString();
            else if (oldStatus != (int)TicketItemStatus.Void && item.TicketItemStatus == (int)TicketItemStatus.Void) action = TicketItemLogStatus.Void.ToString();
            else if (oldStatus == (int)TicketItemStatus.Void && item.TicketItemStatus != (int)TicketItemStatus.Void) action = TicketItemLogStatus.UnVoid.ToString();
            else if (changed) action = TicketItemLogStatus.Edited.ToString();
            // An existing line with nothing changed and no status change gets no log.
            if (action != null) context.TicketItemLogs.Add(TicketNewLog(item, head, userId, action));
        }

        /// <summary>Voids a ticket and its active lines (logged as voided with the ticket).</summary>
        private static void TicketVoid(FenlaRaEntities context, TicketHead head, Guid userId)
        {
            var headId = head.Id;
            var voidItem = (int)TicketItemStatus.Void;
            // Lines added in this call exist only in the context's local view, and stored ones
            // come from the query. `Union` drops repeats, because the context returns the same
            // object for a row it already tracks.
            var items = context.TicketItems.Local.Where(i => i.TicketHeadId == headId).Union(context.TicketItems.Where(i => i.TicketHeadId == headId).ToList()).ToList();
            // Lines already void keep their own void log, so `UnvoidTicket` will not bring them
            // back.
            foreach (var item in items.Where(i => i.TicketItemStatus != voidItem))
            {
                item.TicketItemStatus = voidItem;
                context.TicketItemLogs.Add(TicketNewLog(item, head, userId, TicketVoidedWithTicketAction));
            }
            head.TicketStatus = (int)TicketHeaderStatus.Void;
            head.VoidedDate = DateTime.Now;
            head.VoidedByUserId = userId;
        }

        /// <summary>
        /// Lists non-void tickets created in the range, optionally in one yard, ordered by number,
        /// each with its worst government-report validation result. Exempt customers and all-exempt
        /// tickets can be left out.
        /// </summary>
        private static FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeResponse TicketsWithValidationStatus(FenlaRaEntities context, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeRequest request)
        {
            var end = TicketEndOfDay(request.EndDate);
            var voidStatus = (int)TicketHeaderStatus.Void;
            var query = context.TicketHeads.Where(t => t.DateCreated >= request.StartDate && t.DateCreated <= end && t.TicketStatus != voidStatus);
            if (request.YardId != Guid.Empty) query = query.Where(t => t.YardId == request.YardId);
            var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeResponse { Success = true };
            foreach (var head in query.OrderBy(t => t.TicketNumber).ToList())
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
                // A ticket is skipped when its customer is exempt from city or state and the
                // matching exclusion is set; a missing customer never causes a skip.
                if (customer != null && ((request.ExcludeCustomersExemptFromCity && customer.ExemptCity) || (request.ExcludeCustomersExemptFromState && customer.ExemptState))) continue;
                var headId = head.Id;
                if (request.ExcludeExemptCommodities)
                {
                    var commodityIds = context.TicketItems.Where(i => i.TicketHeadId == headId).Select(i => i.CommodityId).ToList();
                    // A ticket is skipped only when it has lines and every line's commodity is
                    // government-exempt; a ticket without lines is kept.
                    if (commodityIds.Count > 0 && context.Commodities.Where(c => commodityIds.Contains(c.Id)).All(c => c.IsGovExempt)) continue;
                }
                var results = context.GovernmentReportInvalidRequiredFieldLogs.Where(l => l.TicketHeadId == headId).Select(l => l.GovernmentReportValidationResultType).ToList();
                // Invalid outranks InvalidButNotRequired, and a ticket with neither logged, or
                // with no logs at all, is Valid.
                var result = results.Contains((int)GovernmentReportValidationResultType.Invalid) ? GovernmentReportValidationResultType.Invalid
                    : results.Contains((int)GovernmentReportValidationResultType.InvalidButNotRequired) ? GovernmentReportValidationResultType.InvalidButNotRequired
                    : GovernmentReportValidationResultType.Valid;
                response.InformationCollection.Add(new FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.TicketWithValidationStatusInformation
                {
                    Id = head.Id, TicketNumber = head.TicketNumber, GovernmentReportValidationResultType = (int)result
                });
            }
            return response;
        }
        #endregion


        #region Ticket Methods
        /// <summary>
        /// Takes a ticket's lock unless another user holds it, or the caller holds it on another
        /// workstation. The answer carries the state found before locking, for example
        /// ItemLockWasExpired.
        /// </summary>
        public LockTicketResponse LockTicket(LockTicketRequest request)
        {
            return Run(request, context =>
            {
                var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketId);
                if (ticket == null) return new LockTicketResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Ticket not found" };
                var state = TicketLockState(ticket, request, TicketLockHours);
                if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                    return new LockTicketResponse { ItemLockEnum = state, FailureInformation = TicketLockedText(context, ticket) };
                TicketSetLock(ticket, request);
                if (!request.BypassSave) context.SaveChanges();
                return new LockTicketResponse { ItemLockEnum = state, Success = true };
            });
        }

        /// <summary>
        /// Reports the lock state using the request's own `TimeLimit` in hours; a limit of 0 or
        /// less means locks never expire. The holder is reported whenever the lock is set, even
        /// when it has expired.
        /// </summary>
        public CheckTicketLockResponse CheckTicketLock(CheckTicketLockRequest request)
        {
            return Run(request, context =>
            {
                var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketId);
                if (ticket == null) return new CheckTicketLockResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Ticket not found" };
                var response = new CheckTicketLockResponse { ItemLockEnum = TicketLockState(ticket, request, request.TimeLimit), Success = true };
                if (ticket.TicketLockedBy.HasValue)
                {
                    response.TicketLockedBy = TicketUserName(context, ticket.TicketLockedBy.Value);
                    response.TicketLockedWorkstation = ticket.TicketLockedWorkstation ?? string.Empty;
                }
                return response;
            });
        }

        /// <summary>
        /// Clears a lock only when it is free, expired or held by the caller on the same
        /// workstation; otherwise it fails, naming the holder.
        /// </summary>
        public UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
        {
            return Run(request, context =>
            {
                var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketId);
                if (ticket == null) return new UnlockTicketResponse { ItemLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Ticket not found" };
                var state = TicketLockState(ticket, request, TicketLockHours);
                if (state == ItemLockEnum.ItemIsLocked || state == ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation)
                    return new UnlockTicketResponse { ItemLockEnum = state, FailureInformation = TicketLockedText(context, ticket) };
                TicketClearLock(ticket);
                if (!request.BypassSave) context.SaveChanges();
                return new UnlockTicketResponse { ItemLockEnum = ItemLockEnum.ItemIsNotLocked, Success = true };
            });
        }

        /// <summary>
        /// Clears the locks of the named tickets without any check of who holds them.
        /// </summary>
        public UnlockTicketsResponse UnlockTickets(UnlockTicketsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.TicketIds ?? new List<Guid>();
                foreach (var ticket in context.TicketHeads.Where(t => ids.Contains(t.Id)).ToList()) TicketClearLock(ticket);
                if (!request.BypassSave) context.SaveChanges();
                return new UnlockTicketsResponse { ItemLockEnum = ItemLockEnum.ItemUnlockedByAdministrator, Success = true };
            });
        }

        /// <summary>
        /// Clears every lock held on any ticket, expired or not.
        /// </summary>
        public UnlockAllTicketsResponse UnlockAllTickets(UnlockAllTicketsRequest request)
        {
            return Run(request, context =>
            {
                foreach (var ticket in context.TicketHeads.Where(t => t.TicketLockedBy != null).ToList()) TicketClearLock(ticket);
                if (!request.BypassSave) context.SaveChanges();
                return new UnlockAllTicketsResponse { Success = true };
            });
        }

        /// <summary>
        /// Clears the caller's locks on one workstation. `WorkstationName` wins over `Workstation`
        /// when it is set, and the workstation must match exactly.
        /// </summary>
        public UnlockItemsByUserResponse UnlockTicketsByUser(UnlockItemsByUserRequest request)
        {
            return Run(request, context =>
            {
                var workstation = string.IsNullOrEmpty(request.WorkstationName) ? request.Workstation : request.WorkstationName;
                foreach (var ticket in context.TicketHeads.Where(t => t.TicketLockedBy == request.UserId && t.TicketLockedWorkstation == workstation).ToList())
                    TicketClearLock(ticket);
                if (!request.BypassSave) context.SaveChanges();
                return new UnlockItemsByUserResponse { Success = true };
            });
        }

        /// <summary>
        /// Hands out the yard's next number of a type and advances its counter, along with the
        /// yard's customer-number prefix. A `None` type fails before any counter is touched.
        /// </summary>
        public GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            return Run(request, context =>
            {
                if (request.NumberType == NextNumberType.None) return new GetNextNumberResponse { FailureInformation = "No number type given" };
                var response = new GetNextNumberResponse { NextNumber = TicketNextNumber(context, request.YardId, request.NumberType, request.IncrementNumberBy), Success = true };
                response.CustomerNumberPrefix = TicketYardPrefix(context, request.YardId);
                return response;
            });
        }

        /// <summary>
        /// Reads the number the yard would hand out next, without advancing it. A yard with no
        /// counter row reports 1, the first number `TicketNextNumber` would give.
        /// </summary>
        public GetCurrentNumberResponse GetCurrentNumber(GetCurrentNumberRequest request)
        {
            return Run(request, context =>
            {
                if (request.NumberType == NextNumberType.None) return new GetCurrentNumberResponse { FailureInformation = "No number type given" };
                var row = TicketNumberRow(context, request.YardId, request.NumberType);
                return new GetCurrentNumberResponse
                {
                    CurrentNumber = row == null ? 1 : row.NextNumber,
                    CustomerNumberPrefix = TicketYardPrefix(context, request.YardId),
                    Success = true
                };
            });
        }
        #endregion

        #region Ticket helpers
        /// <summary>Hours after which a ticket lock counts as expired, as CheckTicketLockRequest's default time limit.</summary>
        private const double TicketLockHours = 4.00;

        private static ItemLockEnum TicketLockState(TicketHead ticket, BaseRequest request, double hours)
        {
            // A lock user id equal to the empty id reads as no lock. A null id falls through to
            // `TicketLockStateOf`, which also reads it as no lock.
            if (ticket.TicketLockedBy == Guid.Empty) return ItemLockEnum.ItemIsNotLocked;
            return TicketLockStateOf(ticket.TicketLockedBy, ticket.TicketLockedOn, ticket.TicketLockedWorkstation, request.UserId, request.Workstation, hours);
        }

        /// <summary>
        /// The state of a record lock (its user, time and workstation) as seen by a user on a workstation; a lock older
        /// than the hours (when given) has expired.
        /// </summary>
        private static ItemLockEnum TicketLockStateOf(Guid? lockedBy, DateTime? lockedOn, string lockedWorkstation, Guid userId, string workstation, double hours)
        {
            // The checks run in order: no holder, then expiry, then holder. An expired lock
            // therefore reads as expired even when another user holds it; for example, a lock
            // taken 5 hours ago with a 4-hour limit has expired.
            if (!lockedBy.HasValue) return ItemLockEnum.ItemIsNotLocked;
            if (lockedOn.HasValue && hours > 0 && lockedOn.Value.AddHours(hours) < DateTime.Now) return ItemLockEnum.ItemLockWasExpired;
            // A lock held by another user blocks the caller whatever the workstation.
            if (lockedBy.Value != userId) return ItemLockEnum.ItemIsLocked;
            // For the caller's own lock, workstations are compared ignoring case, with null read
            // as empty.
            return string.Equals(lockedWorkstation ?? string.Empty, workstation ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                ? ItemLockEnum.ItemIsLockedByCurrentUserOnSameWorkstation
                : ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation;
        }

        /// <summary>
        /// Stamps the caller and the current time onto the ticket, so each time the lock is taken
        /// again its expiry is pushed back.
        /// </summary>
        private static void TicketSetLock(TicketHead ticket, BaseRequest request)
        {
            ticket.TicketLockedBy = request.UserId;
            ticket.TicketLockedOn = DateTime.Now;
            ticket.TicketLockedWorkstation = request.Workstation;
        }

        /// <summary>
        /// All three lock fields are cleared together, so no partial lock stays behind.
        /// </summary>
        private static void TicketClearLock(TicketHead ticket)
        {
            ticket.TicketLockedBy = null;
            ticket.TicketLockedOn = null;
            ticket.TicketLockedWorkstation = null;
        }

        private static string TicketLockedText(FenlaRaEntities context, TicketHead ticket)
        {
            // The holder's name is empty when the lock has no user or the user row is gone.
            return "Ticket " + ticket.TicketNumber + " is locked by " + TicketUserName(context, ticket.TicketLockedBy) + " on workstation: " + ticket.TicketLockedWorkstation;
        }

        private static string TicketUserName(FenlaRaEntities context, Guid? userId)
        {
            // Returns an empty string for no id, for a missing user, or for a user without a name,
            // so callers can join it into text without null checks.
            if (!userId.HasValue) return string.Empty;
            var user = context.Users.FirstOrDefault(u => u.Id == userId.Value);
            return user == null ? string.Empty : user.UserName ?? string.Empty;
        }

        private static string TicketYardPrefix(FenlaRaEntities context, Guid yardId)
        {
            var yard = context.Yards.FirstOrDefault(y => y.Id == yardId);
            // A missing yard or a null prefix gives an empty prefix.
            return yard == null ? string.Empty : (yard.CustomerNumberPrefix ?? string.Empty);
        }

        private static UniqueNumber TicketNumberRow(FenlaRaEntities context, Guid yardId, NextNumberType type)
        {
            var numberType = (int)type;
            // Counter rows are keyed by yard and number type, so each yard counts each type on its
            // own.
            return context.UniqueNumbers.FirstOrDefault(n => n.YardId == yardId && n.NumberType == numberType);
        }

        /// <summary>
        /// Hands out the yard's next number of a type (the UniqueNumbers row keeps the number to give next; a yard
        /// without one starts at 1) and moves the row on by the increment, in one transaction.
        /// </summary>
        private static long TicketNextNumber(FenlaRaEntities context, Guid yardId, NextNumberType type, int incrementBy)
        {
            // An outer transaction is reused when one is open; only a transaction begun here is
            // committed and disposed here.
            var transaction = context.Database.CurrentTransaction == null ? context.Database.BeginTransaction() : null;
            try
            {
                var row = TicketNumberRow(context, yardId, type);
                if (row == null)
                {
                    // A yard without a counter row gets one that starts at 1.
                    row = new UniqueNumber { Id = Guid.NewGuid(), YardId = yardId, NumberType = (int)type, Type = type.ToString(), NextNumber = 1 };
                    context.UniqueNumbers.Add(row);
                }
                var number = row.NextNumber;
                // The increment is at least 1. For example, with 41 stored, an increment of 1
                // returns 41 and stores 42, an increment of 5 stores 46, and an increment of 0 or
                // below still stores 42.
                row.NextNumber = number + Math.Max(incrementBy, 1);
                // `SaveChanges` saves everything pending in the context, not just the counter, so
                // it must run before a half-built ticket joins the context.
                context.SaveChanges();
                // The number is returned only after the save and any local commit succeed; a
                // failure leaves the `finally` block to dispose an uncommitted transaction.
                if (transaction != null) transaction.Commit();
                return number;
            }
            finally
            {
                if (transaction != null) transaction.Dispose();
            }
        }
        #endregion

    }
}
