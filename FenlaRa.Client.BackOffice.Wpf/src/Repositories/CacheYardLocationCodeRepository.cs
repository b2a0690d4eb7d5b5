/*
 * Caches each yard's location code from the back-office service on one shared instance. Get
 * returns an unexpired entry for the yard, or asks the service for it, wraps the returned code
 * with the yard id, caches it and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    /// <summary>
    /// Process-wide cache of the yards' Jpegger location codes, reached through Instance.
    /// </summary>
    public class CacheYardLocationCodeRepository : ICacheYardLocationCodeRepository
    {
        private static CacheYardLocationCodeRepository _instance;

        public List<YardLocationCacheItem> Items { get; set; }

        public static CacheYardLocationCodeRepository Instance => _instance ??
               (_instance = new CacheYardLocationCodeRepository { Items = new List<YardLocationCacheItem>() });

        private CacheYardLocationCodeRepository()
        {
        }

        public YardLocationCodeInformation Get(Guid yardId)
        {
            // Expired entries stay in the list and are only skipped, so a refetch appends a newer
            // entry.
            var existingItem = Items.FirstOrDefault(i => i != null && !i.IsItemExpired() && i.Item.YardId == yardId);
            if (existingItem != null)
                return existingItem.Item;

            var request = new GetYardLocationCodeRequest { YardId = yardId };
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardLocationCode(request)) as GetYardLocationCodeResponse
                           ?? ServiceHelper.PopulateNullResponse<GetYardLocationCodeResponse>();
            // Only Success is checked, so a successful response with a null or empty LocationCode
            // is still cached and returned.
            if (!response.Success)
                return null;

            // The response carries only the code, so the yard id from the request is added to
            // build the item that later lookups match on.
            var item = new YardLocationCodeInformation { YardId = yardId, LocationCode = response.LocationCode };
            Items.Add(new YardLocationCacheItem(item));
            return item;
        }
    }
}
