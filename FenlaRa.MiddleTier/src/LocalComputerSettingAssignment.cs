/*
 * Records that a workstation, identified by name, uses a given settings entry, along with the user
 * who created the link and when.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class LocalComputerSettingAssignment
    {
        public System.Guid Id { get; set; }
        public string WorkstationName { get; set; }
        public System.Guid LocalComputerSettingNameId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public System.DateTime CreatedDate { get; set; }
    
        public virtual Setting Setting { get; set; }
        public virtual User User { get; set; }
    }
}
