/*
 * Response holding the SQL text produced for a table-link request; the text starts as an empty
 * string, not null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TableLink
{
	public class GetTableLinkSqlResponse : BaseResponse
	{
		public GetTableLinkSqlResponse()
		{
			SqlStringWithPlaceholder = string.Empty;
		}

		[DataMember]
		public string SqlStringWithPlaceholder { get; set; }
	}
}
