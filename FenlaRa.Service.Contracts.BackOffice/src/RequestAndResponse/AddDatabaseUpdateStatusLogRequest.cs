/*
 * Asks the service to log one database update attempt: its UpdateType, its version string and
 * whether it succeeded. Version starts empty, not null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddDatabaseUpdateStatusLogRequest : BaseRequest
	{
		public AddDatabaseUpdateStatusLogRequest()
		{
			Version = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public UpdateType UpdateType { get; set; }

		[DataMember(IsRequired = true)]
		public string Version { get; set; }

		[DataMember(IsRequired = true)]
		public bool Success { get; set; }
	}
}
