using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Contract turning a string into a sequence of items of type T.
    /// </summary>
    public interface IParser
    {
        IEnumerable<T> Parse<T>(string value);
    }
}
