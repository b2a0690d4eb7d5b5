/*
 * Reply to a database update status log request; it declares no members of its own beyond
 * BaseResponse.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddDatabaseUpdateStatusLogResponse : BaseResponse
	{
		public AddDatabaseUpdateStatusLogResponse()
		{
		}
	}
}
