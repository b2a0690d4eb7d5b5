/*
 * Presents one locked pack list as five text lines whose values all come from the PackList object
 * at the moment they are read. The multi flag, set once in the constructor, decides whether line
 * one shows "PackList #" and the number or the yard name, and line five carries the number only in
 * the multi case.
 */
using System.Globalization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    public class LockedPackListDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private readonly bool _multi;

        public LockedPackListDataViewModel(bool multi)
        {
            _multi = multi;

            // An empty record gives the getters an object to read until the real pack list is
            // assigned.
            PackList = new PackListUnlockViewerInformation();
        }

        public long Number
        {
            get { return PackList.PackListNumber; }
        }

        public PackListUnlockViewerInformation PackList { get; set; }

        public override string Text1
        {
            get
            {
                return !_multi ? "PackList #" + PackList.PackListNumber : PackList.YardName;
            }
        }

        public override string Text2
        {
            get
            {
                return PackList.LockedWorkstation;
            }
        }

        public override string Text3
        {
            get
            {
                return PackList.LockedByUser;
            }
        }

        public override string Text4
        {
            get
            {
                return PackList.LockedOn.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                // Pack list 7 in multi mode yields "# 7" through invariant formatting; single mode
                // returns an empty string because the number is already in Text1.
                return _multi ? "# " + PackList.PackListNumber.ToString(CultureInfo.InvariantCulture) : "";
            }
        }
    }
}
