/*
 * Adds no members to BaseRequest; only the type itself differs.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetUnitsOfMeasureListRequest : BaseRequest
	{
		public GetUnitsOfMeasureListRequest()
			: base()
		{
		}
	}
}
