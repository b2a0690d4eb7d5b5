/*
 * Describes a client machine to the service so it can be registered: its name, description, IP
 * address, version strings, OS bitness, a tick count and its MAC address list.
 * AddClientRegistryResponse returns the new id. Every member is marked IsRequired, so the
 * DataContractSerializer rejects a message that lacks any of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddClientRegistryRequest : BaseRequest
	{
		/// <summary>
		/// These defaults apply only to objects built with new. The DataContractSerializer does not
		/// run this constructor when it deserializes, so on the receiving side every value comes
		/// from the message.
		/// </summary>
		public AddClientRegistryRequest()
		{
			ServerRegistryId = null;
			Name = string.Empty;
			Description = string.Empty;
			IpAddress = string.Empty;
			FenlaRaVersion = string.Empty;
			CLRVersion = string.Empty;
			OSVersion = string.Empty;
			Is64BitOS = false;
			TickCount = 0;
			MacAddressInformationList = new List<MacAddressInformation>();
		}

		[DataMember(IsRequired = true)]
		public Guid? ServerRegistryId { get; set; }

		[DataMember(IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true)]
		public string Description { get; set; }

		[DataMember(IsRequired = true)]
		public string IpAddress { get; set; }

		[DataMember(IsRequired = true)]
		public string FenlaRaVersion { get; set; }

		[DataMember(IsRequired = true)]
		public string CLRVersion { get; set; }

		[DataMember(IsRequired = true)]
		public string OSVersion { get; set; }

		[DataMember(IsRequired = true)]
		public bool Is64BitOS { get; set; }

		[DataMember(IsRequired = true)]
		public int TickCount { get; set; }

		[DataMember(IsRequired = true)]
		public List<MacAddressInformation> MacAddressInformationList { get; set; }
	}
}
