/*
 * Caches units of measure from the back-office service on one shared instance. The public Get
 * overloads differ only in how they match an item: by id, or by code compared without regard to
 * case. The two enum overloads pass their member name as the code. Each overload builds a match
 * predicate and the matching service request, and hands both to the private Get. That method
 * returns an unexpired cached entry, or else fetches, caches and returns the unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    /// <summary>
    /// Process-wide cache of units of measure by id or code, reached through Instance.
    /// </summary>
    public class CacheUnitOfMeasureRepository : ICacheUnitOrMeasureRepository
    {
        private static CacheUnitOfMeasureRepository _instance;

        public List<UnitOfMeasureCacheItem> Items { get; set; }

        public static CacheUnitOfMeasureRepository Instance => _instance ??
               (_instance = new CacheUnitOfMeasureRepository { Items = new List<UnitOfMeasureCacheItem>() });

        private CacheUnitOfMeasureRepository()
        {
        }

        public UnitOfMeasureInformation Get(Guid unitOfMeasureId)
        {
            // The id request sets IsById, while the code request leaves it unset and fills Code
            // instead.
            return Get(i => i.Id == unitOfMeasureId, new GetUnitOfMeasureRequest { IsById = true, Id = unitOfMeasureId });
        }

        public UnitOfMeasureInformation Get(string unitOfMeasure)
        {
            return Get(i => string.Equals(i.Code, unitOfMeasure, StringComparison.OrdinalIgnoreCase), new GetUnitOfMeasureRequest { Code = unitOfMeasure });
        }

        public UnitOfMeasureInformation Get(ConversionWeight unitOfMeasure)
        {
            // The member's name is the code, so the cached lookup matches it against Code
            // regardless of case.
            return Get(unitOfMeasure.ToString());
        }

        public UnitOfMeasureInformation Get(DefaultScaleWeight unitOfMeasure)
        {
            return Get(unitOfMeasure.ToString());
        }

        /// <summary>
        /// A failed read stores nothing and returns null, so the next call asks the service again.
        /// </summary>
        private UnitOfMeasureInformation Get(Func<UnitOfMeasureInformation, bool> matches, GetUnitOfMeasureRequest request)
        {
            // The predicate checks only cached items. The request is used only when nothing
            // unexpired matches.
            var existingItem = Items.FirstOrDefault(i => i != null && !i.IsItemExpired() && matches(i.Item));
            if (existingItem != null)
                return existingItem.Item;

            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUnitOfMeasure(request)) as GetUnitOfMeasureResponse
                           ?? ServiceHelper.PopulateNullResponse<GetUnitOfMeasureResponse>();
            // A failed or empty response caches nothing, so a later call asks the service again.
            if (!response.Success || response.Information == null)
                return null;

            Items.Add(new UnitOfMeasureCacheItem(response.Information));
            return response.Information;
        }
    }
}
