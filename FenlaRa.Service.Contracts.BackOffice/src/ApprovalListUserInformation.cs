/*
 * Carries one user's membership in an approval list with a display name. It has the same shape as
 * the customer entry but is keyed by UserId, and it defaults to empty values.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ApprovalListUserInformation
    {
        public ApprovalListUserInformation()
        {
            UserId = Guid.Empty;
            ListId = Guid.Empty;
            NameDisplay = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ListId { get; set; }

        [DataMember(IsRequired = true)]
        public string NameDisplay { get; set; }
    }
}
