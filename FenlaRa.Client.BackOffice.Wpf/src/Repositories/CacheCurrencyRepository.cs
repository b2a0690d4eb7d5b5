/*
 * Keeps currencies fetched from the back-office service in a list on one shared instance, which is
 * created when Instance is first read. Get returns an unexpired entry with the requested id. On a
 * miss it calls the service, then caches and returns the currency when one comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    /// <summary>
    /// Process-wide cache of currencies by id, reached through Instance.
    /// </summary>
    public class CacheCurrencyRepository : ICacheCurrencyRepository
    {
        private static CacheCurrencyRepository _instance;

        public List<CurrencyCacheItem> Items { get; set; }

        public static CacheCurrencyRepository Instance => _instance ??
               (_instance = new CacheCurrencyRepository { Items = new List<CurrencyCacheItem>() });

        private CacheCurrencyRepository()
        {
        }

        /// <summary>
        /// A failed read stores nothing and returns null, so the next call asks the service again.
        /// </summary>
        public CurrencyInformation Get(Guid currencyId)
        {
            // Expired entries are skipped but never removed, so a refetch adds a new entry beside
            // the stale one.
            var existingItem = Items.FirstOrDefault(i => i != null && !i.IsItemExpired() && i.Item.Id == currencyId);
            if (existingItem != null)
                return existingItem.Item;

            var request = new GetCurrencyRequest { CurrencyId = currencyId };
            // A null result, or one of another type, is replaced by
            // ServiceHelper.PopulateNullResponse. That response is then treated as a miss if it is
            // unsuccessful or carries no currency.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrency(request)) as GetCurrencyResponse
                           ?? ServiceHelper.PopulateNullResponse<GetCurrencyResponse>();
            if (!response.Success || response.Currency == null)
                return null;

            Items.Add(new CurrencyCacheItem(response.Currency));
            return response.Currency;
        }
    }
}
