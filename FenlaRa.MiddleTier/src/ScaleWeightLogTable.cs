/*
 * Logs one weight reading for a yard and user: the scale, a reference Guid paired with an int
 * ReferenceType, a ScaleStyle int, decimal Weight and ScaleWeight values, and EntryDate.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ScaleWeightLogTable
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid ScaleId { get; set; }
        public System.Guid ReferenceId { get; set; }
        public int ReferenceType { get; set; }
        public int ScaleStyle { get; set; }
        public decimal Weight { get; set; }
        public decimal ScaleWeight { get; set; }
        public System.DateTime EntryDate { get; set; }
    
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
