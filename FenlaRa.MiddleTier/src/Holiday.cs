/*
 * Holds a named holiday and its date, keyed by a Guid.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class Holiday
    {
        public System.Guid Id { get; set; }
        public string HolidayName { get; set; }
        public System.DateTime Date { get; set; }
    }
}
