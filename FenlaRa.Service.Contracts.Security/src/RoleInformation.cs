/*
 * Describes one role with both a text RoleType and a numeric RoleTypeNumber. Each instance built
 * in code gets a fresh random Id; the data contract serializer skips constructors, so a
 * deserialized instance takes its Id from the message.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security
{
    [DataContract]
    public class RoleInformation
    {
        public RoleInformation()
        {
            this.Id = Guid.NewGuid();
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public bool RoleIsInPosition { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        [DataMember(IsRequired = true)]
        public string RoleType { get; set; }
        [DataMember(IsRequired = true)]
        public int RoleTypeNumber { get; set; }
    }

 
}
