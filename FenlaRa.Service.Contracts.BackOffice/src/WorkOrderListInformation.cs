/*
 * Carries a summary row for one work order as a WCF data contract. A row holds Guid links beside
 * display text for customer, task, container, commodity and yard, plus numbers, status, dates,
 * hauling fee details, driver and truck text, and collections of related commodity, ticket and
 * shipment Ids. Every member is marked required for DataContractSerializer. The constructor fills
 * defaults for many members, but CustomerId, CustomerAddress, AgreementId, HaulingFee and
 * DateScheduled keep their type defaults.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts;
using FenlaRa.Service;
using System.Collections;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class WorkOrderListInformation
    {
        /// <summary>
        /// Id starts as Guid.Empty here, not a new Guid as in WorkOrderInformation, so a row has no
        /// identity until a caller copies one in.
        /// </summary>
        public WorkOrderListInformation()
        {
            Id = Guid.Empty;
            Customer = String.Empty;
            TaskType = String.Empty;
            ContainerType = null;
            Commodity = null;
            CommodityId = null;
            // Both commodity collections start as empty lists, while RelatedTicketIds and
            // RelatedShipmentIds start null, so code enumerating the related Ids has to allow for
            // null.
            CommodityDataIds = new List<Guid>();
            CommodityIds = new List<Guid>();
            ContainerNumber = null;
            ContainerDescription = null;
            RelatedAgreementNumber = null;
            WorkOrderNumber = 0;
            UserWorkOrderNumber = string.Empty;
            // Status, priority and type hold enum values cast to int, starting at Scheduled, None
            // and NotSet.
            WorkOrderStatus = (int)WorkOrderStatusType.Scheduled;
            Contact = String.Empty;
            PriorityType = (int)WorkOrderPriorityTypes.None;
            WorkOrderDate = DateHelper.Now();
            SourceYard = String.Empty;
            RelatedTicketIds = null;
            RelatedShipmentIds = null;
            WorkOrderType = (int)WorkOrderTypes.NotSet;
            DriverName = String.Empty;
            TruckNumber = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? AgreementId { get; set; }

        [DataMember(IsRequired = true)]
        public string Customer { get; set; }

        [DataMember(IsRequired = true)]
        public string TaskType { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerType { get; set; }

        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CommodityId { get; set; }

        /// <summary>
        /// The member is declared as IEnumerable&lt;Guid&gt;, though the constructor assigns a
        /// List&lt;Guid&gt;, so any sequence of Guids can be assigned here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<Guid> CommodityDataIds { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> CommodityIds { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerDescription { get; set; }

        /// <summary>
        /// RelatedAgreementNumber and ContainerNumber are nullable numbers that start null, unlike
        /// WorkOrderNumber, which starts at 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? RelatedAgreementNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int WorkOrderStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string Contact { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime WorkOrderDate { get; set; }

        [DataMember(IsRequired = true)]
        public int PriorityType { get; set; }

        [DataMember(IsRequired = true)]
        public string UserWorkOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string SourceYard { get; set; }

        /// <summary>
        /// HaulingFee, HaulingFreightRateId and DateScheduled are nullable and not set by the
        /// constructor, so a new row carries null for each.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? HaulingFee { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? HaulingFreightRateId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateScheduled { get; set; }

        [DataMember(IsRequired = true)]
        public IEnumerable<Guid> RelatedTicketIds { get; set; }


        [DataMember(IsRequired = true)]
        public IEnumerable<Guid> RelatedShipmentIds { get; set; }

        [DataMember(IsRequired = true)]
        public int WorkOrderType { get; set; }

        [DataMember(IsRequired = true)]
        public string DriverName { get; set; }

        [DataMember(IsRequired = true)]
        public string TruckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long? ContainerNumber { get; set; }
    }
}
