/*
 * Date helpers: Now picks local or UTC time by which executable is running, and the other methods
 * give day bounds, a fixed minimum date and time zone conversion.
 */
using System;
using System.Linq;
using System.Reflection;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public static class DateHelper
    {
        private const string MIN_DATE_TIME = "01/01/1900";
        private const string DATE_FORMAT = "MM/dd/yyyy";
        private const string CLIENT = "FenlaRa.Client.BackOffice.Wpf.exe";
        private const string SERVER = "FenlaRaWindowsService.exe";

        public static bool IsClientSide()
        {
            // A null entry assembly throws NullReferenceException here, which is caught and counts
            // as not client side.
            try
            {
                return Assembly.GetEntryAssembly().ManifestModule.Name == CLIENT; 
            }
            catch ( NullReferenceException )
            {
                return false;
            }
        }

        public static DateTime Now()
        {
            // Any process other than the client gets UTC.
            if (!IsClientSide())
            {
                return DateTime.UtcNow;
            }

            return DateTime.Now;
        }

        public static DateTime GetStartOfDay( DateTime dateTime )
        {
            DateTime date = dateTime.Date;
            return date;
        }

        public static DateTime GetEndOfDay( DateTime dateTime )
        {
            DateTime date = dateTime.Date;
            // Next midnight minus one second: 14:30 on a day gives 23:59:59 of that same day.
            date = date.AddDays( 1 );
            date = date.AddSeconds( -1 );
            return date;
        }

        public static DateTime Min()
        {
            // The invariant culture keeps the parse independent of the machine's regional
            // settings.
            return DateTime.ParseExact( MIN_DATE_TIME, DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture );
        }

        public static DateTime ConvertTimeZone( DateTime utcTime, string timeZoneId )
        {
            // An empty or unknown zone id returns the input unchanged instead of throwing.
            if ( string.IsNullOrEmpty( timeZoneId ) )
            {
                return utcTime;
            }
            var windowsTimeZones = TimeZoneInfo.GetSystemTimeZones();
            var cTimeZone = windowsTimeZones.FirstOrDefault( t => t.Id == timeZoneId );
            if ( cTimeZone == null )
            {
                return utcTime;
            }

            return TimeZoneInfo.ConvertTimeFromUtc( utcTime, cTimeZone );
        }


    }
}
