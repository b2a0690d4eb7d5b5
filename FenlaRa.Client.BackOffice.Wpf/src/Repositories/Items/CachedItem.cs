using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Items
{
    /// <summary>
    /// Base for cache entries. Whether an entry is stale is decided by IsItemExpired, which
    /// subclasses may replace.
    /// </summary>
    public abstract class CachedItem<T>
    {
        /// <summary>
        /// Gets or sets the cache item lifetime seconds. 
        /// </summary>
        public int ItemLifetimeSeconds { get; set; }
        /// <summary>
        /// Gets or sets the cache item expiration date. 
        /// </summary>
        public DateTime Expiration { get; set; }
        /// <summary>
        /// Gets or sets the cache item last queried date. 
        /// </summary>
        public DateTime LastQueriedDate { get; set; }
        /// <summary>
        /// Gets or sets if the item is automatically renewed on query use. 
        /// </summary>
        public bool IsAutoRenew { get; set; }
        /// <summary>
        /// Gets or sets the cached item. 
        /// </summary>
        public T Item { get; set; }

        public virtual bool IsItemExpired()
        {
            return DateTime.Now > Expiration;
        }

        public virtual void RenewExpiration()
        {
            // With ItemLifetimeSeconds at 600, Expiration becomes the current time plus ten
            // minutes.
            Expiration = DateTime.Now.AddSeconds(ItemLifetimeSeconds);
        }

        /// <summary>
        /// Expiration is not set here. It keeps its default until assigned or until RenewExpiration
        /// runs.
        /// </summary>
        public CachedItem(T item, int itemLifetimeSeconds, bool isAutoRenew = true)
        {
            Item = item;
            ItemLifetimeSeconds = itemLifetimeSeconds;
            IsAutoRenew = isAutoRenew;
        }
    }

    public class CurrencyCacheItem : CachedItem<CurrencyInformation>
    {
        public CurrencyCacheItem(
            CurrencyInformation item,
            int itemLifetimeSeconds = 600,
            bool isAutoRenew = true)
            : base(item, itemLifetimeSeconds, isAutoRenew)
        {
        }
        
        /// <summary>
        /// Currency entries ignore time and count as expired only when Item is null, so Expiration
        /// and the lifetime do not affect them.
        /// </summary>
        public override bool IsItemExpired()
        {
            return Item == null;
        }
    }
}
