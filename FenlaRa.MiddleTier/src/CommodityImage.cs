/*
 * Stores one image of a commodity as raw bytes, with a name, notes, and creation and last-modified
 * times, tied by CommodityId and its Commodity navigation.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CommodityImage
    {
        public System.Guid Id { get; set; }
        public System.Guid CommodityId { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public byte[] Image { get; set; }
        public System.DateTime DateCreated { get; set; }
        public System.DateTime LastModified { get; set; }
    
        public virtual Commodity Commodity { get; set; }
    }
}
