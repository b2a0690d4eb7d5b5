/*
 * Request contract carrying a ReferenceId, a YardId and a string of XML.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveGenericPropertiesRequest : BaseRequest
    {
        public SaveGenericPropertiesRequest()
        {
            ReferenceId = Guid.Empty;
            YardId = Guid.Empty;
            // XmlString starts empty, and the contract neither parses nor validates it, so any
            // text passes through.
            XmlString = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string XmlString { get; set; }
    }
}
