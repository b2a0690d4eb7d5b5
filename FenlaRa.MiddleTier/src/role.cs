/*
 * Defines a role with a name, description, disabled flag and type. Reports and positions attach to
 * it through link objects.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class Role
    {
        public Role()
        {
            this.ReportToRoleXLinks = new HashSet<ReportToRoleXLink>();
            this.RoleAndPositionXLinks = new HashSet<RoleAndPositionXLink>();
        }
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>
        /// The type is stored twice, as the RoleType string and as RoleTypeNumber. This class does
        /// not keep them in step.
        /// </summary>
        public string RoleType { get; set; }
        public int RoleTypeNumber { get; set; }
    
        public virtual ICollection<ReportToRoleXLink> ReportToRoleXLinks { get; set; }
        public virtual ICollection<RoleAndPositionXLink> RoleAndPositionXLinks { get; set; }
    }
}
