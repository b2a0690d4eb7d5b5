using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region DeleteYard

	/// <summary>
	/// Creates a new instance of the DeleteYardRequest class.
	/// </summary>
	[DataContract]
	public class DeleteYardRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the DeleteYardRequest class.
		/// </summary>
		public DeleteYardRequest()
		{
			// Guid.Empty names no yard, so the caller must always set Id before sending.
			Id = Guid.Empty;
		}

		/// <summary>
		/// Id is required on the wire, so a delete with the member missing fails to deserialize.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Id
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the DeleteYardResponse class.
	/// </summary>
	[DataContract]
	public class DeleteYardResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the DeleteYardResponse class.
		/// </summary>
		public DeleteYardResponse()
		{ }
	}

	#endregion
}
