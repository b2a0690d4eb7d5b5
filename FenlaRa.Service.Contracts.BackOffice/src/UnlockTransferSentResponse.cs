using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Returns the sent transfer's ItemLockEnum result. With no constructor, it keeps the enum's
    /// default value until set.
    /// </summary>
    public class UnlockTransferSentResponse : BaseResponse
    {
        /// <summary>
        /// Gets/Sets the item's lock enumeration.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum TransferSentLockEnum { get; set; }
    }
}
