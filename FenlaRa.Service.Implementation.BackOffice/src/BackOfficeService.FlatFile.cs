/*
 * Manages flat file definitions: fields (a property name under a flat file type, with amount and
 * account-placeholder flags), templates named within a type, and template fields that place a
 * field in a template in sequence. Each public method runs inside Run, checks its input, maps
 * between Information objects and entities with the helpers at the end, and saves unless
 * BypassSave is set. Adding or updating a template with a field collection brings its template
 * fields in line through FlatFileSyncTemplateFields. Template fields can also be added, changed
 * and removed one at a time. A field used by any template field cannot be removed, and removing a
 * template first removes its template fields.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Flat File Methods
        public AddFlatFileFieldResponse AddFlatFileField(AddFlatFileFieldRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Information;
                // A blank or whitespace property name is refused.
                if (string.IsNullOrWhiteSpace(info.PropertyName)) return new AddFlatFileFieldResponse { FailureInformation = "A field needs a property name" };
                var type = (int)info.FlatFileType;
                // The pair of flat file type and property name must be new.
                if (context.FlatFileFields.Any(f => f.FlatFileType == type && f.PropertyName == info.PropertyName))
                    return new AddFlatFileFieldResponse { FailureInformation = "This field already exists" };
                // An empty Id gets a fresh Guid; any other Id is used as sent.
                var field = new FlatFileField { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id };
                FlatFileFieldFromInformation(info, field);
                context.FlatFileFields.Add(field);
                if (!request.BypassSave) context.SaveChanges();
                return new AddFlatFileFieldResponse { Success = true };
            });
        }

        public UpdateFlatFileFieldResponse UpdateFlatFileField(UpdateFlatFileFieldRequest request)
        {
            return Run(request, context =>
            {
                // The field is found by the Id inside the information, and all mapped values are
                // then overwritten.
                var field = context.FlatFileFields.FirstOrDefault(f => f.Id == request.Information.Id);
                if (field == null) return new UpdateFlatFileFieldResponse { FailureInformation = "Field not found" };
                FlatFileFieldFromInformation(request.Information, field);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateFlatFileFieldResponse { Success = true };
            });
        }

        public GetFlatFileFieldCollectionResponse GetFlatFileFieldCollection(GetFlatFileFieldCollectionRequest request)
        {
            return Run(request, context => new GetFlatFileFieldCollectionResponse
            {
                Success = true,
                InformationCollection = context.FlatFileFields.OrderBy(f => f.FlatFileType).ThenBy(f => f.PropertyName).ToList()
                    .Select(f => new FlatFileFieldInformation
                    {
                        Id = f.Id,
                        FlatFileType = (FenlaRa.GeneralLedger.Objects.FlatFileType)f.FlatFileType,
                        PropertyName = f.PropertyName,
                        IsAmount = f.IsAmount,
                        IsDoubleEntryAccountPlaceHolder = f.IsDoubleEntryAccountPlaceHolder
                    }).ToList()
            });
        }

        public RemoveFlatFileFieldResponse RemoveFlatFileField(RemoveFlatFileFieldRequest request)
        {
            return Run(request, context =>
            {
                var field = context.FlatFileFields.FirstOrDefault(f => f.Id == request.Id);
                if (field == null) return new RemoveFlatFileFieldResponse { FailureInformation = "Field not found" };
                // A field referenced by a template field of any template is refused.
                if (context.FlatFileTemplateFields.Any(f => f.FlatFileFieldId == field.Id))
                    return new RemoveFlatFileFieldResponse { FailureInformation = "The field is used by a template" };
                context.FlatFileFields.Remove(field);
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveFlatFileFieldResponse { Success = true };
            });
        }

        public AddFlatFileTemplateResponse AddFlatFileTemplate(AddFlatFileTemplateRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Information;
                if (string.IsNullOrWhiteSpace(info.Name)) return new AddFlatFileTemplateResponse { FailureInformation = "A template needs a name" };
                var type = (int)info.FlatFileType;
                // A template name is unique within its flat file type; the same name may exist
                // under another type.
                if (context.FlatFileTemplates.Any(t => t.FlatFileType == type && t.Name == info.Name))
                    return new AddFlatFileTemplateResponse { FailureInformation = "A template with this name already exists" };
                // DateCreated is set here only; updates set DateModified instead.
                var template = new FlatFileTemplate { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, DateCreated = DateTime.Now };
                FlatFileTemplateFromInformation(info, template);
                context.FlatFileTemplates.Add(template);
                // The template is added before its fields are synced. A null collection adds no
                // fields.
                FlatFileSyncTemplateFields(context, template.Id, info.FlatFileTemplateFieldCollection);
                if (!request.BypassSave) context.SaveChanges();
                return new AddFlatFileTemplateResponse { Success = true };
            });
        }

        public UpdateFlatFileTemplateResponse UpdateFlatFileTemplate(UpdateFlatFileTemplateRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Information;
                var template = context.FlatFileTemplates.FirstOrDefault(t => t.Id == info.Id);
                if (template == null) return new UpdateFlatFileTemplateResponse { FailureInformation = "Template not found" };
                // The template is looked up before the name is checked, so an unknown Id reports
                // "not found" even when the name is blank.
                if (string.IsNullOrWhiteSpace(info.Name)) return new UpdateFlatFileTemplateResponse { FailureInformation = "A template needs a name" };
                FlatFileTemplateFromInformation(info, template);
                template.DateModified = DateTime.Now;
                // A null collection leaves the template's fields as they are, while an empty
                // collection removes them all.
                FlatFileSyncTemplateFields(context, template.Id, info.FlatFileTemplateFieldCollection);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateFlatFileTemplateResponse { Success = true };
            });
        }

        public GetFlatFileTemplateResponse GetFlatFileTemplate(GetFlatFileTemplateRequest request)
        {
            return Run(request, context =>
            {
                var template = context.FlatFileTemplates.FirstOrDefault(t => t.Id == request.FlatFileTemplateId);
                if (template == null) return new GetFlatFileTemplateResponse { FailureInformation = "Template not found" };
                // The single-template read always includes the fields, ordered by Sequence.
                return new GetFlatFileTemplateResponse { Success = true, Information = FlatFileTemplateToInformation(context, template, true) };
            });
        }

        public GetFlatFileTemplateCollectionResponse GetFlatFileTemplateCollection(GetFlatFileTemplateCollectionRequest request)
        {
            return Run(request, context =>
            {
                var type = (int)request.FlatFileType;
                // Unknown means every type; any other type narrows the list to templates of that
                // type. Each template's fields are read with their own query only when
                // IncludeFields is set.
                var templates = context.FlatFileTemplates.Where(t => request.FlatFileType == FenlaRa.GeneralLedger.Objects.FlatFileType.Unknown || t.FlatFileType == type)
                    .OrderBy(t => t.Name).ToList();
                return new GetFlatFileTemplateCollectionResponse
                {
                    Success = true,
                    InformationCollection = templates.Select(t => FlatFileTemplateToInformation(context, t, request.IncludeFields)).ToList()
                };
            });
        }

        public RemoveFlatFileTemplateResponse RemoveFlatFileTemplate(RemoveFlatFileTemplateRequest request)
        {
            return Run(request, context =>
            {
                var template = context.FlatFileTemplates.FirstOrDefault(t => t.Id == request.Id);
                if (template == null) return new RemoveFlatFileTemplateResponse { FailureInformation = "Template not found" };
                // The template's fields are marked for removal along with the template, so one
                // save removes both.
                context.FlatFileTemplateFields.RemoveRange(context.FlatFileTemplateFields.Where(f => f.FlatFileTemplateId == template.Id).ToList());
                context.FlatFileTemplates.Remove(template);
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveFlatFileTemplateResponse { Success = true };
            });
        }

        public AddFlatFileTemplateFieldResponse AddFlatFileTemplateField(AddFlatFileTemplateFieldRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Information;
                // The owning template comes from the information and must already exist.
                if (!context.FlatFileTemplates.Any(t => t.Id == info.FlatFileTemplateId)) return new AddFlatFileTemplateFieldResponse { FailureInformation = "Template not found" };
                // DateCreated is set before the mapping, and FlatFileTemplateFieldFromInformation
                // keeps it.
                var field = new FlatFileTemplateField { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, DateCreated = DateTime.Now };
                FlatFileTemplateFieldFromInformation(info, field);
                context.FlatFileTemplateFields.Add(field);
                if (!request.BypassSave) context.SaveChanges();
                return new AddFlatFileTemplateFieldResponse { Success = true };
            });
        }

        public UpdateFlatFileTemplateFieldResponse UpdateFlatFileTemplateField(UpdateFlatFileTemplateFieldRequest request)
        {
            return Run(request, context =>
            {
                var field = context.FlatFileTemplateFields.FirstOrDefault(f => f.Id == request.Information.Id);
                if (field == null) return new UpdateFlatFileTemplateFieldResponse { FailureInformation = "Template field not found" };
                FlatFileTemplateFieldFromInformation(request.Information, field);
                // DateModified is set after the mapping, so it records this update whatever the
                // information carried.
                field.DateModified = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateFlatFileTemplateFieldResponse { Success = true };
            });
        }

        public GetFlatFileTemplateFieldCollectionResponse GetFlatFileTemplateFieldCollection(GetFlatFileTemplateFieldCollectionRequest request)
        {
            return Run(request, context => new GetFlatFileTemplateFieldCollectionResponse
            {
                Success = true,
                InformationCollection = context.FlatFileTemplateFields.Where(f => f.FlatFileTemplateId == request.FlatFileTemplateId).OrderBy(f => f.Sequence).ToList()
                    .Select(FlatFileTemplateFieldToInformation).ToList()
            });
        }

        public RemoveFlatFileTemplateFieldResponse RemoveFlatFileTemplateField(RemoveFlatFileTemplateFieldRequest request)
        {
            return Run(request, context =>
            {
                var field = context.FlatFileTemplateFields.FirstOrDefault(f => f.Id == request.Id);
                if (field == null) return new RemoveFlatFileTemplateFieldResponse { FailureInformation = "Template field not found" };
                context.FlatFileTemplateFields.Remove(field);
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveFlatFileTemplateFieldResponse { Success = true };
            });
        }
        #endregion

        #region Flat File helpers
        /// <summary>
        /// The enum type is stored as its int value.
        /// </summary>
        private static void FlatFileFieldFromInformation(FlatFileFieldInformation info, FlatFileField field)
        {
            field.FlatFileType = (int)info.FlatFileType;
            field.PropertyName = info.PropertyName;
            field.IsAmount = info.IsAmount;
            field.IsDoubleEntryAccountPlaceHolder = info.IsDoubleEntryAccountPlaceHolder;
        }

        private static void FlatFileTemplateFromInformation(FlatFileTemplateInformation info, FlatFileTemplate template)
        {
            template.FlatFileType = (int)info.FlatFileType;
            template.Name = info.Name;
            template.Description = info.Description;
        }

        private static FlatFileTemplateInformation FlatFileTemplateToInformation(FenlaRaEntities context, FlatFileTemplate template, bool includeFields)
        {
            var info = new FlatFileTemplateInformation
            {
                Id = template.Id,
                FlatFileType = (FenlaRa.GeneralLedger.Objects.FlatFileType)template.FlatFileType,
                Name = template.Name,
                Description = template.Description,
                DateCreated = template.DateCreated,
                DateModified = template.DateModified
            };
            if (includeFields)
                foreach (var field in context.FlatFileTemplateFields.Where(f => f.FlatFileTemplateId == template.Id).OrderBy(f => f.Sequence).ToList())
                    info.FlatFileTemplateFieldCollection.Add(FlatFileTemplateFieldToInformation(field));
            return info;
        }

        private static void FlatFileTemplateFieldFromInformation(FlatFileTemplateFieldInformation info, FlatFileTemplateField field)
        {
            // The Id and DateCreated are read before the mapping and put back after it, so the
            // information cannot change a row's key or creation time.
            var id = field.Id;
            var created = field.DateCreated;
            Mapper.Map(info, field);
            field.Id = id;
            // A DateCreated still at DateTime.MinValue is treated as unset and becomes the current
            // time.
            field.DateCreated = created == DateTime.MinValue ? DateTime.Now : created;
            // The enum is set explicitly as its int value after the mapping.
            field.DefaultValueType = (int)info.DefaultValueType;
        }

        private static FlatFileTemplateFieldInformation FlatFileTemplateFieldToInformation(FlatFileTemplateField field)
        {
            var info = new FlatFileTemplateFieldInformation();
            Mapper.Map(field, info);
            // The stored int is cast back to FieldType.
            info.DefaultValueType = (FieldType)field.DefaultValueType;
            return info;
        }

        /// <summary>A template's fields become those of the collection: each added or updated, any other removed.</summary>
        private static void FlatFileSyncTemplateFields(FenlaRaEntities context, Guid templateId, ICollection<FlatFileTemplateFieldInformation> fields)
        {
            // A null collection means the fields are left untouched; only an empty one clears
            // them.
            if (fields == null) return;
            var existing = context.FlatFileTemplateFields.Where(f => f.FlatFileTemplateId == templateId).ToList();
            var keep = new List<Guid>();
            foreach (var info in fields)
            {
                // Each incoming item is pointed at this template before it is mapped onto a row.
                info.FlatFileTemplateId = templateId;
                // Items are matched by Id against this template's existing fields only. An empty
                // Id, or one not among them, creates a new row.
                var field = existing.FirstOrDefault(f => f.Id == info.Id);
                if (field == null)
                {
                    field = new FlatFileTemplateField { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, DateCreated = DateTime.Now };
                    context.FlatFileTemplateFields.Add(field);
                }
                else field.DateModified = DateTime.Now;
                // Both new and existing rows are filled by the same mapping, which keeps each
                // row's Id and DateCreated.
                FlatFileTemplateFieldFromInformation(info, field);
                keep.Add(field.Id);
            }
            // Existing fields not named in the collection are removed. Example: existing {A, B}
            // with incoming {B, new} updates B, adds the new one and removes A.
            context.FlatFileTemplateFields.RemoveRange(existing.Where(f => !keep.Contains(f.Id)).ToList());
        }
        #endregion
    }
}
