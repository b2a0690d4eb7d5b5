/*
 * Displays one locked work order as five text lines whose values come from the WorkOrder object
 * each time they are read. A flag fixed in the constructor chooses between "WorkOrder #" and the
 * number on line one, or the yard name on line one with "# " and the number moved to line five.
 */
using System.Globalization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    public class LockedWorkOrderDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private readonly bool _multi;

        public LockedWorkOrderDataViewModel(bool multi)
        {
            _multi = multi;

            WorkOrder = new WorkOrderUnlockViewerInformation();
        }

        /// <summary>
        /// Unlike the text lines, Number ignores the multi flag and always returns the wrapped work
        /// order number.
        /// </summary>
        public long Number
        {
            get { return WorkOrder.WorkOrderNumber; }
        }

        public WorkOrderUnlockViewerInformation WorkOrder { get; set; }

        public override string Text1
        {
            get
            {
                // Example: work order 56 with multi false reads "WorkOrder #56"; with multi true
                // this line shows the yard name.
                return !_multi ? "WorkOrder #" + WorkOrder.WorkOrderNumber : WorkOrder.YardName;
            }
        }

        public override string Text2
        {
            get
            {
                return WorkOrder.LockedWorkstation;
            }
        }

        public override string Text3
        {
            get
            {
                return WorkOrder.LockedUser;
            }
        }

        public override string Text4
        {
            get
            {
                return WorkOrder.LockedOn.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                return _multi ? "# " + WorkOrder.WorkOrderNumber.ToString(CultureInfo.InvariantCulture) : "";
            }
        }
    }
}
