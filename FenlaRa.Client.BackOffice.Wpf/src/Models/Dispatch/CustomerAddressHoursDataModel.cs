using System;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{

    /// <summary>
    /// Holds one customer address's weekly opening days and hours, lunch break and per-day display
    /// text for binding on dispatch screens.
    /// </summary>
    public class CustomerAddressHoursDataModel : ViewModel
    {

        public CustomerAddressHoursDataModel()
        {
            Id = Guid.NewGuid();
            CustomerAddressId = Guid.Empty;
            
            // Must be created before any day IsOpen setter runs, because each setter writes its
            // own slot. Index 0 is Monday through 6 for Sunday. An array shorter than seven makes
            // the later day setters throw.
            OpenDaysFlag = new int[7] { 0, 0, 0, 0, 0, 0, 0 };

            IsClosedForLunch = false;

            // Only the time of day is taken from the parsed string and added to today's date, so
            // 08:00AM becomes 8:00 on the day the model is built.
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
            SundayOpenTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 00:00AM").TimeOfDay);
            SundayCloseTime = DateTime.Today.Add(DateTime.Parse("1/1/2015 00:00PM").TimeOfDay);
            
            // IsClosedForLunch is set first while these are still null. With the flag false its
            // setter fills no defaults and only raises notifications.
            LunchCloseTime = null;
            LunchOpenTime = null;
        }

        public Guid Id { get; set; }
        public Guid CustomerAddressId { get; set; }

        /// <summary>
        /// Only for support and display purposes
        /// </summary>
        public string CustomerAddress { get; set; }

        #region OpenDays for database format
        /// <summary>
        /// Kept in step by the day IsOpen setters as 1 for open and 0 otherwise. Assigning a new
        /// array here does not update the IsOpen properties.
        /// </summary>
        public int[] OpenDaysFlag { get; set; }
        #endregion

        #region Is open for the specified times toggle

        private Boolean _mondayIsOpen;
        public Boolean MondayIsOpen
        {
            get { return _mondayIsOpen; }
            set
            {
                _mondayIsOpen = value;
                // The database flag is written before the change is raised, so handlers see the
                // flag already updated.
                OpenDaysFlag[0] = _mondayIsOpen ? 1 : 0;
                NotifyChanged("MondayIsOpen");
            }
        }

        private Boolean _tuesdayIsOpen;
        public Boolean TuesdayIsOpen
        {
            get { return _tuesdayIsOpen; }
            set
            {
                _tuesdayIsOpen = value;
                OpenDaysFlag[1] = _tuesdayIsOpen ? 1 : 0;
                NotifyChanged("TuesdayIsOpen");
            }
        }

        private Boolean _wednesdayIsOpen;
        public Boolean WednesdayIsOpen
        {
            get { return _wednesdayIsOpen; }
            set
            {
                _wednesdayIsOpen = value;
                OpenDaysFlag[2] = _wednesdayIsOpen ? 1 : 0;
                NotifyChanged("WednesdayIsOpen");
            }
        }

        private Boolean _thursdayIsOpen;
        public Boolean ThursdayIsOpen
        {
            get { return _thursdayIsOpen; }
            set
            {
                _thursdayIsOpen = value;
                OpenDaysFlag[3] = _thursdayIsOpen ? 1 : 0;
                NotifyChanged("ThursdayIsOpen");
            }
        }

        private Boolean _fridayIsOpen;
        public Boolean FridayIsOpen
        {
            get { return _fridayIsOpen; }
            set
            {
                _fridayIsOpen = value;
                OpenDaysFlag[4] = _fridayIsOpen ? 1 : 0;
                NotifyChanged("FridayIsOpen");
            }
        }

        private Boolean _saturdayIsOpen;
        public Boolean SaturdayIsOpen
        {
            get { return _saturdayIsOpen; }
            set
            {
                _saturdayIsOpen = value;

                OpenDaysFlag[5] = _saturdayIsOpen ? 1 : 0;
                NotifyChanged("SaturdayIsOpen");
            }
        }
        
        private Boolean _sundayIsOpen;
        public Boolean SundayIsOpen
        {
            get { return _sundayIsOpen; }
            set
            {
                _sundayIsOpen = value;
                OpenDaysFlag[6] = _sundayIsOpen ? 1 : 0;
                NotifyChanged("SundayIsOpen");
            }
        }
        #endregion

        #region Open and Close Times for all Days of the Week
        /// <summary>
        /// These time properties raise no change notification. Call SetDisplay after changing them
        /// so the display text refreshes.
        /// </summary>
        public DateTime MondayOpenTime { get; set; }
        public DateTime MondayCloseTime { get; set; } 

        public DateTime TuesdayOpenTime { get; set; }
        public DateTime TuesdayCloseTime { get; set; }

        public DateTime WednesdayOpenTime { get; set; }
        public DateTime WednesdayCloseTime { get; set; }

        public DateTime ThursdayOpenTime { get; set; }
        public DateTime ThursdayCloseTime { get; set; }

        public DateTime FridayOpenTime { get; set; }
        public DateTime FridayCloseTime { get; set; }

        public DateTime SaturdayOpenTime { get; set; }
        public DateTime SaturdayCloseTime { get; set; }

        public DateTime SundayOpenTime { get; set; }
        public DateTime SundayCloseTime { get; set; }
        #endregion

        #region Lunch Opening and Closing times

        /// <summary>
        /// Boolean value that signifies that this entry has lunch closure times
        /// </summary>
        private Boolean _isClosedForLunch;
        public Boolean IsClosedForLunch
        {
            get { return _isClosedForLunch; }
            set
            {
                // Defaults are filled only when the flag turns on and a time is missing, so
                // existing lunch times are kept. Turning the flag off leaves both times in place.
                _isClosedForLunch = value;

                if (_isClosedForLunch)
                {
                    if (!LunchCloseTime.HasValue)
                        LunchCloseTime = DateTime.Parse("1/1/2015 12:00PM");

                    if (!LunchOpenTime.HasValue)
                        LunchOpenTime = DateTime.Parse("1/1/2015 1:00PM");
                }

                NotifyChanged("IsClosedForLunch");
                // The lunch time properties do not notify on their own, so the defaults filled
                // above would not reach the screen without these two calls.
                NotifyChanged("LunchCloseTime");
                NotifyChanged("LunchOpenTime");
            }
        }

        /// <summary>
        /// Clock time when a customer is to close
        /// </summary>
        public DateTime? LunchCloseTime { get; set; }

        /// <summary>
        /// Clock time when a customer is to open after a lunch break
        /// </summary>
        public DateTime? LunchOpenTime { get; set; }

        #endregion

        #region Display Properties
        /// <summary>
        /// Returns the Monday Hours either of Open or the Specified range in Open and Close Times
        /// </summary>
        public string MondayHoursDisplay
        {
            // The day's IsOpen flag chooses between the time range and the shared Open text.
            // ToShortTimeString follows the current culture, so 17:00 shows as 5:00 PM under
            // en-US.
            get { return (MondayIsOpen == false) ? $"{MondayOpenTime.ToShortTimeString()}-{MondayCloseTime.ToShortTimeString()}" : Helper.GetTextOptionsText(TextBindingName.Open); }

        }
        /// <summary>
        /// Returns the Tuesday Hours either of Open or the Specified range in Open and Close Times
        /// </summary>
        public string TuesdayHoursDisplay
        {
            get { return (TuesdayIsOpen == false) ? $"{TuesdayOpenTime.ToShortTimeString()}-{TuesdayCloseTime.ToShortTimeString()}" : Helper.GetTextOptionsText(TextBindingName.Open); }
        }
        /// <summary>
        /// Returns the Wednesday Hours either of Open or the Specified range in Open and Close Times
        /// </summary>
        public string WednesdayHoursDisplay
        {
            get { return (WednesdayIsOpen == false) ? $"{WednesdayOpenTime.ToShortTimeString()}-{WednesdayCloseTime.ToShortTimeString()}" : Helper.GetTextOptionsText(TextBindingName.Open); }
        }
        /// <summary>
        /// Returns the Thursday Hours either of Open or the Specified range in Open and Close Times
        /// </summary>
        public string ThursdayHoursDisplay
        {
            get { return (ThursdayIsOpen == false) ? $"{ThursdayOpenTime.ToShortTimeString()}-{ThursdayCloseTime.ToShortTimeString()}" : Helper.GetTextOptionsText(TextBindingName.Open); }
        }
        /// <summary>
        /// Returns the Friday Hours either of Open or the Specified range in Open and Close Times
        /// </summary>
        public string FridayHoursDisplay
        {
            get { return (FridayIsOpen == false) ? $"{FridayOpenTime.ToShortTimeString()}-{FridayCloseTime.ToShortTimeString()}" : Helper.GetTextOptionsText(TextBindingName.Open); }
        }
        /// <summary>
        /// Returns the Saturday Hours either of Open or the Specified range in Open and Close Times
        /// </summary>
        public string SaturdayHoursDisplay
        {
            get { return (SaturdayIsOpen == false) ? $"{SaturdayOpenTime.ToShortTimeString()}-{SaturdayCloseTime.ToShortTimeString()}" : Helper.GetTextOptionsText(TextBindingName.Open); }
        }
        /// <summary>
        /// Returns the Sunday Hours either of Open or the Specified range in Open and Close Times
        /// </summary>
        public string SundayHoursDisplay
        {
            get { return (SundayIsOpen == false) ? $"{SundayOpenTime.ToShortTimeString()}-{SundayCloseTime.ToShortTimeString()}" : Helper.GetTextOptionsText(TextBindingName.Open); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Tells the VM to update the display items in the WPF Controls
        /// </summary>
        public void SetDisplay()
        {
            // The display properties are computed on read and never raise notifications
            // themselves. This is the only place that tells bound controls to read them again.
            NotifyChanged("MondayHoursDisplay");
            NotifyChanged("TuesdayHoursDisplay");
            NotifyChanged("WednesdayHoursDisplay");
            NotifyChanged("ThursdayHoursDisplay");
            NotifyChanged("FridayHoursDisplay");
            NotifyChanged("SaturdayHoursDisplay");
            NotifyChanged("SundayHoursDisplay");
        }

        #endregion
    }
}
