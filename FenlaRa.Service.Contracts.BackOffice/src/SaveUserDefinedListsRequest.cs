/*
 * Carries a batch of user-defined lists to save.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveUserDefinedListsRequest : BaseRequest
	{
		public SaveUserDefinedListsRequest()
			: base()
		{
			// Starts empty, not null.
			UserDefinedLists = new List<UserDefinedListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<UserDefinedListInformation> UserDefinedLists { get; set; }
	}
}
