using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.UnitOfMeasure
{
	/// <summary>
	/// Defaults below hold only for objects created in code. Deserialized instances skip the
	/// constructor.
	/// </summary>
	public class UnitOfMeasureInformation : BaseInformation
	{
		public UnitOfMeasureInformation()
		{
			Code = string.Empty;
			Description = string.Empty;
			// A new unit starts inactive until it is explicitly enabled.
			IsActive = false;
		}

		/// <summary>
		/// The unit of measure code.
		/// </summary>
		[DataMember]
		public string Code { get; set; }

		/// <summary>
		/// The unit of measure description.
		/// </summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Whether or not the unit of measure is active and can be used.
		/// </summary>
		[DataMember]
		public bool IsActive { get; set; }
	}
}
