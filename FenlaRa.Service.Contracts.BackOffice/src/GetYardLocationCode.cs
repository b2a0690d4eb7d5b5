using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetYardLocationCode

	/// <summary>
	/// Creates a new instance of the GetYardLocationCodeRequest class.
	/// </summary>
	[DataContract]
	public class GetYardLocationCodeRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetYardLocationCodeRequest class.
		/// </summary>
		public GetYardLocationCodeRequest()
		{
			// Guid.Empty means no yard chosen; the caller sets the yard whose code is wanted.
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetYardLocationCodeResponse class.
	/// </summary>
	[DataContract]
	public class GetYardLocationCodeResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetYardLocationCodeResponse class.
		/// </summary>
		public GetYardLocationCodeResponse()
		{
			// An empty string is the unfilled value, so a yard with no code reads as "" rather
			// than null.
			LocationCode = string.Empty;
		}

		/// <summary>
		/// The YardLocationCode for the requested yard.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string LocationCode
		{ get; set; }
	}

	#endregion
}
