/*
 * Picks which user-defined list to read by its UserDefinedType.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUserDefinedListValuesQuickDescInformationRequest : BaseRequest
	{
		public GetUserDefinedListValuesQuickDescInformationRequest()
			: base()
		{
		}

		/// <summary>
		/// The constructor leaves this at the enum's zero value.
		/// </summary>
		[DataMember(IsRequired = true)]
		public UserDefinedType UserDefined { get; set; }
	}
}
