/*
 * Returns the values of a user-defined list in QuickDesc form.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUserDefinedListValuesQuickDescInformationResponse : BaseResponse
	{
		public GetUserDefinedListValuesQuickDescInformationResponse()
			: base()
		{
			// Empty by default, so a reply that is never built up still yields a list rather than
			// null.
			UserDefinedListValues = new List<UserDefinedListValueQuickDescInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<UserDefinedListValueQuickDescInformation> UserDefinedListValues { get; set; }
	}
}
