/*
 * Holds a single Guid and nothing else.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class NeededListId
    {
        public System.Guid Id { get; set; }
    }
}
