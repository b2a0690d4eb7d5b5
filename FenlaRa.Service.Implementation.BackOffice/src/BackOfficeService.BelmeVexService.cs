/*
 * Gathers paid, non-void tickets of a yard into transactions with their items, vehicle and
 * customer data, and keeps logs of the transfers of those transactions.
 * GetBelmeVexServiceTransactions selects tickets through the cashier receipts that paid them,
 * filtered by a receipt list, a ticket range, a date range or a receipt range. Save and update
 * both funnel into BelmeVexWriteLog, which upserts the log row and its items. The log read methods
 * then report item counts and error status per log, and the customer behind each logged ticket.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region BelmeVexService
        public GetBelmeVexServiceTransactionsResponse GetBelmeVexServiceTransactions(GetBelmeVexServiceTransactionsRequest request)
        {
            return Run(request, context =>
            {
                // TicketStatus is compared as an int, so the Void enum value is converted once
                // outside the query.
                var voided = (int)TicketHeaderStatus.Void;
                // A ticket appears once for every non-voided payable line joined to a cashier
                // receipt. Duplicates are collapsed later, one per ticket.
                var query = from cashier in context.AccountsPayableCashiers
                            join line in context.AccountPayableLineItems on cashier.Id equals line.CashierId
                            join head in context.TicketHeads on line.TicketHeadId equals head.Id
                            where head.YardId == request.YardId && head.TicketStatus != voided && line.VoidDate == null
                            select new { cashier.ReceiptNumber, cashier.PaidDate, head };
                var receipts = request.ReceiptNumbers ?? new List<string>();
                // A non-empty receipt list, together with the bypass flag, replaces FilterType
                // entirely.
                if (request.BypassFilterWithReceiptList && receipts.Count > 0) query = query.Where(r => receipts.Contains(r.ReceiptNumber));
                else switch (request.FilterType)
                {
                    case BelmeVexServiceFilter.Ticket_Number:
                        // The ticket number range includes both ends.
                        query = query.Where(r => r.head.TicketNumber >= request.StartTicketNumber && r.head.TicketNumber <= request.EndTicketNumber);
                        break;
                    case BelmeVexServiceFilter.Date:
                        // Whole days are used at both ends. A start on day D at 14:00 and an end
                        // on day E at 09:00 select payments from midnight of D up to, but not
                        // including, midnight after E.
                        var end = request.EndDate.Date.AddDays(1);
                        query = query.Where(r => r.PaidDate >= request.StartDate.Date && r.PaidDate < end);
                        break;
                }
                var rows = query.ToList();
                // The receipt range is applied in memory because ReceiptNumber is a string that
                // has to be parsed. With a range of 1000–1010, "1005" is kept, while "999" and any
                // non-numeric receipt are dropped.
                if (!(request.BypassFilterWithReceiptList && receipts.Count > 0) && request.FilterType == BelmeVexServiceFilter.Receipt_Number)
                    rows = rows.Where(r =>
                    {
                        long number;
                        return long.TryParse(r.ReceiptNumber, out number) && number >= request.StartReceiptNumber && number <= request.EndReceiptNumber;
                    }).ToList();
                var response = new GetBelmeVexServiceTransactionsResponse { Success = true };
                // Each ticket gets one transaction, in ticket-number order. When a ticket was paid
                // on several receipts, the receipt number comes from the first row of its group.
                foreach (var ticket in rows.GroupBy(r => r.head.Id).Select(g => g.First()).OrderBy(r => r.head.TicketNumber))
                {
                    var head = ticket.head;
                    var transaction = new BelmeVexServiceTransactionInformation { TicketId = head.Id, TicketNumber = head.TicketNumber, DateClosed = head.DateClosed, ReceiptNumber = ticket.ReceiptNumber };
                    // Left joins keep items that have no commodity or no commodity type. In those
                    // cases Type is null and ItemType becomes an empty string. This runs as a
                    // separate query for each ticket.
                    var items = (from item in context.TicketItems
                                 where item.TicketHeadId == head.Id
                                 join commodity in context.Commodities on item.CommodityId equals commodity.Id into commodities
                                 from commodity in commodities.DefaultIfEmpty()
                                 join type in context.UserDefinedListValues on commodity.CommodityTypeUdlvId equals type.Id into types
                                 from type in types.DefaultIfEmpty()
                                 orderby item.Sequence
                                 select new { item, Type = type.CodeValue }).ToList();
                    foreach (var row in items)
                        transaction.Items.Add(new BelmeVexServiceTransactionItemInformation
                        {
                            TicketLineItemSequenceNumber = row.item.Sequence, CommodityPrintDescription = row.item.PrintDescription, ItemType = row.Type ?? string.Empty,
                            UnitOfMeasure = row.item.UnitOfMeasure, Quantity = row.item.Quantity, NetWeight = row.item.NetWeight
                        });
                    transaction.VehicleInfo.TransportUdlvId = head.TransportUdlvId;
                    transaction.VehicleInfo.LicensePlateNumber = head.VehiclePlate;
                    transaction.VehicleInfo.LicensePlateIssueState = head.VehicleState;
                    var customer = context.Customers.FirstOrDefault(c => c.Id == head.CustomerId);
                    // Without a matching customer, CustomerInfo stays as constructed.
                    if (customer != null)
                    {
                        Mapper.Map(customer, transaction.CustomerInfo);
                        transaction.CustomerInfo.CustomerId = customer.Id;
                        transaction.CustomerInfo.IdIssueState = customer.IdState;
                        // Only images that have a FullImage count. The most recently created one
                        // is used, or null if there is none.
                        transaction.CustomerInfo.IdImage = context.IdentificationImages.Where(i => i.CustomerId == customer.Id && i.FullImage != null).OrderByDescending(i => i.DateCreated).Select(i => i.FullImage).FirstOrDefault();
                    }
                    response.Transactions.Add(transaction);
                }
                return response;
            });
        }

        public GetBelmeVexServiceLogsResponse GetBelmeVexServiceLogs(GetBelmeVexServiceLogsRequest request)
        {
            return Run(request, context =>
            {
                // Only logs whose service belongs to the requested yard are returned, newest
                // transfer first.
                var logs = (from log in context.BelmeVexServiceLogs
                            join service in context.BelmeVexServices on log.BelmeVexServiceId equals service.Id
                            where service.YardId == request.YardId
                            orderby log.TransferDate descending
                            select log).ToList();
                var logIds = logs.Select(l => l.Id).ToList();
                // Item totals for all the listed logs come from one grouped query. Passed counts
                // the items without errors.
                var counts = context.BelmeVexServiceLogItems.Where(i => logIds.Contains(i.BelmeVexServiceLogId)).GroupBy(i => i.BelmeVexServiceLogId)
                    .Select(g => new { LogId = g.Key, Items = g.Count(), Passed = g.Count(i => !i.HasErrors) }).ToList();
                var response = new GetBelmeVexServiceLogsResponse { Success = true };
                foreach (var log in logs)
                {
                    var item = new BelmeVexServiceLogInformation();
                    Mapper.Map(log, item);
                    // The filter is stored as an int and is turned back into the enum here.
                    item.BelmeVexServiceFilter = (BelmeVexServiceFilter)log.BelmeVexServiceFilter;
                    var count = counts.FirstOrDefault(c => c.LogId == log.Id);
                    item.ItemCount = count == null ? 0 : count.Items;
                    item.PassedCount = count == null ? 0 : count.Passed;
                    // A log with 5 items and 4 passed shows HasErrors. A log with no items gets 0
                    // of 0 and does not.
                    item.HasErrors = item.PassedCount < item.ItemCount;
                    response.Logs.Add(item);
                }
                return response;
            });
        }

        public GetBelmeVexServiceLogItemsResponse GetBelmeVexServiceLogItems(GetBelmeVexServiceLogItemsRequest request)
        {
            return Run(request, context =>
            {
                // Items are matched to tickets by ticket number rather than by id, through left
                // joins. An item with no matching ticket still appears, just without ticket or
                // customer data.
                var rows = (from item in context.BelmeVexServiceLogItems
                            where item.BelmeVexServiceLogId == request.LogId
                            join head in context.TicketHeads on item.TicketNumber equals head.TicketNumber into heads
                            from head in heads.DefaultIfEmpty()
                            join customer in context.Customers on head.CustomerId equals customer.Id into customers
                            from customer in customers.DefaultIfEmpty()
                            orderby item.TicketNumber
                            select new { item, head, customer }).ToList();
                var response = new GetBelmeVexServiceLogItemsResponse { Success = true };
                // If several ticket heads share a ticket number, an item comes back once for each.
                // Grouping by item Id keeps only the first row, and its head and customer are the
                // ones reported.
                foreach (var row in rows.GroupBy(r => r.item.Id).Select(g => g.First()))
                {
                    var info = new BelmeVexServiceLogItemInformation();
                    Mapper.Map(row.item, info);
                    if (row.head != null) info.TicketHeadId = row.head.Id;
                    if (row.customer != null)
                    {
                        info.CustomerId = row.customer.Id;
                        info.Company = row.customer.Company;
                        info.FirstName = row.customer.FirstName;
                        info.LastName = row.customer.LastName;
                    }
                    response.LogItems.Add(info);
                }
                return response;
            });
        }

        public SaveBelmeVexServiceLogResponse SaveBelmeVexServiceLog(SaveBelmeVexServiceLogRequest request)
        {
            return Run(request, context =>
            {
                // A log can be saved only against an existing service.
                if (!context.BelmeVexServices.Any(s => s.Id == request.Log.BelmeVexServiceId)) return new SaveBelmeVexServiceLogResponse { FailureInformation = "Service not found" };
                // The id is set before writing because Map copies it onto the new row, and the
                // items take their BelmeVexServiceLogId from it.
                if (request.Log.Id == Guid.Empty) request.Log.Id = Guid.NewGuid();
                var log = new BelmeVexServiceLog();
                // Because the row is new, the item lookup in BelmeVexWriteLog finds no stored
                // items for this id. Every sent item is then added unless two of them share an Id
                // or a ticket number.
                context.BelmeVexServiceLogs.Add(log);
                BelmeVexWriteLog(context, log, request.Log, request.LogItems, request);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveBelmeVexServiceLogResponse { Success = true };
            });
        }

        public UpdateBelmeVexServiceLogResponse UpdateBelmeVexServiceLog(UpdateBelmeVexServiceLogRequest request)
        {
            return Run(request, context =>
            {
                // Only an existing log can be updated. Its fields are then overwritten from
                // request.Log.
                var log = context.BelmeVexServiceLogs.FirstOrDefault(l => l.Id == request.Log.Id);
                if (log == null) return new UpdateBelmeVexServiceLogResponse { FailureInformation = "Log not found" };
                BelmeVexWriteLog(context, log, request.Log, request.LogItems, request);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateBelmeVexServiceLogResponse { Success = true };
            });
        }

        /// <summary>Writes the log row and its items: a listed item is added or updated (by Id, else by ticket number).</summary>
        private static void BelmeVexWriteLog(FenlaRaEntities context, BelmeVexServiceLog log, BelmeVexServiceLogInformation info, List<BelmeVexServiceLogItemInformation> items, BaseRequest request)
        {
            Mapper.Map(info, log);
            // The enum is stored as its int value.
            log.BelmeVexServiceFilter = (int)info.BelmeVexServiceFilter;
            // An unset transfer date defaults to the current local time.
            if (log.TransferDate == DateTime.MinValue) log.TransferDate = DateTime.Now;
            // The log's user falls back first to CurrentUserId and then to UserId, and only when
            // the mapped log carries no user.
            if (log.UserId == Guid.Empty) log.UserId = request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId;
            // Stored items that are missing from the sent list are neither removed nor changed.
            var existing = context.BelmeVexServiceLogItems.Where(i => i.BelmeVexServiceLogId == log.Id).ToList();
            foreach (var itemInfo in items)
            {
                // An item that has an Id is matched on that Id. Otherwise, or when nothing
                // matches, it is matched on ticket number, so resending ticket 500 without an Id
                // updates the stored ticket-500 item.
                var item = existing.FirstOrDefault(i => i.Id == itemInfo.Id && itemInfo.Id != Guid.Empty) ?? existing.FirstOrDefault(i => i.TicketNumber == itemInfo.TicketNumber);
                if (item == null)
                {
                    item = new BelmeVexServiceLogItem { Id = itemInfo.Id == Guid.Empty ? Guid.NewGuid() : itemInfo.Id };
                    context.BelmeVexServiceLogItems.Add(item);
                    // Adding the new item to existing means a later entry with the same ticket
                    // number updates it instead of creating a second item.
                    existing.Add(item);
                }
                item.BelmeVexServiceLogId = log.Id;
                item.TicketNumber = itemInfo.TicketNumber;
                item.ReceiptNumber = itemInfo.ReceiptNumber;
                // An unset paid date is replaced with the current local time.
                item.PaidDate = itemInfo.PaidDate == DateTime.MinValue ? DateTime.Now : itemInfo.PaidDate;
                item.HasErrors = itemInfo.HasErrors;
                item.Errors = itemInfo.Errors;
            }
        }
        #endregion
    }
}
