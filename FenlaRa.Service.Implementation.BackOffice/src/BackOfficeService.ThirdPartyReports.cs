/*
 * Builds the rows of the third-party reports from the entity context. All but one method build a
 * ReportFilter from the request parameters and read its Start and End. They query the date-bounded
 * entities with their related rows, call ToList, then apply the yard, customer, commodity,
 * inventory or user checks in memory through ReportFilter.In. Related data is gathered up front
 * into dictionaries and lookups keyed by id, and rows are filled through the shared Report
 * helpers; many reports then pass them with filter.Parameters to ReportInformationOf. The paged
 * reports count every row into RecordCount before ReportPage takes out the requested page.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Third Party Reports
        public VoidedItemsReportResponse VoidedItemsReport(VoidedItemsReportRequest request)
        {
            return Run(request, context =>
            {
                // The void reasons entered in the dates (all kinds of voided things), with who voided and what.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Collects the enum values of the void type parameters: each option's EnumValue
                // plus the parameter's own EnumValue when it is 0 or more. A parameter with
                // EnumValue -1 and options 2 and 5 gives [2, 5]; one with EnumValue 3 and no
                // options gives [3].
                var types = filter.Parameters.Where(p => (p.ParameterType == ReportParameterControlTypes.PickVoidType || p.ParameterType == ReportParameterControlTypes.ddlMultipleVoidTypes)).SelectMany(p => p.ReportParameterOptions.Select(o => o.EnumValue).Concat(p.EnumValue >= 0 ? new[] { p.EnumValue } : new int[0])).ToList();
                // The date bounds run in the database and include both ends; the type check runs
                // in memory after ToList, and an empty type list keeps every type.
                var reasons = context.VoidReasons.Where(v => v.EntryDate >= start && v.EntryDate <= end).OrderBy(v => v.EntryDate).ToList().Where(v => types.Count == 0 || types.Contains(v.VoidType)).ToList();
                var refIds = reasons.Select(v => v.ReferenceId).ToList();
                // Reasons point at tickets through ReferenceId; a reason whose reference is not a
                // ticket keeps a null ticket below, and its ticket fields fall back to defaults.
                var tickets = context.TicketHeads.Where(t => refIds.Contains(t.Id)).ToDictionary(t => t.Id);
                // One lookup of item descriptions per ticket, in line Sequence order; a ticket id
                // missing from it gives an empty sequence rather than an error.
                var ticketItems = context.TicketItems.Where(i => refIds.Contains(i.TicketHeadId)).OrderBy(i => i.Sequence).Select(i => new { i.TicketHeadId, i.PrintDescription }).ToList().ToLookup(i => i.TicketHeadId, i => i.PrintDescription);
                // Users, yards and list values are read whole into dictionaries, so each row's
                // names are found without further queries.
                var users = context.Users.ToDictionary(u => u.Id);
                var yards = context.Yards.ToDictionary(y => y.Id);
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                var rows = new List<VoidedItemsInformation>();
                foreach (var reason in reasons)
                {
                    TicketHead ticket;
                    UserDefinedListValue code;
                    User user;
                    tickets.TryGetValue(reason.ReferenceId, out ticket);
                    // The yard filter applies only where a ticket was found; reasons with no
                    // ticket are always kept.
                    if (ticket != null && !ReportFilter.In(filter.Yards, ticket.YardId)) continue;
                    // VoidDate prefers the ticket's VoidedDate, else the reason's EntryDate;
                    // VoidReason prefers the code of the chosen list value, else the free
                    // Description.
                    var row = new VoidedItemsInformation
                    {
                        ReferenceId = reason.ReferenceId, VoidDate = ticket != null ? ticket.VoidedDate ?? reason.EntryDate : reason.EntryDate, VoidType = reason.VoidType, VoidTypeName = ((VoidType)reason.VoidType).ToString(),
                        VoidReason = reason.UserListValueId.HasValue && codes.TryGetValue(reason.UserListValueId.Value, out code) ? code.CodeValue : reason.Description, Description = reason.Description,
                        VoidedByUserId = ticket != null ? ticket.VoidedByUserId : null, ReferenceNumber = ticket != null ? ticket.TicketNumber.ToString() : string.Empty,
                        YardId = ticket != null ? ticket.YardId : Guid.Empty, YardName = ticket != null && yards.ContainsKey(ticket.YardId) ? yards[ticket.YardId].YardName : string.Empty
                    };
                    // A name is filled only when the ticket records a voiding user who is in the
                    // users dictionary; otherwise it stays empty.
                    row.VoidedByUser = row.VoidedByUserId.HasValue && users.TryGetValue(row.VoidedByUserId.Value, out user) ? ReportPersonNameOf(user) : string.Empty;
                    // Descriptions are joined in sequence order, for example "Copper, Brass"; a
                    // ticket with no items gives an empty string.
                    if (ticket != null) row.Items = string.Join(", ", ticketItems[ticket.Id]);
                    rows.Add(row);
                }
                var response = new VoidedItemsReportResponse { Success = true };
                response.VoidedItemsReportInformation.VoidedItemsInformationList = ReportInformationOf(rows, filter.Parameters);
                // One summary entry per void type, its Id taken from the first reason of that type
                // by EntryDate. It is built from the reasons before the yard check, so it can list
                // a type whose rows were all skipped.
                response.VoidedItemsReportInformation.BasicVoidReasonInformationList = reasons.GroupBy(r => r.VoidType).Select(g => new BasicVoidReasonInformation { Id = g.First().Id, VoidType = g.Key, VoidTypeName = ((VoidType)g.Key).ToString() }).ToList();
                return response;
            });
        }

        public TicketAdjustmentReportResponse TicketAdjustmentReport(TicketAdjustmentReportRequest request)
        {
            return Run(request, context =>
            {
                // The tickets whose lines were changed after closing (their line logs in the dates), with the logs and the tax logs.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Each log is loaded with its ticket and user, filtered in memory by the ticket's
                // yard and customer and by the log's commodity, then ordered by ticket number and
                // action time.
                var logs = context.TicketItemLogs.Where(l => l.ActionDateTime >= start && l.ActionDateTime <= end).Select(l => new { Log = l, Head = l.TicketHead, User = l.User }).ToList()
                    .Where(l => ReportFilter.In(filter.Yards, l.Head.YardId) && ReportFilter.In(filter.Customers, l.Head.CustomerId) && ReportFilter.In(filter.Commodities, l.Log.CommodityId)).OrderBy(l => l.Head.TicketNumber).ThenBy(l => l.Log.ActionDateTime).ToList();
                var headIds = logs.Select(l => l.Head.Id).Distinct().ToList();
                var logIds = logs.Select(l => l.Log.Id).ToList();
                var customerIds = logs.Select(l => l.Head.CustomerId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToDictionary(c => c.Id);
                // Ticket totals sum every line of the ticket, not only the logged ones; this sum
                // and the payable sum are grouped in the database and keyed by ticket id.
                var totals = context.TicketItems.Where(i => headIds.Contains(i.TicketHeadId)).GroupBy(i => i.TicketHeadId).Select(g => new { g.Key, Total = g.Sum(i => i.ExtendedAmount) }).ToList().ToDictionary(t => t.Key, t => t.Total);
                var payable = context.AccountPayableLineItems.Where(a => headIds.Contains(a.TicketHeadId)).GroupBy(a => a.TicketHeadId).Select(g => new { g.Key, Total = g.Sum(a => a.AmountDue) }).ToList().ToDictionary(t => t.Key, t => t.Total);
                var response = new TicketAdjustmentReportResponse { Success = true };
                // One ticket row per distinct ticket, in the order its first log appears, which is
                // ticket number order.
                foreach (var head in logs.Select(l => l.Head).GroupBy(h => h.Id).Select(g => g.First()))
                {
                    Customer customer;
                    customers.TryGetValue(head.CustomerId, out customer);
                    // ReportRow fills the row from the customer and the ticket; a customer not
                    // found is passed as null and Company becomes empty.
                    var ticket = ReportRow<TicketListInformation>(customer, head);
                    ticket.TicketStatus = (TicketHeaderStatus)head.TicketStatus;
                    ticket.Company = customer != null ? customer.Company : string.Empty;
                    // A ticket missing from either dictionary reports 0; a null currency becomes
                    // Guid.Empty.
                    ticket.TicketTotal = totals.ContainsKey(head.Id) ? totals[head.Id] : 0;
                    ticket.TotalPayableAmount = payable.ContainsKey(head.Id) ? payable[head.Id] : 0;
                    ticket.CurrencyId = head.CurrencyId ?? Guid.Empty;
                    response.TicketList.Add(ticket);
                }
                // Each kept log is its own row, so a line changed three times appears three times.
                foreach (var log in logs)
                {
                    var row = ReportRow<TicketItemLogInformation>(log.Log);
                    row.User = ReportPersonNameOf(log.User);
                    response.TicketItemLogList.Add(row);
                }
                // Tax logs are limited to the kept logs by id, so logs filtered out above bring no
                // tax rows.
                response.TicketItemTaxLogList = context.TicketItemTaxLogs.Where(t => logIds.Contains(t.TicketItemLogId)).ToList().Select(t => ReportRow<TicketItemTaxLogInformation>(t)).ToList();
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                return response;
            });
        }

        public PurchasesByInventoryItemResponse PurchasesByInventoryItem(PurchasesByInventoryItemRequest request)
        {
            return Run(request, context =>
            {
                // The inventory adjustments that ticket purchases made, with the ticket line they came from.
                var filter = new ReportFilter(request.Parameters);
                // Only adjustments made from a ticket line are kept; the others have no line to
                // report against.
                var adjustments = ReportInventoryAdjustmentsOf(context, filter).Where(a => a.Adjustment.TicketItemId.HasValue).ToList();
                var itemIds = adjustments.Select(a => a.Adjustment.TicketItemId.Value).ToList();
                // The lines come from a ReportFilter built from null rather than the request's,
                // bounded by the adjustments' item ids; the request's commodity check is made per
                // row below.
                var lines = ReportTicketLinesOf(context, new ReportFilter(null), context.TicketItems.Where(i => itemIds.Contains(i.Id))).ToDictionary(l => l.Item.Id);
                var rows = new List<PurchasesByInventoryItemInformation>();
                foreach (var a in adjustments)
                {
                    ReportTicketLine line;
                    // An adjustment is skipped when its ticket line was not returned or the line's
                    // commodity fails the filter.
                    if (!lines.TryGetValue(a.Adjustment.TicketItemId.Value, out line) || !ReportFilter.In(filter.Commodities, line.Item.CommodityId)) continue;
                    var row = ReportRow<PurchasesByInventoryItemInformation>(a.Adjustment);
                    row.DateofAdjustment = a.Adjustment.DateOfAdjustment;
                    // Adjustment type and status are stored as ints and cast to their enums.
                    row.AdjustmentType = (AdjustmentType)a.Adjustment.AdjustmentType;
                    row.AdjustmentStatus = (AdjustmentStatus)a.Adjustment.AdjustmentStatus;
                    row.InventoryPrintDescription = a.Inventory.PrintDescription;
                    row.InventoryGlId = a.Inventory.GeneralLedgerIdCode;
                    row.Price = line.Item.Price;
                    row.PriceUnitOfMeasure = line.Item.UnitOfMeasure;
                    row.ExtendedAmount = line.Item.ExtendedAmount;
                    row.TicketNumber = line.Head.TicketNumber;
                    row.YardId = line.Head.YardId;
                    // YardName and Commodity are read from the line's Values by key and cast to
                    // string.
                    row.YardName = (string)line.Values["YardName"];
                    row.CommodityId = line.Item.CommodityId;
                    row.CommodityDescription = (string)line.Values["Commodity"];
                    row.TicketAmount = line.Item.ExtendedAmount;
                    row.TicketWeight = line.Item.NetWeight;
                    // The adjustment's share of the line, in percent: 250 out of a 1000 net line
                    // gives 25. A zero line weight or amount gives 0 instead of dividing by zero;
                    // the cost share works the same way.
                    row.WeightPercentage = line.Item.NetWeight != 0 ? a.Adjustment.NetWeight / line.Item.NetWeight * 100m : 0;
                    row.CostPercentage = line.Item.ExtendedAmount != 0 ? a.Adjustment.Cost / line.Item.ExtendedAmount * 100m : 0;
                    rows.Add(row);
                }
                return new PurchasesByInventoryItemResponse { PurchasesByInventoryItem = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public CustomerEzCashPostcardReportResponse CustomerEzCashPostcardReport(CustomerEzCashPostcardReportRequest request)
        {
            return Run(request, context =>
            {
                // A postcard for each ticket (or each customer) still owed an EZ Cash payment: the unpaid EZ Cash payables closed in the dates.
                var filter = new ReportFilter(request.Parameters);
                // Rows are by ticket unless the YesNo parameter is present and set to no; an
                // absent parameter also means by ticket.
                var byTicket = !filter.Has(ReportParameterControlTypes.YesNo) || filter.Bool(ReportParameterControlTypes.YesNo);
                // A ticket qualifies when any of its EZ Cash payments is not void and is paid
                // below the amount due. Keeping the first line per ticket makes each ticket count
                // once in the sums below.
                var lines = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date)
                    .Where(l => l.Payments.Any(p => p.PaymentMethod == (int)PaymentMethod.EZCash && p.PaidAmount < p.AmountDue && p.PaymentStatus != (int)PaymentStatus.Void))
                    .GroupBy(l => l.Head.Id).Select(g => g.First()).ToList();
                var response = new CustomerEzCashPostcardReportResponse { Success = true };
                // By ticket each group holds one ticket; otherwise tickets are grouped by pay-to
                // customer, or by the ticket's customer when the line has no pay-to.
                foreach (var group in byTicket ? lines.GroupBy(l => l.Head.Id) : lines.GroupBy(l => l.PayTo != null ? l.PayTo.Id : l.Head.CustomerId))
                {
                    var line = group.First();
                    // The row is filled from the first line's pay-to and ticket, then from that
                    // line's Values.
                    var row = ReportSet(ReportRow<CustomerEzCashPostcardReportInformation>(line.PayTo, line.Head), line.Values);
                    // The yard's Name is used, else its YardName, else an empty string when the
                    // line has no yard.
                    row.YardCompany = line.Yard != null ? line.Yard.Name ?? line.Yard.YardName : string.Empty;
                    row.ByTicket = byTicket;
                    // Sums the open remainder of every non-void EZ Cash payment of the group's
                    // tickets: ticket A owing 100 with 40 paid and ticket B owing 50 with nothing
                    // paid give 110 on a customer row.
                    row.AmountDue = group.Sum(l => l.Payments.Where(p => p.PaymentMethod == (int)PaymentMethod.EZCash && p.PaymentStatus != (int)PaymentStatus.Void).Sum(p => p.AmountDue - p.PaidAmount));
                    // The barcode is the first ticket's number, also on a row that groups several
                    // tickets.
                    row.EzCashBarcode = line.Head.TicketNumber.ToString();
                    row.CustomerNumber = line.PayTo != null ? line.PayTo.CustomerNumber : string.Empty;
                    response.Report.Add(row);
                }
                response.Parameters = filter.NamedValues;
                return response;
            });
        }

        public GetWeightOnlyTicketsResponse GetWeightOnlyTickets(GetWeightOnlyTicketsRequest request)
        {
            return Run(request, context =>
            {
                // The lines of the tickets closed for weight only.
                var filter = new ReportFilter(request.Parameters);
                var response = new GetWeightOnlyTicketsResponse { Success = true };
                // Lines come from tickets closed in the dates and are kept only when the ticket is
                // closed for weight only; each kept line is one row.
                response.ReportData = ReportTicketLinesOf(context, filter, ParameterDateFilter.Closed_Date).Where(l => l.Head.TicketStatus == (int)TicketHeaderStatus.ClosedWgtOnly).Select(l =>
                {
                    var row = ReportTicketRow<WeigthOnlyTicketReportInformation>(l);
                    row.LineItemSequenceNumber = l.Item.Sequence;
                    row.HoldDescription = l.Head.Description;
                    return row;
                }).ToList();
                // The date range echoes the filter's start and end.
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                return response;
            });
        }

        public PurchaseAdjustmentsExtendedResponse PurchaseAdjustment(PurchaseAdjustmentsExtendedRequest request)
        {
            return Run(request, context =>
            {
                // The line changes (logs) of tickets in the dates: what each line became, with its shrunk weight and tax.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Logs are bounded here by action time only; the request's other conditions reach
                // them through the ticket lines read next.
                var logs = context.TicketItemLogs.Where(l => l.ActionDateTime >= start && l.ActionDateTime <= end).Select(l => new { Log = l, User = l.User }).ToList();
                var itemIds = logs.Select(l => l.Log.TicketItemId).Distinct().ToList();
                // The lines of the logged items pass through the request filter and are keyed by
                // item id.
                var lines = ReportTicketLinesOf(context, filter, context.TicketItems.Where(i => itemIds.Contains(i.Id))).ToDictionary(l => l.Item.Id);
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                var rows = new List<PurchaseAdjustmentsReportInformation>();
                foreach (var log in logs.OrderBy(l => l.Log.ActionDateTime))
                {
                    ReportTicketLine line;
                    UserDefinedListValue group;
                    // A log whose line the filter did not return is dropped.
                    if (!lines.TryGetValue(log.Log.TicketItemId, out line)) continue;
                    // The row is filled from the line's customer, the ticket and the log, then
                    // from the line's Values.
                    var row = ReportSet(ReportRow<PurchaseAdjustmentsReportInformation>(line.Customer, line.Head, log.Log), line.Values);
                    row.TicketItemLogId = log.Log.Id;
                    row.TicketItemId = log.Log.TicketItemId;
                    row.TicketHeadId = log.Log.TicketHeadId;
                    row.ActionDateTime = log.Log.ActionDateTime;
                    row.PrintDescription = log.Log.PrintDescription;
                    row.Shrink = line.Commodity != null ? line.Commodity.Shrink : 0;
                    // Net weight less the commodity's shrink percent: 1000 with a shrink of 5
                    // gives 950. A line with no commodity has no shrink.
                    row.ShrunkNetWeight = log.Log.NetWeight * (1 - row.Shrink / 100m);
                    // Tax is summed over the line's current taxes, not taken from the log.
                    row.TaxAmount = line.Taxes.Sum(t => t.TaxAmount);
                    // Guid.Empty marks no group and gives an empty group description.
                    row.CommodityGroupId = line.Commodity != null ? line.Commodity.CommodityGroupUdlvId ?? Guid.Empty : Guid.Empty;
                    row.GroupDescription = row.CommodityGroupId != Guid.Empty && codes.TryGetValue(row.CommodityGroupId, out group) ? group.CodeValue : string.Empty;
                    row.AdjustmentUser = ReportPersonNameOf(log.User);
                    row.IsFreight = line.Commodity != null && line.Commodity.IsFreight;
                    rows.Add(row);
                }
                // RecordCount counts every row before ReportPage takes out the requested page.
                return new PurchaseAdjustmentsExtendedResponse { RecordCount = rows.Count, PurchaseAdjustment = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        public ReportShimpentBrokerageProfitabilityResponse ReportShimpentBrokerageProfitability(ReportShimpentBrokerageProfitabilityRequest request)
        {
            return Run(request, context =>
            {
                // Each ticket line bought into a pack that a shipment in the dates sold: what the line cost against what the shipment sold it for.
                var filter = new ReportFilter(request.Parameters);
                var response = new ReportShimpentBrokerageProfitabilityResponse { Success = true };
                // Runs three queries per shipment: its pack adjustments, those packs, and the
                // ticket lines bought into them.
                foreach (var s in ReportShipmentsOf(context, filter))
                {
                    var shipmentItemIds = s.Items.Select(i => i.Item.Id).ToList();
                    // Only adjustments that tie one of this shipment's items to a pack are read,
                    // giving pairs of shipment item and pack.
                    var packIds = context.InventoryAdjustments.Where(a => a.ShipmentItemId.HasValue && shipmentItemIds.Contains(a.ShipmentItemId.Value) && a.PackId.HasValue).Select(a => new { a.ShipmentItemId, PackId = a.PackId.Value }).ToList();
                    var ids = packIds.Select(p => p.PackId).Distinct().ToList();
                    var packs = context.Packs.Where(p => ids.Contains(p.Id)).ToDictionary(p => p.Id);
                    // Every ticket line that bought into one of these packs, read with a filter
                    // built from null rather than the request's.
                    var lines = ReportTicketLinesOf(context, new ReportFilter(null), context.TicketItems.Where(i => i.PackId.HasValue && ids.Contains(i.PackId.Value)));
                    foreach (var line in lines)
                    {
                        var pack = packs[line.Item.PackId.Value];
                        // The shipment item whose adjustment used the pack; one exists because
                        // every pack id came from an adjustment of one of this shipment's items.
                        var item = s.Items.First(i => packIds.Any(p => p.PackId == pack.Id && p.ShipmentItemId == i.Item.Id));
                        // The shipment's values are set first and the line's values after.
                        var row = ReportSet(ReportRow<ReportShimpentBrokerageProfitabilityInformation>(s.Shipment), s.Values);
                        ReportSet(row, line.Values);
                        row.ShipmentId = s.Shipment.Id;
                        // Shipment number and status are given as text.
                        row.ShipmentNumber = s.Shipment.ShipmentNumber.ToString();
                        row.ShipmentStatus = s.Shipment.ShipmentStatus.ToString();
                        row.YardId = s.Shipment.YardId;
                        row.TicketInventoryId = pack.InventoryId;
                        row.TicketInventoryItemDescription = line.Item.PrintDescription;
                        row.ShipmentInventoryId = item.Inventory.Id;
                        row.ShipmentInventoryDescription = item.Inventory.PrintDescription;
                        row.CustomerCompanyName = ReportPersonNameOf(line.Customer);
                        row.IsLoose = false;
                        row.PackId = pack.Id;
                        row.PackNumber = pack.TagNumber.ToString();
                        row.PackGross = pack.GrossWeight; row.PackTare = pack.TareWeight; row.PackNet = pack.NetWeight;
                        row.TicketItemCost = line.Item.ExtendedAmount;
                        row.TicketItemNet = line.Item.NetWeight;
                        row.ShipmentItemPrice = item.Item.Price;
                        // The shipment item's amount shared out by the pack's net weight: an
                        // amount of 2000 for 10000 net, with a pack of 2500 net, gives 500. A zero
                        // item weight gives 0.
                        row.PackSalesPrice = item.Item.TotalNetWeight != 0 ? item.Item.ExtendedAmount * pack.NetWeight / item.Item.TotalNetWeight : 0;
                        // The whole shipment's totals are repeated on each of its rows.
                        row.ShipmentTotalExtendedAmount = s.Items.Sum(i => i.Item.ExtendedAmount);
                        row.ShipmentTotalCost = s.Cost;
                        row.ShipmentItemGross = item.Item.TotalGrossWeight; row.ShipmentItemTare = item.Item.TotalTareWeight; row.ShipmentItemNet = item.Item.TotalNetWeight;
                        row.BillToCustomerId = s.Shipment.BillToId;
                        row.ShipToCustomerId = s.Shipment.ShipToId;
                        row.BillToOrderNumber = s.Shipment.OrderNumber;
                        response.ReportInfo.Add(row);
                    }
                }
                response.DateRange.Add(new ReportExtendedDateInfo { StartDate = filter.Start, EndDate = filter.End });
                return response;
            });
        }

        public AddRemoveCashReportResponse AddRemoveCashReport(AddRemoveCashReportRequest request)
        {
            return Run(request, context =>
            {
                // The request and response carry no members: nothing to read or answer but success.
                return new AddRemoveCashReportResponse { Success = true };
            });
        }

        public EZCashPaymentReportResponse EZCashPaymentReport(EZCashPaymentReportRequest request)
        {
            return Run(request, context =>
            {
                // The EZ Cash payments (cashier receipts) paid in the dates, each with the ticket it paid; voided ones as void amounts.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                var method = (int)PaymentMethod.EZCash;
                // Payables paid by EZ Cash in the dates, loaded with their ticket and cashier
                // receipt, then filtered in memory by the ticket's yard and the pay-to customer
                // and ordered by paid date.
                var items = context.AccountPayableLineItems.Where(a => a.PaymentMethod == method && a.PaidDate >= start && a.PaidDate <= end).Select(a => new { Item = a, Head = a.TicketHead, Cashier = a.AccountsPayableCashier }).ToList()
                    .Where(a => ReportFilter.In(filter.Yards, a.Head.YardId) && ReportFilter.In(filter.Customers, a.Item.PayToId)).OrderBy(a => a.Item.PaidDate).ToList();
                var customerIds = items.Select(a => a.Item.PayToId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToDictionary(c => c.Id);
                var yards = context.Yards.ToDictionary(y => y.Id);
                var rows = items.Select(a => new EZCashPaymentReportInformation
                {
                    PaidDate = a.Item.PaidDate, ReceiptNumber = a.Cashier != null ? a.Cashier.ReceiptNumber : string.Empty, CustomerId = a.Item.PayToId,
                    CustomerName = customers.ContainsKey(a.Item.PayToId) ? ReportPersonNameOf(customers[a.Item.PayToId]) : a.Item.PayToName,
                    EZCashAmount = a.Item.PaymentStatus != (int)PaymentStatus.Void ? a.Item.PaidAmount : 0, VoidAmount = a.Item.PaymentStatus == (int)PaymentStatus.Void ? a.Item.PaidAmount : 0,
                    TicketNumber = a.Head.TicketNumber, YardId = a.Head.YardId, YardName = yards.ContainsKey(a.Head.YardId) ? yards[a.Head.YardId].YardName : string.Empty, AccountPayableAmt = a.Item.AmountDue
                });
                return new EZCashPaymentReportResponse { EZCashPayment = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public UserPositionReportResponse UserPosition(UserPositionReportRequest request)
        {
            return Run(request, context =>
            {
                // Each user's positions and the roles each position gives.
                var filter = new ReportFilter(request.Parameters);
                // All user and position links are read, then filtered by user in memory.
                var links = context.UserAndPositionXLinks.Select(x => new { x.User, x.Position }).ToList().Where(x => ReportFilter.In(filter.Users, x.User.Id)).ToList();
                // All role links are read once and matched to positions in memory.
                var roles = context.RoleAndPositionXLinks.Select(x => new { x.PositionId, x.Role }).ToList();
                var rows = new List<UserPositionReportInformation>();
                foreach (var link in links.OrderBy(l => l.User.UserName).ThenBy(l => l.Position.Name))
                    foreach (var role in roles.Where(r => r.PositionId == link.Position.Id).Select(r => r.Role).DefaultIfEmpty())
                        rows.Add(new UserPositionReportInformation
                        {
                            UserId = link.User.Id, UserName = link.User.UserName, FirstName = link.User.FirstName, LastName = link.User.LastName,
                            PositionId = link.Position.Id, PositionName = link.Position.Name, PositionDescription = link.Position.Description,
                            Role = role != null ? role.Name : string.Empty, RoleDescription = role != null ? role.Description : string.Empty
                        });
                return new UserPositionReportResponse { UserPosition = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public CommodityPriceChangeReportResponse CommodityPriceChangeReport(CommodityPriceChangeReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Logs are read with their commodity, its unit and the user, filtered in memory by
                // commodity, the commodity's yard and the logging user, and ordered by commodity
                // code then entry date.
                var logs = context.CommodityPriceLogs.Where(l => l.EntryDate >= start && l.EntryDate <= end).Select(l => new { Log = l, Commodity = l.Commodity, Unit = l.Commodity.UnitsOfMeasure, User = l.User }).ToList()
                    .Where(l => ReportFilter.In(filter.Commodities, l.Commodity.Id) && ReportFilter.In(filter.Yards, l.Commodity.YardId) && ReportFilter.In(filter.Users, l.Log.UserId)).OrderBy(l => l.Commodity.Code).ThenBy(l => l.Log.EntryDate).ToList();
                var rows = logs.Select(l =>
                {
                    var row = ReportRow<CommodityPriceChangeReportInformation>(l.Log);
                    row.CommodityCode = l.Commodity.Code;
                    row.PrintDescription = l.Commodity.PrintDescription;
                    // CurrentPrice is the commodity's present scale price, shown beside the logged
                    // values.
                    row.CurrentPrice = l.Commodity.ScalePrice;
                    row.CurrentPriceUOM = l.Unit != null ? l.Unit.Code : string.Empty;
                    row.FirstName = l.User != null ? l.User.FirstName : string.Empty;
                    row.LastName = l.User != null ? l.User.LastName : string.Empty;
                    // The price type is stored as an int and shown by its enum name.
                    row.CommodityPriceTypeDescription = ((PriceType)l.Log.CommodityPriceType).ToString();
                    // SortDate is the log's BeginDate, else its EntryDate.
                    row.SortDate = l.Log.BeginDate ?? l.Log.EntryDate;
                    return row;
                });
                return new CommodityPriceChangeReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public TicketsAwaitingApprovalExtendedResponse TicketsAwaitingApprovalReport(TicketsAwaitingApprovalExtendedRequest request)
        {
            return Run(request, context =>
            {
                // The lines of the tickets on an approval list and not yet approved, with their approver.
                var filter = new ReportFilter(request.Parameters);
                // Approval links that have no approval date yet, with the approving user.
                var waiting = context.ApprovalListTicketHeadXLinks.Where(x => x.DateApproved == null).Select(x => new { Link = x, x.User }).ToList();
                var headIds = waiting.Select(w => w.Link.TicketHeadId).Distinct().ToList();
                var rows = new List<TicketsAwaitingApprovalReportInformation>();
                // Lines pass through the request filter, and there is one row per line per pending
                // approval: a ticket with 3 lines on 2 pending approvals gives 6 rows.
                foreach (var line in ReportTicketLinesOf(context, filter, context.TicketItems.Where(i => headIds.Contains(i.TicketHeadId))))
                    foreach (var approval in waiting.Where(w => w.Link.TicketHeadId == line.Head.Id))
                    {
                        var row = ReportTicketRow<TicketsAwaitingApprovalReportInformation>(line);
                        // The approval fields come from the link: its entry date, the approver and
                        // whether the approver was notified.
                        row.EntryDate = approval.Link.EntryDate;
                        row.ApprovingUserId = approval.Link.ApproverId;
                        row.ApprovingUserName = ReportPersonNameOf(approval.User);
                        row.ApproverNotified = approval.Link.ApproverNotified;
                        rows.Add(row);
                    }
                return new TicketsAwaitingApprovalExtendedResponse { RecordCount = rows.Count, ReportData = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        public PurchaseOrderStatusExtendedResponse PurchaseOrderStatusReport(PurchaseOrderStatusExtendedRequest request)
        {
            return Run(request, context =>
            {
                // Each purchase order line made in the dates: ordered and used weight, with the ticket lines that bought against it.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Purchase order lines whose order was created in the dates, filtered in memory by
                // yard, customer and commodity, ordered by order number then line sequence.
                var items = context.PurchaseOrderItems.Where(i => i.PurchaseOrderHead.DateCreated >= start && i.PurchaseOrderHead.DateCreated <= end).Select(i => new { Item = i, Head = i.PurchaseOrderHead, Customer = i.PurchaseOrderHead.Customer, Commodity = i.Commodity }).ToList()
                    .Where(i => ReportFilter.In(filter.Yards, i.Head.YardId) && ReportFilter.In(filter.Customers, i.Head.CustomerId) && ReportFilter.In(filter.Commodities, i.Item.CommodityId)).OrderBy(i => i.Head.OrderNumber).ThenBy(i => i.Item.Sequence).ToList();
                var itemIds = items.Select(i => i.Item.Id).ToList();
                // Ticket lines bought against these order lines, with no date bound of their own.
                var ticketLines = context.TicketItems.Where(t => t.PurchaseOrderItemId.HasValue && itemIds.Contains(t.PurchaseOrderItemId.Value)).Select(t => new { Item = t, Head = t.TicketHead }).ToList();
                var yards = context.Yards.ToDictionary(y => y.Id);
                var rows = items.Select(i =>
                {
                    var row = ReportRow<PurchaseOrderStatusReportInformation>(i.Head, i.Item);
                    row.PurchaseOrderHeadId = i.Head.Id;
                    row.PurchaseOrderItemId = i.Item.Id;
                    // Yard names come from all yards read whole; a yard not found gives an empty
                    // name.
                    row.YardName = yards.ContainsKey(i.Head.YardId) ? yards[i.Head.YardId].YardName : string.Empty;
                    row.CustomerNumber = i.Customer != null ? i.Customer.CustomerNumber : string.Empty;
                    row.CustomerName = ReportPersonNameOf(i.Customer);
                    row.OrderDescription = i.Head.Description;
                    row.CommodityDescription = i.Item.PrintDescription;
                    row.CommodityCode = i.Commodity != null ? i.Commodity.Code : string.Empty;
                    row.POUnitOfMeasureId = i.Item.UnitOfMeasureId;
                    row.POUnitOfMeasure = i.Item.UnitOfMeasure;
                    // One detail for each ticket line bought against this order line.
                    row.DetailInformation = ticketLines.Where(t => t.Item.PurchaseOrderItemId == i.Item.Id).Select(t => new PurchaseOrderStatusDetailInformation
                    {
                        PurchaseOrderItemId = i.Item.Id, TicketHeadId = t.Head.Id, TicketNumber = t.Head.TicketNumber, Sequence = t.Item.Sequence, TicketDate = t.Head.DateCreated,
                        TicketDescription = t.Item.PrintDescription, TicketPrice = t.Item.Price, NetWeight = t.Item.NetWeight, TicketUOM = t.Item.UnitOfMeasure, TicketLineExtendedAmount = t.Item.ExtendedAmount
                    }).ToList();
                    // An order line with no ticket lines still gets one detail marked NoTickets,
                    // so each row has at least one detail.
                    if (row.DetailInformation.Count == 0) row.DetailInformation.Add(new PurchaseOrderStatusDetailInformation { PurchaseOrderItemId = i.Item.Id, NoTickets = true });
                    return row;
                }).ToList();
                return new PurchaseOrderStatusExtendedResponse { RecordCount = rows.Count, ReportData = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }

        public GetEzCashPaymentsResponse GetEzCashPayments(GetEzCashPaymentsRequest request)
        {
            return Run(request, context =>
            {
                // The EZ Cash (kiosk) payments paid in the dates, as the ledger transfer's EZ Cash rows: the receipt's cash
                // fields, its accounting transfer state and currency, and the payables it paid.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                var method = (int)PaymentMethod.EZCash;
                // Cashier receipts paid by EZ Cash in the dates, with their currency, filtered in
                // memory by yard and ordered by paid date; each receipt becomes one row.
                var cashiers = context.AccountsPayableCashiers.Where(c => c.PaymentMethod == method && c.PaidDate >= start && c.PaidDate <= end).Select(c => new { Cashier = c, c.Currency }).ToList()
                    .Where(c => ReportFilter.In(filter.Yards, c.Cashier.YardId)).OrderBy(c => c.Cashier.PaidDate).ToList();
                var ids = cashiers.Select(c => c.Cashier.Id).ToList();
                // Payables paid by these receipts, with their ticket number.
                var items = context.AccountPayableLineItems.Where(a => a.CashierId.HasValue && ids.Contains(a.CashierId.Value)).Select(a => new { Item = a, a.TicketHead.TicketNumber }).ToList();
                var response = new GetEzCashPaymentsResponse { Success = true };
                foreach (var c in cashiers)
                {
                    var cashier = c.Cashier;
                    var paid = items.Where(a => a.Item.CashierId == cashier.Id).ToList();
                    response.ReportInformationList.Add(new GlPurchasesAndPaymentsReportInformation
                    {
                        Category = "FenlaRa EZCash Payments", GlType = (int)GlTransferItemType.EZCash,
                        CashId = cashier.Id, CashPayToCompany = !string.IsNullOrEmpty(cashier.PayToCompany) ? cashier.PayToCompany : cashier.PayToCustomerName, CashAmountPaid = cashier.AmountPaid, CashPaidDate = cashier.PaidDate,
                        CashRemainderPaid = cashier.CashRemainderPaid, RoundAmount = cashier.RoundAmount, PaymentMethodDeduction = cashier.PaymentMethodDeduction,
                        TransferredToAccounting = cashier.TransferredToAccounting, DateTransferredToAccounting = cashier.DateTransferredToAccounting, IsTransferred = cashier.TransferredToAccounting,
                        CurrencyId = cashier.CurrencyId ?? request.DefaultCurrencyId, CurrencyCode = c.Currency != null ? c.Currency.Code : string.Empty,
                        IsPaidInDefaultCurrency = !cashier.CurrencyId.HasValue || cashier.CurrencyId.Value == request.DefaultCurrencyId, ConversionFactorAtPayment = cashier.CurrencyConversionFactor,
                        PayToId = cashier.PayToId, CompanyName = cashier.PayToCompany, PostingDate = cashier.PaidDate, TicketNumber = paid.Select(a => a.TicketNumber).FirstOrDefault(),
                        AccountPayableLineItemInformationList = paid.Select(a => ReportRow<AccountPayableLineItemInformation>(a.Item)).ToList()
                    });
                }
                return response;
            });
        }

        public GLSalesReportResponse GLSalesReport(GLSalesReportRequest request)
        {
            return Run(request, context =>
            {
                // The invoices of the dates as ledger lines: the receivable debited, the sales credited.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Invoices that are not voided and are dated in the range, filtered in memory by
                // yard and customer, ordered by invoice number.
                var invoices = context.InvoiceHeads.Where(i => i.VoidDate == null && i.InvoiceDate >= start && i.InvoiceDate <= end).Select(i => new { Invoice = i, i.Customer }).ToList()
                    .Where(i => ReportFilter.In(filter.Yards, i.Invoice.YardId) && ReportFilter.In(filter.Customers, i.Invoice.CustomerId)).OrderBy(i => i.Invoice.InvoiceNumber).ToList();
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                var invoiceIds = invoices.Select(i => i.Invoice.Id).ToList();
                // Shipment lines of the shipments these invoices billed, looked up by invoice id;
                // an invoice without shipments yields an empty sequence and gets only its debit
                // row.
                var sold = context.ShipmentItems.Where(s => s.ShipmentHead.InvoiceHeadId.HasValue && invoiceIds.Contains(s.ShipmentHead.InvoiceHeadId.Value))
                    .Select(s => new { s.ShipmentHead.InvoiceHeadId, s.Description, s.ExtendedAmount, Inventory = s.ContractItem.Inventory }).ToList().ToLookup(s => s.InvoiceHeadId.Value);
                var rows = new List<GLSalesReportInformation>();
                foreach (var i in invoices)
                {
                    UserDefinedListValue account;
                    // The receivable account is the list value that the customer's ArUdlvId names,
                    // or null when either is missing.
                    var receivable = i.Customer != null && i.Customer.ArUdlvId.HasValue && codes.TryGetValue(i.Customer.ArUdlvId.Value, out account) ? account : null;
                    // One debit row per invoice for its AmountDue, then one credit row per
                    // shipment line for its ExtendedAmount.
                    rows.Add(new GLSalesReportInformation
                    {
                        TransactionType = "Invoice", InvoiceId = i.Invoice.Id, InvoiceNumber = i.Invoice.InvoiceNumber, InvoiceDate = i.Invoice.InvoiceDate, Company = ReportPersonNameOf(i.Customer),
                        ItemDescription = "Accounts receivable", GLAccountId = receivable != null ? receivable.Id : null, GLAccountNumber = receivable != null ? receivable.CodeValue : string.Empty,
                        GLAccountDescription = receivable != null ? receivable.ReportDescription : string.Empty, DebitAmount = i.Invoice.AmountDue
                    });
                    foreach (var item in sold[i.Invoice.Id])
                    {
                        // The sales account is the list value that the inventory's
                        // GlSalesThirdPartyUdlvId names; without it the row falls back to the
                        // inventory's GeneralLedgerIdCode and an empty description. The item text
                        // prefers the shipment line's Description over the inventory's.
                        var sales = item.Inventory.GlSalesThirdPartyUdlvId.HasValue && codes.TryGetValue(item.Inventory.GlSalesThirdPartyUdlvId.Value, out account) ? account : null;
                        rows.Add(new GLSalesReportInformation
                        {
                            TransactionType = "Sale", InvoiceId = i.Invoice.Id, InvoiceNumber = i.Invoice.InvoiceNumber, InvoiceDate = i.Invoice.InvoiceDate, Company = ReportPersonNameOf(i.Customer),
                            ItemDescription = item.Description ?? item.Inventory.PrintDescription, GLAccountId = sales != null ? sales.Id : null, GLAccountNumber = sales != null ? sales.CodeValue : item.Inventory.GeneralLedgerIdCode,
                            GLAccountDescription = sales != null ? sales.ReportDescription : string.Empty, CreditAmount = item.ExtendedAmount
                        });
                    }
                }
                return new GLSalesReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public WeightVariancesByMillReportResponse WeightVariancesByMillReport(WeightVariancesByMillReportRequest request)
        {
            return Run(request, context =>
            {
                // Each shipment line of the dates: the weight shipped against the weight the mill found.
                var filter = new ReportFilter(request.Parameters);
                var rows = new List<WeightVariancesByMillReportInformation>();
                foreach (var s in ReportShipmentsOf(context, filter))
                    foreach (var item in s.Items.Where(i => ReportFilter.In(filter.Inventories, i.Inventory.Id)))
                    {
                        var row = ReportSet(ReportRow<WeightVariancesByMillReportInformation>(s.Shipment), s.Values);
                        row.ShipmentHeadId = s.Shipment.Id;
                        // The ship-to number is read only when the shipment's Values hold that
                        // key.
                        row.ShipToCustomerNumber = s.Values.ContainsKey("ShipToCustomerNumber") ? (string)s.Values["ShipToCustomerNumber"] : string.Empty;
                        row.ShipmentDescription = s.Shipment.Description;
                        row.InventoryId = item.Inventory.Id;
                        row.InventoryCode = item.Inventory.Code;
                        row.PrintDescription = item.Inventory.PrintDescription;
                        // Shipped weight is the line's total net and mill weight the mill's net,
                        // side by side for comparison.
                        row.ShipWeight = item.Item.TotalNetWeight;
                        row.MillWeight = item.Item.MillNetWeight;
                        row.UnitofMeasureId = item.Item.UnitOfMeasureId;
                        row.UnitOfMeasure = item.Item.UnitOfMeasure;
                        rows.Add(row);
                    }
                return new WeightVariancesByMillReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public ContractPositionByMaterialReportResponse ContractPositionByMaterialReport(ContractPositionByMaterialReportRequest request)
        {
            return Run(request, context =>
            {
                // Each open contract line by material: ordered, loaded and shipped weight and the balance left.
                var filter = new ReportFilter(request.Parameters);
                // Open contracts only, neither finished nor voided, filtered in memory by yard and
                // inventory.
                var items = context.ContractItems.Where(i => !i.ContractHead.IsFinished && i.ContractHead.VoidDate == null).Select(i => new { Item = i, Head = i.ContractHead, Inventory = i.Inventory }).ToList()
                    .Where(i => ReportFilter.In(filter.Yards, i.Head.YardId) && ReportFilter.In(filter.Inventories, i.Inventory.Id)).ToList();
                var itemIds = items.Select(i => i.Item.Id).ToList();
                // Every shipment line drawn on these contract lines, shipped or not, with its
                // shipment's ship date and mill ticket.
                var shipped = context.ShipmentItems.Where(s => itemIds.Contains(s.ContractItemId)).Select(s => new { s.Id, s.ContractItemId, s.TotalNetWeight, s.ShipmentItemStatus, s.UnitOfMeasure, s.ShipmentHead.DateShipped, s.ShipmentHead.MillTicket }).ToList();
                // All customers are read whole to find the ship-to and bill-to companies.
                var customers = context.Customers.ToList().ToDictionary(c => c.Id);
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                var yards = context.Yards.ToDictionary(y => y.Id);
                var rows = new List<ContractPositionByMaterialReportInformation>();
                foreach (var i in items.OrderBy(x => x.Inventory.Code).ThenBy(x => x.Head.ContractNumber))
                {
                    var mine = shipped.Where(s => s.ContractItemId == i.Item.Id).ToList();
                    UserDefinedListValue type;
                    var row = ReportRow<ContractPositionByMaterialReportInformation>(i.Head, i.Item);
                    row.MaterialTypeId = i.Inventory.CommodityTypeUdlvId;
                    // The material type is the code value of the inventory's commodity type list
                    // value, empty when not found.
                    row.MaterialType = codes.TryGetValue(i.Inventory.CommodityTypeUdlvId, out type) ? type.CodeValue : string.Empty;
                    row.CommodityTypeUdlvId = i.Inventory.CommodityTypeUdlvId;
                    row.InventoryId = i.Inventory.Id;
                    row.InventoryCode = i.Inventory.Code;
                    row.PrintDescription = i.Inventory.PrintDescription;
                    row.ContractItemId = i.Item.Id;
                    row.ContractId = i.Head.Id;
                    row.ContractDate = i.Head.DateCreated;
                    row.ShipToCompany = customers.ContainsKey(i.Head.ShipToId) ? customers[i.Head.ShipToId].Company : string.Empty;
                    row.BillToCompany = customers.ContainsKey(i.Head.BillToId) ? customers[i.Head.BillToId].Company : string.Empty;
                    row.OrderNumber = i.Head.BillToOrderNumber;
                    row.ContractUnitOfMeasure = i.Head.UnitOfMeasure;
                    row.ContractUMCode = i.Item.UnitOfMeasure;
                    // DefUM and DefUMCode both take the inventory's DefaultUom.
                    row.DefUM = i.Inventory.DefaultUom;
                    row.DefUMCode = i.Inventory.DefaultUom;
                    // Loaded counts every shipment line, shipped only those with a ship date, and
                    // the balance is ordered less shipped: ordered 40000, loaded 30000 of which
                    // 25000 shipped, gives a balance of 15000.
                    row.NetLoaded = mine.Sum(s => s.TotalNetWeight);
                    row.NetShipped = mine.Where(s => s.DateShipped.HasValue).Sum(s => s.TotalNetWeight);
                    row.ContractBalance = i.Item.OrderWeight - row.NetShipped;
                    // Descending order puts lines without a ship date last, so the latest shipped
                    // line is taken; an unshipped line is used only when none has shipped.
                    var last = mine.OrderByDescending(s => s.DateShipped).FirstOrDefault();
                    // A contract line with no shipment lines leaves these fields unset.
                    if (last != null) { row.ShipmentItemId = last.Id; row.DateShipped = last.DateShipped; row.MillTicket = last.MillTicket; row.ShipmentItemStatus = last.ShipmentItemStatus; row.ShipmentUMCode = last.UnitOfMeasure; }
                    row.YardName = yards.ContainsKey(i.Head.YardId) ? yards[i.Head.YardId].YardName : string.Empty;
                    rows.Add(row);
                }
                return new ContractPositionByMaterialReportResponse { ReportData = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public LocalComputerScaleLogReportResponse LocalComputerScaleLogReport(LocalComputerScaleLogReportRequest request)
        {
            return Run(request, context =>
            {
                // The changes logged to the workstations' scale settings in the dates.
                var filter = new ReportFilter(request.Parameters);
                var start = filter.Start;
                var end = filter.End;
                // Logs in the dates with their user and unit, filtered in memory by user, ordered
                // by scale name then entry date.
                var logs = context.LocalComputerScaleLogs.Where(l => l.EntryDate >= start && l.EntryDate <= end).Select(l => new { Log = l, User = l.User, Unit = l.UnitsOfMeasure }).ToList()
                    .Where(l => ReportFilter.In(filter.Users, l.Log.UserId)).OrderBy(l => l.Log.ScaleName).ThenBy(l => l.Log.EntryDate).ToList();
                // All scale makes are read once and matched to each row by id.
                var makes = context.ScaleMakes.ToList();
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                var rows = logs.Select(l =>
                {
                    var row = ReportRow<LocalComputerScaleLogReportInformation>(l.Log);
                    var make = makes.FirstOrDefault(m => m.Id == l.Log.ScaleMakeId);
                    UserDefinedListValue code;
                    row.ScaleMakeType = make != null ? make.MakeType : string.Empty;
                    row.UnitOfMeasure = l.Unit != null ? l.Unit.Code : string.Empty;
                    // The manual entry settings are list value ids; each shows its code value, or
                    // an empty string when unset or not found.
                    row.GrossWeightManualEntry = l.Log.ManualGrossWeightId.HasValue && codes.TryGetValue(l.Log.ManualGrossWeightId.Value, out code) ? code.CodeValue : string.Empty;
                    row.TareWeightManualEntry = l.Log.ManualTareWeightId.HasValue && codes.TryGetValue(l.Log.ManualTareWeightId.Value, out code) ? code.CodeValue : string.Empty;
                    row.UserFirst = l.User != null ? l.User.FirstName : string.Empty;
                    row.UserLast = l.User != null ? l.User.LastName : string.Empty;
                    return row;
                });
                return new LocalComputerScaleLogReportResponse { LocalComputerScaleReport = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public TicketStatusExtendedResponse TicketStatusReport(TicketStatusExtendedRequest request)
        {
            return Run(request, context =>
            {
                // The lines of the tickets made in the dates with their status and what is paid and owed on them.
                var filter = new ReportFilter(request.Parameters);
                // Each line of the tickets created in the dates becomes a row.
                var rows = ReportTicketLinesOf(context, filter, ParameterDateFilter.Ticket_Date).Select(l => ReportTicketRow<TicketStatusReportInformation>(l)).ToList();
                // Yard totals count each ticket once, through its first row. Ticket A with 3
                // lines, paid 100 of 150, and ticket B, paid 0 of 80, give 100 paid and a balance
                // of 130, not A's amounts three times.
                foreach (var group in rows.GroupBy(r => r.YardId))
                {
                    var tickets = group.GroupBy(r => r.TicketHeadId).Select(g => g.First()).ToList();
                    decimal yardPaid = tickets.Sum(t => t.PaidAmount), yardBalance = tickets.Sum(t => t.AmountDue - t.PaidAmount);
                    foreach (var row in group)
                    {
                        // Every line row of the yard gets the same totals; they are set before
                        // paging, so a page shows totals for the whole yard.
                        row.YardPaidTotal = yardPaid;
                        row.YardBalanceTotal = yardBalance;
                    }
                }
                // RecordCount counts line rows, not tickets.
                return new TicketStatusExtendedResponse { RecordCount = rows.Count, TicketStatus = ReportInformationOf(ReportPage(rows, request.CurrentPage, request.Take, request.GetRecordCount), filter.Parameters), Success = true };
            });
        }
        #endregion
    }
}
