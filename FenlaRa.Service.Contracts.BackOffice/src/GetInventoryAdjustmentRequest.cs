using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentRequest is the parameters to be sent to the service for
	/// the GetInventoryAdjustmentRequest request. 
	/// </summary>
	public class GetInventoryAdjustmentRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentRequest()
		{
            // Guid.Empty means no single adjustment has been asked for. It is used together with
            // the Adjustments list below.
            AdjustmentId = Guid.Empty;
            // The list of ids starts as null, not as an empty list, so callers can tell "no list
            // supplied" apart from an empty list.
            Adjustments = null;
            // The adjustment type starts at zero, and callers set the type they need.
            AdjustmentType = 0;
		}

        /// <summary>
        /// If supplied, the requested adjustment id to retrieve.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid AdjustmentId { get; set; }

        /// <summary>
        /// If supplied, a list of adjustment ids to retrieve.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> Adjustments { get; set; }

        /// <summary>
        /// The type of adjustment that is being requested.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int AdjustmentType { get; set; }
	}
}
