/*
 * Collects what is needed to print one work order: its number, dates and status, the customer and
 * yard addresses, the trip, truck, driver and container involved, and call-in details such as who
 * called and the instructions. The type is a flat data carrier. Most text starts empty, optional
 * trip and container details start null, and several members are left unset by the constructor.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    #region references
    using System;
    using System.Runtime.Serialization;
    #endregion
    
    public class PrintWorkOrderInformation
    {
        /// <summary>
        /// DateCreated and WorkOrderDate both start from DateHelper.Now(). DateCalled,
        /// DateRequested, DatePickedUp and TripDate start null, so a fresh order has creation and
        /// order dates but no call, request, pickup or trip date.
        /// </summary>
        public PrintWorkOrderInformation()
        {
            WorkOrderId = Guid.Empty;
            SourceYardId = Guid.Empty;
            YardName = string.Empty;
            Customer = string.Empty;
            CustomerNumber = string.Empty;
            CustomerLocation = string.Empty;
            CustomerAddress1 = string.Empty;
            CustomerCity = string.Empty;
            CustomerState = string.Empty;
            CustomerZip = string.Empty;
            YardAddress1 = string.Empty;
            YardCity = string.Empty;
            YardState = string.Empty;
            YardZip = string.Empty;
            Phone = string.Empty;
            Fax = string.Empty;
            // TaskId, TripNumber, ContainerType, ContainerNumber, TruckNumber, Driver and
            // HaulingFee start null rather than empty. Code reading them therefore sees null, not
            // an empty string, when no trip detail is set.
            TaskId = null;
            TaskType = string.Empty;
            TripNumber = null;
            ContainerType = null;
            ContainerNumber = null;
            Directions = string.Empty;
            TruckNumber = null;
            Driver = null;
            HaulingFee = null;
            TripDate = null;
            // WorkOrderNumber is a long set to 0 here, while UserWorkOrderNumber is a separate
            // string that the constructor leaves null.
            WorkOrderNumber = 0;
            DateCreated = DateHelper.Now();
            WorkOrderDate = DateHelper.Now();
            DateCalled = null;
            DateRequested = null;
            DatePickedUp = null;
            Initials = string.Empty;
            Company = string.Empty;
            NameOfPersonCalling = string.Empty;
            Location = string.Empty;
            LocationId = null;
            // The constructor does not set UserWorkOrderNumber, WorkOrderPhone, Status, Contact,
            // Priority, TruckType, Commodity, Agreement or Notes, so those stay null, and
            // WorkOrderStatus stays 0.
            Instructions = string.Empty;
        }
        

        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid SourceYardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string Customer { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerLocation { get; set; }
        /// <summary>
        /// TripNumber and ContainerNumber are long?, so an order with no trip or container can
        /// carry null, while WorkOrderNumber is a plain long.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long? TripNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerType { get; set; }
        [DataMember(IsRequired = true)]
        public long? ContainerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }
        /// <summary>
        /// UserWorkOrderNumber is text alongside the numeric WorkOrderNumber, so the two can differ
        /// in form, and nothing here keeps them in step.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UserWorkOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TripDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime WorkOrderDate { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? TaskId { get; set; }
        [DataMember(IsRequired = true)]
        public string TaskType { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string YardCity { get; set; }
        [DataMember(IsRequired = true)]
        public string YardState { get; set; }
        [DataMember(IsRequired = true)]
        public string YardZip { get; set; }
        [DataMember(IsRequired = true)]
        public string Fax { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public string WorkOrderPhone { get; set; }
        [DataMember(IsRequired = true)]
        public string Driver { get; set; }
        /// <summary>
        /// HaulingFee is a nullable decimal: it keeps an exact amount when present and is null when
        /// no fee is recorded.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? HaulingFee { get; set; }
        [DataMember(IsRequired = true)]
        public string Directions { get; set; }
        /// <summary>
        /// Status is text while WorkOrderStatus is an int, and nothing in this class ties one to
        /// the other.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Status { get; set; }
        [DataMember(IsRequired = true)]
        public int WorkOrderStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string Contact { get; set; }
        [DataMember(IsRequired = true)]
        public string Priority { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckType { get; set; }
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }
        [DataMember(IsRequired = true)]
        public long? Agreement { get; set; }
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }
        [DataMember(IsRequired = true)]
        public string Initials { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string NameOfPersonCalling { get; set; }
        [DataMember(IsRequired = true)]
        public string Location { get; set; }
        /// <summary>
        /// LocationId is a Guid? that starts null, while the Location text starts empty, so a
        /// location may be named without an id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? LocationId { get; set; }
        [DataMember(IsRequired = true)]
        public string Instructions { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateCalled { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateRequested { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DatePickedUp { get; set; }
    }
}
