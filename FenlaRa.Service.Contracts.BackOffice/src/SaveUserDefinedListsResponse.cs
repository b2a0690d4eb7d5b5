/*
 * Returns user-defined list values under the name UsedValues.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveUserDefinedListsResponse : BaseResponse
	{
		public SaveUserDefinedListsResponse()
			: base()
		{
			// Empty by default, so the list is not null on a new reply.
			UsedValues = new List<UserDefinedListValueInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<UserDefinedListValueInformation> UsedValues { get; set; }
	}
}
