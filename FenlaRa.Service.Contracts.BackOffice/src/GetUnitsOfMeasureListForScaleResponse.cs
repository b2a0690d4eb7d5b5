/*
 * Returns units of measure as a list, in a member named UnitsofMeasureForScale.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitsOfMeasureListForScaleResponse : BaseResponse
	{
		public GetUnitsOfMeasureListForScaleResponse()
			: base()
		{
			// An empty list by default, so callers need no null check on a reply that is never
			// filled.
			UnitsofMeasureForScale = new List<UnitsofMeasureInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<UnitsofMeasureInformation> UnitsofMeasureForScale { get; set; }
	}
}
