/*
 * Keeps one in-memory list of button menus fetched from the back-office service, and answers two
 * kinds of menu request from that list before calling the service. Both Get overloads look up an
 * entry by menu id and yard id. A live entry's menu is returned; an expired entry is dropped, and
 * the service is then called. A successful result is cached with a 600-second lifetime and
 * returned, while a failed call returns null and adds nothing. Items is public and settable, so
 * other code shares the list these lookups walk and can replace it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    public class CacheMenuRepository : 
        ICacheMenuRepository,
        ICacheRepository<MenuCacheItem>
    {
        private static CacheMenuRepository _instance;

        public List<MenuCacheItem> Items { get; set; }

        /// <summary>
        /// Created on first access with an empty list; every later access returns that same
        /// instance, and the private constructor prevents other instances.
        /// </summary>
        public static CacheMenuRepository Instance => _instance ??
               (_instance = new CacheMenuRepository { Items = new List<MenuCacheItem>() });

        private CacheMenuRepository()
        {
        }

        public MenuInformation Get(GetButtonMenuByYardRequest request)
        {
            // The null check skips null entries that other code may have put in the public list;
            // the request's MenuId is matched against the cached menu's Id.
            var existingItem = Items.FirstOrDefault(i =>
                i != null && i.Item.Id == request.MenuId && i.Item.YardId == request.YardId);

            if (existingItem != null)
            {
                if (!existingItem.IsItemExpired())
                    return existingItem.Item;

                // The stale entry is removed first, so the refreshed menu added below does not sit
                // beside its expired copy.
                Items.Remove(existingItem);
            }

            var response = GetButtonMenuByYard(request);

            if (!response.Success)
                return null;

            var newCacheItem =
                new MenuCacheItem(response.Menu, itemLifetimeSeconds: 600, isAutoRenew: true)
                {
                    LastQueriedDate = DateTime.Now
                };

            Items.Add(newCacheItem);

            return response.Menu;
        }

        public MenuInformation Get(GetButtonMenuRequest request)
        {
            // Same flow as the yard lookup, but keyed on the request's Id rather than MenuId.
            var existingItem = Items.FirstOrDefault(i =>
                i != null && i.Item.Id == request.Id && i.Item.YardId == request.YardId);

            if (existingItem != null)
            {
                if (!existingItem.IsItemExpired())
                    return existingItem.Item;

                Items.Remove(existingItem);
            }

            var response = GetButtonMenu(request);

            if (!response.Success)
                return null;

            var newCacheItem =
                new MenuCacheItem(response.Menu, itemLifetimeSeconds: 600, isAutoRenew: true)
                {
                    LastQueriedDate = DateTime.Now
                };

            Items.Add(newCacheItem);

            return response.Menu;
        }

        private static GetButtonMenuResponse GetButtonMenu(GetButtonMenuRequest request)
        {
            // The as cast turns a result of another type into null, and the ?? then uses the
            // response from PopulateNullResponse, so Get reads Success from that object rather
            // than from null.
            var response = new ServiceHelper().Call<IBackOfficeService>(
                           service => service.GetButtonMenu(request)) as GetButtonMenuResponse
                           ?? ServiceHelper.PopulateNullResponse<GetButtonMenuResponse>();
            return response;
        } 
        private static GetButtonMenuByYardResponse GetButtonMenuByYard(GetButtonMenuByYardRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
                           service => service.GetButtonMenuByYard(request)) as GetButtonMenuByYardResponse
                           ?? ServiceHelper.PopulateNullResponse<GetButtonMenuByYardResponse>();
            return response;
        }
    }
}
