/*
 * Holds a list record with a disabled flag, a last-update time and its collection of values.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class UserDefinedList
    {
        public UserDefinedList()
        {
            // Starts the collection empty so values can be added at once without a null check.
            UserDefinedListValues = new HashSet<UserDefinedListValue>();
        }

        public Guid Id { get; set; }

        public string CodeMast { get; set; }

        public string CodeMastEnum { get; set; }

        public bool IsDisabled { get; set; }

        public DateTime LastUpdate { get; set; }

        public virtual ICollection<UserDefinedListValue> UserDefinedListValues { get; set; }
    }
}
