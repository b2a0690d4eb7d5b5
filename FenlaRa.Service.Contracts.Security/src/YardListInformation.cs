/*
 * Describes one yard: its identity, address text, company and dealer identifiers, tax number,
 * flags and the ids of users attached to it. The constructor sets all nine string members to empty
 * strings and creates the list empty, so a yard built in code sends no null members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security
{
    [DataContract]
    public class YardListInformation
    {
        public YardListInformation()
        {
            // Id starts as Guid.Empty, like PositionInformation and unlike RoleInformation and
            // UserListInformation, which draw a random Guid.
            this.Id = Guid.Empty;
            this.Name = string.Empty;
            this.Address1 = string.Empty;
            this.Address2 = string.Empty;
            this.CompanyIdentifier = string.Empty;
            this.City = string.Empty;
            this.State = string.Empty;
            this.Division = string.Empty;
            this.DealerIdentifier = string.Empty;
            this.Headquarters = false;
            this.PositionEnabledForYard = false;
            // UserIds starts empty, so a yard built in code lists no users until ids are added.
            this.UserIds = new System.Collections.Generic.List<Guid>();
            this.FederalTaxIdNumber = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        /// <summary>
        /// IsDisabled is the only member the constructor does not set; as a bool it still starts
        /// false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        /// <summary>
        /// PositionEnabledForYard starts false unless the sender sets it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool PositionEnabledForYard { get; set; }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<Guid> UserIds { get; set; }
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Division { get; set; }
        [DataMember(IsRequired = true)]
        public string DealerIdentifier { get; set; }
        [DataMember(IsRequired = true)]
        public bool Headquarters { get; set; }
        [DataMember(IsRequired = true)]
        public string CompanyIdentifier { get; set; }
        [DataMember(IsRequired = true)]
        public string FederalTaxIdNumber { get; set; }
    }
}
