/*
 * Shows one locked trip as five text lines, reading each value from the Trip object when the
 * getter runs. The multi flag, fixed at construction, places the trip number after "Trip #" on
 * line one for a single item, or shows the yard name there and "# " with the number on line five.
 */
using System.Globalization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    public class LockedTripDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private readonly bool _multi;

        public LockedTripDataViewModel(bool multi)
        {
            _multi = multi;

            // Starts from an empty trip record so every getter has an object to read before real
            // data is set.
            Trip = new TripUnlockViewerInformation();
        }

        public long Number
        {
            get { return Trip.TripNumber; }
        }

        public TripUnlockViewerInformation Trip { get; set; }

        public override string Text1
        {
            get
            {
                return !_multi ? "Trip #" + Trip.TripNumber : Trip.YardName;
            }
        }

        public override string Text2
        {
            get
            {
                return Trip.LockedWorkstation;
            }
        }

        public override string Text3
        {
            get
            {
                return Trip.LockedUser;
            }
        }

        public override string Text4
        {
            get
            {
                return Trip.LockedOn.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                // Trip 18 in multi mode gives "# 18" via invariant formatting; in single mode this
                // returns an empty string since Text1 already holds the number.
                return _multi ? "# " + Trip.TripNumber.ToString(CultureInfo.InvariantCulture) : "";
            }
        }
    }
}
