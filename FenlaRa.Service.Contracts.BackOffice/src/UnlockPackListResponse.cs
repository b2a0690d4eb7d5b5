/*
 * Returns the pack list's ItemLockEnum result. With no constructor, it keeps the enum's default
 * value until the service sets it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockPackListResponse : BaseResponse
    {
        /// <summary>
        /// Gets/Sets the item's lock enumeration.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum PackListLockEnum { get; set; }
    }
}
