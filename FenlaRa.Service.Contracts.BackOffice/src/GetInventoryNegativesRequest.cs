using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryNegativesRequest is the parameters to be sent to the service for
	/// the GetInventoryNegativesRequest request. 
	/// </summary>
	public class GetInventoryNegativesRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryNegativesRequest()
		{
            // The beginning date defaults to the value DateHelper.Now() returns, so callers who
            // want earlier negatives must set it.
            BeginningDate = DateHelper.Now();
            // Guid.Empty means no yard has been set, and the caller supplies it.
            YardId = Guid.Empty;
            // A null EndDate means no upper limit on the report.
            EndDate = null;
		}

        /// <summary>
        /// The earliest date to retrieve information for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        /// <summary>
        /// If supplied, adds a latest date to only report up to and including the supplied date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// The unique yard (department) identifier to retrieve an inventory listing for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
	}
}
