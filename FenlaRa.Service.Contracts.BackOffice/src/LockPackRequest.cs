/*
 * Sends a pack identifier; the constructor also resets UserId and Workstation, which come from
 * BaseRequest because this class does not declare them.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to lock a pack.
    /// </summary>
    public class LockPackRequest : BaseRequest
    {
        public LockPackRequest()
        {
            PackId = Guid.Empty;
            UserId = Guid.Empty;
            Workstation = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
    }
}
