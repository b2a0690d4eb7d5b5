/*
 * Pairs a ViewModel name string with a help Topic string, keyed by a Guid Id.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class FenlaRaHelpViewModelXLink
    {
        public System.Guid Id { get; set; }
        public string ViewModel { get; set; }
        public string Topic { get; set; }
    }
}
