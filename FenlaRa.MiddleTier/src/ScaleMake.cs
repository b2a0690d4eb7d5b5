/*
 * Holds a Guid key and a MakeType name string.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ScaleMake
    {
        public System.Guid Id { get; set; }
        public string MakeType { get; set; }
    }
}
