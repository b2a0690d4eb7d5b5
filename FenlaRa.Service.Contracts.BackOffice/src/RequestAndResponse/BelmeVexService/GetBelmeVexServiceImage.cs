/*
 * Carries a request for one image and the reply that holds its bytes. Each member is marked as a
 * required data member, so a deserializer rejects a message that lacks any of them. The request
 * gathers lookup criteria, fixed fields plus an open string-to-string map of conditions, and the
 * response returns the picture as raw bytes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService
{
    public class GetBelmeVexServiceImageRequest : BaseRequest
    {
        /// <summary>
        /// Starts every criterion at an empty, non-null value. A caller that fills only some of
        /// them still sends each required member.
        /// </summary>
        public GetBelmeVexServiceImageRequest()
        {
            JpggerTableName = string.Empty;
            Conditionals = new Dictionary<string, string>();
            CameraNames = new List<string>();
            EventCode = string.Empty;
            YardId = System.Guid.Empty;
            LocationCode = string.Empty;
        }

        /// <summary>
        /// JpggerTableName
        /// </summary>
        [DataMember(IsRequired = true)]
        public string JpggerTableName { get; set; }

        /// <summary>
        /// Conditionals
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dictionary<string, string> Conditionals { get; set; }

        /// <summary>
        /// CameraNames
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<string> CameraNames { get; set; }

        /// <summary>
        /// EventCode
        /// </summary>
        [DataMember(IsRequired = true)]
        public string EventCode { get; set; }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Guid YardId { get; set; }

        /// <summary>
        /// LocationCode
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LocationCode { get; set; }
    }

    public class GetBelmeVexServiceImageResponse : BaseResponse
    {

        public GetBelmeVexServiceImageResponse()
        {
            // Image stays null until the service assigns it, so readers must check for null before
            // using the bytes.
            Image = null;
        }

        /// <summary>
        /// Image
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] Image { get; set; }
    }
}
