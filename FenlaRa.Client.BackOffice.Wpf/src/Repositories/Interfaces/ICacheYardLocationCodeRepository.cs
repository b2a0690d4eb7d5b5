/*
 * A yard location cache that returns location code information for one yard id.
 */
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;
using System;
namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface ICacheYardLocationCodeRepository : ICacheRepository<YardLocationCacheItem>
    {
        YardLocationCodeInformation Get(Guid yardId);
    }
}
