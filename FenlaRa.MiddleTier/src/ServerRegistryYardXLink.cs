/*
 * Joins one ServerRegistry to one Yard, so a server can reach several yards through its
 * ServerRegistryYardXLinks collection.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class ServerRegistryYardXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ServerRegistryId { get; set; }
        public System.Guid YardId { get; set; }
    
        public virtual ServerRegistry ServerRegistry { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
