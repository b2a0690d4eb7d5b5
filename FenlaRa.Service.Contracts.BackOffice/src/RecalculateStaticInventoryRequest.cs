using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// RecalculateStaticInventoryRequest is the parameters to be sent to the service for
	/// the RecalculateStaticInventory request. 
	/// </summary>
	public class RecalculateStaticInventoryRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public RecalculateStaticInventoryRequest()
		{
            // A null InventoryIds and an empty InventoryId both mean "not supplied". The caller
            // sets one of them, or the yard, to choose what to recalculate.
            InventoryIds = null;
            InventoryId = Guid.Empty;
            // The beginning date defaults to the value DateHelper.Now() returns, so callers must
            // set an earlier date to recalculate history.
            BeginningDate = DateHelper.Now();
            YardId = Guid.Empty;
            // No lock is returned unless ReturnLock is set, and the extra recalculations are
            // skipped unless FullService is set.
            ReturnLock = false;
            FullService = false;
		}

        /// <summary>
        /// The earlist date to recalcuate the inventory totals from.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        /// <summary>
        /// If true perform recalculations for additional non-required data.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool FullService { get; set; }

        /// <summary>
        /// If supplied, the unique inventory identifier to recalculate the static inventory for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// If supplied, a list of inventory id's to perform a recalculation on.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> InventoryIds { get; set; }

        /// <summary>
        /// If true a lock is returned in the lock informational object.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ReturnLock { get; set; }

        /// <summary>
		/// The unique yard identifier.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
