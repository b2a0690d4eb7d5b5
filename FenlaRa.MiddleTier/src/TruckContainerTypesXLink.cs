/*
 * Links one truck type to one dispatch container type by id; because the link has its own Id, this
 * class alone does not stop the same pair from appearing twice.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TruckContainerTypesXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid TruckTypeId { get; set; }
        public System.Guid ContainerTypeId { get; set; }
    
        public virtual DispatchContainerType DispatchContainerType { get; set; }
        public virtual TruckType TruckType { get; set; }
    }
}
