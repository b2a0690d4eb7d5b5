/*
 * A named memo attached to a contract head, with an IsPrinted flag and a navigation back to the
 * head.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ContractNote
    {
        public System.Guid Id { get; set; }
        public System.Guid ContractHeadId { get; set; }
        public string Name { get; set; }
        public string Memo { get; set; }
        public bool IsPrinted { get; set; }
    
        public virtual ContractHead ContractHead { get; set; }
    }
}
