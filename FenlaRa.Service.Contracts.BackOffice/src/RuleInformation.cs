/*
 * Describes a rule as a WCF data contract: its id, name, description, the event types it is
 * allowed and disallowed on, its ParameterList, its associated events and its category. The
 * constructor creates every collection, so an instance built in code has no null lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class RuleInformation
    {
        /// <summary>
        /// A new rule starts in the System category with empty event lists and an empty
        /// ParameterList. DataContractSerializer does not run this constructor, so deserialized
        /// collections are whatever the message held.
        /// </summary>
        public RuleInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            AllowedEvents = new List<RuleEventType>();
            DisallowedEvents = new List<RuleEventType>();
            ParameterList = new ParameterList();
            AssociatedEvents = new List<RuleAssociatedEventInformation>();
            Category = RuleCategory.System;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public List<RuleEventType> AllowedEvents { get; set; }
        [DataMember(IsRequired = true)]
        public List<RuleEventType> DisallowedEvents { get; set; }
        [DataMember(IsRequired = true)]
        public ParameterList ParameterList { get; set; }
        [DataMember(IsRequired = true)]
        public List<RuleAssociatedEventInformation> AssociatedEvents { get; set; }
        [DataMember(IsRequired = true)]
        public RuleCategory Category { get; set; }
    }
}
