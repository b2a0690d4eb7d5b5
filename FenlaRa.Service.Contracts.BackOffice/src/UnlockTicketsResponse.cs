using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Returns one ItemLockEnum for the whole batch, not one per ticket. It holds the enum's
    /// default value until set.
    /// </summary>
    public class UnlockTicketsResponse : BaseResponse
    {
        /// <summary>
        /// Gets/Sets the item's lock enumeration.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
}
