using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentListRequest is the parameters to be sent to the service for
	/// the GetInventoryAdjustmentListRequest request. 
	/// </summary>
	public class GetInventoryAdjustmentListRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentListRequest()
		{
            // The beginning date defaults to the value DateHelper.Now() returns when the request
            // is built. Callers who want earlier adjustments must set it themselves.
            BeginningDate = DateHelper.Now();
            // The yard list starts empty, and the caller adds the yards whose adjustments are
            // wanted.
            YardList = new List<Guid>();
            // Null InventoryId and AdjustmentType mean "no filter". They are nullable so that an
            // unset filter differs from a real value.
            InventoryId = null;
            AdjustmentType = null;
            // Voided adjustments are left out unless the caller turns this on.
            IncludeVoids = false;
		}

        /// <summary>
        /// If supplied, the requested adjustment type to filter by (cost or quantity).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int? AdjustmentType { get; set; }

        /// <summary>
        /// The beginning (from) date we wish to retrieve the adjustments for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        /// <summary>
        /// If true includes voided inventory adjustments in the list returned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeVoids { get; set; }

        /// <summary>
        /// If supplied, the inventory identifier to retrieve the adjustments for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? InventoryId { get; set; }

        /// <summary>
        /// The list of yards to retrieve adjustments for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> YardList { get; set; }
    }
}
