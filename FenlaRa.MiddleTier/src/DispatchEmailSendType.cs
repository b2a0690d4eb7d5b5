/*
 * Ties one email record to one yard with two int codes, DispatchEmailSendType1 and Status, which
 * this class stores without any range check.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DispatchEmailSendType
    {
        public System.Guid Id { get; set; }
        public System.Guid EmailId { get; set; }
        public System.Guid YardId { get; set; }
        public int DispatchEmailSendType1 { get; set; }
        public int Status { get; set; }
    
        public virtual Email Email { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
