/*
 * Adds no members to BaseRequest; only its type differs.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitsOfMeasureListForScaleRequest : BaseRequest
	{
		public GetUnitsOfMeasureListForScaleRequest() : base() { }
	}
}
