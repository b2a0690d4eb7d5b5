/*
 * Entity with only a Guid Id; it declares no other data.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ComplianceRuleType
    {
        public System.Guid Id { get; set; }
    }
}
