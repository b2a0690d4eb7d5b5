/*
 * Returns void reasons as UserDefinedListValueQuickInformation items, the same type the quick
 * list-value reply uses.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetVoidReasonListResponse : BaseResponse
	{
		public GetVoidReasonListResponse()
			: base()
		{
			// Starts empty, not null.
			VoidReasonList = new List<UserDefinedListValueQuickInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<UserDefinedListValueQuickInformation> VoidReasonList { get; set; }
	}
}
