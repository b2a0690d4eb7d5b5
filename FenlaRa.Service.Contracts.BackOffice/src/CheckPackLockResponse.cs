/*
 * Reports a pack lock: the user and workstation that hold it, as strings, plus a lock state of
 * type ItemLockEnum.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckPackLockResponse : BaseResponse
    {
        /// <summary>
        /// Both strings start empty rather than null, so a response the service leaves untouched
        /// still carries two empty strings.
        /// </summary>
        public CheckPackLockResponse()
        {
            PackLockedBy = string.Empty;
            PackLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string PackLockedBy { get; set; }

        [DataMember(IsRequired = true)]
        public string PackLockedWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public ItemLockEnum PackLockEnum { get; set; }
    }
}
