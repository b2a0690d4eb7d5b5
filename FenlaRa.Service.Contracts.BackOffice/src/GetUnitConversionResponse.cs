/*
 * Returns one conversion value and a list of unit conversions.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitConversionResponse : BaseResponse
	{
		public GetUnitConversionResponse()
			: base()
		{
			// Conversion starts at zero; UnitConversions is not set here and stays null until it
			// is assigned.
			Conversion = decimal.Zero;
		}

		[DataMember(IsRequired = true)]
		public decimal Conversion { get; set; }

		[DataMember(IsRequired = true)]
		public List<UnitConversionInformation> UnitConversions { get; set; }
	}
}
