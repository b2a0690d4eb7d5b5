/*
 * Records one upload run for a yard: the user, its start, end and transfer dates, and the last
 * uploaded file name.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class LeadsOnlineLog
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid UserId { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public System.DateTime TransferDate { get; set; }
        public string LastUploadFileName { get; set; }
    
        public virtual User User { get; set; }
    }
}
