using System;
using System.Runtime.Serialization;
using System.Drawing;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Get Map Icon Brush Request
	/// </summary>
	[DataContract]
	public class GetMapIconBrushRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetMapIconBrushRequest()
		{
			// Guid.Empty means no reference has been set; the caller supplies the id of the
			// located item.
			ReferenceId = Guid.Empty;
			// Container is only the starting type; set it to match the kind of item ReferenceId
			// names.
			LocationType = AddressType.Container;
		}

		/// <summary>
		/// ReferenceId
		/// </summary>
		[DataMember(IsRequired=true)]
		public Guid ReferenceId { get; set; }

		/// <summary>
		/// LocationType
		/// </summary>
		[DataMember(IsRequired=true)]
		public AddressType LocationType { get; set; }
	}

	/// <summary>
	/// Get Map Icon Brush Response
	/// </summary>
	[DataContract]
	public class GetMapIconBrushResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetMapIconBrushResponse()
		{
			// The colour is sent as text, so an empty string is the value before the service fills
			// it.
			IconColor = string.Empty;
		}

		/// <summary>
		/// IconColor
		/// </summary>
		[DataMember(IsRequired=true)]
		public string IconColor { get; set; }
	}
}
