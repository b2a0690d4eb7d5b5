/*
 * Holds one image as raw bytes for a yard, with an Enabled flag, and is tied to its Yard by
 * YardId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class StandardImageForPayTicket
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public byte[] Image { get; set; }
        public bool Enabled { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
}
