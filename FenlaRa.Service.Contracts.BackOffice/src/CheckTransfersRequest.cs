/*
 * Asks about transfers for one yard, identified by YardId.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class CheckTransfersRequest : BaseRequest
	{
		public CheckTransfersRequest()
			: base()
		{
			// Stays Guid.Empty until the caller picks a yard.
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }
	}
}
