using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region UpdateYardLocation

	/// <summary>
	/// Creates a new instance of the UpdateYardLocationRequest class.
	/// </summary>
	public class UpdateYardLocationRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the UpdateYardLocationRequest class.
		/// </summary>
		public UpdateYardLocationRequest()
		{
			// Guid.Empty means no yard chosen. The coordinates start at 0,0, a real point on the
			// map, so an unset location cannot be told apart from one that was set there.
			YardId = Guid.Empty;
			Latitude = 0;
			Longitude = 0;
		}

		/// <summary>
		/// Latitude and longitude use decimal for exact degree values. Valid ranges are -90 to 90
		/// and -180 to 180; nothing here enforces them.
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal Latitude
		{ get; set; }

		[DataMember(IsRequired = true)]
		public decimal Longitude
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the UpdateYardLocationResponse class.
	/// </summary>
	public class UpdateYardLocationResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the UpdateYardLocationResponse class.
		/// </summary>
		public UpdateYardLocationResponse()
		{ }
	}

	#endregion
}
