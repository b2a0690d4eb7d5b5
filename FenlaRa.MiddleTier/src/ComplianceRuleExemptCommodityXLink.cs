/*
 * Entity holding only its Guid key; no other columns are declared.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ComplianceRuleExemptCommodityXLink
    {
        public System.Guid Id { get; set; }
    }
}
