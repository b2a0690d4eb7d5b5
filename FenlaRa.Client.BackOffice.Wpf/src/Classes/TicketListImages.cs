/*
 * Keeps a process-wide cache of ticket-list bitmaps, keyed by ticket number joined with the
 * current yard id and capped at 60 entries. Adding trims the cache back to the cap, and errors
 * while adding or clearing are logged rather than thrown.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Media.Imaging;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class TicketListImages 
    {
        private static readonly ConcurrentDictionary<string, BitmapImage> TicketListImagesDictionary;

        private static readonly int _MaxImages;
        static TicketListImages()
        {
            _MaxImages = 60;
            TicketListImagesDictionary = new ConcurrentDictionary<string, BitmapImage>();
        }

        public static void AddImage(string ticketNumber, BitmapImage image)
        {
            try
            {
                // The key is the ticket number followed by the yard id; GetImage builds the same
                // key, so images stored under another yard are not found after the yard changes.
                var pseudoTicketnumber = string.Format("{0}{1}", ticketNumber, YardOptions.YardId);
                // For a duplicate key the existing image is kept and the new one is ignored.
                TicketListImagesDictionary.AddOrUpdate(pseudoTicketnumber, image, (key, oldValue) => oldValue);

                // Removal follows the dictionary's enumeration order, not insertion order, so any
                // entry can be evicted, including the one just added.
                while (TicketListImagesDictionary.Count() > _MaxImages)
                {
                    var firstItem = TicketListImagesDictionary.FirstOrDefault();
                    BitmapImage bmi = new BitmapImage();
                    TicketListImagesDictionary.TryRemove(firstItem.Key, out bmi);
                    bmi = null;
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }

        public static void ClearImages()
        {
            try
            {
                // Empties the cache one entry at a time until none are left.
                while (TicketListImagesDictionary.Count() > 0)
                {
                    var firstItem = TicketListImagesDictionary.FirstOrDefault();
                    BitmapImage bmi = new BitmapImage();
                    TicketListImagesDictionary.TryRemove(firstItem.Key, out bmi);
                    bmi = null;
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);
            }
        }

        /// <summary>
        /// Returns null when no image is cached under the key.
        /// </summary>
        public static BitmapImage GetImage(string ticketNumber)
        {
            BitmapImage image;
            var pseudoTicketNumber = string.Format("{0}{1}", ticketNumber, YardOptions.YardId);
            TicketListImagesDictionary.TryGetValue(pseudoTicketNumber, out image);
            return image;
        }
    }
}
