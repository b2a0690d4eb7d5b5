/*
 * A numbered message with a title, content, colors, an optional date window, a priority and
 * display flags, created by a user and filed under a category list value. MessageAssignments,
 * which the constructor starts empty, links it to customers.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Message
    {
        public Message()
        {
            this.MessageAssignments = new HashSet<MessageAssignment>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CategoryUdlvId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public int Number { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        /// <summary>
        /// BeginDate and EndDate are each optional and are not checked against each other, so an
        /// end date before the begin date is stored as given.
        /// </summary>
        public Nullable<System.DateTime> BeginDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public int Priority { get; set; }
        public bool IsPermanent { get; set; }
        public bool DisplayScale { get; set; }
        public bool DisplayCashier { get; set; }
        public bool IsEveryTime { get; set; }
        public bool IsDisabled { get; set; }
        public System.DateTime LastUpdate { get; set; }
    
        public virtual User User { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual ICollection<MessageAssignment> MessageAssignments { get; set; }
    }
}
