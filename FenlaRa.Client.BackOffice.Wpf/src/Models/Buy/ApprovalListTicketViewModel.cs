/*
 * Holds one approver's entry on a ticket approval list for WPF binding. The constructor resets the
 * ids to Guid.Empty, clears the names and stamps EntryDate. Only ApproverName, ApproverNotified
 * and Editable raise change notifications. Setting Status to Approved forces Editable off.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class ApprovalListTicketViewModel : ViewModel
    {
        /// <summary>
        /// Editable is not set here, so a new entry starts with it false until a caller sets it.
        /// </summary>
        public ApprovalListTicketViewModel()
        {
            Id = Guid.Empty;
            ListId = Guid.Empty;
            TicketHeadId = Guid.Empty;
            ListName = string.Empty;
            ApproverId = Guid.Empty;

            DateApproved = null;
            ApproverNotified = false;

            EntryDate = DateHelper.Now();
        }

        public Guid ApproverId { get; set; }
        public DateTime? DateApproved { get; set; }
        public DateTime EntryDate { get; set; }

        public Guid TicketHeadId { get; set; }
        public Guid ListId { get; set; }
        public string ListName { get; set; }

        private string _approverName;
        public string ApproverName
        {
            get { return _approverName; }
            set
            {
                _approverName = value;
                NotifyChanged("ApproverName");
            }
        }
        public Guid Id { get; set; }
        
        private TicketApprovalStatus _status;
        public TicketApprovalStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                // Only the Approved value changes Editable; any other status leaves it as it was,
                // so an entry locked by approval stays locked unless Editable is set directly.
                if(_status == TicketApprovalStatus.Approved)
                {
                    Editable = false;
                }
            }
        }

        private bool _ApproverNotified;
        public bool ApproverNotified
        {
            get { return _ApproverNotified;}
            set
            {
                _ApproverNotified = value;
                NotifyChanged("ApproverNotified");
            }
        }

        private bool _editable;
        public bool Editable
        {
            get { return _editable;}
            set
            {
                _editable = value;
                NotifyChanged("Editable");
            }
        }
    }
}
