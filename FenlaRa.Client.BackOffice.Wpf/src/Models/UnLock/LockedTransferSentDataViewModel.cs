/*
 * Presents one locked sent transfer as five text lines, each drawn from the TransferSent object
 * when read. A flag set in the constructor decides whether the transfer number leads line one
 * after "Transfer #" or, in multi mode, line one shows the yard name and line five shows "# " and
 * the number.
 */
using System.Globalization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    public class LockedTransferSentDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private readonly bool _multi;

        public LockedTransferSentDataViewModel(bool multi)
        {
            _multi = multi;

            // An empty record lets the getters work before the real transfer is assigned.
            TransferSent = new TransferSentUnlockViewerInformation();
        }

        public long Number
        {
            get { return TransferSent.TransferNumber; }
        }

        public override string Text1
        {
            get
            {
                // Example: transfer 305 with multi false reads "Transfer #305"; with multi true
                // the yard name is shown instead.
                return !_multi ? "Transfer #" + TransferSent.TransferNumber : TransferSent.YardName;
            }
        }

        public override string Text2
        {
            get
            {
                return TransferSent.LockedWorkstation;
            }
        }

        public override string Text3
        {
            get
            {
                return TransferSent.LockedByUser;
            }
        }

        public override string Text4
        {
            get
            {
                return TransferSent.LockedOn.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                return _multi ? "# " + TransferSent.TransferNumber.ToString(CultureInfo.InvariantCulture) : "";
            }
        }

        /// <summary>
        /// Replacing this with null makes each getter above throw on its next read.
        /// </summary>
        public TransferSentUnlockViewerInformation TransferSent { get; set; }
    }
}
