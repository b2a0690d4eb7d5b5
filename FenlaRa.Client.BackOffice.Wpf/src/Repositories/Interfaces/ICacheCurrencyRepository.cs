/*
 * A cache of currency items that also looks up CurrencyInformation by a currency Guid.
 */
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface ICacheCurrencyRepository : ICacheRepository<CurrencyCacheItem>
    {
        CurrencyInformation Get(System.Guid currencyId);
    }
}
