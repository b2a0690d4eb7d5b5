/*
 * Holds one dispatch agreement as a flat list row, keeping display names beside their ids for
 * customer, address, commodity and container type, plus count, dates, priority, notes and
 * agreement number. The constructor sets ids to Guid.Empty, strings to empty, counts to zero and
 * both dates to the current local time; CommodityId and ExpectedDaysBetweenSwaps keep their type
 * defaults. Text1 to Text5 and Number1 supply list captions; Text2 to Text5 each look up a
 * localized label in TextOptions.TextList by binding code and append the row value after a colon.
 */
using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class DispatchAgreementListDataViewModel : StandardViewModel
    {
        public DispatchAgreementListDataViewModel()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;

            CustomerAddressId = null;
            Customer = string.Empty;

            CustomerAddress = string.Empty;
            Commodity = string.Empty;

            ContainerType = null;
            ContainerCount = 0;
            PriorityType = 0;
            IsDisabled = false;
            DispatchAgreementNumber = 0;
            // Both dates are taken from the clock at construction and include the time of day, not
            // only the date.
            BeginDate = DateTime.Now;
            EndDate = DateTime.Now;
            WorkOrderNotes = string.Empty;

            OriginatingYardId = Guid.Empty;
        }

        public Guid Id { get; set; }

        public string Customer { get; set; }

        public Guid CustomerId { get; set; }

        public string CustomerAddress { get; set; }

        public Guid? CustomerAddressId { get; set; }

        public string Commodity { get; set; }

        public Guid CommodityId { get; set; }

        public int ExpectedDaysBetweenSwaps { get; set; }

        public string ContainerType { get; set; }

        public Guid? ContainerTypeId { get; set; }

        public int ContainerCount { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public int PriorityType { get; set; }

        public bool IsDisabled { get; set; }

        public long DispatchAgreementNumber { get; set; }

        public string WorkOrderNotes { get; set; }

        public Guid OriginatingYardId { get; set; }

        public override string Text1
        {
            get { return CustomerAddress; }
        }

        public override string Text2
        {
            get
            {
                // First throws if TextOptions.TextList has no entry for the binding code, so the
                // label list must be loaded before the row is displayed.
                return string.Format(
                    FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.Commodity).Text + ": {0}",
                    Commodity);
            }
        }

        public override string Text3
        {
            get
            {
                // The stored int is cast to the PriorityType enum so the member name prints; an
                // int with no named member prints as the number itself.
                return string.Format(
                    FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.Priority).Text + ": {0}",
                    (Service.Contracts.BackOffice.PriorityType)PriorityType);
            }
        }

        public override string Text4
        {
            get
            {
                // The date is formatted with the current culture's general pattern, so the time
                // part is shown too.
                return string.Format(
                    FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.SearchBeginDate).Text + ": {0}",
                    BeginDate);
            }
        }

        public override string Text5
        {
            get
            {
                return string.Format(
                    FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.SearchEndDate).Text + ": {0}",
                    EndDate);
            }
        }

        public override string Number1
        {
            // E.g. agreement number 1024 yields "# 1024".
            get { return "# " + DispatchAgreementNumber; }
        }
    }
}
