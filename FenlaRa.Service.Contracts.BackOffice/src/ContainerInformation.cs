using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Object for containing container information
    /// </summary>
    [DataContract]
    public class ContainerInformation
    {
        /// <summary>
        /// Object Constructor
        /// </summary>
        public ContainerInformation()
        {
            // A new container gets a fresh id at once, while YardId and UnitOfMeasureId start as
            // Guid.Empty until assigned.
            Id = Guid.NewGuid();
            Description = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            // A null customer or inventory id means the container is not yet linked to either.
            CustomerId = null;
            InventoryId = null;
            YardId = Guid.Empty;
            // All three weights start at zero, and nothing in this class keeps NetWeight equal to
            // gross minus tare. For example, gross 1200 and tare 200 give 1000 only if the sender
            // sets it.
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            VehicleIdNumber = string.Empty;
            // A ContainerNumber of 0 marks a container that has not yet been given its sequential
            // number.
            ContainerNumber = 0;
            UserAssignedNumber = string.Empty;
            ContainerStatus = 0;
            // DateClosed stays null while the container is open.
            DateCreated = DateHelper.Now();
            DateClosed = null;
            // Unlike the other text fields, InventoryName and CustomerName start as null rather
            // than empty, so display code must allow for null.
            InventoryName = null;
            CustomerName = null;
            // ShipmentNumbers starts as null, not as an empty sequence, so callers must check for
            // null before enumerating it. ShipmentsExist is not set and starts false.
            ShipmentNumbers = null;
            YardName = string.Empty;
            // All void fields are null until the container is voided. A non-null VoidDate is how a
            // voided container shows.
            VoidDate = null;
            VoidedByUserId = null;
            VoidReason = null;
        }

        #region Properties 
        /// <summary>
        /// The id of the container
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The description of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// The id of the customer who the container is related to
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CustomerId { get; set; }

        /// <summary>
        /// The id of the inventory commodity that this container contains
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? InventoryId { get; set; }

        /// <summary>
        /// The id of the yard that the container was created at
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// The gross weight of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// The tare weight of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// The net weight of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// The unit of measure of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// The id that matches the UnitOfMeasure text. It is Guid.Empty when no unit has been
        /// chosen.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        /// The vehicle identification number of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }

        /// <summary>
        /// The sequential number of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public long ContainerNumber { get; set; }

        /// <summary>
        /// The user assigned barcode
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UserAssignedNumber { get; set; }

        /// <summary>
        /// Status of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ContainerStatus { get; set; }

        /// <summary>
        /// Date the container was created
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Date the container was closed
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        /// <summary>
        /// Yard that the container was created at
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Name of the customer who the container is related to
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        /// <summary>
        /// List of the sequential numbers of the shipments that the container is in
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<long> ShipmentNumbers { get; set; }

        /// <summary>
        /// The name of the inventory that the container contains
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }

        /// <summary>
        /// Whether or not the container is in any shipments
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ShipmentsExist { get; set; }

        /// <summary>
        /// The date the container was voided
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }

        /// <summary>
        /// The id of the user who voided the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? VoidedByUserId { get; set; }

        /// <summary>
        /// The reason why the container was voided
        /// </summary>
        [DataMember(IsRequired = true)]
        public VoidReasonInformation VoidReason { get; set; }

        #endregion

    }

    /// <summary>
    /// Class for containing container list information
    /// </summary>
    public class ContainerListInformation
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public ContainerListInformation()
        {
            // This is a lighter list row with no DataContract attribute. Unlike
            // ContainerInformation, its id starts as Guid.Empty rather than a fresh Guid.
            Id = Guid.Empty;
            Description = string.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            VehicleIdNumber = string.Empty;
            ContainerNumber = 0;
            UserAssignedNumber = string.Empty;
            ContainerStatus = 0;
            // The names start as empty strings here, but ShipmentNumbers still starts as null.
            DateCreated = DateHelper.Now();
            InventoryName = string.Empty;
            CustomerName = string.Empty;
            ShipmentNumbers = null;
            YardName = string.Empty;
        }

        #region Properties
        /// <summary>
        /// The id of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The description of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// The gross weight of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// The tare weight of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// The net weight of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// The unit of measure of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// The vehicle identification number of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public string VehicleIdNumber { get; set; }

        /// <summary>
        /// The sequential number of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public long ContainerNumber { get; set; }

        /// <summary>
        /// The user assigned barcode
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UserAssignedNumber { get; set; }

        /// <summary>
        /// Status of the container
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ContainerStatus { get; set; }

        /// <summary>
        /// Date the container was created
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Yard that the container was created at
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Name of the customer who the container is related to
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        /// <summary>
        /// List of the sequential numbers of the shipments that the container is in
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<long> ShipmentNumbers { get; set; }

        /// <summary>
        /// The name of the inventory that the container contains
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }

        #endregion

    }
}
