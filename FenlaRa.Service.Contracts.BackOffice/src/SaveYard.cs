using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region SaveYard

	/// <summary>
	/// Creates a new instance of the SaveYardRequest class.
	/// </summary>
	public class SaveYardRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Creates a new instance of the SaveYardRequest class.
		/// </summary>
		public SaveYardRequest()
		{
			// Starts with an empty YardInformation so callers can fill members in place. The
			// session type marks this as a yard update.
			Yard = new YardInformation();
			SessionItemType = (int)BackOffice.SessionItemType.Yard;
		}

		[DataMember(IsRequired = true)]
		public YardInformation Yard
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the SaveYardResponse class.
	/// </summary>
	public class SaveYardResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the SaveYardResponse class.
		/// </summary>
		public SaveYardResponse()
		{ }
	}

	#endregion
}
