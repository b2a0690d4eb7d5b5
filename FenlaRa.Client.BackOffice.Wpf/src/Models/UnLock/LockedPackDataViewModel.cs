/*
 * Presents one locked pack record as five text lines, reading every value live from the Pack
 * object. A flag fixed at construction picks the layout: single mode opens the first line with the
 * pack number, while multi mode opens it with the yard name and moves the number to the fifth
 * line.
 */
using System.Globalization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    public class LockedPackDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private readonly bool _multi;

        public LockedPackDataViewModel(bool multi)
        {
            _multi = multi;

            // Starting with an empty record lets the Number and Text getters run before real data
            // is assigned.
            Pack = new PackUnlockViewerInformation();
        }

        public long Number
        {
            get { return Pack.PackNumber; }
        }

        public PackUnlockViewerInformation Pack { get; set; }

        public override string Text1
        {
            get
            {
                // Example: with multi false and pack number 42 this returns "Tag #42"; with multi
                // true it returns the yard name.
                return !_multi ? "Tag #" + Pack.PackNumber : Pack.YardName;
            }
        }

        public override string Text2
        {
            get
            {
                return Pack.PackLockedWorkstation;
            }
        }

        public override string Text3
        {
            get
            {
                return Pack.PackLockedUser;
            }
        }

        public override string Text4
        {
            get
            {
                return Pack.PackLockedOn.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                return _multi ? "# " + Pack.PackNumber.ToString(CultureInfo.InvariantCulture) : "";
            }
        }
    }
}
