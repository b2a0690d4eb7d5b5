/*
 * Builds and stores government report templates and produces their output. GovernmentReportOutput
 * first gathers source rows: accounts-payable checks for a positive-pay template, ticket lines for
 * any other. It then asks ViewControllerValue for one cell per template link, in FieldOrder.
 * ViewControllerValue finds a source row by the table name that ViewControllerEntityName resolves
 * and reads the column by reflection. Each source becomes both a quoted, comma-joined text line
 * through ViewControllerCell and an XML Row element named through ViewControllerXmlName. The
 * template save and delete methods only stage changes on the passed context and call SaveChanges
 * when BypassSave is false, so a caller can batch several of them.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ViewController
        /// <summary>
        /// Called directly and also by GetReportTemplate, which passes its own context in the
        /// request. A link without a ReportFieldId still produces an entry, with only its
        /// ReportFieldDetail filled.
        /// </summary>
        public GetReportFieldsByTemplateResponse GetReportFieldsByTemplate(GetReportFieldsByTemplateRequest request)
        {
            return Run(request, context =>
            {
                // The fields a government report template outputs, in their order, each with its settings.
                var links = context.GovernmentReportFieldItemReportTemplateXLinks.Where(x => x.ReportTemplateId == request.ReportTemplateId).OrderBy(x => x.FieldOrder).ToList();
                // Only the ids of links that name a field are collected, so the fields of every
                // link are read in one query rather than one query per link.
                var fieldIds = links.Where(x => x.ReportFieldId.HasValue).Select(x => x.ReportFieldId.Value).ToList();
                // Keyed by Id for the per-link lookup that follows; a link whose field row no
                // longer exists simply finds nothing.
                var fields = context.GovernmentReportFields.Where(f => fieldIds.Contains(f.Id)).ToDictionary(f => f.Id);
                var response = new GetReportFieldsByTemplateResponse { Success = true };
                foreach (var link in links)
                {
                    GovernmentReportField field = null;
                    // TryGetValue leaves field null when the link has no field id or its field is
                    // gone, and ViewControllerFieldOf then takes the description from the link's
                    // StaticName.
                    if (link.ReportFieldId.HasValue) fields.TryGetValue(link.ReportFieldId.Value, out field);
                    response.ReportFields.Add(ViewControllerFieldOf(context, field, link));
                }
                return response;
            });
        }

        /// <summary>
        /// An empty Id stands for a template not saved yet, so no links are loaded and every field
        /// of the type comes back without ReportFieldDetail.
        /// </summary>
        public GetReportFieldsResponse GetReportFields(GetReportFieldsRequest request)
        {
            return Run(request, context =>
            {
                // Every field that templates of the type can output; for a template (Id) the fields it outputs carry its settings.
                var links = request.Id != Guid.Empty ? context.GovernmentReportFieldItemReportTemplateXLinks.Where(x => x.ReportTemplateId == request.Id).ToList() : new List<GovernmentReportFieldItemReportTemplateXLink>();
                // The enum is cast to int because the field's TemplateType is compared as an int
                // in the query.
                var type = (int)request.TemplateType;
                var response = new GetReportFieldsResponse { Success = true };
                foreach (var field in context.GovernmentReportFields.Where(f => f.TemplateType == type).OrderBy(f => f.FieldTable).ThenBy(f => f.FieldName).ToList())
                    response.ReportFields.Add(ViewControllerFieldOf(context, field, links.FirstOrDefault(x => x.ReportFieldId == field.Id)));
                return response;
            });
        }

        /// <summary>
        /// Produces two forms at once: ReportRows holds a header line plus one line per source, and
        /// Xml holds a root element with one Row per source. For ticket reports,
        /// response.ReportOutput is also filled with typed rows as a side effect.
        /// </summary>
        public GovernmentReportOutputResponse GovernmentReportOutput(GovernmentReportOutputRequest request)
        {
            return Run(request, context =>
            {
                var template = context.GovernmentReportTemplates.FirstOrDefault(t => t.Id == request.SelectedTemplateId);
                // Failures return a new response carrying only FailureInformation.
                if (template == null) return new GovernmentReportOutputResponse { FailureInformation = "Template not found" };
                var links = context.GovernmentReportFieldItemReportTemplateXLinks.Where(x => x.ReportTemplateId == template.Id).OrderBy(x => x.FieldOrder).ToList();
                // A template with no links would give empty lines, so it is refused.
                if (links.Count == 0) return new GovernmentReportOutputResponse { FailureInformation = "The template has no fields" };
                var fieldIds = links.Where(x => x.ReportFieldId.HasValue).Select(x => x.ReportFieldId.Value).ToList();
                var fields = context.GovernmentReportFields.Where(f => fieldIds.Contains(f.Id)).ToDictionary(f => f.Id);
                // A null YardIds becomes an empty list, which adds no yard condition to the check
                // filter.
                var yardIds = (request.YardIds ?? new List<Guid>()).ToList();
                var response = new GovernmentReportOutputResponse { Success = true };
                // PosiPayCheck templates read checks; every other template type reads ticket
                // lines.
                var sources = request.TemplateType == GovernmentReportTemplateType.PosiPayCheck
                    ? ViewControllerCheckSourcesOf(context, request, yardIds)
                    : ViewControllerTicketSourcesOf(context, request, yardIds, response);
                // Either the template or the requested output type can ask for fixed-length cells.
                // The header line is never padded, because it passes false.
                var fixedLength = template.IsFixedLength || request.OutputType == SelectionOutputType.TextWithFixedFields;
                // Header text falls back from the link's Header to the field's Description to
                // StaticName; a link with no Header whose field is described as Net Weight gives
                // the cell "Net Weight".
                response.ReportRows.Add(string.Join(",", links.Select(l => ViewControllerCell(l.Header ?? (l.ReportFieldId.HasValue && fields.ContainsKey(l.ReportFieldId.Value) ? fields[l.ReportFieldId.Value].Description : l.StaticName), l, false))));
                // The root is named after the last segment of the request's ReportBaseXPath, or
                // the template's when the request gives none; Reports/Daily gives a Daily element,
                // and a path with no usable name gives Report.
                var root = new System.Xml.Linq.XElement(ViewControllerXmlName(string.IsNullOrEmpty(request.ReportBaseXPath) ? template.ReportBaseXPath : request.ReportBaseXPath, "Report"));
                foreach (var source in sources)
                {
                    // Cells are computed once and reused for both the text line and the XML
                    // element, so both forms hold the same values; cells[i] belongs to links[i].
                    var cells = links.Select(l => ViewControllerValue(context, source, l, l.ReportFieldId.HasValue && fields.ContainsKey(l.ReportFieldId.Value) ? fields[l.ReportFieldId.Value] : null)).ToList();
                    // Text cells are quoted and may be padded, while the XML gets the unpadded
                    // values.
                    response.ReportRows.Add(string.Join(",", cells.Select((c, i) => ViewControllerCell(c, links[i], fixedLength))));
                    var element = new System.Xml.Linq.XElement("Row");
                    for (var i = 0; i < links.Count; i++)
                    {
                        // The name comes from FieldXPath, else Header, else StaticName; when none
                        // yields a name starting with a letter, the column index is used, as in
                        // Field3.
                        var name = ViewControllerXmlName(links[i].FieldXPath ?? links[i].Header ?? links[i].StaticName, "Field" + i);
                        // IsAttribute is nullable, so only true makes an attribute and null or
                        // false makes a child element. SetAttributeValue replaces an attribute of
                        // the same name, so two attribute links resolving to one name leave the
                        // later value.
                        if (links[i].IsAttribute == true) element.SetAttributeValue(name, cells[i]);
                        else element.Add(new System.Xml.Linq.XElement(name, cells[i]));
                    }
                    root.Add(element);
                }
                // XElement.ToString writes the tree as indented XML text.
                response.Xml = root.ToString();
                return response;
            });
        }

        /// <summary>
        /// Looks the template up by Id first and then by TemplateName, so saving a new template
        /// under an existing name updates that template instead of adding a second one.
        /// </summary>
        public SaveTemplateSettingsResponse SaveTemplateSettings(SaveTemplateSettingsRequest request)
        {
            return Run(request, context =>
            {
                // A government report template's settings and yards (with their check number ranges), new or replaced by id or name.
                var information = request.TemplateToSave;
                // A name is required because it is the fallback key for finding the template.
                if (information == null || string.IsNullOrEmpty(information.TemplateName)) return new SaveTemplateSettingsResponse { FailureInformation = "The template needs a name" };
                var template = (information.Id != Guid.Empty ? context.GovernmentReportTemplates.FirstOrDefault(t => t.Id == information.Id) : null)
                               ?? context.GovernmentReportTemplates.FirstOrDefault(t => t.TemplateName == information.TemplateName);
                if (template == null)
                {
                    // A client-chosen Id is kept for a new template; otherwise a new Guid is made.
                    template = new GovernmentReportTemplate { Id = information.Id != Guid.Empty ? information.Id : Guid.NewGuid() };
                    context.GovernmentReportTemplates.Add(template);
                }
                // The key is saved and restored around Mapper.Map so that the information, whose
                // Id may be empty or different when the template was matched by name, cannot
                // change it.
                var id = template.Id;
                Mapper.Map(information, template);
                template.Id = id;
                // Set by hand because the information's UserName and the entity's Username are
                // spelled differently.
                template.Username = information.UserName;
                // Yard links are replaced outright: every existing link of the template is removed
                // and the sent ones are added, so a yard left out of the request is unlinked.
                context.GovernmentReportTemplateYardXLinks.RemoveRange(context.GovernmentReportTemplateYardXLinks.Where(x => x.GovernmentReportTemplateId == id));
                // Duplicate yard ids in the request keep only the first entry and its check number
                // range.
                foreach (var yard in (information.Yards ?? new List<TemplateYardInformation>()).GroupBy(y => y.Id).Select(g => g.First()))
                    context.GovernmentReportTemplateYardXLinks.Add(new GovernmentReportTemplateYardXLink { Id = Guid.NewGuid(), GovernmentReportTemplateId = id, YardId = yard.Id, StartCheckNumber = yard.StartCheckNumber, EndCheckNumber = yard.EndCheckNumber });
                // With BypassSave set, the changes stay pending on the context for the caller to
                // save.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTemplateSettingsResponse { Success = true };
            });
        }

        /// <summary>
        /// Request field Ids are ids of template links, not of GovernmentReportField rows: an Id
        /// that matches a link updates it, and an empty or unmatched Id creates a link.
        /// </summary>
        public SaveFieldForTemplateResponse SaveFieldsForTemplate(SaveFieldForTemplateRequest request)
        {
            return Run(request, context =>
            {
                // The template's fields become exactly the ones sent, in their order; a field's required-field checks are replaced where they were edited.
                var template = context.GovernmentReportTemplates.FirstOrDefault(t => t.Id == request.TemplateId);
                if (template == null) return new SaveFieldForTemplateResponse { FailureInformation = "Template not found" };
                var fields = request.FieldsToSave ?? new List<ReportFieldsByTemplateInformation>();
                // Empty Ids are new links and protect no existing link.
                var keep = fields.Select(f => f.Id).Where(id => id != Guid.Empty).ToList();
                // Every existing link of the template whose Id is not sent is stale, so sending an
                // empty list removes all of the template's links.
                var stale = context.GovernmentReportFieldItemReportTemplateXLinks.Where(x => x.ReportTemplateId == template.Id && !keep.Contains(x.Id)).ToList();
                var staleIds = stale.Select(x => x.Id).ToList();
                // Required-field rows of stale links are removed along with them, matched by link
                // Id.
                context.GovernmentReportTemplateFieldItemRequiredFields.RemoveRange(context.GovernmentReportTemplateFieldItemRequiredFields.Where(r => staleIds.Contains(r.GovernmentReportFieldItemReportTemplateXLinkId)));
                context.GovernmentReportFieldItemReportTemplateXLinks.RemoveRange(stale);
                foreach (var field in fields)
                {
                    var fieldId = field.Id;
                    // A non-empty Id that matches no link creates a link with that same Id.
                    var link = fieldId != Guid.Empty ? context.GovernmentReportFieldItemReportTemplateXLinks.FirstOrDefault(x => x.Id == fieldId) : null;
                    if (link == null)
                    {
                        link = new GovernmentReportFieldItemReportTemplateXLink { Id = fieldId != Guid.Empty ? fieldId : Guid.NewGuid() };
                        context.GovernmentReportFieldItemReportTemplateXLinks.Add(link);
                    }
                    // As with templates, the link Id is kept across Mapper.Map, and
                    // ReportTemplateId is forced to this template whatever the mapped information
                    // held.
                    var linkId = link.Id;
                    Mapper.Map(field, link);
                    link.Id = linkId;
                    link.ReportTemplateId = template.Id;
                    // Required-field rows change only when the client marks them edited; otherwise
                    // the existing rows stay even if a collection is sent.
                    if (field.HaveRequiredFieldsBeenEdited)
                    {
                        context.GovernmentReportTemplateFieldItemRequiredFields.RemoveRange(context.GovernmentReportTemplateFieldItemRequiredFields.Where(r => r.GovernmentReportFieldItemReportTemplateXLinkId == linkId));
                        foreach (var required in field.GovernmentReportTemplateFieldItemRequiredFieldCollection ?? new List<FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport.GovernmentReportTemplateFieldItemRequiredFieldInformation>())
                        {
                            var row = new GovernmentReportTemplateFieldItemRequiredField();
                            Mapper.Map(required, row);
                            // Each saved row gets a new Id and this link's Id, so rows sent from
                            // another link are bound to this one.
                            row.Id = Guid.NewGuid();
                            row.GovernmentReportFieldItemReportTemplateXLinkId = linkId;
                            // A row still holding DateTime.MinValue, the default, is stamped with
                            // the current time; a sent date is kept.
                            if (row.DateCreated == DateTime.MinValue) row.DateCreated = DateTime.Now;
                            context.GovernmentReportTemplateFieldItemRequiredFields.Add(row);
                        }
                    }
                }
                // IsAutoRun and IsUsedForValidation travel on each field but belong to the
                // template; the first field's values are used, and with no fields sent the
                // template keeps its values.
                if (fields.Count > 0)
                {
                    template.IsAutoRun = fields[0].IsAutoRun;
                    template.IsUsedForValidation = fields[0].IsUsedForValidation;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveFieldForTemplateResponse { Success = true };
            });
        }

        /// <summary>
        /// Removes, in this order, the required-field rows of the template's links, the links, its
        /// yard links, its generation logs and finally the template, so no row this method leaves
        /// behind refers to it.
        /// </summary>
        public DeleteTemplateResponse DeleteTemplate(DeleteTemplateRequest request)
        {
            return Run(request, context =>
            {
                var template = context.GovernmentReportTemplates.FirstOrDefault(t => t.Id == request.TemplateId);
                if (template == null) return new DeleteTemplateResponse { FailureInformation = "Template not found" };
                var id = template.Id;
                // Link Ids are read first because required-field rows are matched by link Id, not
                // by template.
                var linkIds = context.GovernmentReportFieldItemReportTemplateXLinks.Where(x => x.ReportTemplateId == id).Select(x => x.Id).ToList();
                context.GovernmentReportTemplateFieldItemRequiredFields.RemoveRange(context.GovernmentReportTemplateFieldItemRequiredFields.Where(r => linkIds.Contains(r.GovernmentReportFieldItemReportTemplateXLinkId)));
                context.GovernmentReportFieldItemReportTemplateXLinks.RemoveRange(context.GovernmentReportFieldItemReportTemplateXLinks.Where(x => x.ReportTemplateId == id));
                context.GovernmentReportTemplateYardXLinks.RemoveRange(context.GovernmentReportTemplateYardXLinks.Where(x => x.GovernmentReportTemplateId == id));
                context.GovernmentReportGenerationLogs.RemoveRange(context.GovernmentReportGenerationLogs.Where(x => x.GovernmentReportTemplateId == id));
                context.GovernmentReportTemplates.Remove(template);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteTemplateResponse { Success = true };
            });
        }

        /// <summary>
        /// Always returns the whole list sorted by name; only the template whose Id equals
        /// TemplateId also gets yards and fields and becomes TemplateSelected. With an empty
        /// TemplateId, only the list comes back.
        /// </summary>
        public GetReportTemplateResponse GetReportTemplate(GetReportTemplateRequest request)
        {
            return Run(request, context =>
            {
                // Every template (by name), and the asked one with its fields and yards.
                var response = new GetReportTemplateResponse { Success = true };
                foreach (var template in context.GovernmentReportTemplates.OrderBy(t => t.TemplateName).ToList())
                {
                    var information = new TemplateInformation();
                    Mapper.Map(template, information);
                    information.UserName = template.Username;
                    response.TemplateList.Add(information);
                    if (template.Id != request.TemplateId) continue;
                    var id = template.Id;
                    // The yard name is read through the link's Yard navigation inside the query;
                    // the contract objects are then built in memory.
                    information.Yards = context.GovernmentReportTemplateYardXLinks.Where(x => x.GovernmentReportTemplateId == id).Select(x => new { x.YardId, x.StartCheckNumber, x.EndCheckNumber, x.Yard.YardName }).ToList()
                        .Select(x => new TemplateYardInformation { Id = x.YardId, Name = x.YardName, StartCheckNumber = x.StartCheckNumber, EndCheckNumber = x.EndCheckNumber }).ToList();
                    // Reuses GetReportFieldsByTemplate and hands it this context through the
                    // request.
                    information.ReportFields = GetReportFieldsByTemplate(new GetReportFieldsByTemplateRequest { ReportTemplateId = id, Context = context }).ReportFields;
                    response.TemplateSelected = information;
                }
                // A requested Id missing from the list turns the whole result into a failure, and
                // the list already built is dropped.
                if (request.TemplateId != Guid.Empty && response.TemplateList.All(t => t.Id != request.TemplateId)) return new GetReportTemplateResponse { FailureInformation = "Template not found" };
                return response;
            });
        }
        #endregion
            /// <summary>
            /// Builds one field's contract. The field's own columns are filled when a field is
            /// given, and ReportFieldDetail comes from the link when one is given. Nullable link
            /// columns become Guid.Empty and false, the description falls back to StaticName, and
            /// the link's required-field rows are read in a query of their own.
            /// </summary>
            private static ReportFieldInformation ViewControllerFieldOf(FenlaRaEntities context, GovernmentReportField field, GovernmentReportFieldItemReportTemplateXLink link)
        {
            var information = new ReportFieldInformation();
            if (field != null) Mapper.Map(field, information);
            if (link == null) return information;
            var detail = new ReportFieldsByTemplateInformation();
            Mapper.Map(link, detail);
            detail.ReportTemplateId = link.ReportTemplateId ?? Guid.Empty;
            detail.IsAttribute = link.IsAttribute ?? false;
            detail.Description = field != null ? field.Description : link.StaticName;
            var linkId = link.Id;
            // The rows are loaded with ToList before ReportRow converts them, so the conversion
            // runs in memory.
            detail.GovernmentReportTemplateFieldItemRequiredFieldCollection = context.GovernmentReportTemplateFieldItemRequiredFields.Where(r => r.GovernmentReportFieldItemReportTemplateXLinkId == linkId).ToList()
                .Select(r => ReportRow<FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport.GovernmentReportTemplateFieldItemRequiredFieldInformation>(r)).ToList();
            information.ReportFieldDetail = detail;
            return information;
        }

        /// <summary>The rows that a government report reads its fields from, by table name.</summary>
        private sealed class ViewControllerSource
        {
            /// <summary>
            /// Keys are entity names compared ignoring case; a value can be null when, for example,
            /// a ticket line has no customer.
            /// </summary>
            public Dictionary<string, object> Rows { get; set; }
        }

        /// <summary>
        /// The ticket lines closed in the dates in the yards, with the template's exclusions (customers exempt from city
        /// or state reporting, exempt commodities), automobile purchases only, and one row a ticket for header-only data.
        /// </summary>
        private static List<ViewControllerSource> ViewControllerTicketSourcesOf(FenlaRaEntities context, GovernmentReportOutputRequest request, List<Guid> yardIds, GovernmentReportOutputResponse response)
        {
            // The dates and each chosen yard become report parameters for the shared ticket-line
            // query, with one PickYard parameter per yard.
            var parameters = new List<ReportParameterInformation>
            {
                new ReportParameterInformation { ParameterType = ReportParameterControlTypes.StartDate, DateValue = request.StartDate },
                new ReportParameterInformation { ParameterType = ReportParameterControlTypes.EndDate, DateValue = request.EndDate }
            };
            parameters.AddRange(yardIds.Select(id => new ReportParameterInformation { ParameterType = ReportParameterControlTypes.PickYard, GuidValue = id }));
            // Void tickets and void lines are dropped. Each exclusion filters only when its flag
            // is set, and lines without a customer or commodity pass the exemption filters. The
            // automobile filter, by contrast, needs a commodity that requires a vehicle
            // identification number.
            var lines = ReportTicketLinesOf(context, new ReportFilter(parameters), ParameterDateFilter.Closed_Date)
                .Where(l => l.Head.TicketStatus != (int)TicketHeaderStatus.Void && l.Item.TicketItemStatus != (int)TicketItemStatus.Void)
                .Where(l => !request.ExcludeCustomersExemptFromCity || l.Customer == null || !l.Customer.ExemptCity)
                .Where(l => !request.ExcludeCustomersExemptFromState || l.Customer == null || !l.Customer.ExemptState)
                .Where(l => !request.ExcludeExemptCommodities || l.Commodity == null || !l.Commodity.IsGovExempt)
                .Where(l => !request.IncludeAutomobilePurchasesOnly || (l.Commodity != null && l.Commodity.NeedsVehicleIdentificationNumber)).ToList();
            // Header-only output keeps the first line of each ticket, so a ticket with three lines
            // gives one row.
            if (request.IncludeTicketHeaderDataOnly) lines = lines.GroupBy(l => l.Head.Id).Select(g => g.First()).ToList();
            var users = context.Users.ToDictionary(u => u.Id);
            var sources = new List<ViewControllerSource>();
            foreach (var line in lines)
            {
                // Each row is added to response.ReportOutput and also offered to the template's
                // fields under the ReportOutput key.
                var row = ReportTicketRow<ReportOutputInformation>(line);
                row.TicketDateClosed = line.Head.DateClosed;
                row.TicketDateCreated = line.Head.DateCreated;
                row.TicketLineDescription = line.Item.PrintDescription;
                row.UnitPrice = line.Item.Price;
                // Total sums every payment, then cash and check each sum their own method; a line
                // with no payments gives 0 for all three.
                row.TotalAmountPaid = line.Payments.Sum(p => p.PaidAmount);
                row.CashAmountPaid = line.Payments.Where(p => p.PaymentMethod == (int)PaymentMethod.Cash).Sum(p => p.PaidAmount);
                row.CheckAmountPaid = line.Payments.Where(p => p.PaymentMethod == (int)PaymentMethod.Check).Sum(p => p.PaidAmount);
                row.CustomerFirstname = line.Customer != null ? line.Customer.FirstName : string.Empty;
                // Empty address parts are skipped: 12 Main St, no second line, Springfield, IL and
                // 62701 give "12 Main St Springfield IL 62701" with single spaces.
                row.CustomerFullAddress = line.Customer != null ? string.Join(" ", new[] { line.Customer.Address1, line.Customer.Address2, line.Customer.City, line.Customer.State, line.Customer.Zip }.Where(s => !string.IsNullOrEmpty(s))) : string.Empty;
                row.ScrapSource = line.Head.Source;
                row.TicketItemLineNumber = line.Item.Sequence;
                response.ReportOutput.Add(row);
                // Keys are the entity names that field tables resolve to. AccountPayableLineItem
                // holds only the first payment, and ReportOutput lets fields read the values
                // computed above.
                var rows = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { "TicketHead", line.Head }, { "TicketItem", line.Item }, { "Customer", line.Customer }, { "PayTo", line.PayTo }, { "Commodity", line.Commodity },
                    { "Yard", line.Yard }, { "User", line.User }, { "AccountPayableLineItem", line.Payments.FirstOrDefault() }, { "ReportOutput", row }
                };
                sources.Add(new ViewControllerSource { Rows = rows });
            }
            return sources;
        }

        /// <summary>The checks of a positive-pay file: dated in the dates, or numbered in each yard's check number range.</summary>
        private static List<ViewControllerSource> ViewControllerCheckSourcesOf(FenlaRaEntities context, GovernmentReportOutputRequest request, List<Guid> yardIds)
        {
            // Check_Number_Range selects by each yard's check number range; any other range type
            // selects by CheckDate between the dates, both ends included.
            var byNumber = request.PosiPayReportRange == PosiPayReportRangeType.Check_Number_Range;
            var start = request.StartDate;
            var end = request.EndDate;
            // All checks, with their cashier and account, are loaded into memory, so every filter
            // that follows runs in LINQ to Objects.
            var checks = context.AccountsPayableChecks.Select(c => new { Check = c, Cashier = c.AccountsPayableCashier, Account = c.CheckAccount }).ToList()
                .Where(c => yardIds.Count == 0 || (c.Cashier.YardId.HasValue && yardIds.Contains(c.Cashier.YardId.Value)))
                .Where(c => request.IncludeVoidedChecks || c.Check.CheckStatus != (int)CheckStatus.Void)
                .Where(c => request.IncludeTransferredTransactions || !c.Check.PosiPayTransferred)
                .Where(c =>
                {
                    if (!byNumber) return c.Check.CheckDate >= start && c.Check.CheckDate <= end;
                    // Ranges come from the request's Yards, not from the template's saved yard
                    // links. A check needs its cashier's yard among them, and a missing start or
                    // end leaves that side open; a range of 1000 to 1050 takes check 1025 but not
                    // 1051.
                    var range = (request.Yards ?? new List<TemplateYardInformation>()).FirstOrDefault(y => y.Id == c.Cashier.YardId);
                    return range != null && (!range.StartCheckNumber.HasValue || c.Check.CheckNumber >= range.StartCheckNumber.Value) && (!range.EndCheckNumber.HasValue || c.Check.CheckNumber <= range.EndCheckNumber.Value);
                }).OrderBy(c => c.Check.CheckNumber).ToList();
            // A cashier with no yard, or with a yard missing from this dictionary, gives a null
            // Yard row.
            var yards = context.Yards.ToDictionary(y => y.Id);
            return checks.Select(c => new ViewControllerSource
            {
                Rows = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { "AccountsPayableCheck", c.Check }, { "AccountsPayableCashier", c.Cashier }, { "CheckAccount", c.Account },
                    { "Yard", c.Cashier.YardId.HasValue && yards.ContainsKey(c.Cashier.YardId.Value) ? yards[c.Cashier.YardId.Value] : null }
                }
            }).ToList();
        }

        /// <summary>
        /// One cell of a government report: a literal or expression text, else the field's column of its table's row,
        /// followed through a foreign key to the linked table's column where the field names one, in the field's format.
        /// </summary>
        private static string ViewControllerValue(FenlaRaEntities context, ViewControllerSource source, GovernmentReportFieldItemReportTemplateXLink link, GovernmentReportField field)
        {
            // Literal links output StaticName unchanged.
            if (link.IsLiteral) return link.StaticName ?? string.Empty;
            // Expression and function-call links, and links whose field is missing, output the
            // FieldExpression text as it stands, else StaticName.
            if (link.IsFieldExpression || link.IsFunctionCall || field == null) return link.FieldExpression ?? link.StaticName ?? string.Empty;
            object row;
            // The row is found by the field's table resolved to an entity name. When no row has
            // that key, the first non-null row, in the dictionary's enumeration, that has a
            // property named FieldName is used.
            if (!source.Rows.TryGetValue(ViewControllerEntityName(field.FieldTable), out row))
                row = source.Rows.Values.FirstOrDefault(r => r != null && r.GetType().GetProperty(field.FieldName) != null);
            var property = row != null ? row.GetType().GetProperty(field.FieldName) : null;
            var value = property != null ? property.GetValue(row, null) : null;
            // A foreign key field replaces the value with a column of the linked row: a
            // CommodityId with FKTableName Commodities and FKFieldName PrintDescription yields
            // that commodity's PrintDescription.
            if (value != null && !string.IsNullOrEmpty(field.FKTableName) && !string.IsNullOrEmpty(field.FKFieldName))
            {
                var type = typeof(FenlaRaEntities).Assembly.GetType("FenlaRa.MiddleTier." + ViewControllerEntityName(field.FKTableName));
                // Set(type).Find looks up by primary key, checking entities the context already
                // tracks before querying.
                var linked = type != null ? context.Set(type).Find(value) : null;
                var linkedProperty = linked != null ? linked.GetType().GetProperty(field.FKFieldName) : null;
                value = linkedProperty != null ? linkedProperty.GetValue(linked, null) : null;
            }
            // A missing row, property or linked row all give an empty cell.
            if (value == null) return string.Empty;
            // Only IFormattable values take the format, with the invariant culture: a decimal 12.5
            // with format 0.00 gives 12.50, while a format on a string is ignored.
            if (!string.IsNullOrEmpty(link.FieldFormat) && value is IFormattable) return ((IFormattable)value).ToString(link.FieldFormat, System.Globalization.CultureInfo.InvariantCulture);
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The entity a field's table names, whether by its entity name (Commodity) or its table name (Commodities).</summary>
        private static string ViewControllerEntityName(string table)
        {
            // Spaces and square brackets are stripped, so " [Commodities] " becomes Commodities.
            table = (table ?? string.Empty).Trim().Trim('[', ']');
            var entities = typeof(FenlaRaEntities).Assembly;
            // A name that is already an entity type in FenlaRa.MiddleTier is returned as it is,
            // and so is an empty one.
            if (table.Length == 0 || entities.GetType("FenlaRa.MiddleTier." + table) != null) return table;
            // Singular forms are tried in order: -ies to -y, then drop -es, then drop -s.
            // Commodities gives Commodity, Addresses gives Address and TicketHeads gives
            // TicketHead.
            foreach (var name in new[] { table.EndsWith("ies") ? table.Substring(0, table.Length - 3) + "y" : null, table.EndsWith("es") ? table.Substring(0, table.Length - 2) : null, table.EndsWith("s") ? table.Substring(0, table.Length - 1) : null })
                if (name != null && entities.GetType("FenlaRa.MiddleTier." + name) != null) return name;
            // With no match, the cleaned name is returned; the row lookup in ViewControllerValue
            // may then fall back to searching by property.
            return table;
        }

        /// <summary>A cell as the client writes it: enclosed in quotes, padded or cut to the field's length for fixed-length files.</summary>
        private static string ViewControllerCell(string value, GovernmentReportFieldItemReportTemplateXLink link, bool fixedLength)
        {
            // Double quotes inside the value become single quotes, so the enclosing quotes stay
            // balanced.
            value = (value ?? string.Empty).Replace("\"", "'");
            // Padding applies only in fixed-length mode and only when the link has a positive
            // Length.
            if (fixedLength && link.Length > 0)
            {
                // The fill is '0' for IsZero, else the first OtherCharacter for IsOther, else a
                // space.
                var fill = link.IsZero ? '0' : link.IsOther && !string.IsNullOrEmpty(link.OtherCharacter) ? link.OtherCharacter[0] : ' ';
                // Longer values are cut on the right, and shorter ones are padded on the left only
                // with IsLeftFill. With Length 5, "42" with zero fill and IsLeftFill gives 00042,
                // and ABCDEFG gives ABCDE.
                value = value.Length > link.Length ? value.Substring(0, link.Length) : link.IsLeftFill ? value.PadLeft(link.Length, fill) : value.PadRight(link.Length, fill);
            }
            return "\"" + value + "\"";
        }

        /// <summary>
        /// Takes the last non-blank segment of the path and removes every character other than
        /// letters, digits, '_' and '-'. Rows/Net Weight gives NetWeight, and /1st gives 1st, which
        /// does not start with a letter, so the fallback is used; a null path also gives the
        /// fallback.
        /// </summary>
        private static string ViewControllerXmlName(string path, string fallback)
        {
            var name = (path ?? string.Empty).Split('/').LastOrDefault(p => !string.IsNullOrWhiteSpace(p)) ?? string.Empty;
            name = new string(name.Where(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '-').ToArray());
            return name.Length > 0 && char.IsLetter(name[0]) ? name : fallback;
        }
}
}
