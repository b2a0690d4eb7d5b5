using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
        /// <summary>
        ///  Object for printing container tags on compactor receipts
        /// </summary>
        [DataContract]
        public class ContainerTagPrintInformation
        {
            /// <summary>
            /// Class constructor
            /// </summary>
            public ContainerTagPrintInformation()
            {
                // A tag always carries a closing date. It defaults to now because DateClosed is
                // not nullable on this class, unlike on ContainerInformation.
                ContainerNumber = 0;
                UserAssignedNumber = string.Empty;
                DateClosed = DateHelper.Now();
                // A null customer or inventory id means the tag prints without that link, and the
                // matching names stay empty.
                InventoryId = null;
                InventoryName = string.Empty;
                InventoryCode = string.Empty;
                CustomerId = null;
                CustomerName = string.Empty;
                UnitOfMeasure = string.Empty;
                YardName = string.Empty;
                // The address fields describe the yard, not the customer, and start empty so a tag
                // can print without them.
                Address = string.Empty;
                City = string.Empty;
                State = string.Empty;
                Zip = string.Empty;
                Phone = string.Empty;
                // The weights are copied for printing as they are, and no net-weight arithmetic is
                // done here.
                GrossWeight = 0;
                TareWeight = 0;
                NetWeight = 0;
                // ShipmentsExist starts false and Shipments starts null. Shipments is a single
                // comma-joined string of numbers, such as "1001,1002", rather than a list.
                ShipmentsExist = false;
                Shipments = null;
            }

            #region Properties

            /// <summary>
            /// The sequential number of the container
            /// </summary>
            [DataMember(IsRequired = true)]
            public Int64 ContainerNumber { get; set; }

            /// <summary>
            /// The date that the container was closed
            /// </summary>
            [DataMember(IsRequired = true)]
            public DateTime DateClosed { get; set; }

            /// <summary>
            /// The name of the inventory commodity that the container contains
            /// </summary>
            [DataMember(IsRequired = true)]
            public string InventoryName { get; set; }

            /// <summary>
            /// The inventory code that the container contains
            /// </summary>
            [DataMember(IsRequired = true)]
            public string InventoryCode { get; set; }

            /// <summary>
            /// The name of the customer who the container is related to
            /// </summary>
            [DataMember(IsRequired = true)]
            public string CustomerName { get; set; }

            /// <summary>
            /// The unit of measure of the container
            /// </summary>
            [DataMember(IsRequired = true)]
            public string UnitOfMeasure { get; set; }

            /// <summary>
            /// The name of the yart that the container is related to
            /// </summary>
            [DataMember(IsRequired = true)]
            public string YardName { get; set; }

            ///The address of the yard that the container is related to
            [DataMember(IsRequired = true)]
            public string Address { get; set; }

            /// <summary>
            /// The city of the yard that the container is related to
            /// </summary>
            [DataMember(IsRequired = true)]
            public string City { get; set; }

            /// <summary>
            /// The state of the yard that the container is related to
            /// </summary>
            [DataMember(IsRequired = true)]
            public string State { get; set; }

            /// <summary>
            /// The zip of the yard that the container is related to
            /// </summary>
            [DataMember(IsRequired = true)]
            public string Zip { get; set; }

            /// <summary>
            /// The phone of the yard that the container is related to
            /// </summary>
            [DataMember(IsRequired = true)]
            public string Phone { get; set; }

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
            /// Whether or not the container is in any shipments
            /// </summary>
            [DataMember(IsRequired = true)]
            public bool ShipmentsExist { get; set; }

            /// <summary>
            /// The id of the customer who the container is related to
            /// </summary>
            [DataMember(IsRequired = true)]
            public Guid? CustomerId { get; set; }

            /// <summary>
            /// The id of the inventory commodity that the container contains
            /// </summary>
            [DataMember(IsRequired = true)]
            public Guid? InventoryId { get; set; }

            /// <summary>
            /// The list of shipment numbers that the container is in delimited by commas
            /// </summary>
            [DataMember(IsRequired = true)]
            public string Shipments { get; set; }

            /// <summary>
            /// The user assigned barcode
            /// </summary>
            [DataMember(IsRequired = true)]
            public string UserAssignedNumber { get; set; }

            #endregion
        }
}
