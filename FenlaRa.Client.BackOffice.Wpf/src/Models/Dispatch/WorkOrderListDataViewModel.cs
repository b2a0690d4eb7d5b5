/*
 * Holds one work order's fields for a general work-order list and renders them as labelled display
 * strings through the StandardViewModel Text and Number overrides. Only HasCompanyHeader and
 * WorkOrderType have backing fields and raise change notifications. The header flag re-announces
 * Text1, and the type re-announces its display text and border brush. Every other settable
 * property is a plain auto-property, so a change to it reaches a bound view only when the view
 * rereads it. Labels come from Classes.Helper.GetTextOptionsText keyed by TextBindingName, and
 * enum values appear as member names with underscores turned into spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class WorkOrderListDataViewModel : StandardViewModel
    {
        public WorkOrderListDataViewModel()
        {
            Id = Guid.Empty;
            Customer = string.Empty;
            TaskType = string.Empty;
            ContainerType = null;
            Commodity = null;
            CommodityId = null;
            // CommodityIds starts as an empty list rather than null because Text6 reads its Count.
            CommodityIds = new List<Guid>();
            ContainerNumber = null;
            ContainerDescription = null;
            RelatedAgreementNumber = null;
            WorkOrderNumber = 0;
            UserWorkOrderNumber = string.Empty;
            WorkOrderStatus = 0;
            Contact = string.Empty;
            PriorityType = 0;
            WorkOrderDate = DateTime.Now;
            SourceYard = string.Empty;
            RelatedTicketIds = null;
            // This goes through the WorkOrderType setter, so its three notifications fire while
            // the object is being constructed.
            WorkOrderType = 0;
            DriverName = string.Empty;
            TruckNumber = string.Empty;
            RelatedShipmentIds = null;
        }

        public string TruckNumber { set; get; }

        public string DriverName { set; get; }

        private bool _hasCompanyHeader;
        /// <summary>
        /// The flag decides what Text1 shows, and Text1 is the only property re-announced when it
        /// changes.
        /// </summary>
        public bool HasCompanyHeader
        {
            set
            {
                _hasCompanyHeader = value;
                NotifyChanged("Text1");
            }
            get { return _hasCompanyHeader; }
        }

        public Guid Id { set; get; }
        public string Customer { set; get; }
        public Guid CustomerId { set; get; }
        public string TaskType { set; get; }
        public string ContainerType { set; get; }
        public string Commodity { set; get; }

        public Guid? CommodityId { set; get; }

        public List<Guid> CommodityIds { set; get; }

        public string ContainerDescription { set; get; }
        public long? ContainerNumber { set; get; }
        public long? RelatedAgreementNumber { set; get; }

        public long WorkOrderNumber { set; get; }

        public int WorkOrderStatus { set; get; }

        public string Contact { set; get; }
        
        public DateTime WorkOrderDate { set; get; }

        public int PriorityType { set; get; }

        public string UserWorkOrderNumber { set; get; }

        public string SourceYard { set; get; }

        public decimal? HaulingFee { set; get; }

        public Guid? HaulingFreightRateId { set; get; }

        public List<Guid> RelatedTicketIds { set; get; }

        public List<Guid> RelatedShipmentIds { set; get; }

        private int _workOrdeType;

        public int WorkOrderType
        {
            set
            {
                _workOrdeType = value;
                NotifyChanged("WorkOrderType");
                NotifyChanged("WorkOrderTypeDisplay");
                NotifyChanged("BorderBrushColor");
            }
            get { return _workOrdeType; }
        }

        public string WorkOrderTypeDisplay
        {
            get
            {
                return Enum.GetName(typeof (WorkOrderType), WorkOrderType).Replace('_', ' ');
            }
        }

        public SolidColorBrush BorderBrushColor
        {
            // The border colour is looked up by the WorkOrderType enum type and the member name of
            // the current type value.
            get { return EnumeratedColorHelper.GetEnumeratedColor(typeof (WorkOrderType), Enum.GetName(typeof (WorkOrderType), WorkOrderType)); }
        }

        public override string Text1
        {
            get
            {
                // Without a company header the row leads with the task type; with one it leads
                // with the customer name.
                if (!HasCompanyHeader)
                    return TaskType;
                return Customer;
            }
        }

        public override string Text3
        {
            get { return String.Format("{0}: {1}", Classes.Helper.GetTextOptionsText(TextBindingName.Driver), DriverName); }
        }

        public override string Text4
        {
            get
            {
                // Status is shown by its enum member name with underscores replaced, so a member
                // A_B reads "A B" after the Status label.
                return String.Format("{0}: {1}", Classes.Helper.GetTextOptionsText(TextBindingName.Status), Enum.GetName(typeof(WorkOrderStatus), WorkOrderStatus).Replace('_', ' '));

            }
        }

        public override string Text5
        {
            get
            {
                // ToShortDateString drops the time of day and uses the current culture's short
                // date pattern.
                return String.Format("{0}: {1}", Classes.Helper.GetTextOptionsText(TextBindingName.Date), WorkOrderDate.ToShortDateString());
            }
        }

        public override string Text6
        {
            get
            {
                // More than one commodity id collapses to a count: three ids give "3" followed by
                // the Commodities label text. With zero or one id the single Commodity name is
                // shown, and a null name formats as empty.
                return String.Format("{0}: {1}", Classes.Helper.GetTextOptionsText(TextBindingName.Commodity), CommodityIds.Count > 1 
                    ? string.Format("{0} {1}", CommodityIds.Count, Classes.Helper.GetTextOptionsText(TextBindingName.Commodities)) 
                    : Commodity);
            }
        }

        public override string Text7
        {
            get
            {
                return String.Format("{0} #: {1}", Classes.Helper.GetTextOptionsText(TextBindingName.Truck), TruckNumber);
            }
        }

        public override string Text8
        {
            get
            {
                // The type is shown the same way as the status, with the member name's underscores
                // turned into spaces after the Type label.
                return String.Format("{0}: {1}", Classes.Helper.GetTextOptionsText(TextBindingName.Type), Enum.GetName(typeof(WorkOrderType), WorkOrderType).Replace('_', ' '));
            }
        }

        public override string Number1
        { 
            get
            {
                // The first character of the WorkOrderType member name serves as a one-letter tag,
                // followed by four spaces and the number. For example, a name starting with "P",
                // an empty UserWorkOrderNumber and WorkOrderNumber 1042 give "P    # 1042".
                return String.Format("{0}    # {1}", Enum.GetName(typeof (WorkOrderType), WorkOrderType).First(), string.IsNullOrEmpty(UserWorkOrderNumber) ? WorkOrderNumber.ToString() : UserWorkOrderNumber); 
            }
        }
    }
}
