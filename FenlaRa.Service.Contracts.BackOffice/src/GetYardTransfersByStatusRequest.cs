/*
 * Filters transfers by a list of yards, an optional status code, and whether finished or voided
 * ones are included.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetYardTransfersByStatusRequest : BaseRequest
	{
		public GetYardTransfersByStatusRequest()
			: base()
		{
			Yards = new List<Guid>();
			// TransferStatus is nullable and starts null; the two include flags start false.
			TransferStatus = null;
			IncludeFinished = false;
			IncludeVoided = false;
		}

		[DataMember(IsRequired = true)]
		public bool IncludeFinished { get; set; }

		[DataMember(IsRequired = true)]
		public bool IncludeVoided { get; set; }

		[DataMember(IsRequired = true)]
		public int? TransferStatus { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> Yards { get; set; }
	}
}
