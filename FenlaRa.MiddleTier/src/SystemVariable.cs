/*
 * A named value kept as a string, with an integer VariableType code, the time of the last change
 * and the optional user who made it.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class SystemVariable
    {
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public System.DateTime LastModified { get; set; }
        public Nullable<System.Guid> ModifiedByUserId { get; set; }
        public int VariableType { get; set; }
    
        public virtual User User { get; set; }
    }
}
