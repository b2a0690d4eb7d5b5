/*
 * Adds no members to BaseRequest; the type alone makes the request.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUserDefinedListsRequest : BaseRequest
	{
		public GetUserDefinedListsRequest()
			: base()
		{ }
	}
}
