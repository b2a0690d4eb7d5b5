/*
 * Request that carries the columns a caller wants and the table links that connect their tables;
 * both collections start as empty lists, so a new request never holds null collections.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TableLink
{
	public class GetTableLinkSqlRequest : BaseRequest
	{
		public GetTableLinkSqlRequest()
		{
			ColumnInformationCollection = new List<TableLinkRequestedColumnInformation>();
			TableLinkCollection = new List<TableLinkInformation>();
		}

		[DataMember]
		public ICollection<TableLinkRequestedColumnInformation> ColumnInformationCollection { get; set; }

		[DataMember]
		public ICollection<TableLinkInformation> TableLinkCollection { get; set; }
	}
}
