/*
 * Keeps the required fields attached to a government report template field link, and keeps the
 * invalid-field log consistent with them. The public methods read, add, update, remove or replace
 * these fields inside Run and save unless BypassSave is set. Four private helpers share the work:
 * GovernmentReportNewRequiredField stamps a new row, GovernmentReportUpdateRequiredField maps over
 * an existing row while keeping its identity and creation time, GovernmentReportSaveRequiredFields
 * picks between the two by Id, and GovernmentReportRemoveRequiredFields deletes the log entries
 * that name the fields together with the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;

using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region GovernmentReportTemplateFieldItemRequiredField
        public GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse GetGovernmentReportTemplateFieldItemRequiredFieldCollection(GetGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse { Success = true };
                // The query is run with ToList before the loop, and the fields come back oldest
                // first by DateCreated.
                foreach (var field in context.GovernmentReportTemplateFieldItemRequiredFields.Where(f => f.GovernmentReportFieldItemReportTemplateXLinkId == request.GovernmentReportFieldItemRportTemplateXLinkId).OrderBy(f => f.DateCreated).ToList())
                    response.GovernmentReportTemplateFieldItemRequiredFieldCollection.Add(GovernmentReportRequiredFieldOf(field));
                return response;
            });
        }

        public AddGovernmentReportTemplateFieldItemRequiredFieldResponse AddGovernmentReportTemplateFieldItemRequiredField(AddGovernmentReportTemplateFieldItemRequiredFieldRequest request)
        {
            return Run(request, context =>
            {
                var info = request.GovernmentReportTemplateFieldItemRequiredField;
                // The field must name an existing template field link, or a failure is returned
                // and nothing is added.
                if (!context.GovernmentReportFieldItemReportTemplateXLinks.Any(l => l.Id == info.GovernmentReportFieldItemReportTemplateXLinkId))
                    return new AddGovernmentReportTemplateFieldItemRequiredFieldResponse { FailureInformation = "Template field not found" };
                // The new row gets a fresh DateCreated and a null DateModified whatever values the
                // request carried.
                context.GovernmentReportTemplateFieldItemRequiredFields.Add(GovernmentReportNewRequiredField(info));
                if (!request.BypassSave) context.SaveChanges();
                return new AddGovernmentReportTemplateFieldItemRequiredFieldResponse { Success = true };
            });
        }

        public RemoveGovernmentReportTemplateFieldItemRequiredFieldResponse RemoveGovernmentReportTemplateFieldItemRequiredField(RemoveGovernmentReportTemplateFieldItemRequiredFieldRequest request)
        {
            return Run(request, context =>
            {
                var field = context.GovernmentReportTemplateFieldItemRequiredFields.FirstOrDefault(f => f.Id == request.GovernmentReportTemplateFieldItemRequiredFieldId);
                if (field == null) return new RemoveGovernmentReportTemplateFieldItemRequiredFieldResponse { FailureInformation = "Required field not found" };
                // Going through the shared helper also removes the log entries that name this
                // field.
                GovernmentReportRemoveRequiredFields(context, new List<GovernmentReportTemplateFieldItemRequiredField> { field });
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveGovernmentReportTemplateFieldItemRequiredFieldResponse { Success = true };
            });
        }

        public UpdateGovernmentReportTemplateFieldItemRequiredFieldResponse UpdateGovernmentReportTemplateFieldItemRequiredField(UpdateGovernmentReportTemplateFieldItemRequiredFieldRequest request)
        {
            return Run(request, context =>
            {
                var info = request.GovernmentReportTemplateFieldItemRequiredField;
                // An unknown Id is refused here, while the collection update below adds such an
                // entry as a new row.
                var field = context.GovernmentReportTemplateFieldItemRequiredFields.FirstOrDefault(f => f.Id == info.Id);
                if (field == null) return new UpdateGovernmentReportTemplateFieldItemRequiredFieldResponse { FailureInformation = "Required field not found" };
                // The helper keeps the row's Id and DateCreated and stamps DateModified.
                GovernmentReportUpdateRequiredField(field, info);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateGovernmentReportTemplateFieldItemRequiredFieldResponse { Success = true };
            });
        }

        public UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse UpdateGovernmentReportTemplateFieldItemRequiredFieldCollection(UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest request)
        {
            return Run(request, context =>
            {
                // Entries are matched by Id: a known Id updates that row, and an empty or unknown
                // Id adds a new one. The link is not checked here, and no row is removed.
                GovernmentReportSaveRequiredFields(context, request.GovernmentReportTemplateFieldItemRequiredFieldCollection);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse { Success = true };
            });
        }

        public UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollection(UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest request)
        {
            return Run(request, context =>
            {
                // The template field's required fields become those sent: the sent ones are updated or added, the others
                // removed with the invalid-field log entries that name them.
                var sent = request.GovernmentReportTemplateFieldItemRequiredFieldCollection ?? new List<GovernmentReportTemplateFieldItemRequiredFieldInformation>();
                // Entries with an empty Id contribute Guid.Empty, so they match no stored field
                // and keep nothing from being removed.
                var sentIds = sent.Select(f => f.Id).ToList();
                // Fields of this link that are not in the sent list are removed before the sent
                // ones are saved. Example: stored A, B, C; sent B and a new D: A and C go with
                // their log entries, B is updated and D is added.
                GovernmentReportRemoveRequiredFields(context, context.GovernmentReportTemplateFieldItemRequiredFields
                    .Where(f => f.GovernmentReportFieldItemReportTemplateXLinkId == request.GovernmentReportFieldItemReportTemplateXLinkId && !sentIds.Contains(f.Id)).ToList());
                // Every sent entry is set to the request's link before saving, so the rows written
                // or updated belong to that link whatever link they named.
                foreach (var info in sent) info.GovernmentReportFieldItemReportTemplateXLinkId = request.GovernmentReportFieldItemReportTemplateXLinkId;
                GovernmentReportSaveRequiredFields(context, sent);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse { Success = true };
            });
        }

        /// <summary>Updates the listed required fields that exist (by Id) and adds the others.</summary>
        private static void GovernmentReportSaveRequiredFields(FenlaRaEntities context, IEnumerable<GovernmentReportTemplateFieldItemRequiredFieldInformation> fields)
        {
            // Entries are handled one at a time in the order given.
            foreach (var info in fields)
            {
                // An empty Id skips the lookup; a non-empty Id that matches no row also leads to
                // an add, keeping the given Id.
                var field = info.Id == Guid.Empty ? null : context.GovernmentReportTemplateFieldItemRequiredFields.FirstOrDefault(f => f.Id == info.Id);
                if (field == null) context.GovernmentReportTemplateFieldItemRequiredFields.Add(GovernmentReportNewRequiredField(info));
                else GovernmentReportUpdateRequiredField(field, info);
            }
        }

        private static GovernmentReportTemplateFieldItemRequiredField GovernmentReportNewRequiredField(GovernmentReportTemplateFieldItemRequiredFieldInformation info)
        {
            var field = new GovernmentReportTemplateFieldItemRequiredField();
            Mapper.Map(info, field);
            // A client-chosen Id is kept; only an empty one is replaced.
            if (field.Id == Guid.Empty) field.Id = Guid.NewGuid();
            field.DateCreated = DateTime.Now;
            field.DateModified = null;
            return field;
        }

        private static void GovernmentReportUpdateRequiredField(GovernmentReportTemplateFieldItemRequiredField field, GovernmentReportTemplateFieldItemRequiredFieldInformation info)
        {
            // Mapping copies onto the whole entity, so the Id and creation time are saved here and
            // put back afterwards; without this an update could change the row's key or lose its
            // DateCreated.
            var id = field.Id;
            var created = field.DateCreated;
            Mapper.Map(info, field);
            field.Id = id;
            field.DateCreated = created;
            field.DateModified = DateTime.Now;
        }

        /// <summary>
        /// Deletes the log entries that name the fields and then the fields, in the same context so
        /// both go in one SaveChanges and no entry is left naming a removed field.
        /// </summary>
        private static void GovernmentReportRemoveRequiredFields(FenlaRaEntities context, List<GovernmentReportTemplateFieldItemRequiredField> fields)
        {
            // The ids are taken first so the log query can use Contains on a plain list.
            var ids = fields.Select(f => f.Id).ToList();
            context.GovernmentReportInvalidRequiredFieldLogs.RemoveRange(context.GovernmentReportInvalidRequiredFieldLogs.Where(l => ids.Contains(l.GovernmentReportTemplateFieldItemRequiredFieldId)));
            context.GovernmentReportTemplateFieldItemRequiredFields.RemoveRange(fields);
        }
        #endregion
    }
}
