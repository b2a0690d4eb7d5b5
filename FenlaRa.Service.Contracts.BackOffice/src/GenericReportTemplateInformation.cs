/*
 * Carries a stored report template as a WCF data contract: a name, an XML payload kept as one
 * string, and Guid links to a yard, a user and a reference, all marked required for
 * DataContractSerializer.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts;
using FenlaRa.Service;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GenericReportTemplateInformation
    {
        public GenericReportTemplateInformation()
        {
            // Unlike the currency and work order contracts, the Id starts as Guid.Empty rather
            // than a new Guid, so every identifier here stays empty until a caller sets it.
            Id = Guid.Empty;
           Name = String.Empty;
           YardId  = Guid.Empty;
           UserId = Guid.Empty;
           XmlString = String.Empty;
           ReferenceId = Guid.Empty;

        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

         [DataMember(IsRequired = true)]
           public string Name { get; set; }

         [DataMember(IsRequired = true)]
         public Guid YardId { get; set; }

         [DataMember(IsRequired = true)]
         public Guid UserId { get; set; }

         [DataMember(IsRequired = true)]
         public string XmlString { get; set; }

         [DataMember(IsRequired = true)]
         public Guid ReferenceId { get; set; }
        
    }
}
