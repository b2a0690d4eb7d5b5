/*
 * Returns units of measure as a list.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitsOfMeasureListResponse : BaseResponse
	{
		public GetUnitsOfMeasureListResponse()
			: base()
		{
			// Starts empty, not null, so it can be enumerated before it is filled.
			UnitsofMeasure = new List<UnitsofMeasureInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<UnitsofMeasureInformation> UnitsofMeasure { get; set; }
	}
}
