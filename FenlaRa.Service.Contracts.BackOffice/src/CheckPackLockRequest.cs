/*
 * Asks the service about the lock on one pack, sending the pack identifier and a time limit as
 * required members on top of what BaseRequest carries.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to check if a pack is locked
    /// </summary>
    public class CheckPackLockRequest : BaseRequest
    {
        public CheckPackLockRequest()
        {
            PackId = Guid.Empty;
            // The time limit is 4 unless the caller sets another value; this class gives it no
            // unit.
            TimeLimit = 4;
        }

        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }

        [DataMember(IsRequired = true)]
        public double TimeLimit { get; set; }
    }
}
