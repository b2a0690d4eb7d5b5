/*
 * Carries one image for a work-order task as a raw byte array, together with the task and
 * work-order ids, numbers and descriptive text. No constructor sets defaults, so Image and the
 * strings are null and DateCreated is DateTime.MinValue until assigned.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder
{
    public class WorkOrderTaskImageInformation : BaseInformation
    {
        [DataMember]
        public Guid WorkOrderId { get; set; }
        [DataMember]
        public Guid TaskId { get; set; }
        [DataMember]
        public byte[] Image { get; set; }
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public int TaskNumber { get; set; }
        [DataMember]
        public long WorkOrderNumber { get; set; }
        [DataMember]
        public string WorkOrderCustomer { get; set; }
        [DataMember]
        public string WorkOrderCommodity { get; set; }
    }
}
