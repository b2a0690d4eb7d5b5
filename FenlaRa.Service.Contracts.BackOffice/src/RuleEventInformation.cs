/*
 * Describes one rule event type and its description, together with the list of rules associated
 * with it, as a WCF data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class RuleEventInformation
    {
        /// <summary>
        /// The property shares its name with its enum type, and C# resolves RuleEventType.All here
        /// to the enum member. A new instance starts at All with an empty list of associated rules.
        /// </summary>
        public RuleEventInformation()
        {
            RuleEventType = RuleEventType.All;
            Description = string.Empty;
            AssociatedRules = new List<RuleEventAssociatedRuleInformation>();

        }

        [DataMember(IsRequired = true)]
        public RuleEventType RuleEventType { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public List<RuleEventAssociatedRuleInformation> AssociatedRules { get; set; }
    }
}
