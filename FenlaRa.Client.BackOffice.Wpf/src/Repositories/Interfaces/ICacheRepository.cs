/*
 * Base cache contract: a settable list of items of type T.
 */
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces
{
    public interface ICacheRepository<T>
    {
        List<T> Items { get; set; }
    }
}
