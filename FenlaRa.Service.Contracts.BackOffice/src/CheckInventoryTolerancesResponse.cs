using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// CheckInventoryTolerancesResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class CheckInventoryTolerancesResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public CheckInventoryTolerancesResponse()
		{
			// The response starts as not meeting tolerance, so any check that is left unset reads
			// as a failure rather than a pass.
			MeetsTolerance = false;
            // The off-by amount starts at zero, and it only carries meaning when MeetsTolerance is
            // false because the inventory falls short.
            ShipmentOffBy = 0.0M;
		}

		/// <summary>
		/// Flag is true if the commodity meet the tolerance false otherwise
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool MeetsTolerance { get; set; }

        /// <summary>
		/// Amount the shipment is off by if it don't meet the tolerance because it doesn't have enough inventory
		/// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentOffBy { get; set; }
    }
}
