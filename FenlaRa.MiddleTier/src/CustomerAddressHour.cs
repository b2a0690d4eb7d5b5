/*
 * Stores the opening hours of one customer address: an open and a close time for each weekday, a
 * text flag for open days, and optional lunch-break times.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CustomerAddressHour
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerAddressId { get; set; }
        /// <summary>
        /// OpenDaysFlag is free text, and its format is not set in this class.
        /// </summary>
        public string OpenDaysFlag { get; set; }
        public bool IsClosedForLunch { get; set; }
        /// <summary>
        /// Each day's times are non-nullable DateTime values, so a day with no hours still holds a
        /// value, which is DateTime.MinValue if never set.
        /// </summary>
        public System.DateTime MondayOpenTime { get; set; }
        public System.DateTime MondayCloseTime { get; set; }
        public System.DateTime TuesdayOpenTime { get; set; }
        public System.DateTime TuesdayCloseTime { get; set; }
        public System.DateTime WednesdayOpenTime { get; set; }
        public System.DateTime WednesdayCloseTime { get; set; }
        public System.DateTime ThursdayOpenTime { get; set; }
        public System.DateTime ThursdayCloseTime { get; set; }
        public System.DateTime FridayOpenTime { get; set; }
        public System.DateTime FridayCloseTime { get; set; }
        public System.DateTime SaturdayOpenTime { get; set; }
        public System.DateTime SaturdayCloseTime { get; set; }
        public System.DateTime SundayOpenTime { get; set; }
        public System.DateTime SundayCloseTime { get; set; }
        /// <summary>
        /// The lunch times are nullable, and nothing here ties them to IsClosedForLunch.
        /// </summary>
        public Nullable<System.DateTime> LunchCloseTime { get; set; }
        public Nullable<System.DateTime> LunchOpenTime { get; set; }
    
        public virtual CustomerAddress CustomerAddress { get; set; }
    }
}
