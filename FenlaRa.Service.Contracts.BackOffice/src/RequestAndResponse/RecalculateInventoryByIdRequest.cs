/*
 * Carries a request to recalculate one inventory: the inventory's Guid, a beginning date and two
 * flags, all marked as required serialized members, with defaults set in the constructor.
 */
using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// BeginningDate defaults to the current time from DateHelper; ReturnLock and FullService both
    /// start false.
    /// </summary>
    public class RecalculateInventoryByIdRequest : BaseRequest
    {
        public RecalculateInventoryByIdRequest()
        {
            // InventoryId starts as Guid.Empty, so a request sent without setting it carries the
            // empty Guid.
            InventoryId = Guid.Empty;
            ReturnLock = false;
            BeginningDate = DateHelper.Now();
            FullService = false;
        }

        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool FullService { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public bool ReturnLock { get; set; }
    }
}
