/*
 * Extension helpers for lists and sequences. Sort orders any sequence and then copies it into a
 * new ObservableCollection through ToObservableType. ToObservableType builds each result item as a
 * fresh instance and fills it with the framework's Mapper, so the returned items are new objects
 * and not the originals. Clone copies items that implement ICloneable.
 */
using CODE.Framework.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace FenlaRa.Client.Helpers.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Safely clears the ObservableCollection
        /// </summary>
        public static void SafeClear<T>(this ObservableCollection<T> collection)
        {
            // A null collection is skipped without error.
            if (collection != null)
            {
                collection.Clear();
            }

            collection = new ObservableCollection<T>();
        }

        public static void SafeClear<T>(this List<T> collection)
        {
            if (collection != null)
            {
                collection.Clear();
            }

            collection = new List<T>();
        }

        /// <summary>
        /// Sorts the specified list.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="func">The func.</param>
        /// <param name="isAssending">if set to <c>true</c> [is assending].</param>
        public static ObservableCollection<T> Sort<T, TL>(this IEnumerable<T> list, Func<T, TL> func, bool isAssending) where T : new()
        {
            if (list == null)
            {
                return new ObservableCollection<T>();
            }

            // The sort result passes through the mapping copy. Any element that Mapper.Map reports
            // as not mapped is dropped, so the result can be shorter than the input.
            return isAssending ? list.OrderBy(func).ToObservableType<T, T>() : list.OrderByDescending(func).ToObservableType<T, T>();
        }

        public static ObservableCollection<TTo> ToObservableType<TFrom, TTo>(this IEnumerable<TFrom> from, MappingOptions mappingOptions = null)
            where TTo : new()
        {
            var to = new ObservableCollection<TTo>();
            var toType = typeof(TTo);

            foreach (var x in from)
            {
                // Needs a public parameterless constructor on TTo. Each source item gets its own
                // new target object.
                var obj = Activator.CreateInstance(toType);
                if (mappingOptions != null)
                {
                    // Mapping options are passed only when given, so the default Mapper behaviour
                    // applies otherwise.
                    if (Mapper.Map(x, obj, mappingOptions))
                    {
                        to.Add((TTo)obj);
                    }
                }
                else
                {
                    if (Mapper.Map(x, obj))
                    {
                        to.Add((TTo)obj);
                    }
                }
            }

            return to;
        }

        public static IEnumerable<T> Clone<T>(this IEnumerable<T> listToClone) where T : ICloneable
        {
            // Select is deferred, so new clones are made each time the result is enumerated.
            return listToClone.Select(item => (T)item.Clone());
        }
    }
}
