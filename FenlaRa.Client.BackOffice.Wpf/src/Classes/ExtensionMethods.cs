/*
 * Static helpers for the back-office client: customer display text, mapping data rows onto new
 * instances of another type through the framework Mapper, in-place list and collection edits, day
 * bounds, unit checks, image and byte conversion, and exception logging. The mapping helpers
 * create each target with Activator.CreateInstance and then let Mapper copy members onto it.
 * RemoveAll is the one helper that runs its work on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class ExtensionMethods
    {
        public static string GetCustomerDisplay(this CustomerListDataViewModel cust)
        {
            // The company name wins when it is non-empty; otherwise first and last name are joined
            // with one space, so a customer with no company and no last name gets a trailing
            // space.
            return !string.IsNullOrEmpty(cust.Company) ? cust.Company : cust.FirstName + " " + cust.LastName;
        }
        public static ObservableCollection<T> RemoveAll<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
        {
            // Invoke runs the removal synchronously on the UI thread, so collections bound to
            // views change on the thread that owns them, and the call returns only after the
            // removal is done.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                                                  new Action(() =>
                                                      {
                                                          // ToList snapshots the matches first, because
                                                          // removing from the collection while enumerating it
                                                          // would throw.
                                                          foreach (var item in coll.Where(condition).ToList())
                                                              coll.Remove(item);
                                                      }));

            return coll;
        }
        
        public static TTo ConvertToType<TFrom, TTo>(this TFrom from) where TTo : new()
        {
            // The new object is returned whatever Map reports, unlike the collection converters
            // below, which drop rows that fail to map.
            var to = (TTo) Activator.CreateInstance(typeof (TTo));
            Mapper.Map(from, to);
            return to;
        }

        public static ObservableCollection<TTo> ConvertToObservableType<TFrom, TTo>(this IEnumerable<TFrom> from, MappingOptions mappingOptions = null) where TTo : new()
        {
            var returnList = new ObservableCollection<TTo>();
            foreach (var row in from)
            {
                var to = (TTo)Activator.CreateInstance(typeof(TTo));
                // Options are passed only when given, and a row is added only when Map returns
                // true, so the result can be shorter than the input: three rows with one failing
                // yield two items.
                if (mappingOptions != null)
                {
                    if (Mapper.Map(row, to, mappingOptions))
                        returnList.Add(to);
                }
                else
                {
                    if (Mapper.Map(row, to))
                        returnList.Add(to);
                }
                
            }
            return returnList;
        }

        public static ObservableCollection<T> ConvertToObservableType<T>(this IEnumerable<T> from)
        {
            return new ObservableCollection<T>(from);
        }

        public static List<TTo> ConvertListType<TFrom, TTo>(this IEnumerable<TFrom> from, MappingOptions mappingOptions = null) where TTo : new()
        {
            var returnList = new List<TTo>();
            foreach (var row in from)
            {
                var to = (TTo)Activator.CreateInstance(typeof(TTo));
                if (mappingOptions != null)
                {
                    if (Mapper.Map(row, to, mappingOptions))
                        returnList.Add(to);
                }
                else
                {
                    if (Mapper.Map(row, to))
                        returnList.Add(to);
                }

            }
            return returnList;
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> enumerable)
        {
            var ret = new HashSet<T>();
            foreach(var item in enumerable)
                ret.Add(item);
            return ret;
        }
        
        /// <summary>
        /// Moves the item by direction places, negative toward the front; an item not in the list
        /// or a target outside it leaves the list untouched. E.g. [A,B,C] moving C by -1: pos is 1,
        /// removal gives [A,B], insertion gives [A,C,B].
        /// </summary>
        public static IList<T> MoveItem<T>(this IList<T> list, object selectedItem, int direction)
        {
            var collapsibleColumn = (T)selectedItem;

            if (!list.Contains(collapsibleColumn))
                return list;

            var pos = list.IndexOf(collapsibleColumn) + direction;

            // Bounds are checked against the count before removal; inserting afterwards is still
            // valid because pos is at most Count-1, which equals the new count.
            if (pos < 0 || pos >= list.Count)
                return list;

            list.Remove(collapsibleColumn);
            list.Insert(pos, collapsibleColumn);

            return list;
        }

        public static bool IsQuantity(this string unit)
        {
            // Null is not a quantity; otherwise case is ignored, so "EA" and "Ld" also match.
            if (unit == null)
                return false;
            
            return unit.ToLowerInvariant() == "ea" || unit.ToLowerInvariant() == "ld";
        }

        public static DateTime GetStartOfDay(this DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// The last tick of the day, so a range ending here takes in the whole day.
        /// </summary>
        public static DateTime GetEndOfDay(this DateTime date)
        {
            // E.g. 3 March 14:00 gives 3 March 23:59:59.9999999, with the input's Kind kept.
            return date.Date.AddDays(1).AddTicks(-1);
        }

        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static System.Drawing.Bitmap GetBitmapFromByteArray(this byte[] bytes)
        {
            // The stream is left open; a Bitmap made from a stream needs that stream for the
            // bitmap's whole lifetime.
            return new System.Drawing.Bitmap(new System.IO.MemoryStream(bytes));
        }

        /// <summary>
        /// The image encoded as a JPEG.
        /// </summary>
        public static byte[] GetByteArrayFromImage(this System.Drawing.Image image)
        {
            return CODE.Framework.Core.Utilities.Extensions.ImageExtensions.ToByteArray(image, System.Drawing.Imaging.ImageFormat.Jpeg);
        }

        public static void Log(this Exception exception, LogEventType type = LogEventType.Exception)
        {
            LoggingMediator.Log(exception, type);
        }
    }
}
