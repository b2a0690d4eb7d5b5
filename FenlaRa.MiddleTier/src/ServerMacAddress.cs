/*
 * Plain record tying a named, typed address, with its creation and modification times, to one
 * server registry row.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ServerMacAddress
    {
        public System.Guid Id { get; set; }
        public System.Guid ServerRegistryId { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        /// <summary>
        /// Navigation matched by ServerRegistryId; virtual so Entity Framework proxies can load it
        /// lazily.
        /// </summary>
        public virtual ServerRegistry ServerRegistry { get; set; }
    }
}
