/*
 * Caches a unit of measure. Its own check reports expired only when no item is held, and it never
 * contacts a service.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice.Information.UnitOfMeasure;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Items
{
    public class UnitOfMeasureCacheItem : CachedItem<UnitOfMeasureInformation>
    {
        /// <summary>
        /// Lifetime defaults to 600 seconds with auto-renew on, and both go unchanged to the
        /// CachedItem base.
        /// </summary>
        public UnitOfMeasureCacheItem(UnitOfMeasureInformation item, int itemLifetimeSeconds = 600, bool isAutoRenew = true)
            : base(item, itemLifetimeSeconds, isAutoRenew)
        {
        }

        public override bool IsItemExpired()
        {
            if (Item == null)
            {
                return true;
            }

            return false;
        }
    }
}
