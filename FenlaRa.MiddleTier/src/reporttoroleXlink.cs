/*
 * Links one report to one role, so that a report can be tied to many roles and a role to many
 * reports.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class ReportToRoleXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ReportId { get; set; }
        public System.Guid RoleId { get; set; }
    
        public virtual Report Report { get; set; }
        public virtual Role Role { get; set; }
    }
}
