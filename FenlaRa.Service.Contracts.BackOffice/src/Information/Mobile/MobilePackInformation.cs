/*
 * Wraps one pack for the mobile client together with the contract item it is tied to, if any.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Mobile
{
    public class MobilePackInformation
    {
        public MobilePackInformation()
        {
            Pack = new PackListInformation();
            // Both contract item members start null, meaning no contract item; set them together
            // so the id and description agree.
            ContractItemId = null;
            ContractItemDescription = null;
        }

        [DataMember(IsRequired = true)]
        public PackListInformation Pack { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ContractItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractItemDescription { get; set; }
    }
}
