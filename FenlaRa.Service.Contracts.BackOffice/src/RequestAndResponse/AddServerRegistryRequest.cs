/*
 * Registers a server by name, description, IP address and version string, and
 * AddServerRegistryResponse returns its id. All four strings start empty, not null, and each one
 * must be present on the wire.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddServerRegistryRequest : BaseRequest
	{
		public AddServerRegistryRequest()
		{
			Name = string.Empty;
			Description = string.Empty;
			IpAddress = string.Empty;
			Version = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true)]
		public string Description { get; set; }

		[DataMember(IsRequired = true)]
		public string IpAddress { get; set; }

		[DataMember(IsRequired = true)]
		public string Version { get; set; }
	}
}
