/*
 * Returns one unit-of-measure record.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitsOfMeasureItemResponse : BaseResponse
	{
		public GetUnitsOfMeasureItemResponse()
			: base()
		{
			// Starts as an empty record, so UnitsofMeasure is non-null in a freshly built reply.
			UnitsofMeasure = new UnitsofMeasureInformation();
		}

		[DataMember(IsRequired = true)]
		public UnitsofMeasureInformation UnitsofMeasure { get; set; }
	}
}
