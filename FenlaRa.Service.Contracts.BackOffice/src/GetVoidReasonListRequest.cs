/*
 * Asks for void reasons, chosen by a UserDefinedType.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetVoidReasonListRequest : BaseRequest
	{
		public GetVoidReasonListRequest()
			: base()
		{
			// AccountManager is only the starting value; callers set RequestType to the list they
			// want.
			RequestType = UserDefinedType.AccountManager;
		}

		[DataMember(IsRequired = true)]
		public UserDefinedType RequestType { get; set; }
	}
}
