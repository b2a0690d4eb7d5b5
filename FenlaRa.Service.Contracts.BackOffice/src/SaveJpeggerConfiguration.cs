using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region SaveJpeggerConfiguration

	/// <summary>
	/// Creates a new instance of the SaveJpeggerConfigurationRequest class.
	/// </summary>
	[DataContract]
	public class SaveJpeggerConfigurationRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the SaveJpeggerConfigurationRequest class.
		/// </summary>
		public SaveJpeggerConfigurationRequest()
		{
			// Guid.Empty means no yard chosen, and an empty address with port 0 means nothing is
			// configured. The caller must always set all three.
			YardId = Guid.Empty;
			IpAddress = string.Empty;
			IpPort = 0;
			IsExternal = false;
		}

		[DataMember(IsRequired = true)]
		public string IpAddress
		{ get; set; }

		/// <summary>
		/// An int holds any value, but only 1 to 65535 are usable TCP ports.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int IpPort
		{ get; set; }

		/// <summary>
		/// False is the default, so the address is treated as not external unless the caller says
		/// so.
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool IsExternal
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the SaveJpeggerConfigurationResponse class.
	/// </summary>
	[DataContract]
	public class SaveJpeggerConfigurationResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the SaveJpeggerConfigurationResponse class.
		/// </summary>
		public SaveJpeggerConfigurationResponse()
		{ }
	}

	#endregion
}
