/*
 * Holds two ticket images per instance in two slots. Each slot is marked by the suffix 1 or 2 and
 * has its own image, blob id, ticket number, event code and image name.
 */
using System.Drawing;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class TicketImagesReportInformation
    {
        /// <summary>
        /// Both images start as null and every text field starts empty, so an instance with only
        /// the first slot filled still has non-null strings in the second.
        /// </summary>
        public TicketImagesReportInformation()
        {
            Image1 = null;
            BlobId1 = string.Empty;
            TicketNumber1 = string.Empty;
            EventCode1 = string.Empty;
            ImageName1 = string.Empty;
            Image2 = null;
            BlobId2 = string.Empty;
            TicketNumber2 = string.Empty;
            EventCode2 = string.Empty;
            ImageName2 = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Image Image1 { get; set; }
        [DataMember(IsRequired = true)]
        public string TicketNumber1 { get; set; }
        [DataMember(IsRequired = true)]
        public string EventCode1 { get; set; }
        [DataMember(IsRequired = true)]
        public string ImageName1 { get; set; }
        [DataMember(IsRequired = true)]
        public Image Image2 { get; set; }
        [DataMember(IsRequired = true)]
        public string TicketNumber2 { get; set; } 
        [DataMember(IsRequired = true)]
        public string EventCode2 { get; set; }
        [DataMember(IsRequired = true)]
        public string ImageName2 { get; set; }
        /// <summary>
        /// The blob ids come after the other members, but BlobId1 belongs to slot 1 and BlobId2 to
        /// slot 2.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BlobId1 { get; set; }
        [DataMember(IsRequired = true)]
        public string BlobId2 { get; set; }
    }
}
