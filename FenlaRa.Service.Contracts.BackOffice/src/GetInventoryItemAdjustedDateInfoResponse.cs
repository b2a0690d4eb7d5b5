using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryItemAdjustedDateInfoResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryItemAdjustedDateInfoResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryItemAdjustedDateInfoResponse()
		{
            // All totals start at zero, so a response left unfilled reads as zero cost and zero
            // quantity rather than carrying stale values.
            AverageCost = 0.0M;
            CumulativeLoose = 0.0M;
            CumulativePack = 0.0M;
            CumulativeNet = 0.0M;
            TotalCost = 0.0M;
        }

        /// <summary>
        /// The calculated average cost
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AverageCost { get; set; }

        /// <summary>
        /// The cumulated loose total
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CumulativeLoose { get; set; }

        /// <summary>
        /// The cumulative net total
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CumulativeNet { get; set; }

        /// <summary>
        /// The cumulative pack total
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CumulativePack { get; set; }

        /// <summary>
        /// The cumulative total cost.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalCost { get; set; }
    }
}
