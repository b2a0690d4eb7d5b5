/*
 * A unit-of-measure cache with four Get overloads, chosen at compile time by argument type: a Guid
 * id, a string, a ConversionWeight or a DefaultScaleWeight.
 */
using FenlaRa.Client.BackOffice.Wpf.Repositories.Items;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.Information.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface ICacheUnitOrMeasureRepository : ICacheRepository<UnitOfMeasureCacheItem>
    {
        UnitOfMeasureInformation Get(System.Guid unitOfMeasureId);
        /// <summary>
        /// A string argument binds here; each overload returns UnitOfMeasureInformation.
        /// </summary>
        UnitOfMeasureInformation Get(string unitOfMeasure);
        UnitOfMeasureInformation Get(ConversionWeight unitOfMeasure);
        UnitOfMeasureInformation Get(DefaultScaleWeight unitOfMeasure);
    }
}
