/*
 * Serves government report templates: listing them with their ordered fields, required-field rules
 * and yards, exporting one as XML, copying one with its child rows, recording transfer date ranges
 * and generation logs, and giving check numbers per yard. Validation links templates to records:
 * GovernmentReportValidationFieldsOf gathers the required fields of templates marked
 * IsUsedForValidation, GovernmentReportRecordOf loads a ticket head, ticket item or customer by
 * id, GovernmentReportTargetOf follows the field's table and BaseColumn to the row that holds the
 * value, and reflection then reads or writes the named column. Writing methods call SaveChanges
 * unless the request sets BypassSave.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using System.Xml.Linq;

using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region GovernmentReport
        public GetGovernmentReportTemplatesResponse GetGovernmentReportTemplates(GetGovernmentReportTemplatesRequest request)
        {
            return Run(request, context =>
            {
                // A null or empty type list means no filter, so every template is returned,
                // ordered by name.
                var types = request.TemplateTypes ?? new List<int>();
                var templates = context.GovernmentReportTemplates.Where(t => types.Count == 0 || types.Contains(t.TemplateType)).OrderBy(t => t.TemplateName).ToList();
                var response = new GetGovernmentReportTemplatesResponse { Success = true };
                foreach (var template in templates)
                {
                    var item = new TemplateInformation();
                    Mapper.Map(template, item);
                    item.UserName = template.Username;
                    // A left join keeps links whose report field is gone; for those, row.field is
                    // null and only the link data is mapped.
                    var fields = (from link in context.GovernmentReportFieldItemReportTemplateXLinks
                                  where link.ReportTemplateId == template.Id
                                  join field in context.GovernmentReportFields on link.ReportFieldId equals field.Id into found
                                  from field in found.DefaultIfEmpty()
                                  orderby link.FieldOrder
                                  select new { link, field }).ToList();
                    foreach (var row in fields)
                    {
                        var fieldInfo = new ReportFieldInformation();
                        if (row.field != null) Mapper.Map(row.field, fieldInfo);
                        Mapper.Map(row.link, fieldInfo.ReportFieldDetail);
                        fieldInfo.ReportFieldDetail.ReportTemplateId = template.Id;
                        // A null IsAttribute on the link is read as false.
                        fieldInfo.ReportFieldDetail.IsAttribute = row.link.IsAttribute ?? false;
                        fieldInfo.ReportFieldDetail.Description = row.field == null ? string.Empty : row.field.Description;
                        // Template-level flags are copied onto every field detail so each field
                        // carries them on its own.
                        fieldInfo.ReportFieldDetail.IsAutoRun = template.IsAutoRun;
                        fieldInfo.ReportFieldDetail.IsUsedForValidation = template.IsUsedForValidation;
                        // Required-field rules are loaded per link, in the order the database
                        // returns them.
                        foreach (var required in context.GovernmentReportTemplateFieldItemRequiredFields.Where(r => r.GovernmentReportFieldItemReportTemplateXLinkId == row.link.Id).ToList())
                            fieldInfo.ReportFieldDetail.GovernmentReportTemplateFieldItemRequiredFieldCollection.Add(GovernmentReportRequiredFieldOf(required));
                        item.ReportFields.Add(fieldInfo);
                    }
                    // An inner join with Yards, so a link whose yard row is missing is left out of
                    // the list.
                    foreach (var yard in (from link in context.GovernmentReportTemplateYardXLinks
                                          join y in context.Yards on link.YardId equals y.Id
                                          where link.GovernmentReportTemplateId == template.Id
                                          select new { link, y.Name }).ToList())
                        item.Yards.Add(new TemplateYardInformation { Id = yard.link.YardId, Name = yard.Name, StartCheckNumber = yard.link.StartCheckNumber, EndCheckNumber = yard.link.EndCheckNumber });
                    response.GovernmentReportTemplates.Add(item);
                }
                return response;
            });
        }

        public GetGovernmentReportXmlTemplateResponse GetGovernmentReportXmlTemplate(GetGovernmentReportXmlTemplateRequest request)
        {
            return Run(request, context =>
            {
                var template = context.GovernmentReportTemplates.FirstOrDefault(t => t.Id == request.Id);
                if (template == null) return new GetGovernmentReportXmlTemplateResponse { FailureInformation = "Template not found" };
                // The template exported as XML: its settings, then one element a field with the field it reads.
                var element = GovernmentReportXmlOf("GovernmentReportTemplate", template);
                // Setting an XElement attribute to null removes it, so the password is never part
                // of the export.
                element.SetAttributeValue("Password", null);
                // Fields are written in FieldOrder, the same order the template list uses.
                var links = context.GovernmentReportFieldItemReportTemplateXLinks.Where(l => l.ReportTemplateId == template.Id).OrderBy(l => l.FieldOrder).ToList();
                var fields = new XElement("Fields");
                foreach (var link in links)
                {
                    var fieldElement = GovernmentReportXmlOf("Field", link);
                    var field = context.GovernmentReportFields.FirstOrDefault(f => f.Id == link.ReportFieldId);
                    // A link whose report field is missing still yields a Field element, just
                    // without a ReportField child.
                    if (field != null) fieldElement.Add(GovernmentReportXmlOf("ReportField", field));
                    fields.Add(fieldElement);
                }
                element.Add(fields);
                return new GetGovernmentReportXmlTemplateResponse { Success = true, XElement = element };
            });
        }

        public SaveGovernmentReportTransferDateRangeResponse SaveGovernmentReportTransferDateRange(SaveGovernmentReportTransferDateRangeRequest request)
        {
            return Run(request, context =>
            {
                var template = context.GovernmentReportTemplates.FirstOrDefault(t => t.Id == request.TemplateId);
                if (template == null) return new SaveGovernmentReportTransferDateRangeResponse { FailureInformation = "Template not found" };
                template.StartDate = request.StartDate;
                template.EndDate = request.EndDate;
                // The transfer date is stamped with the server's local time; the start and end
                // dates are stored as given.
                template.TransferDate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveGovernmentReportTransferDateRangeResponse { Success = true };
            });
        }

        public CopyGovernmentReportTemplateResponse CopyGovernmentReportTemplate(CopyGovernmentReportTemplateRequest request)
        {
            return Run(request, context =>
            {
                // The source is read untracked so the copy below is a separate new entity and the
                // original is not changed.
                var template = context.GovernmentReportTemplates.AsNoTracking().FirstOrDefault(t => t.Id == request.TemplateId);
                if (template == null) return new CopyGovernmentReportTemplateResponse { FailureInformation = "Template not found" };
                if (string.IsNullOrWhiteSpace(request.TemplateName)) return new CopyGovernmentReportTemplateResponse { FailureInformation = "The copy needs a name" };
                // The new name must not match any existing template name.
                if (context.GovernmentReportTemplates.Any(t => t.TemplateName == request.TemplateName)) return new CopyGovernmentReportTemplateResponse { FailureInformation = "A template named " + request.TemplateName + " exists" };
                var copy = new GovernmentReportTemplate();
                // Child collections are excluded from the mapping; the links and yard links are
                // copied by hand below with new Ids, while generation logs are not copied at all.
                Mapper.Map(template, copy, new MappingOptions { ExcludedFields = { "GovernmentReportFieldItemReportTemplateXLinks", "GovernmentReportGenerationLogs", "GovernmentReportTemplateYardXLinks" } });
                copy.Id = Guid.NewGuid();
                copy.TemplateName = request.TemplateName;
                // The copy starts with no transfer date, as if never transferred.
                copy.TransferDate = null;
                context.GovernmentReportTemplates.Add(copy);
                foreach (var link in context.GovernmentReportFieldItemReportTemplateXLinks.AsNoTracking().Where(l => l.ReportTemplateId == template.Id).ToList())
                {
                    var linkCopy = new GovernmentReportFieldItemReportTemplateXLink();
                    Mapper.Map(link, linkCopy, new MappingOptions { ExcludedFields = { "GovernmentReportField", "GovernmentReportTemplate", "GovernmentReportTemplateFieldItemRequiredFields" } });
                    linkCopy.Id = Guid.NewGuid();
                    // Each copied link points at the new template, and its new Id is used right
                    // away to attach the copied required fields.
                    linkCopy.ReportTemplateId = copy.Id;
                    context.GovernmentReportFieldItemReportTemplateXLinks.Add(linkCopy);
                    foreach (var required in context.GovernmentReportTemplateFieldItemRequiredFields.AsNoTracking().Where(r => r.GovernmentReportFieldItemReportTemplateXLinkId == link.Id).ToList())
                    {
                        var requiredCopy = new GovernmentReportTemplateFieldItemRequiredField();
                        Mapper.Map(required, requiredCopy, new MappingOptions { ExcludedFields = { "GovernmentReportFieldItemReportTemplateXLink" } });
                        requiredCopy.Id = Guid.NewGuid();
                        requiredCopy.GovernmentReportFieldItemReportTemplateXLinkId = linkCopy.Id;
                        // Copied required fields count as newly created: DateCreated is now and
                        // DateModified is cleared.
                        requiredCopy.DateCreated = DateTime.Now;
                        requiredCopy.DateModified = null;
                        context.GovernmentReportTemplateFieldItemRequiredFields.Add(requiredCopy);
                    }
                }
                // Yard links are copied with the same check number ranges.
                foreach (var yard in context.GovernmentReportTemplateYardXLinks.AsNoTracking().Where(y => y.GovernmentReportTemplateId == template.Id).ToList())
                    context.GovernmentReportTemplateYardXLinks.Add(new GovernmentReportTemplateYardXLink { Id = Guid.NewGuid(), GovernmentReportTemplateId = copy.Id, YardId = yard.YardId, StartCheckNumber = yard.StartCheckNumber, EndCheckNumber = yard.EndCheckNumber });
                if (!request.BypassSave) context.SaveChanges();
                return new CopyGovernmentReportTemplateResponse { Success = true };
            });
        }

        public GetGovernmentReportGenerationLogListResponse GetGovernmentReportGenerationLogList(GetGovernmentReportGenerationLogListRequest request)
        {
            return Run(request, context =>
            {
                var logs = context.GovernmentReportGenerationLogs.Where(l => l.GovernmentReportTemplateId == request.TemplateId);
                // Take and Page below 1 fall back to 50 rows and page 1.
                var take = request.Take > 0 ? request.Take : 50;
                var page = request.Page > 0 ? request.Page : 1;
                var count = logs.Count();
                // TotalPages rounds up: 101 logs with take 50 give (101 + 49) / 50 = 3 pages; no
                // logs give 0.
                var response = new GetGovernmentReportGenerationLogListResponse { Success = true, Page = page, TotalPages = (count + take - 1) / take, PaginatedId = request.PaginatedId };
                // Newest logs first; page 3 with take 50 skips 100 rows.
                foreach (var log in logs.OrderByDescending(l => l.DateCreated).Skip((page - 1) * take).Take(take).ToList())
                    response.LogInformationList.Add(new GovernmentReportGenerationLogInformation { Id = log.Id, TemplateId = log.GovernmentReportTemplateId, StartDate = log.StartDate, EndDate = log.EndDate, DateCreated = log.DateCreated });
                return response;
            });
        }

        public AddGovernmentReportGenerationLogResponse AddGovernmentReportGenerationLog(AddGovernmentReportGenerationLogRequest request)
        {
            return Run(request, context =>
            {
                var log = request.Log;
                // The log is rejected unless its template exists.
                if (!context.GovernmentReportTemplates.Any(t => t.Id == log.TemplateId)) return new AddGovernmentReportGenerationLogResponse { FailureInformation = "Template not found" };
                context.GovernmentReportGenerationLogs.Add(new GovernmentReportGenerationLog
                {
                    Id = log.Id == Guid.Empty ? Guid.NewGuid() : log.Id, GovernmentReportTemplateId = log.TemplateId, StartDate = log.StartDate, EndDate = log.EndDate,
                    DateCreated = log.DateCreated == DateTime.MinValue ? DateTime.Now : log.DateCreated
                });
                if (!request.BypassSave) context.SaveChanges();
                return new AddGovernmentReportGenerationLogResponse { Success = true };
            });
        }

        public GetGovernmentReportValidationFieldCollectionResponse GetGovernmentReportValidationFieldCollection(GetGovernmentReportValidationFieldCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetGovernmentReportValidationFieldCollectionResponse { Success = true };
                foreach (var field in GovernmentReportValidationFieldsOf(context, request.GovernmentReportValidationType))
                    response.GovernmentReportValidationFieldCollection.Add(field);
                return response;
            });
        }

        public GetGovernmentReportValidationResultsResponse GetGovernmentReportValidationResults(GetGovernmentReportValidationResultsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetGovernmentReportValidationResultsResponse { Success = true, RefId = request.RefId, Type = request.Type };
                // The record is looked up by type and RefId; a type outside the three handled ones
                // also gives null.
                var record = GovernmentReportRecordOf(context, request.Type, request.RefId);
                if (record == null) return new GetGovernmentReportValidationResultsResponse { FailureInformation = "Record not found", RefId = request.RefId, Type = request.Type };
                foreach (var field in GovernmentReportValidationFieldsOf(context, request.Type))
                {
                    var result = new GovernmentReportValidationResultInformation
                    {
                        RefId = request.RefId, RequiredFieldId = field.Id, Type = request.Type, AssociatedTemplateId = field.GovernmentReportTemplateId,
                        AssociatedTemplateName = field.GovernmentReportTemplateName, Description = field.Description, Field = field.FieldColumn, Template = field
                    };
                    // The value may live in another table; the target is the row that the record's
                    // BaseColumn points at.
                    var target = GovernmentReportTargetOf(context, record, field.FieldTable, field.BaseColumn);
                    var property = target == null ? null : target.GetType().GetProperty(field.FieldColumn ?? string.Empty);
                    // A field whose row or column cannot be resolved is reported as NotApplicable
                    // rather than invalid.
                    if (property == null)
                    {
                        result.ResultType = GovernmentReportValidationResultType.NotApplicable;
                        response.ResultCollection.Add(result);
                        continue;
                    }
                    result.Value = property.GetValue(target, null);
                    var valid = GovernmentReportValueValid(context, result.Value, field);
                    // A failed check is Invalid only when the field is required; otherwise it is
                    // InvalidButNotRequired.
                    result.ResultType = valid ? GovernmentReportValidationResultType.Valid : field.IsRequired ? GovernmentReportValidationResultType.Invalid : GovernmentReportValidationResultType.InvalidButNotRequired;
                    response.ResultCollection.Add(result);
                }
                return response;
            });
        }

        public GetIsGovernmentReportValidationUsedResponse GetIsGovernmentReportValidationUsed(GetIsGovernmentReportValidationUsedRequest request)
        {
            // True as soon as any one template is marked for validation.
            return Run(request, context => new GetIsGovernmentReportValidationUsedResponse { Success = true, IsGovernmentReportValidationUsed = context.GovernmentReportTemplates.Any(t => t.IsUsedForValidation) });
        }

        public UpdateGovernmentReportValidationValueResponse UpdateGovernmentReportValidationValue(UpdateGovernmentReportValidationValueRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Information;
                var field = context.GovernmentReportTemplateFieldItemRequiredFields.FirstOrDefault(f => f.Id == info.RequiredFieldId);
                if (field == null) return new UpdateGovernmentReportValidationValueResponse { FailureInformation = "Required field not found" };
                var record = GovernmentReportRecordOf(context, info.Type, info.RefId);
                // The target row is found the same way as in GetGovernmentReportValidationResults,
                // so a value is written where it was read.
                var target = record == null ? null : GovernmentReportTargetOf(context, record, field.FieldTable, field.BaseColumn);
                var property = target == null ? null : target.GetType().GetProperty(field.FieldColumn ?? string.Empty);
                if (property == null || !property.CanWrite) return new UpdateGovernmentReportValidationValueResponse { FailureInformation = "The field cannot be written" };
                // Nullable property types are unwrapped so int? is converted as int.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = info.Value;
                // An empty string for a non-string property becomes null; for an int? column, ""
                // stores null, while "12" passes through Convert.ChangeType with the current
                // culture and stores 12.
                if (value == null || (value is string && string.IsNullOrEmpty((string)value) && type != typeof(string))) value = null;
                else if (type == typeof(Guid)) value = value is Guid ? value : Guid.Parse(value.ToString());
                else if (!type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
                property.SetValue(target, value, null);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateGovernmentReportValidationValueResponse { Success = true };
            });
        }

        public GetCheckNumbersForPosiPayResponse GetCheckNumbersForPosiPay(GetCheckNumbersForPosiPayRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCheckNumbersForPosiPayResponse { Success = true };
                foreach (var yard in context.Yards.Where(y => request.YardIds.Contains(y.Id)).OrderBy(y => y.Name).ToList())
                {
                    // A yard's checks are those written by cashiers of that yard.
                    var checks = from check in context.AccountsPayableChecks
                                 join cashier in context.AccountsPayableCashiers on check.AccountsPayableCashierId equals cashier.Id
                                 where cashier.YardId == yard.Id
                                 select check;
                    // Casting to int? lets Max return null for a yard with no checks, which
                    // becomes 0.
                    var latest = checks.Select(c => (int?)c.CheckNumber).Max() ?? 0;
                    // The lowest check number not yet transferred to PosiPay; when all are
                    // transferred, it falls back to the latest. Checks 100 to 105 with 103 onward
                    // pending give 105 and 103.
                    var firstNotTransferred = checks.Where(c => !c.PosiPayTransferred).Select(c => (int?)c.CheckNumber).Min();
                    response.Numbers.Add(new CheckNumbersForPosiPayInformation { YardId = yard.Id, YardName = yard.Name, LatestCheck = latest, LastCheckNotTransferred = firstNotTransferred ?? latest });
                }
                return response;
            });
        }

        /// <summary>
        /// Builds an element whose attributes are the row's non-null scalar properties; navigation
        /// properties and collections fail the type test and are never read.
        /// </summary>
        private static XElement GovernmentReportXmlOf(string name, object row)
        {
            var element = new XElement(name);
            // Indexer properties are skipped because GetValue with no index arguments cannot read
            // them.
            foreach (var property in row.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                // Nullable types are unwrapped so int? or DateTime? columns still count as
                // scalars.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (!(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(decimal))) continue;
                var value = property.GetValue(row, null);
                if (value != null) element.SetAttributeValue(property.Name, value);
            }
            return element;
        }

        private static GovernmentReportTemplateFieldItemRequiredFieldInformation GovernmentReportRequiredFieldOf(GovernmentReportTemplateFieldItemRequiredField field)
        {
            var item = new GovernmentReportTemplateFieldItemRequiredFieldInformation();
            Mapper.Map(field, item);
            return item;
        }

        /// <summary>The required fields of one record type from the templates used for validation.</summary>
        private static List<GovernmentReportValidationFieldInformation> GovernmentReportValidationFieldsOf(FenlaRaEntities context, GovernmentReportValidationType type)
        {
            // The enum is cast to int because the column holds the type as a number.
            var typeValue = (int)type;
            // Only fields of templates marked IsUsedForValidation count, ordered by template name
            // and then by field order.
            var rows = (from field in context.GovernmentReportTemplateFieldItemRequiredFields
                        join link in context.GovernmentReportFieldItemReportTemplateXLinks on field.GovernmentReportFieldItemReportTemplateXLinkId equals link.Id
                        join template in context.GovernmentReportTemplates on link.ReportTemplateId equals template.Id
                        where template.IsUsedForValidation && field.GovernmentReportValidationType == typeValue
                        orderby template.TemplateName, link.FieldOrder
                        select new { field, template.Id, template.TemplateName }).ToList();
            // Table links are read once, ordered by Sequence, and filtered in memory per field.
            var links = context.TableLinks.OrderBy(l => l.Sequence).ToList();
            return rows.Select(r =>
            {
                var item = new GovernmentReportValidationFieldInformation();
                Mapper.Map(r.field, item);
                item.GovernmentReportTemplateId = r.Id;
                item.GovernmentReportTemplateName = r.TemplateName;
                // Links whose ToTable names the field's table, ignoring case, are attached to the
                // field.
                foreach (var link in links.Where(l => string.Equals(l.ToTable, r.field.FieldTable, StringComparison.OrdinalIgnoreCase)))
                    item.TableLinkCollection.Add(TableLinkToInformation(link));
                return item;
            }).ToList();
        }

        private static object GovernmentReportRecordOf(FenlaRaEntities context, GovernmentReportValidationType type, Guid refId)
        {
            switch (type)
            {
                case GovernmentReportValidationType.TicketHead: return context.TicketHeads.FirstOrDefault(t => t.Id == refId);
                case GovernmentReportValidationType.TicketItem: return context.TicketItems.FirstOrDefault(t => t.Id == refId);
                case GovernmentReportValidationType.Customer: return context.Customers.FirstOrDefault(c => c.Id == refId);
            }
            return null;
        }

        /// <summary>
        /// The row a field is read from: the record itself when the field's table is the record's, else the row of the field's
        /// table that the record's BaseColumn refers to.
        /// </summary>
        private static object GovernmentReportTargetOf(FenlaRaEntities context, object record, string fieldTable, string baseColumn)
        {
            // ObjectContext.GetObjectType turns an Entity Framework proxy type into its entity
            // type, so name comparisons see TicketHead and not a generated proxy name.
            var recordType = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(record.GetType());
            var table = (fieldTable ?? string.Empty).Trim();
            // An empty table name or one naming the record's own type means the value is on the
            // record itself.
            if (table.Length == 0 || GovernmentReportTableIs(recordType, table)) return record;
            // The target type is searched for in the record's assembly and must also appear as the
            // generic argument of a property on the context, so only entity types the context
            // exposes qualify.
            var targetType = recordType.Assembly.GetTypes().FirstOrDefault(t => GovernmentReportTableIs(t, table) && context.GetType().GetProperties().Any(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericArguments()[0] == t));
            var foreignKey = recordType.GetProperty(baseColumn ?? string.Empty);
            if (targetType == null || foreignKey == null) return null;
            var key = foreignKey.GetValue(record, null);
            // The foreign key value from BaseColumn is used as the primary key for Find; a null
            // key or no match gives null.
            return key == null ? null : context.Set(targetType).Find(key);
        }

        private static bool GovernmentReportTableIs(Type type, string table)
        {
            return string.Equals(type.Name, table, StringComparison.OrdinalIgnoreCase) || string.Equals(type.Name + "s", table, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(type.Name + "es", table, StringComparison.OrdinalIgnoreCase);
        }

        private static bool GovernmentReportValueValid(FenlaRaEntities context, object value, GovernmentReportTemplateFieldItemRequiredFieldInformation field)
        {
            // Null, blank strings, Guid.Empty and DateTime.MinValue all count as missing and so
            // invalid.
            if (value == null) return false;
            if (value is string && string.IsNullOrWhiteSpace((string)value)) return false;
            if (value is Guid && (Guid)value == Guid.Empty) return false;
            if (value is DateTime && (DateTime)value == DateTime.MinValue) return false;
            // With a user-defined list set for the field, the value must also be one of that
            // list's enabled entries.
            if (field.IsUserDefinedListUsedForValidation && field.UserDefinedListForValidationId != null)
            {
                var listId = field.UserDefinedListForValidationId.Value;
                var values = context.UserDefinedListValues.Where(v => v.ListId == listId && !v.IsDisabled).ToList();
                // A Guid is matched against the entry Id, anything else against CodeValue, trimmed
                // and ignoring case, so " abc " matches "ABC".
                return value is Guid ? values.Any(v => v.Id == (Guid)value) : values.Any(v => string.Equals(v.CodeValue, value.ToString().Trim(), StringComparison.OrdinalIgnoreCase));
            }
            // With no list check, any non-empty value is valid.
            return true;
        }
        #endregion
    }
}
