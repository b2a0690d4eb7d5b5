using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Returns the ItemLockEnum result of a single ticket unlock. It holds the enum's default value
    /// until set.
    /// </summary>
    public class UnlockTicketResponse : BaseResponse
    {

        /// <summary>
        /// Gets/Sets the item's lock enumeration.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
}
