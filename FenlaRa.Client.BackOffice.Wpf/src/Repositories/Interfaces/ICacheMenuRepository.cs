/*
 * A menu cache with two lookups, one per request type: by yard, or by a plain button menu request.
 */
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface ICacheMenuRepository : ICacheRepository<MenuCacheItem>
    {
        MenuInformation Get(GetButtonMenuByYardRequest request);
        
        MenuInformation Get(GetButtonMenuRequest request);
    }
}
