/*
 * Holds one hold description text, keyed by a Guid.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class HoldDescription
    {
        public System.Guid Id { get; set; }
        public string Description { get; set; }
    }
}
