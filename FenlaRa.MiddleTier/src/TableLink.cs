/*
 * Describes one join step from a base table and column to another table, with a join type code, a
 * join table, the two matching columns and a Sequence number, plus creation and optional
 * modification dates.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class TableLink
    {
        public System.Guid Id { get; set; }
        public string BaseTable { get; set; }
        public string BaseColumn { get; set; }
        public string ToTable { get; set; }
        public int JoinType { get; set; }
        public string JoinTable { get; set; }
        public string OnColumn { get; set; }
        public string EqualsColumn { get; set; }
        public int Sequence { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    }
}
