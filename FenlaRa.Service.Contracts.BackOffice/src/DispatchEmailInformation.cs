/*
 * Links an email to a yard for dispatch, with a numeric status and a send type.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchEmailInformation
    {
        public DispatchEmailInformation()
        {
            Id = Guid.Empty;
            EmailId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid EmailId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Status and DispatchEmailSendType are plain ints, and nothing in this contract limits
        /// them to a set of codes.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        [DataMember(IsRequired = true)]
        public int DispatchEmailSendType { get; set; }
    }
}
