/*
 * Produces the sales scale weight override report. It lists non-void shipments created within the
 * report's range, and in the picked yards, whose stored gross or tare weight differs from what the
 * scale read. Shipments are read first. Their customers, users, yards, contracts and pack lists
 * are then fetched with one query per table by distinct id, and each report row is assembled in
 * memory from those lists. The request parameters are echoed back in the response next to the
 * rows.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ScaleWeightOverride Methods
        public GetSalesScaleWeightOverridesReportResponse OverridesSalesScaleWeight(GetSalesScaleWeightOverridesReportRequest request)
        {
            return Run(request, context =>
            {
                // ReportFilter reads Start, End and Yards from the parameters; a null parameter
                // list is treated as empty.
                var parameters = request.Parameters ?? new List<ReportParameterInformation>();
                var filter = new ReportFilter(parameters);
                var from = filter.Start.Date;
                // The upper bound is exclusive: an End at any time on a day becomes midnight at
                // the start of the next day, so the whole End day is included. The filter's
                // MaxDate value means no upper bound and becomes DateTime.MaxValue instead of
                // being shifted.
                var to = filter.End == ReportFilter.MaxDate ? DateTime.MaxValue : filter.End.Date.AddDays(1);
                var pickedYards = filter.Yards;
                var voided = (int)ShipmentStatus.Void;

                // A sale whose weights differ from what its scale read: the scale weight was overridden.
                var shipments = context.ShipmentHeads.Where(s => s.ShipmentStatus != voided && s.DateCreated >= from && s.DateCreated < to
                                                                 && (s.GrossWeight != s.ScaleGrossWeight || s.TareWeight != s.ScaleTareWeight));
                // An empty yard pick means all yards.
                if (pickedYards.Count > 0) shipments = shipments.Where(s => pickedYards.Contains(s.YardId));
                var rows = shipments.OrderBy(s => s.DateCreated).ToList();

                // Each related table is queried once with Contains over the distinct ids rather
                // than once per shipment. An id with no matching row just finds nothing in the
                // lookups below.
                var customerIds = rows.Select(s => s.ShipToId).Distinct().ToList();
                var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToList();
                var userIds = rows.Select(s => s.CreatedByUserId).Distinct().ToList();
                var users = context.Users.Where(u => userIds.Contains(u.Id)).ToList();
                var yardIds = rows.Select(s => s.YardId).Distinct().ToList();
                var yards = context.Yards.Where(y => yardIds.Contains(y.Id)).ToList();
                var contractIds = rows.Select(s => s.ContractHeadId).Distinct().ToList();
                var contracts = context.ContractHeads.Where(c => contractIds.Contains(c.Id)).ToList();
                // Only shipments that have a pack list contribute ids, since PackListHeadId is
                // nullable.
                var packListIds = rows.Where(s => s.PackListHeadId != null).Select(s => s.PackListHeadId.Value).Distinct().ToList();
                var packLists = context.PackListHeads.Where(p => packListIds.Contains(p.Id)).ToList();

                var response = new GetSalesScaleWeightOverridesReportResponse { Success = true };
                response.ReportItems.ReportParameterCollection = parameters;
                foreach (var shipment in rows)
                {
                    // A missing related row falls back to an empty string, a contract number of 0
                    // or a null pack list number in the row below.
                    var customer = customers.FirstOrDefault(c => c.Id == shipment.ShipToId);
                    var user = users.FirstOrDefault(u => u.Id == shipment.CreatedByUserId);
                    var shipmentYard = yards.FirstOrDefault(y => y.Id == shipment.YardId);
                    var contract = contracts.FirstOrDefault(c => c.Id == shipment.ContractHeadId);
                    var packList = packLists.FirstOrDefault(p => p.Id == shipment.PackListHeadId);
                    // The where clause ensures that at least one of these is true. Source is
                    // "Gross/Tare" when both differ, and otherwise names whichever one does.
                    var grossOverridden = shipment.GrossWeight != shipment.ScaleGrossWeight;
                    var tareOverridden = shipment.TareWeight != shipment.ScaleTareWeight;
                    // ShipmentNumberDisplay prefers the internal shipment number when it is set,
                    // and Status is the ShipmentStatus enum name of the stored int.
                    response.ReportItems.Collection.Add(new SalesScaleWeightOverridesReportInformation
                    {
                        ShipmentHeadId = shipment.Id,
                        Company = customer != null ? customer.Company ?? string.Empty : string.Empty,
                        Name = customer != null ? ((customer.FirstName ?? string.Empty) + " " + (customer.LastName ?? string.Empty)).Trim() : string.Empty,
                        DateCreated = shipment.DateCreated,
                        GrossWeight = shipment.GrossWeight,
                        TareWeight = shipment.TareWeight,
                        ScaleGrossWeight = shipment.ScaleGrossWeight,
                        ScaleTareWeight = shipment.ScaleTareWeight,
                        Operator = user != null ? user.UserName : string.Empty,
                        PrintDescription = shipment.Description ?? string.Empty,
                        Source = grossOverridden && tareOverridden ? "Gross/Tare" : grossOverridden ? "Gross" : "Tare",
                        ShipmentNumber = shipment.ShipmentNumber,
                        ShipmentNumberDisplay = string.IsNullOrEmpty(shipment.InternalShipmentNumber) ? shipment.ShipmentNumber.ToString() : shipment.InternalShipmentNumber,
                        ContractNumber = contract != null ? contract.ContractNumber : 0,
                        PackListNumber = packList != null ? packList.PackListNumber : null,
                        BookingNumber = shipment.BookingNumber ?? string.Empty,
                        ShipmentStatus = shipment.ShipmentStatus,
                        Status = ((ShipmentStatus)shipment.ShipmentStatus).ToString(),
                        YardId = shipment.YardId,
                        YardName = shipmentYard != null ? shipmentYard.Name : string.Empty
                    });
                }
                return response;
            });
        }
        #endregion
    }
}
