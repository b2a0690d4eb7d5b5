/*
 * Adapts one booking's lock details into the five display text slots of a standard view model. The
 * multi flag picks the layout: single mode shows "Booking #" plus the number in Text1 and leaves
 * Text5 empty. Multi mode puts the yard name in Text1 and moves "# " plus the number into Text5.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using System.Globalization;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
	public class LockedBookingDataViewModel : StandardViewModel
	{
		private readonly bool _multi;

		public LockedBookingDataViewModel(bool multi)
		{
			_multi = multi;
			Booking = new BookingUnlockViewerInformation();
		}

		public BookingUnlockViewerInformation Booking { get; set; }

		public string Number { get { return Booking.BookingNumber; } }

		public override string Text1 { get { return (!_multi) ? "Booking #" + Booking.BookingNumber : Booking.YardName; } }

		public override string Text2 { get { return Booking.LockedWorkstation; } }

		public override string Text3 { get { return Booking.LockedByUser; } }

		public override string Text4 { get { return Booking.LockedOn.ToString(); } }

		public override string Text5 { get { return !_multi ? "" : "# " + Booking.BookingNumber.ToString(CultureInfo.InvariantCulture); } }
	}
}
