/*
 * Returns only the ItemLockEnum result of a lock attempt. No constructor is declared, so the enum
 * holds its default value until it is set.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class LockTicketResponse : BaseResponse
    {

        /// <summary>
        /// Gets/Sets the item's lock enumeration.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
     
    }
}
