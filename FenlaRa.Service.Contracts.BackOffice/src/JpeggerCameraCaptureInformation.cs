/*
 * Data contract holding the details of one Jpegger camera capture: the reference and yard it
 * belongs to, camera and network settings, ticket, booking, container, customer and commodity
 * details, certification text and file flags. It has no behavior. Every member is marked
 * IsRequired, so under DataContractSerializer an incoming message that leaves any of them out
 * fails to deserialize. Several values that read like numbers or dates, such as Weight, Amount and
 * CertificationDate, are carried as strings, so their format is not enforced here.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class JpeggerCameraCaptureInformation
    {
        public JpeggerCameraCaptureInformation()
        {
            // Every string member starts as an empty string rather than null, and both Guids start
            // at Guid.Empty. The numeric and bool members keep their defaults of 0 and false.
            ReferenceId = Guid.Empty;
            YardId = Guid.Empty;
            GuidId = string.Empty;
            EventCode = string.Empty;
            SpecifyJpeggerTable = string.Empty;
            CameraName = string.Empty;
            LiveCaptureCamera = string.Empty;
            IpAddress = string.Empty;
            Location = string.Empty;
            TicketNumber = string.Empty;
            BookingNumber = string.Empty;
            ContainerNumber = string.Empty;
            CustomerName = string.Empty;
            CustomerFirstName = string.Empty;
            CustomerLastName = string.Empty;
            CustomerNumber = string.Empty;
            CommodityName = string.Empty;
            Weight = string.Empty;
            Amount = string.Empty;
            CertificationNumber = string.Empty;
            CertificationDate = string.Empty;
            CertificateDescription = string.Empty;
            FileName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// GuidId is a string, unlike ReferenceId and YardId, so no Guid format is enforced on it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string GuidId { get; set; }

        [DataMember(IsRequired = true)]
        public string EventCode { get; set; }

        [DataMember(IsRequired = true)]
        public string SpecifyJpeggerTable { get; set; }

        [DataMember(IsRequired = true)]
        public string CameraName { get; set; }

        [DataMember(IsRequired = true)]
        public string LiveCaptureCamera { get; set; }

        [DataMember(IsRequired = true)]
        public string IpAddress { get; set; }

        /// <summary>
        /// IpPort is a plain int; nothing here limits it to the 0 to 65535 port range.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int IpPort { get; set; }

        [DataMember(IsRequired = true)]
        public string Location { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketNumber { get; set; }

        /// <summary>
        /// ReceiptNumber is a long, while TicketNumber is held as a string.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityName { get; set; }

        [DataMember(IsRequired = true)]
        public string Weight { get; set; }

        [DataMember(IsRequired = true)]
        public string Amount { get; set; }

        [DataMember(IsRequired = true)]
        public string CertificationNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CertificationDate { get; set; }

        [DataMember(IsRequired = true)]
        public string CertificateDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string FileName { get; set; }

        /// <summary>
        /// HasFileName is stored separately from FileName, and nothing here keeps the two in
        /// agreement.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasFileName { get; set; }

        [DataMember(IsRequired = true)]
        public bool SingleFileDelete { get; set; }

        /// <summary>
        /// IsManual is an int, not a bool, so values other than 0 and 1 can be carried.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int IsManual { get; set; }

        [DataMember(IsRequired = true)]
        public int TareSequenceNumber { get; set; }
    }
}
