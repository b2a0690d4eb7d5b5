/*
 * Describes one position: its id, its text, its membership flags and the yards it covers as Guid
 * ids. Id starts as Guid.Empty, unlike RoleInformation, which draws a new Guid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security
{
    [DataContract]
    public class PositionInformation
    {
        public PositionInformation()
        {
            this.Id = Guid.Empty;
            this.Yards = new System.Collections.Generic.List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Name and Description are not set in the constructor, so they stay null until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        /// <summary>
        /// IsRequired = false lets a message omit this flag; the deserialized value is then false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool UserIsInPosition { get; set; }
        [DataMember(IsRequired = true)]
        public bool RoleIsInPosition { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        /// <summary>
        /// A plain DataMember is optional too, so this flag may also be missing from a message and
        /// then reads false.
        /// </summary>
        [DataMember]
        public bool IsExternalUser { get; set; }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<Guid> Yards { get; set; }
    }
}
