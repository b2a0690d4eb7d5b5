using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Dispatch Service History Report Information
    /// </summary>
    [DataContract]
    public class DispatchServiceHistoryReportInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DispatchServiceHistoryReportInformation()
        {
            // Guid.Empty and empty strings mark unset parts of a history row. The address and
            // container type use nullable Guids instead, so that "no value" is kept apart from an
            // empty key.
            TaskId = Guid.Empty;
            Task = string.Empty;
            // The action date defaults to the time of construction, not to a date taken from the
            // task.
            ActionDate = DateHelper.Now();
            CustomerId = Guid.Empty;
            CustomerName = string.Empty; 
            CustomerAddressId = null;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            CommodityId = Guid.Empty;
            Commodity = string.Empty;
            ContainerId = Guid.Empty;
            Container = string.Empty;
            ContainerTypeId = null;
            // ContainerType starts as null and not as an empty string, unlike the other text
            // fields. CustomerAddress is not set at all and stays null.
            ContainerType = null;
            // Zero in these number fields means no agreement, work order or trip has been
            // assigned.
            DispatchAgreementNumber = 0;
            WorkOrderNumber = 0;
            TripNumber = 0;
            TaskCount = 0;
        }
        /// <summary>
        /// Task Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TaskId { get; set; }
        /// <summary>
        /// Task
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Task { get; set; }
        /// <summary>
        /// Action Date
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime ActionDate { get; set; }
        /// <summary>
        /// Customer Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Location Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressId { get; set; }
        /// <summary>
        /// Customer Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        /// <summary>
        /// Customer Address
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerAddress { get; set; }
        /// <summary>
        /// Container Type
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContainerType { get; set; }
        /// <summary>
        /// Commodity Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        /// <summary>
        /// Commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }
        /// <summary>
        /// Container Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }
        /// <summary>
        /// Container
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Container { get; set; }
        /// <summary>
        /// Contatiner Type Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ContainerTypeId { get; set; }
        /// <summary>
        /// Dispatch Agreement Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public long DispatchAgreementNumber { get; set; }
        /// <summary>
        /// Work Order Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }
        /// <summary>
        /// Trip Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }
        /// <summary>
        /// Address1
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
        /// <summary>
        /// Address2
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        /// <summary>
        /// City
        /// </summary>
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        /// <summary>
        /// State
        /// </summary>
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        /// <summary>
        /// Zip
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
        /// <summary>
        /// Country
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Country { get; set; }
        /// <summary>
        /// TaskCount
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TaskCount { get; set; }
    }

    /// <summary>
    /// ServiceHistoryCustomerListInformation 
    /// </summary>
    public class ServiceHistoryCustomerListInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceHistoryCustomerListInformation()
        {
            // This row links a customer and a work order to a task. Guid.Empty marks each link
            // that has not been set.
            CustomerId = Guid.Empty;
            TaskId = Guid.Empty;
            WorkOrderId = Guid.Empty;
            ActionDate = DateHelper.Now();
            TaskCount = 0;
        }
        /// <summary>
        /// Customer Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Task Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TaskId { get; set; }

        /// <summary>
        /// Work Order 
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }

        /// <summary>
        /// Action date
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime ActionDate { get; set; }

        /// <summary>
        /// Task count
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TaskCount { get; set; }
    }
}
