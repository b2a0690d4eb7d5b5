/*
 * Creates, updates and reads dispatch container types and the link rows that tie each type to
 * truck types. Saving maps the request onto the entity, then brings the link rows into line with
 * the request's truck type list. Every read path ends in ContainerTypesOf, which attaches the
 * related truck type ids. The list and search paths first pass through ContainerTypeFilter for the
 * tag and override flags and for ordering by Type.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Dispatch Container Type (Like dumpster)
        public SaveDispatchContainerTypeResponse SaveDispatchContainerType(SaveDispatchContainerTypeRequest request)
        {
            return Run(request, context =>
            {
                var info = request.ContainerType;
                // A missing Type name stops the save before anything is looked up or changed.
                if (string.IsNullOrEmpty(info.Type)) return new SaveDispatchContainerTypeResponse { FailureInformation = "Enter a container type" };
                var type = context.DispatchContainerTypes.FirstOrDefault(t => t.Id == info.Id);
                if (type == null)
                {
                    // The id is set on info before mapping, so the new entity and every link added
                    // below share it. A non-empty id that matches no row is kept, and the type is
                    // created under that id.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    type = new DispatchContainerType();
                    context.DispatchContainerTypes.Add(type);
                }
                Mapper.Map(info, type);
                // When the request's list is not null, this is that same list, and the loop below
                // removes items from it.
                var related = info.RelatedTruckTypes ?? new List<Guid>();
                // Brings the link rows in line with the requested truck types. Example: stored
                // links to truck types A and B, requested [B, C]. A is not in the list, so its
                // link is deleted. B is taken off the list and its link stays, which leaves [C] to
                // be added below.
                foreach (var link in context.TruckContainerTypesXLinks.Where(x => x.ContainerTypeId == info.Id).ToList())
                {
                    if (!related.Remove(link.TruckTypeId)) context.TruckContainerTypesXLinks.Remove(link);
                }
                // Only truck types left after the loop lack a link; Distinct adds one new link per
                // remaining truck type id.
                foreach (var truckTypeId in related.Distinct())
                    context.TruckContainerTypesXLinks.Add(new TruckContainerTypesXLink { Id = Guid.NewGuid(), TruckTypeId = truckTypeId, ContainerTypeId = info.Id });
                if (!request.BypassSave) context.SaveChanges();
                return new SaveDispatchContainerTypeResponse { Success = true };
            });
        }

        public GetDispatchContainerTypeResponse GetDispatchContainerType(GetDispatchContainerTypeRequest request)
        {
            return Run(request, context =>
            {
                var type = context.DispatchContainerTypes.FirstOrDefault(t => t.Id == request.TypeId);
                if (type == null) return new GetDispatchContainerTypeResponse { FailureInformation = "Container type not found" };
                // Single holds because ContainerTypesOf yields one item per input type. All truck
                // types, ordered by Type, are returned alongside it through TruckTypesOf.
                return new GetDispatchContainerTypeResponse
                {
                    ContainerType = ContainerTypesOf(context, new List<DispatchContainerType> { type }).Single(),
                    AllTruckTypes = TruckTypesOf(context, context.TruckTypes.OrderBy(t => t.Type).ToList()), Success = true
                };
            });
        }

        public GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
        {
            return Run(request, context => new GetDispatchContainerTypeListResponse { ContainerTypes = ContainerTypesOf(context, ContainerTypeFilter(context.DispatchContainerTypes, request.IsTagRequired, request.IsAllowOverride)), Success = true });
        }

        public ApiGetDispatchContainerTypeListResponse ApiGetDispatchContainerTypeList(ApiGetDispatchContainerTypeListRequest request)
        {
            // Runs the same query as GetDispatchContainerTypeList; only the response type differs.
            return Run(request, context => new ApiGetDispatchContainerTypeListResponse { ContainerTypes = ContainerTypesOf(context, ContainerTypeFilter(context.DispatchContainerTypes, request.IsTagRequired, request.IsAllowOverride)), Success = true });
        }

        public GetDispatchContainerTypeByIdsResponse GetDispatchContainerTypeByIds(GetDispatchContainerTypeByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.Ids ?? new List<Guid>();
                return new GetDispatchContainerTypeByIdsResponse { ContainerTypes = ContainerTypesOf(context, context.DispatchContainerTypes.Where(t => ids.Contains(t.Id)).OrderBy(t => t.Type).ToList()), Success = true };
            });
        }

        public SearchDispatchContainerTypeResponse SearchDispatchContainerType(SearchDispatchContainerTypeRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // A null search text has become empty, so Contains is never given null; the text
                // may match either the Type or the Description column.
                var types = context.DispatchContainerTypes.Where(t => t.Type.Contains(text) || t.Description.Contains(text));
                return new SearchDispatchContainerTypeResponse { Types = ContainerTypesOf(context, ContainerTypeFilter(types, request.IsTagRequired, request.IsAllowOverride)), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetDispatchContainerTypeAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // Only Type names that start with the text are offered, and MaxReturn is handed on
                // to DispatchSuggestions.
                return DispatchSuggestions(context.DispatchContainerTypes.Where(t => t.Type.StartsWith(text)).Select(t => t.Type), request.MaxReturn);
            });
        }
        #endregion

        /// <summary>The types that need a tag, or allow an override, when the request asks for only those.</summary>
        private static List<DispatchContainerType> ContainerTypeFilter(IQueryable<DispatchContainerType> types, bool isTagRequired, bool isAllowOverride)
        {
            // The flags narrow the query and combine. False means no restriction, not "only types
            // without the flag". With both true, only types that need a tag and also allow an
            // override remain.
            if (isTagRequired) types = types.Where(t => t.TagRequired);
            if (isAllowOverride) types = types.Where(t => t.AllowOverride);
            // Ordering by Type and calling ToList run the query here, so callers get a
            // materialized list.
            return types.OrderBy(t => t.Type).ToList();
        }

        /// <summary>
        /// Turns container type entities into contract objects in the input order, each carrying
        /// the ids of its linked truck types.
        /// </summary>
        private static List<ContainerTypeInformation> ContainerTypesOf(FenlaRaEntities context, List<DispatchContainerType> types)
        {
            var ids = types.Select(t => t.Id).ToList();
            // All links for the given types are read in one query and split per type in memory. A
            // type with no links gets an empty RelatedTruckTypes list.
            var links = context.TruckContainerTypesXLinks.Where(x => ids.Contains(x.ContainerTypeId)).ToList();
            return types.Select(t => new ContainerTypeInformation
            {
                Id = t.Id, Type = t.Type, Description = t.Description, Notes = t.Notes, TagRequired = t.TagRequired, AllowOverride = t.AllowOverride, IconColor = t.IconColor,
                RelatedTruckTypes = links.Where(x => x.ContainerTypeId == t.Id).Select(x => x.TruckTypeId).ToList()
            }).ToList();
        }
    }
}
