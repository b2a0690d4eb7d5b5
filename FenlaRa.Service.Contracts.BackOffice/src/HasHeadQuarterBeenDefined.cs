using System;
using System.Linq;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region HasHeadQuarterBeenDefined
	/// <summary>
	/// Creates a new instance of the HasHeadQuarterBeenDefinedRequest class.
	/// </summary>
	[DataContract]
	public class HasHeadQuarterBeenDefinedRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the HasHeadQuarterBeenDefinedRequest class.
		/// </summary>
		public HasHeadQuarterBeenDefinedRequest()
		{
			// Guid.Empty as input means no headquarters id is given.
			HeadquartersId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid HeadquartersId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the HasHeadQuarterBeenDefinedResponse class.
	/// </summary>
	[DataContract]
	public class HasHeadQuarterBeenDefinedResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the HasHeadQuarterBeenDefinedResponse class.
		/// </summary>
		public HasHeadQuarterBeenDefinedResponse()
		{
			// The starting value is true, so a response the service never fills reports that a
			// headquarters exists. The service must set false on its own.
			HeadquartersExists = true;
			// Guid.Empty is the unfilled id; it only means something when HeadquartersExists has
			// been set.
			HeadquartersId = Guid.Empty;
		}

		/// <summary>
		/// True or False if the yard coded entered is headquarters 
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool HeadquartersExists
		{ get; set; }

		/// <summary>
		/// Returns the key from Headquarters
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid HeadquartersId
		{ get; set; }
	}

	#endregion
}
