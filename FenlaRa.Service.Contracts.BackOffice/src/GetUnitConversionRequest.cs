/*
 * Names a source unit and a target unit, as strings, for a conversion lookup.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitConversionRequest : BaseRequest
	{
		public GetUnitConversionRequest()
			: base()
		{
			// Both start as empty strings rather than null.
			FromUnit = string.Empty;
			ToUnit = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string FromUnit { get; set; }

		[DataMember(IsRequired = true)]
		public string ToUnit { get; set; }
	}
}
