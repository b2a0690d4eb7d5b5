/*
 * Static helpers turn dispatch and address models into map-ready data. They decide whether a point
 * can be plotted from stored coordinates or needs a REST lookup, build comma-joined waypoint and
 * info text, convert distances and durations, and score how alike two strings are. ViewTripRoute
 * flattens dispatch tasks into a de-duplicated stop list and hands it to the Dispatch controller's
 * RouteTrip action. CreateMapInfo wraps the info text in an InfoTextBlock, whose RelatedTag
 * property holds the address description.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Maps.MapControl.WPF;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using System.ComponentModel;
using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class MapHelper
    {
        private const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Covers only indexes 0 through 27. Indexes 0–25 give one letter, and 26–27 add a leading
        /// letter at index/26 - 1, so 3 gives "D", 26 gives "AA" and 27 gives "AB". Anything above
        /// 27 returns an empty string.
        /// </summary>
        public static string IndexToLetters(int index)
        {
            int index1 = index;
            if (index1 > 27)
            {
                return "";
            }

            var ret = "";
            if (index1 >= chars.Length)
            {
                ret += chars[index1/chars.Length - 1];
            }

            ret += chars[index1%chars.Length];

            return ret;
        }

        /// <summary>
        /// Local needs both coordinates present and non-zero, so a stored 0 counts as missing.
        /// Without coordinates, empty Address1, City and State give Unavailable even when Zip or
        /// Country are set.
        /// </summary>
        public static MappingAvailability RestServicesNeeded(MapAddressDataModel data)
        {
            if (data.Latitude.HasValue && !data.Latitude.Value.Equals(0))
            {
                if (data.Longitude.HasValue && !data.Longitude.Value.Equals(0))
                {
                    return MappingAvailability.Local;
                }
            }

            if (string.IsNullOrEmpty(data.Address1) && string.IsNullOrEmpty(data.City) && string.IsNullOrEmpty(data.State))
            {
                return MappingAvailability.Unavailable;
            }

            return MappingAvailability.Rest;


        }

        /// <summary>
        /// Mi divides by 1609.344 and Ki by 1000, so 3218.688 with Mi gives 2; any other unit
        /// returns the metres unchanged.
        /// </summary>
        public static double ConvertMeters(this double meters, DistanceType unit)
        {
            var retVal = meters;
            switch (unit)
            {
                case DistanceType.Mi:
                    retVal = meters/1609.344;
                    break;
                case DistanceType.Ki:
                    retVal = meters/1000;
                    break;
            }
            return retVal;
        }


        public static GeoCoordinate ConvertGeo(this DirectionsViewModel dir)
        {
            return new GeoCoordinate((double) dir.Latitude, (double) dir.Longitude);
        }

        /// <summary>
        /// Non-empty parts are joined in the fixed order address, city, state, zip, country, with
        /// ", " only between written parts. City "Austin" and zip "78701" with the rest empty give
        /// "Austin, 78701", and all empty gives "".
        /// </summary>
        public static string ConvertAddressForBingWayPoint(this MapAddressDataModel location)
        {
            var zip = location.Zip;
            var country = location.Country;
            var state = location.State;
            var city = location.City;
            var address = location.Address1;


            var sb = "";
            if (!string.IsNullOrEmpty(address))
            {
                sb += address;
            }

            if (!string.IsNullOrEmpty(city))
            {
                sb += (!string.IsNullOrEmpty(sb) ? ", " : "") +
                      city;
            }

            if (!string.IsNullOrEmpty(state))
            {
                sb += (!string.IsNullOrEmpty(sb) ? ", " : "") +
                      state;
            }

            if (!string.IsNullOrEmpty(zip))
            {
                sb += (!string.IsNullOrEmpty(sb) ? ", " : "") +
                      zip;
            }

            if (!string.IsNullOrEmpty(country))
            {
                sb += (!string.IsNullOrEmpty(sb) ? ", " : "") +
                      country;
            }

            return sb;
        }

        #region Calculations

        public static void ViewTripRoute(List<DispatchTaskDataModel> taskCollection)
        {
            // A single task with an empty from or to location id stops the whole route with a
            // message, before any stop is built.
            if (
                taskCollection.Any(
                    tk =>
                        tk.ToLocationId == Guid.Empty || tk.FromLocationId == Guid.Empty))
            {
                //Show message about cities posibly not selected or invalid
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.CitiesInvalidInformation));
                return;
            }
            var listaddress = new List<MapAddressDataModel>();
            // Each task adds its start and its end as two stops, both carrying the task Id and
            // Sequence. A stop is a yard location only when its yard-location text is non-empty.
            foreach (var tk in taskCollection)
            {
                listaddress.Add(new MapAddressDataModel
                {
                    ReferenceId = tk.Id,
                    MapReferenceId = tk.FromLocationId,
                    Description = tk.FromLocation,
                    Latitude = tk.StartingLatitude,
                    Longitude = tk.StartingLongitude,
                    Sequence = tk.Sequence,
                    Type =
                        string.IsNullOrEmpty(tk.FromYardLocation) ? AddressType.City : AddressType.YardLocation,
                    IconModel = new IconDataViewModel(string.IsNullOrEmpty(tk.FromYardLocation) ? AddressType.City : AddressType.YardLocation)
                });

                listaddress.Add(new MapAddressDataModel
                {
                    ReferenceId = tk.Id,
                    MapReferenceId = tk.ToLocationId,
                    Description = tk.ToLocation,
                    Latitude = tk.EndingLatitude,
                    Longitude = tk.EndingLongitude,
                    Sequence = tk.Sequence,
                    Type = string.IsNullOrEmpty(tk.ToYardLocation) ? AddressType.City : AddressType.YardLocation,
                    IconModel = new IconDataViewModel(string.IsNullOrEmpty(tk.ToYardLocation) ? AddressType.City : AddressType.YardLocation)
                });
            }

            // Only the first stop for each Description is kept, so a leg's end and the next leg's
            // start merge when their descriptions match, even if their coordinates differ.
            listaddress = listaddress.GroupBy(tk => tk.Description).Select(t => t.First()).ToList();

            CODE.Framework.Wpf.Mvvm.Controller.Action("Dispatch", "RouteTrip", new { listaddress });
        }



        /// <summary>
        /// Returns a percentage match, not an edit count. d[i,j] holds the edits between the first
        /// i characters of s and the first j of t, taking the cheapest of deletion, insertion or
        /// substitution.
        /// </summary>
        public static decimal LevenshteinDistance(string s, string t)
        {
            var n = s.Length;
            var m = t.Length;
            var d = new int[n + 1, m + 1];

            // Step 1
            if (n == 0)
            {
                // With an empty string, the other string's length is returned as a raw count, not
                // as a percentage.
                return m;
            }

            if (m == 0)
            {
                return n;
            }

            for (var i = 0; i <= n; i++)
            {
                d[i, 0] = i;
            }

            for (var j = 0; j <= m; j++)
            {
                d[0, j] = j;
            }

            // Step 2
            for (var i = 1; i <= n; i++)
            {
                // Step 3
                for (var j = 1; j <= m; j++)
                {
                    // Step 4
                    var cost = (t[j - 1] == s[i - 1]) ? 0 : 1;

                    // Step 5
                    d[i, j] = Math.Min(
                        Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1),
                        d[i - 1, j - 1] + cost);
                }
            }

            // For example, "kitten" against "sitting" ends with d[6,7] = 3 and a longest length of
            // 7, giving (7 - 3) / 7 * 100 ≈ 57.14; identical strings give 100.
            decimal longestString = Math.Max(n, m);

            //formulat to change to percentage match
            return (longestString - d[n, m])/longestString*100;
        }

        #endregion

        /// <summary>
        /// Output is the description, then the address line if any, then latitude and longitude
        /// rounded to three decimals when both have values. Zero coordinates are still shown here.
        /// </summary>
        public static string ConvertMapAddressToInfo(this MapAddressDataModel l)
        {
            var latitude = !l.Latitude.HasValue ? "" : Math.Round(l.Latitude.Value, 3).ToString(CultureInfo.CurrentCulture);
            var longitude = !l.Longitude.HasValue ? "" : Math.Round(l.Longitude.Value, 3).ToString(CultureInfo.CurrentCulture);
            var isAddressAvail = !string.IsNullOrEmpty(latitude) && !string.IsNullOrEmpty(longitude);
            var AddressString = ConvertAddressForBingWayPoint(l);
            return l.Description + (string.IsNullOrEmpty(AddressString) ? "" : Environment.NewLine + ConvertAddressForBingWayPoint(l)) + (!isAddressAvail ? "" : Environment.NewLine + latitude + ", " + longitude);
        }



        public static InfoTextBlock CreateMapInfo(MapAddressDataModel mapdata)
        {
            var infoBlock = new InfoTextBlock()
            {
                Text = ConvertMapAddressToInfo(mapdata),
                FontSize = 14,
                FontWeight = FontWeights.Bold,
                TextWrapping = TextWrapping.Wrap,
                Background = new SolidColorBrush(Colors.AliceBlue),
                Visibility = Visibility.Collapsed,
                Margin = new Thickness(40, 0, 0, 0),
                RelatedTag = mapdata.Description
            };
            return infoBlock;
        }

        /// <summary>
        /// Each part appears only when non-zero, padded to two digits, so 3725 seconds gives "01hrs
        /// 02mins 05secs " and zero gives "". Hours come from TotalHours, so 1500 minutes gives
        /// "25hrs "; milliseconds have no placeholder.
        /// </summary>
        public static string GetMapDurationDisplay(bool isInSeconds, double time)
        {
            TimeSpan t = isInSeconds ? TimeSpan.FromSeconds(time) : TimeSpan.FromMinutes(time);
            return String.Format((!((int)t.TotalHours).Equals(0) ? "{0:D2}hrs " : "") +
                                 (!t.Minutes.Equals(0) ? "{1:D2}mins " : "") +
                                  (!t.Seconds.Equals(0) ? "{2:D2}secs " : ""), (int)t.TotalHours, t.Minutes, t.Seconds, t.Milliseconds);
        }
    }



    /// <summary>
    /// RelatedTag is a registered dependency property, so it can take part in WPF binding like the
    /// inherited properties.
    /// </summary>
    public class InfoTextBlock : TextBlock
    {
        public static DependencyProperty RelatedTagProperty = DependencyProperty.Register("RelatedTag", typeof(string), typeof(InfoTextBlock));

        public string RelatedTag
        {
            get
            {
                return (string)GetValue(RelatedTagProperty);
            }
            set
            {
                SetValue(RelatedTagProperty, value);
            }
        }
    }
}
