using System;
using System.Linq;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A shipment load
    /// </summary>
    [DataContract(Name = "ShipmentUnlockViewerInformation")]
    public class ShipmentUnlockViewerInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentUnlockViewerInformation()
        {
            //default instances
            Id = Guid.Empty;
            ShipmentNumber = 0;
            // Lock time and workstation start null, so a row with no lock data carries nulls in
            // both.
            ShipmentLockedOn = null;
            ShipmentLockedWorkstation = null;
            // The user starts empty rather than null, so callers cannot test it alone for null to
            // see whether the shipment is locked.
            ShipmentLockedUser = string.Empty;
            YardName = string.Empty;

        }

        /// <summary>
        /// Id is the shipment to unlock; Guid.Empty means no shipment has been filled in.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Int64 ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public String ShipmentLockedUser { get; set; }

        /// <summary>
        /// When the shipment was locked
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? ShipmentLockedOn { get; set; }

        /// <summary>
        /// Workstation (PC) from which the shipment was locked
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ShipmentLockedWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public String YardName { get; set; }
    }
}
