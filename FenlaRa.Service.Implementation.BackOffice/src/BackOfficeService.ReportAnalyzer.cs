/*
 * Builds the back-office report data sets (customers, commodities, price lists and held tickets)
 * and maintains the stored report definitions with their parameters, options and tags. Every
 * public method hands its work to Run, which supplies the entity context, and returns a response
 * whose Success is set only on the path that completes. Read methods load rows, map each entity
 * with ReportRow and fill the remaining columns by hand, often through dictionaries loaded once
 * per call to avoid one lookup query per row. Write methods call SaveChanges only when BypassSave
 * is not set; otherwise their changes stay pending in the context. The private helpers at the end
 * are shared by several methods: parameter loading, price calculation and the commodity list.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ReportAnalyzer
        public GetAlphaCustomerReportResponse GetAlphaCustomer(GetAlphaCustomerReportRequest request)
        {
            return Run(request, context =>
            {
                // One row for each live customer, by name (the company, or the person's name without one).
                var filter = new ReportFilter(request.Parameters);
                // The live customers are loaded first, so ReportPersonNameOf runs in memory on
                // each one and the sort by that computed name happens there too.
                var rows = context.Customers.Where(c => !c.IsDeleted).ToList()
                    .Select(c => new AlphaCustomerReportInformation { CustomerNumber = c.CustomerNumber, Company = c.Company, City = c.City, Zip = c.Zip, Name = ReportPersonNameOf(c) }).OrderBy(r => r.Name);
                return new GetAlphaCustomerReportResponse { AlphaCustomer = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public GetPriceListCustomerReportResponse GetPriceListCustomer(GetPriceListCustomerReportRequest request)
        {
            // The query selects only the needed columns of the price list and its customer and
            // sorts by list name, then ranking; the contract objects are built in memory after
            // ToList.
            return Run(request, context =>
            {
                // The customers given a price list, with the list's name and ranking.
                var rows = context.CustomerPriceLists.Select(x => new { x.Ranking, x.PriceList.Name, x.Customer.City, x.Customer.Company, x.Customer.CustomerNumber, x.Customer.Zip }).OrderBy(x => x.Name).ThenBy(x => x.Ranking).ToList()
                    .Select(x => new PriceListCustomerReportInformation { Name = x.Name, City = x.City, Company = x.Company, CustomerNumber = x.CustomerNumber, Zip = x.Zip, Ranking = x.Ranking }).ToList();
                return new GetPriceListCustomerReportResponse { PriceListCustomer = rows, Success = true };
            });
        }

        public GetDuplicateCustomersReportResponse GetDuplicateCustomers(GetDuplicateCustomersReportRequest request)
        {
            return Run(request, context =>
            {
                // The customers that share the values of the fields named in CustomerFilter (first and last name when none is named).
                var fields = (request.CustomerFilter ?? new List<string>()).Select(f => typeof(Customer).GetProperty(f)).Where(p => p != null && p.PropertyType == typeof(string)).ToList();
                // Property lookup is by exact name, and names that match no property or a
                // non-string one are dropped. If none survive, including when the filter is null
                // or empty, first and last name are used.
                if (fields.Count == 0) fields = new[] { "FirstName", "LastName" }.Select(f => typeof(Customer).GetProperty(f)).ToList();
                var customers = context.Customers.Where(c => !c.IsDeleted).ToList();
                var rows = customers.GroupBy(c => string.Join("\u0001", fields.Select(f => ((string)f.GetValue(c, null) ?? string.Empty).Trim().ToUpperInvariant())))
                    .Where(g => g.Count() > 1 && fields.Any(f => !string.IsNullOrWhiteSpace((string)f.GetValue(g.First(), null))))
                    .SelectMany(g => g).Select(c => ReportRow<DuplicateCustomersReportInformation>(c)).OrderBy(r => r.LastName).ThenBy(r => r.FirstName).ToList();
                return new GetDuplicateCustomersReportResponse { DuplicateCustomer = rows, Success = true };
            });
        }

        public GetCustomerBusinessRelationshipReportResponse GetCustomerBusinessRelationshipReport(GetCustomerBusinessRelationshipReportRequest request)
        {
            return Run(request, context =>
            {
                var filter = new ReportFilter(request.Parameters);
                var accountTypes = filter.AccountTypes;
                // All user-defined list values are loaded once and keyed by Id, so each row
                // resolves its account type in memory.
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                // The sort by company, then last name, is done here, and the filtered list below
                // keeps that order.
                var all = context.Customers.Where(c => !c.IsDeleted).OrderBy(c => c.Company).ThenBy(c => c.LastName).ToList();
                // Only customers that ReportFilter.In accepts for both the customer filter and the
                // account-type filter become rows.
                var customers = all.Where(c => ReportFilter.In(filter.Customers, c.Id) && ReportFilter.In(accountTypes, c.AccountUdlvId)).ToList();
                // The pay-to map is built from all live customers, not just the filtered ones, so
                // a pay-to customer outside the filter still resolves.
                var payToNumbers = all.ToDictionary(c => c.Id, c => c.CustomerNumber);
                var rows = customers.Select(c =>
                {
                    var row = ReportRow<CustomerBusinessRelationshipReportInformation>(c);
                    UserDefinedListValue type;
                    int number;
                    row.CustomerName = ((c.FirstName ?? string.Empty) + " " + (c.LastName ?? string.Empty)).Trim();
                    row.Address = string.Join(" ", new[] { c.Address1, c.Address2, c.City, c.State, c.Zip }.Where(s => !string.IsNullOrEmpty(s)));
                    row.PayMethod = c.PaymentMethodId;
                    // Casting the stored number to the PaymentMethod enum gives the member name; a
                    // number with no member prints as the number itself.
                    row.PayMethodName = ((PaymentMethod)c.PaymentMethodId).ToString();
                    row.Payto = c.PayTo;
                    row.AccountTypeId = c.AccountUdlvId;
                    row.AccountType = c.AccountUdlvId.HasValue && codes.TryGetValue(c.AccountUdlvId.Value, out type) ? type.CodeValue : string.Empty;
                    // Only numeric customer numbers are kept: "1042" gives 1042, while "A-7" or a
                    // pay-to id with no live customer gives null.
                    row.PayToCustomerNumber = payToNumbers.ContainsKey(c.PayToId) && int.TryParse(payToNumbers[c.PayToId], out number) ? number : null;
                    row.Status = c.IsDisabled ? "Disabled" : "Active";
                    row.BuyFromType = c.BuyFrom ? "Buy From" : string.Empty;
                    row.SellToType = c.SellTo ? "Sell To" : string.Empty;
                    row.FreightCarrierType = c.FreightCarrier ? "Freight Carrier" : string.Empty;
                    row.PayToType = c.PayTo ? "Pay To" : string.Empty;
                    // Joins only the flag labels that are set, e.g. BuyFrom and PayTo give "Buy
                    // From, Pay To"; with no flags the result is empty.
                    row.CustomerType = string.Join(", ", new[] { row.BuyFromType, row.SellToType, row.FreightCarrierType, row.PayToType }.Where(s => s.Length > 0));
                    return row;
                }).ToList();
                return new GetCustomerBusinessRelationshipReportResponse
                {
                    GetCustomerBusinessRelationshipReport = ReportInformationOf(rows, filter.Parameters),
                    AccountTypeList = rows.Where(r => r.AccountTypeId.HasValue).GroupBy(r => r.AccountTypeId.Value).Select(g => new ReportExtendedGenericIdInformation { Id = g.Key, Description = g.First().AccountType }).ToList(),
                    Success = true
                };
            });
        }

        public GetCommodity01ReportResponse GetCommodity01Report(GetCommodity01ReportRequest request)
        {
            return Run(request, context =>
            {
                var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
                // The unit of measure is projected alongside each enabled commodity so it loads in
                // the same query. The rows are ordered by code before being mapped in memory.
                var rows = context.Commodities.Where(c => !c.IsDisabled).Select(c => new { Commodity = c, Unit = c.UnitsOfMeasure }).OrderBy(c => c.Commodity.Code).ToList().Select(c =>
                {
                    var row = ReportRow<Commodity01ReportInformation>(c.Commodity);
                    UserDefinedListValue value;
                    row.ScaleUnit = c.Unit != null ? c.Unit.Code : string.Empty;
                    // The type id is required here, while the group and government-metal ids below
                    // are optional. Any id not found in the list values gives an empty string.
                    row.CommodityType = codes.TryGetValue(c.Commodity.CommodityTypeUdlvId, out value) ? value.CodeValue : string.Empty;
                    // CodeValue repeats the commodity type for consumers that read it under that
                    // name.
                    row.CodeValue = row.CommodityType;
                    row.ReptGroup = c.Commodity.CommodityGroupUdlvId.HasValue && codes.TryGetValue(c.Commodity.CommodityGroupUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                    row.SpecialGroup = c.Commodity.GovMetalUdlvId.HasValue && codes.TryGetValue(c.Commodity.GovMetalUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                    return row;
                }).ToList();
                return new GetCommodity01ReportResponse { CommodityLineItems = rows, Success = true };
            });
        }

        public CommoditySpecialPriceReportResponse CommoditySpecialPriceReport(CommoditySpecialPriceReportRequest request)
        {
            return Run(request, context =>
            {
                // The price list prices of each commodity with the price they give (the list's operator applied to the scale price).
                var filter = new ReportFilter(request.Parameters);
                // All price list values are loaded with their list, commodity and both units. The
                // yard and commodity filters and the ordering by commodity code, then list name,
                // run in memory afterwards.
                var values = context.PriceListValues.Select(v => new { Value = v, List = v.PriceList, Commodity = v.Commodity, Unit = v.UnitsOfMeasure, ScaleUnit = v.Commodity.UnitsOfMeasure }).ToList()
                    .Where(v => ReportFilter.In(filter.Yards, v.List.YardId) && ReportFilter.In(filter.Commodities, v.Commodity.Id)).OrderBy(v => v.Commodity.Code).ThenBy(v => v.List.Name).ToList();
                var yards = context.Yards.ToDictionary(y => y.Id);
                // The rows stay a lazy sequence and are enumerated when ReportInformationOf reads
                // them.
                var rows = values.Select(v =>
                {
                    var row = ReportRow<CommoditySpecialPriceReportInformation>(v.Commodity, v.Value);
                    row.YardId = v.List.YardId;
                    row.YardName = yards.ContainsKey(v.List.YardId) ? yards[v.List.YardId].YardName : string.Empty;
                    row.CommodityId = v.Commodity.Id;
                    row.ScaleUom = v.ScaleUnit != null ? v.ScaleUnit.Code : string.Empty;
                    row.ListId = v.List.Id;
                    row.ListName = v.List.Name;
                    row.ListDescription = v.List.Description;
                    row.ListType = v.List.IsPopUpPrice ? "Pop Up" : "Price List";
                    row.IsPopUpPrice = v.List.IsPopUpPrice;
                    row.PriceListAmount = v.Value.Amount;
                    row.PriceListUom = v.Unit != null ? v.Unit.Code : string.Empty;
                    // For example, a scale price of 2.00 with operator "%" and amount 90 gives
                    // 1.80; with "+" and 0.25 it gives 2.25.
                    row.CalculatedPrice = ReportAnalyzerPrice(v.Commodity.ScalePrice, v.Value.Operator, v.Value.Amount);
                    return row;
                });
                return new CommoditySpecialPriceReportResponse { CommoditySpecialPrice = ReportInformationOf(rows, filter.Parameters), Success = true };
            });
        }

        public SaveReportDefinitionResponse SaveReportDefinition(SaveReportDefinitionRequest request)
        {
            return Run(request, context =>
            {
                // A report (its layout definition and names), new or replaced by its id or its name.
                if (string.IsNullOrEmpty(request.Name)) return new SaveReportDefinitionResponse { FailureInformation = "The report needs a name" };
                // A given id takes precedence over the name. If the id matches nothing, no name
                // lookup happens and a new report is created below with that same id.
                var report = request.ReportId != Guid.Empty ? context.Reports.FirstOrDefault(r => r.Id == request.ReportId) : context.Reports.FirstOrDefault(r => r.Name == request.Name);
                if (report == null)
                {
                    // A new report keeps the requested id when one was sent; otherwise it gets a
                    // fresh Guid.
                    report = new Report { Id = request.ReportId != Guid.Empty ? request.ReportId : Guid.NewGuid() };
                    context.Reports.Add(report);
                }
                report.Name = request.Name;
                report.Description = request.Description;
                report.Definition = request.Definition;
                report.TypeName = request.TypeName;
                report.UserCreated = request.UserCreated;
                report.FormType = request.FormType.HasValue ? (int)request.FormType.Value : null;
                // An empty Guid is stored as no parameters rather than as the empty value.
                report.Parameters = request.Parameters != Guid.Empty ? request.Parameters : null;
                // An unset LastUpdated (DateTime.MinValue, the default) is replaced with the
                // current local time.
                report.LastUpdate = request.LastUpdated != DateTime.MinValue ? request.LastUpdated : DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveReportDefinitionResponse { Id = report.Id, Success = true };
            });
        }

        public RenameReportResponse RenameReport(RenameReportRequest request)
        {
            return Run(request, context =>
            {
                var report = context.Reports.FirstOrDefault(r => r.Id == request.ReportId);
                if (report == null) return new RenameReportResponse { FailureInformation = "Report not found" };
                if (string.IsNullOrEmpty(request.Name)) return new RenameReportResponse { FailureInformation = "The report needs a name" };
                // Checks run in order (report exists, name present, name unused by any other
                // report), so a missing report is reported before a bad name.
                if (context.Reports.Any(r => r.Id != request.ReportId && r.Name == request.Name)) return new RenameReportResponse { FailureInformation = "A report named " + request.Name + " already exists" };
                report.Name = request.Name;
                report.Description = request.Description;
                // Unlike SaveReportDefinition, FormType is written unconditionally here.
                report.FormType = (int)request.FormType;
                report.LastUpdate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new RenameReportResponse { Success = true };
            });
        }

        public GetIxnoliaTestReportResponse GetIxnoliaTestReport(GetIxnoliaTestReportRequest request)
        {
            return Run(request, context =>
            {
                // Enabled commodities are sorted by code and mapped entirely by ReportRow, with no
                // extra columns.
                var rows = context.Commodities.Where(c => !c.IsDisabled).OrderBy(c => c.Code).ToList().Select(c => ReportRow<IxnoliaTestReportInformation>(c)).ToList();
                return new GetIxnoliaTestReportResponse { IxnoliaTest = rows, Success = true };
            });
        }

        public GetReportParameterResponse GetReportParameters(GetReportParameterRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetReportParameterResponse { ReportParameters = ReportAnalyzerParametersOf(context, context.ReportParameters.Where(p => p.ReportId == request.ReportId)), Success = true };
                if (request.IncludeReportTag)
                    response.ReportTag = string.Join(", ", context.ReportAndReportTagUdlvXLinks.Where(x => x.ReportId == request.ReportId).Select(x => x.UserDefinedListValue.CodeValue).ToList());
                return response;
            });
        }

        public GetReportParameterResponse GetReportParametersByParameterId(GetReportParameterRequest request)
        {
            return Run(request, context =>
            {
                var parameters = ReportAnalyzerParametersOf(context, context.ReportParameters.Where(p => p.Id == request.ParameterId));
                // An empty result is the only failure case; a match yields a one-element list
                // built by the same helper that GetReportParameters uses.
                if (parameters.Count == 0) return new GetReportParameterResponse { FailureInformation = "Report parameter not found" };
                return new GetReportParameterResponse { ReportParameters = parameters, Success = true };
            });
        }

        public GetPurchasingHeldTicketsReportResponse GetPurchasingHeldTicketsReport(GetPurchasingHeldTicketsReportRequest request)
        {
            return Run(request, context =>
            {
                // The request carries no members: every line of the tickets on hold.
                var lines = ReportTicketLinesOf(context, new ReportFilter(null), context.TicketItems.Where(i => i.TicketHead.TicketStatus == (int)TicketHeaderStatus.Hold));
                var rows = lines.Select(l =>
                {
                    var row = ReportTicketRow<PurchasingHeldTicketsReportInformation>(l);
                    row.Description = l.Head.Description;
                    // Names come from the linked customer when there is one; otherwise they come
                    // from the names stored on the ticket head.
                    row.FirstName = l.Customer != null ? l.Customer.FirstName : l.Head.FirstName;
                    row.LastName = l.Customer != null ? l.Customer.LastName : l.Head.LastName;
                    return row;
                }).ToList();
                return new GetPurchasingHeldTicketsReportResponse { PurchasingHeldTickets = rows, Success = true };
            });
        }

        public SaveReportParameterResponse SaveReportParameterAndParameterOptions(SaveReportParameterRequest request)
        {
            return Run(request, context =>
            {
                // One parameter with all its options: the options it no longer lists are removed.
                var information = request.ReportParameterToSave;
                // Checks run in order: something to save with a report id, a parameter name, then
                // an existing report.
                if (information == null || information.ReportId == Guid.Empty) return new SaveReportParameterResponse { FailureInformation = "No report parameter to save" };
                if (string.IsNullOrEmpty(information.ParameterName)) return new SaveReportParameterResponse { FailureInformation = "The parameter needs a name" };
                if (!context.Reports.Any(r => r.Id == information.ReportId)) return new SaveReportParameterResponse { FailureInformation = "Report not found" };
                var parameter = information.Id != Guid.Empty ? context.ReportParameters.FirstOrDefault(p => p.Id == information.Id) : null;
                if (parameter == null)
                {
                    parameter = new ReportParameter { Id = information.Id != Guid.Empty ? information.Id : Guid.NewGuid() };
                    var reportId = information.ReportId;
                    // The cast to int? makes Max return null for a report with no parameters, so
                    // the first one gets 1. For existing sequences 1, 2 and 5 a new parameter gets
                    // 6.
                    parameter.Sequence = information.Sequence > 0 ? information.Sequence : context.ReportParameters.Where(p => p.ReportId == reportId).Select(p => (int?)p.Sequence).Max().GetValueOrDefault() + 1;
                    context.ReportParameters.Add(parameter);
                }
                else if (information.Sequence > 0) parameter.Sequence = information.Sequence;
                parameter.ReportId = information.ReportId;
                parameter.ParameterName = information.ParameterName;
                // Caption is never stored as null, while Caption2 and Caption3 are stored as sent;
                // ReportAnalyzerParametersOf turns their nulls into empty strings on reading.
                parameter.Caption = information.Caption ?? string.Empty;
                parameter.Caption2 = information.Caption2;
                parameter.Caption3 = information.Caption3;
                parameter.ParameterType = (int)information.ParameterType;
                parameter.DefaultValue = information.DefaultValue;
                parameter.IsOptional = information.IsOptional;
                parameter.IsFilter = information.IsFilter;
                // Ids are copied into locals so the LINQ queries below capture plain values.
                var parameterId = parameter.Id;
                var options = information.ReportParameterOptions ?? new List<ReportParameterOptionInformation>();
                var keep = options.Select(o => o.Id).Where(id => id != Guid.Empty).ToList();
                // Existing options of this parameter whose ids are not among the sent non-empty
                // ids are deleted. With no options sent, every option of the parameter goes.
                foreach (var stale in context.ReportParameterOptions.Where(o => o.ReportParameterId == parameterId && !keep.Contains(o.Id)).ToList()) context.ReportParameterOptions.Remove(stale);
                foreach (var option in options)
                {
                    var optionId = option.Id;
                    // A sent id that matches no row creates a new option with that id. A row found
                    // by id is moved to this parameter even if it belonged to another.
                    var row = optionId != Guid.Empty ? context.ReportParameterOptions.FirstOrDefault(o => o.Id == optionId) : null;
                    if (row == null)
                    {
                        row = new ReportParameterOption { Id = optionId != Guid.Empty ? optionId : Guid.NewGuid() };
                        context.ReportParameterOptions.Add(row);
                    }
                    row.ReportParameterId = parameterId;
                    row.Value = option.Value ?? string.Empty;
                    row.Sequence = option.Sequence;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveReportParameterResponse { Success = true };
            });
        }

        public SaveReportParameterResponse SaveReportParameterSequence(SaveReportParameterRequest request)
        {
            return Run(request, context =>
            {
                // The new order of a report's parameters (the Sequence each carries).
                foreach (var information in request.ReportParameterSequence ?? new List<ReportParameterInformation>())
                {
                    var id = information.Id;
                    var parameter = context.ReportParameters.FirstOrDefault(p => p.Id == id);
                    // The first unknown id ends the call with a failure before SaveChanges, so
                    // this call saves none of the sequences, including those already changed in
                    // the loop.
                    if (parameter == null) return new SaveReportParameterResponse { FailureInformation = "Report parameter " + information.ParameterName + " not found" };
                    parameter.Sequence = information.Sequence;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveReportParameterResponse { Success = true };
            });
        }

        public DeleteReportResponse DeleteReport(DeleteReportRequest request)
        {
            return Run(request, context =>
            {
                // A report with its parameters, their options, its tags, roles and entity links and the templates saved for it.
                var report = context.Reports.FirstOrDefault(r => r.Id == request.ReportId);
                if (report == null) return new DeleteReportResponse { FailureInformation = "Report not found" };
                var reportId = report.Id;
                // Parameter ids (and template ids below) are gathered before their rows are
                // removed, so the options and email links that hang off them can still be found.
                var parameterIds = context.ReportParameters.Where(p => p.ReportId == reportId).Select(p => p.Id).ToList();
                context.ReportParameterOptions.RemoveRange(context.ReportParameterOptions.Where(o => parameterIds.Contains(o.ReportParameterId)));
                context.ReportParameters.RemoveRange(context.ReportParameters.Where(p => p.ReportId == reportId));
                context.ReportAndReportTagUdlvXLinks.RemoveRange(context.ReportAndReportTagUdlvXLinks.Where(x => x.ReportId == reportId));
                context.ReportToRoleXLinks.RemoveRange(context.ReportToRoleXLinks.Where(x => x.ReportId == reportId));
                context.ReportToEntityXLinks.RemoveRange(context.ReportToEntityXLinks.Where(x => x.ReportId == reportId));
                var templateIds = context.ReportTemplates.Where(t => t.ReferenceId == reportId).Select(t => t.Id).ToList();
                context.BatchReportEmailReportTemplateXLinks.RemoveRange(context.BatchReportEmailReportTemplateXLinks.Where(x => templateIds.Contains(x.ReportTemplateId)));
                context.ReportTemplates.RemoveRange(context.ReportTemplates.Where(t => t.ReferenceId == reportId));
                // The report row itself is removed last, after everything that refers to it.
                context.Reports.Remove(report);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteReportResponse { Success = true };
            });
        }

        public DeleteReportParameterResponse DeleteReportParameter(DeleteReportParameterRequest request)
        {
            return Run(request, context =>
            {
                var parameter = context.ReportParameters.FirstOrDefault(p => p.Id == request.ReportParameterId);
                if (parameter == null) return new DeleteReportParameterResponse { FailureInformation = "Report parameter not found" };
                var parameterId = parameter.Id;
                context.ReportParameterOptions.RemoveRange(context.ReportParameterOptions.Where(o => o.ReportParameterId == parameterId));
                // The remaining parameters keep their sequences, so a gap may be left in the
                // order.
                context.ReportParameters.Remove(parameter);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteReportParameterResponse { Success = true };
            });
        }

        public GetCommodityReportResponse GetCommodityReport(GetCommodityReportRequest request)
        {
            // Lists all commodities that pass the filter; GetCommodityTaxableReportData is the
            // same list limited to taxable commodities.
            return Run(request, context => new GetCommodityReportResponse { CommodityLineItems = ReportAnalyzerCommoditiesOf(context, new ReportFilter(request.Parameters), false), Success = true });
        }

        public GetCommodityReportResponse GetCommodityTaxableReportData(GetCommodityReportRequest request)
        {
            return Run(request, context => new GetCommodityReportResponse { CommodityLineItems = ReportAnalyzerCommoditiesOf(context, new ReportFilter(request.Parameters), true), Success = true });
        }

        public SaveReportTagsResponse SaveReportTags(SaveReportTagsRequest request)
        {
            return Run(request, context =>
            {
                // The report's user-defined tags become exactly the ones sent.
                if (!context.Reports.Any(r => r.Id == request.ReportId)) return new SaveReportTagsResponse { FailureInformation = "Report not found" };
                // Duplicate ids in the request collapse to one link; a null or empty list removes
                // every tag of the report.
                var tagIds = (request.UdlvId ?? new List<UserDefinedListValueQuickInformation>()).Select(t => t.Id).Distinct().ToList();
                // Links whose tag is no longer sent are removed first. The query below then finds
                // the tags that remain linked, so only new ones are added.
                context.ReportAndReportTagUdlvXLinks.RemoveRange(context.ReportAndReportTagUdlvXLinks.Where(x => x.ReportId == request.ReportId && !tagIds.Contains(x.UserDefinedListValueId)));
                var existing = context.ReportAndReportTagUdlvXLinks.Where(x => x.ReportId == request.ReportId).Select(x => x.UserDefinedListValueId).ToList();
                foreach (var tagId in tagIds.Where(t => !existing.Contains(t)))
                    context.ReportAndReportTagUdlvXLinks.Add(new ReportAndReportTagUdlvXLink { Id = Guid.NewGuid(), ReportId = request.ReportId, UserDefinedListValueId = tagId });
                if (!request.BypassSave) context.SaveChanges();
                return new SaveReportTagsResponse { Success = true };
            });
        }
        #endregion
            /// <summary>A report's parameters in their order, each with its options.</summary>
        private static List<ReportParameterInformation> ReportAnalyzerParametersOf(FenlaRaEntities context, IQueryable<ReportParameter> parameters)
        {
            var list = parameters.OrderBy(p => p.Sequence).ToList();
            var ids = list.Select(p => p.Id).ToList();
            // The options are sorted by Sequence once, so each parameter's options keep that order
            // when filtered per parameter.
            var options = context.ReportParameterOptions.Where(o => ids.Contains(o.ReportParameterId)).OrderBy(o => o.Sequence).ToList();
            return list.Select(p =>
            {
                var information = new ReportParameterInformation();
                // After the mapper copies the entity, the stored int type is turned back into the
                // control-type enum, and null captions become empty strings.
                Mapper.Map(p, information);
                information.ParameterType = (ReportParameterControlTypes)p.ParameterType;
                information.Caption2 = p.Caption2 ?? string.Empty;
                information.Caption3 = p.Caption3 ?? string.Empty;
                // TextValue repeats Value, so the option's text is available under both names.
                information.ReportParameterOptions = options.Where(o => o.ReportParameterId == p.Id).Select(o => new ReportParameterOptionInformation { Id = o.Id, ReportParameterId = o.ReportParameterId, Value = o.Value, Sequence = o.Sequence, TextValue = o.Value }).ToList();
                return information;
            }).ToList();
        }

        /// <summary>A price from a price list's operator (+ add, - subtract, * multiply, % percent of, = or none: the amount itself).</summary>
        private static decimal ReportAnalyzerPrice(decimal scalePrice, string operation, decimal amount)
        {
            // The operator is trimmed, so " + " works like "+". Null, "=" or any unknown operator
            // falls to the default and returns the amount unchanged, e.g. "=" with 1.50 gives
            // 1.50.
            switch ((operation ?? string.Empty).Trim())
            {
                case "+": return scalePrice + amount;
                case "-": return scalePrice - amount;
                case "*": return scalePrice * amount;
                case "%": return scalePrice * amount / 100m;
                default: return amount;
            }
        }

        /// <summary>The commodities of the chosen yards (only the taxable ones when asked) with their yard's address and their list codes.</summary>
        private static ReportInformation<CommodityReportInformation> ReportAnalyzerCommoditiesOf(FenlaRaEntities context, ReportFilter filter, bool taxableOnly)
        {
            var codes = context.UserDefinedListValues.ToDictionary(v => v.Id);
            var yards = context.Yards.ToDictionary(y => y.Id);
            // Unlike GetCommodity01Report, disabled commodities are not excluded here. All
            // commodities are loaded with their unit and sorted by code.
            var all = context.Commodities.Select(c => new { Commodity = c, Unit = c.UnitsOfMeasure }).OrderBy(c => c.Commodity.Code).ToList();
            // The name map is built before filtering, so a commodity's parent is found even when
            // the parent is outside the chosen yards or commodities.
            var names = all.ToDictionary(c => c.Commodity.Id, c => c.Commodity.PrintDescription);
            // The taxable condition applies only when taxableOnly is set; the yard and commodity
            // filters always apply.
            var commodities = all.Where(c => (!taxableOnly || c.Commodity.Taxable) && ReportFilter.In(filter.Yards, c.Commodity.YardId) && ReportFilter.In(filter.Commodities, c.Commodity.Id)).ToList();
            var rows = commodities.Select(c =>
            {
                Yard yard;
                UserDefinedListValue value;
                string soldAs;
                // A commodity whose yard is not in the map leaves yard null, and its yard name
                // becomes an empty string.
                yards.TryGetValue(c.Commodity.YardId, out yard);
                var row = ReportRow<CommodityReportInformation>(yard, c.Commodity);
                row.CommodityId = c.Commodity.Id;
                row.YardName = yard != null ? yard.YardName : string.Empty;
                row.UnitOfMeasure = c.Unit != null ? c.Unit.Code : string.Empty;
                row.TypeCode = codes.TryGetValue(c.Commodity.CommodityTypeUdlvId, out value) ? value.CodeValue : string.Empty;
                row.CodeValue = row.TypeCode;
                row.GroupCode = c.Commodity.CommodityGroupUdlvId.HasValue && codes.TryGetValue(c.Commodity.CommodityGroupUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                row.ReportGroup = row.GroupCode;
                row.SpecialGroup = c.Commodity.GovMetalUdlvId.HasValue && codes.TryGetValue(c.Commodity.GovMetalUdlvId.Value, out value) ? value.CodeValue : string.Empty;
                row.ReportValue = c.Commodity.GovValue;
                row.SoldAsId = c.Commodity.ParentId;
                // Shows the parent's print description and falls back to the commodity's own when
                // the parent is missing or has none.
                row.SoldAs = names.TryGetValue(c.Commodity.ParentId, out soldAs) && soldAs != null ? soldAs : c.Commodity.PrintDescription;
                // The percentage left after shrink: a shrink of 2.5 gives 97.5.
                row.SoldAsPercentage = 100m - c.Commodity.Shrink;
                return row;
            });
            return ReportInformationOf(rows, filter.Parameters);
        }
}
}
