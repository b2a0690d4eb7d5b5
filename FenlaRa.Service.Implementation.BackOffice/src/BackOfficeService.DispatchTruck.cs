/*
 * Serves the back-office requests for trucks, truck types and truck statuses. Each public method
 * passes a lambda to Run, which hands it a data context. The lambda answers either with
 * FailureInformation holding a message or with Success set. Saves look the entity up by Id, create
 * and add one when none is found, copy the incoming information onto it, and call SaveChanges
 * unless BypassSave is set. Truck lists and searches narrow their rows with TruckFilter and
 * project them with TruckListOf, while truck-type reads go through TruckTypesOf, which attaches
 * each type's container-type links. Truck statuses are the values of the user-defined list whose
 * CodeMastEnum is the VehicleStatus name.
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
        #region Dispatch Truck
        public SaveTruckResponse SaveTruck(SaveTruckRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Truck;
                // A null or empty truck number is refused before any lookup, so nothing is added
                // to the context.
                if (string.IsNullOrEmpty(info.TruckNumber)) return new SaveTruckResponse { FailureInformation = "Enter a truck number" };
                // The t.Id != info.Id term lets a truck keep its own number when it is saved
                // again. For a new truck with an empty Id, every existing truck counts, so any
                // match blocks the save.
                if (context.Trucks.Any(t => t.TruckNumber == info.TruckNumber && t.Id != info.Id)) return new SaveTruckResponse { FailureInformation = "Truck number " + info.TruckNumber + " is already in use" };
                var truck = context.Trucks.FirstOrDefault(t => t.Id == info.Id);
                // No row with this Id means an insert. An empty Id and an unset (MinValue)
                // creation date are filled in on info before mapping, so that the mapping carries
                // them onto the new entity.
                if (truck == null)
                {
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    if (info.DateCreated == DateTime.MinValue) info.DateCreated = DateTime.Now;
                    truck = new Truck();
                    context.Trucks.Add(truck);
                }
                Mapper.Map(info, truck);
                // The entity spells this field NextServiceMilage and the contract
                // NextServiceMileage, so it is copied by hand after the map.
                truck.NextServiceMilage = info.NextServiceMileage;
                // With BypassSave set nothing is written here, and the added or changed truck is
                // left pending in the context.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTruckResponse { Success = true };
            });
        }

        public GetTruckResponse GetTruck(GetTruckRequest request)
        {
            return Run(request, context =>
            {
                var truck = context.Trucks.FirstOrDefault(t => t.Id == request.TruckId);
                // An unknown TruckId gives a failure response with no Truck.
                if (truck == null) return new GetTruckResponse { FailureInformation = "Truck not found" };
                var response = new GetTruckResponse { Truck = new TruckInformation(), Success = true };
                Mapper.Map(truck, response.Truck);
                // Copied by hand for the same reason as in SaveTruck: the entity and contract
                // names differ.
                response.Truck.NextServiceMileage = truck.NextServiceMilage;
                return response;
            });
        }

        public GetTruckListResponse GetTruckList(GetTruckListRequest request)
        {
            // Starting from every truck, the list holds those that pass the inactive, status and
            // type filters, ordered by truck number.
            return Run(request, context => new GetTruckListResponse { Trucks = TruckListOf(TruckFilter(context.Trucks, request.IncludeInactive, request.TruckStatusList, request.TruckTypesList)), Success = true });
        }

        public SearchTruckResponse SearchTruck(SearchTruckRequest request)
        {
            return Run(request, context =>
            {
                // A null search text becomes empty, and Contains with an empty string matches
                // every row, so the search then returns every truck that passes the filters.
                var text = request.SearchText ?? string.Empty;
                // A truck matches when the text occurs in any one of its number, description, tag
                // number or VIN.
                var trucks = context.Trucks.Where(t => t.TruckNumber.Contains(text) || t.Description.Contains(text) || t.TagNumber.Contains(text) || t.VehicleIdentificationNumber.Contains(text));
                return new SearchTruckResponse { Trucks = TruckListOf(TruckFilter(trucks, request.IncludeInactive, request.TruckStatusList, request.TruckTypesList)), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetTruckAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // Truck numbers and descriptions that start with the text are joined into one
                // sequence and passed to DispatchSuggestions together with MaxReturn.
                return DispatchSuggestions(context.Trucks.Where(t => t.TruckNumber.StartsWith(text)).Select(t => t.TruckNumber)
                    .Concat(context.Trucks.Where(t => t.Description.StartsWith(text)).Select(t => t.Description)), request.MaxReturn);
            });
        }

        public SaveTruckTypeResponse SaveTruckType(SaveTruckTypeRequest request)
        {
            return Run(request, context =>
            {
                var info = request.TruckType;
                // A truck type must have a non-empty Type. On a new type the Id is filled in
                // before the links below are written, so the links use the final Id.
                if (string.IsNullOrEmpty(info.Type)) return new SaveTruckTypeResponse { FailureInformation = "Enter a truck type" };
                var type = context.TruckTypes.FirstOrDefault(t => t.Id == info.Id);
                if (type == null)
                {
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    type = new TruckType();
                    context.TruckTypes.Add(type);
                }
                Mapper.Map(info, type);
                // The links are made to match RelatedContainerTypes. An existing link whose
                // container type is in the list is kept and struck off the list, and any other
                // link is removed; whatever is left in the list is then added. Example: stored
                // {A,B} and sent {B,C} gives A removed, B kept and C added.
                var related = info.RelatedContainerTypes ?? new List<Guid>();
                // ToList reads the existing links before any Remove call, so the loop does not
                // enumerate a set that it is changing.
                foreach (var link in context.TruckContainerTypesXLinks.Where(x => x.TruckTypeId == info.Id).ToList())
                {
                    if (!related.Remove(link.ContainerTypeId)) context.TruckContainerTypesXLinks.Remove(link);
                }
                // Distinct keeps a container type that is listed twice among the remaining ones
                // from getting two new links.
                foreach (var containerTypeId in related.Distinct())
                    context.TruckContainerTypesXLinks.Add(new TruckContainerTypesXLink { Id = Guid.NewGuid(), TruckTypeId = info.Id, ContainerTypeId = containerTypeId });
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTruckTypeResponse { Success = true };
            });
        }

        public GetTruckTypeResponse GetTruckType(GetTruckTypeRequest request)
        {
            return Run(request, context =>
            {
                var type = context.TruckTypes.FirstOrDefault(t => t.Id == request.TruckTypeId);
                if (type == null) return new GetTruckTypeResponse { FailureInformation = "Truck type not found" };
                // TruckTypesOf is given a one-item list, so Single returns that type's
                // information. The response also carries every container type, sorted by Type, so
                // the caller can offer choices.
                return new GetTruckTypeResponse { TruckType = TruckTypesOf(context, new List<TruckType> { type }).Single(), AllContainerTypes = ContainerTypesOf(context, context.DispatchContainerTypes.OrderBy(c => c.Type).ToList()), Success = true };
            });
        }

        public GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request)
        {
            // TruckTypesOf receives every truck type ordered by Type, and this order is kept in
            // the response.
            return Run(request, context => new GetTruckTypeListResponse { TruckTypes = TruckTypesOf(context, context.TruckTypes.OrderBy(t => t.Type).ToList()), Success = true });
        }

        public SearchTruckTypeResponse SearchTruckType(SearchTruckTypeRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // A type matches when the text occurs in its Type or its Description; an empty
                // text matches every type.
                return new SearchTruckTypeResponse { TruckTypes = TruckTypesOf(context, context.TruckTypes.Where(t => t.Type.Contains(text) || t.Description.Contains(text)).OrderBy(t => t.Type).ToList()), Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetTruckTypeAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                return DispatchSuggestions(context.TruckTypes.Where(t => t.Type.StartsWith(text)).Select(t => t.Type), request.MaxReturn);
            });
        }

        public GetTruckByIdsResponse GetTruckByIds(GetTruckByIdsRequest request)
        {
            return Run(request, context =>
            {
                // A null Ids list becomes empty, which matches no rows. TruckFilter is not
                // applied, so disabled trucks are returned as well.
                var ids = request.Ids ?? new List<Guid>();
                return new GetTruckByIdsResponse { Trucks = TruckListOf(context.Trucks.Where(t => ids.Contains(t.Id))), Success = true };
            });
        }

        public GetTruckTypeByIdsResponse GetTruckTypeByIds(GetTruckTypeByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.Ids ?? new List<Guid>();
                return new GetTruckTypeByIdsResponse { TruckTypes = TruckTypesOf(context, context.TruckTypes.Where(t => ids.Contains(t.Id)).OrderBy(t => t.Type).ToList()), Success = true };
            });
        }

        public GetTruckStatusByIdsResponse GetTruckStatusByIds(GetTruckStatusByIdsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.Ids ?? new List<Guid>();
                // Every value with a listed Id is returned, whatever list it belongs to and
                // whether or not it is disabled.
                return new GetTruckStatusByIdsResponse { Statuses = TruckStatusesOf(context, context.UserDefinedListValues.Where(v => ids.Contains(v.Id))), Success = true };
            });
        }

        public GetTruckStatusListResponse GetTruckStatusList(GetTruckStatusListRequest request)
        {
            return Run(request, context =>
            {
                // The enum member's name is the key stored in CodeMastEnum for the vehicle status
                // list.
                var list = UserDefinedType.VehicleStatus.ToString();
                // Only enabled values of that list are returned, sorted by CodeValue in
                // TruckStatusesOf.
                var values = context.UserDefinedListValues.Where(v => !v.IsDisabled && context.UserDefinedLists.Any(l => l.Id == v.ListId && l.CodeMastEnum == list));
                return new GetTruckStatusListResponse { Statuses = TruckStatusesOf(context, values), Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Each filter is applied only when it is given. A null or empty status or type list means
        /// no narrowing; a status list that is given leaves out trucks with no status.
        /// </summary>
        private static IQueryable<Truck> TruckFilter(IQueryable<Truck> trucks, bool includeInactive, List<Guid> statuses, List<Guid> types)
        {
            if (!includeInactive) trucks = trucks.Where(t => !t.IsDisabled);
            if (statuses != null && statuses.Count > 0) trucks = trucks.Where(t => t.TruckStatusUdlvId != null && statuses.Contains(t.TruckStatusUdlvId.Value));
            if (types != null && types.Count > 0) trucks = trucks.Where(t => types.Contains(t.TruckTypeId));
            return trucks;
        }

        /// <summary>
        /// The projection runs inside the query, ordered by truck number, so only the listed
        /// columns are read. FuelType and TruckStatus come from the two list-value navigations.
        /// </summary>
        private static List<TruckListInformation> TruckListOf(IQueryable<Truck> trucks)
        {
            return trucks.OrderBy(t => t.TruckNumber).Select(t => new TruckListInformation
            {
                Id = t.Id, TruckNumber = t.TruckNumber, Description = t.Description, IsDisabled = t.IsDisabled, TagNumber = t.TagNumber,
                Latitude = t.Latitude, Longitude = t.Longitude, TruckType = t.TruckType.Type,
                FuelType = t.UserDefinedListValue.CodeValue, TruckStatus = t.UserDefinedListValue1.CodeValue
            }).ToList();
        }

        /// <summary>
        /// All links for the given types are loaded in one query and then grouped in memory for
        /// each type. The output keeps the order of the types as they were passed in.
        /// </summary>
        private static List<TruckTypeInformation> TruckTypesOf(FenlaRaEntities context, List<TruckType> types)
        {
            var ids = types.Select(t => t.Id).ToList();
            var links = context.TruckContainerTypesXLinks.Where(x => ids.Contains(x.TruckTypeId)).ToList();
            return types.Select(t => new TruckTypeInformation
            {
                Id = t.Id, Type = t.Type, Description = t.Description, Notes = t.Notes, IconColor = t.IconColor,
                RelatedContainerTypes = links.Where(x => x.TruckTypeId == t.Id).Select(x => x.ContainerTypeId).ToList()
            }).ToList();
        }

        /// <summary>
        /// ListName is the CodeMast of the value's owning list, and it is null when no list with
        /// that Id exists.
        /// </summary>
        private static List<UserDefinedListValueInformation> TruckStatusesOf(FenlaRaEntities context, IQueryable<UserDefinedListValue> values)
        {
            return values.OrderBy(v => v.CodeValue).Select(v => new UserDefinedListValueInformation
            {
                Id = v.Id, ListId = v.ListId, CodeValue = v.CodeValue, ReportDescription = v.ReportDescription, IsDisabled = v.IsDisabled, LastUpdate = v.LastUpdate,
                ListName = context.UserDefinedLists.Where(l => l.Id == v.ListId).Select(l => l.CodeMast).FirstOrDefault()
            }).ToList();
        }
    }
}
