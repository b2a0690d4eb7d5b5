/*
 * Configures one rule for an event type and category, with a parameter string, order and disabled
 * flag. RuleId has no reference property.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class RuleConfiguration
    {
        public System.Guid Id { get; set; }
        public System.Guid RuleId { get; set; }
        public int RuleEventType { get; set; }
        public string ParameterValue { get; set; }
        public int Sequence { get; set; }
        public bool IsDisabled { get; set; }
        public int RuleCategory { get; set; }
    }
}
