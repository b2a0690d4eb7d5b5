/*
 * Defines one kind of dispatch task under a task type function, with an internal type code, a
 * Sequence, an expected site and a multiple container flag, and gathers the tasks of that kind.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchTaskType
    {
        /// <summary>
        /// DispatchTasks starts empty for a new type.
        /// </summary>
        public DispatchTaskType()
        {
            this.DispatchTasks = new HashSet<DispatchTask>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid DispatchTaskTypeFunctionId { get; set; }
        public int InternalTaskType { get; set; }
        public bool IsMultipleContainer { get; set; }
        public int Sequence { get; set; }
        public int ExpectedTaskSite { get; set; }
    
        public virtual ICollection<DispatchTask> DispatchTasks { get; set; }
        public virtual DispatchTaskTypeFunction DispatchTaskTypeFunction { get; set; }
    }
}
