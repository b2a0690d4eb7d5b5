/*
 * Carries one unit-of-measure record to save.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveUnitsOfMeasureRequest : BaseRequest
	{
		public SaveUnitsOfMeasureRequest()
			: base()
		{
			// Created empty, so the member is non-null on a new request.
			UnitsofMeasure = new UnitsofMeasureInformation();
		}

		[DataMember(IsRequired = true)]
		public UnitsofMeasureInformation UnitsofMeasure { get; set; }
	}
}
