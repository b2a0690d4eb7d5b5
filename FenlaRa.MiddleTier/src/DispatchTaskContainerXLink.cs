/*
 * Links one dispatch task to one dispatch container, letting a task involve several containers;
 * nothing here stops the same pair from appearing twice.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DispatchTaskContainerXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid DispatchTaskId { get; set; }
        public System.Guid ContainerId { get; set; }
    
        public virtual DispatchContainer DispatchContainer { get; set; }
        public virtual DispatchTask DispatchTask { get; set; }
    }
}
