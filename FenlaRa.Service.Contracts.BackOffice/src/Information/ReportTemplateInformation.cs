/*
 * Generic report template that keeps stored XML together with a yard, a user and a reference
 * entity, both as its Id and as a typed object.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ReportTemplateInformation<T>
    {
        /// <summary>
        /// ReferenceObject is not set here, so it starts as default(T), which is null when T is a
        /// reference type.
        /// </summary>
        public ReportTemplateInformation()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            YardId = Guid.Empty;
            UserId = Guid.Empty;
            Xml = String.Empty;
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
        public string Xml { get; set; }

        /// <summary>
        /// ReferenceId and ReferenceObject are set separately, and nothing here keeps them in step.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public T ReferenceObject { get; set; }
    }
}
