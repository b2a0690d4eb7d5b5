/*
 * Data contract naming one requested column by table and column name; both start as empty strings
 * rather than null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TableLink
{
	[DataContract]
	public class TableLinkRequestedColumnInformation
	{
		public TableLinkRequestedColumnInformation()
		{
			Table = string.Empty;
			Column = string.Empty;
		}

		[DataMember]
		public string Table { get; set; }

		[DataMember]
		public string Column { get; set; }
	}
}
