/*
 * Caches a menu and judges its freshness by asking the back-office service whether that menu
 * changed since it was last queried. A null item counts as expired without any service call.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Items
{
    public class MenuCacheItem : CachedItem<MenuInformation>
    {
        /// <summary>
        /// Defaults of 600 seconds (ten minutes) and auto-renew on are passed unchanged to the
        /// CachedItem base.
        /// </summary>
        public MenuCacheItem(MenuInformation item, int itemLifetimeSeconds = 600, bool isAutoRenew = true)
            : base(item, itemLifetimeSeconds, isAutoRenew)
        {
        }

        public override bool IsItemExpired()
        {
            if (Item == null)
            {
                return true;
            }

            // Sends the menu's Id and LastQueriedDate; the service's IsMenuExpired flag is
            // returned as is.
            var isMenuExpiredRequest = new IsMenuExpiredRequest(){ MenuId = Item.Id, LastQueriedDate = LastQueriedDate};

            var response = IsMenuExpired(isMenuExpiredRequest);

            return response.IsMenuExpired;
        }

        private static IsMenuExpiredResponse IsMenuExpired(IsMenuExpiredRequest request)
        {
            // A result that is not an IsMenuExpiredResponse, including null, is replaced by
            // ServiceHelper.PopulateNullResponse.
            var response = new ServiceHelper()
                .Call<IBackOfficeService>(service => service.IsMenuExpired(request)) as IsMenuExpiredResponse
                           ?? ServiceHelper.PopulateNullResponse<IsMenuExpiredResponse>();
            return response;
        }
    }
}
