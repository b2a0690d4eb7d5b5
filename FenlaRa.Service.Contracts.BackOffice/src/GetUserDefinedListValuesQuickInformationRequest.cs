/*
 * Picks a user-defined list by type, with an optional report id.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUserDefinedListValuesQuickInformationRequest : BaseRequest
	{
		public GetUserDefinedListValuesQuickInformationRequest()
			: base()
		{
			// Starts at Unknown, with the report id at Guid.Empty.
			UserDefined = UserDefinedType.Unknown;
			SelectedReportId = Guid.Empty;
		}

		/// <summary>
		/// IsRequired = false lets an incoming message leave this out, unlike UserDefined.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Guid SelectedReportId { get; set; }

		[DataMember(IsRequired = true)]
		public UserDefinedType UserDefined { get; set; }
	}
}
