using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Customer Address Hours Information
    /// </summary>
    [DataContract]
    public class CustomerAddressHoursInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CustomerAddressHoursInformation()
        {
            // A new Guid is generated on every construction. Deserialization overwrites it with
            // the sent Id, so each brand-new hours record gets its own key.
            Id = Guid.NewGuid();
            CustomerAddressId = Guid.Empty;
            CustomerAddress = string.Empty;           
            // There are seven slots, with index 0 for Sunday and index 6 for Saturday. They all
            // start at 0, so every day is closed until it is flagged open, whatever the default
            // times below say.
            OpenDaysFlag = new int[7];
            IsClosedForLunch = false;
            // Only the time of day from the parsed string is kept and added to today's date. The
            // sample date is thrown away, so these values change date with the day the record is
            // built.
            MondayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 08:00AM").TimeOfDay);
            MondayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 05:00PM").TimeOfDay);
            TuesdayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 08:00AM").TimeOfDay);
            TuesdayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 05:00PM").TimeOfDay);
            WednesdayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 08:00AM").TimeOfDay);
            WednesdayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 05:00PM").TimeOfDay);
            ThursdayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 08:00AM").TimeOfDay);
            ThursdayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 05:00PM").TimeOfDay);
            FridayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 08:00AM").TimeOfDay);
            FridayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 05:00PM").TimeOfDay);
            SaturdayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 08:00AM").TimeOfDay);
            SaturdayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 05:00PM").TimeOfDay);
            // Sunday open and close both work out to midnight, which gives a zero-length Sunday by
            // default.
            SundayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 00:00AM").TimeOfDay);
            SundayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 00:00PM").TimeOfDay);
            // The lunch times stay null until IsClosedForLunch is used. They are the only optional
            // times on the record.
            LunchCloseTime = null;
            LunchOpenTime = null;
        }

        /// <summary>
        /// Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Customer Address Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerAddressId { get; set; }

        /// <summary>
        /// Customer Address
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerAddress { get; set; }

        /// <summary>
        /// Open days flag
        /// </summary>
        /// <remarks> 0=Closed, 1=Opened, Indexes [0=Sunday, 1=Monday, ...]</remarks>
        [DataMember(IsRequired = true)]
        public int[] OpenDaysFlag { get; set; }

        /// <summary>
        /// IsClosedForLunch
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsClosedForLunch { get; set; }

        #region Days Times

        /// <summary>
        /// Monday Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime MondayOpenTime { get; set; }

        /// <summary>
        /// Monday Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime MondayCloseTime { get; set; }

        /// <summary>
        /// Tuesday Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime TuesdayOpenTime { get; set; }

        /// <summary>
        /// Tuesday Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime TuesdayCloseTime { get; set; }

        /// <summary>
        /// Wednesday Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime WednesdayOpenTime { get; set; }

        /// <summary>
        /// Wednesday Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime WednesdayCloseTime { get; set; }

        /// <summary>
        /// Thursday Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime ThursdayOpenTime { get; set; }

        /// <summary>
        /// Thursday Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime ThursdayCloseTime { get; set; }

        /// <summary>
        /// Friday Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime FridayOpenTime { get; set; }

        /// <summary>
        /// Friday Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime FridayCloseTime { get; set; }

        /// <summary>
        /// Saturday Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime SaturdayOpenTime { get; set; }

        /// <summary>
        /// Saturday Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime SaturdayCloseTime { get; set; }

        /// <summary>
        /// Sunday Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime SundayOpenTime { get; set; }

        /// <summary>
        /// Sunday Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime SundayCloseTime { get; set; }

        /// <summary>
        /// Lunch Close Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? LunchCloseTime { get; set; }
        /// <summary>
        /// Lunch Open Time
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? LunchOpenTime { get; set; }
        #endregion
    }
}
