using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Is Buy Transfer Valid Request
	/// </summary>
	public class IsBuyTransferValidRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public IsBuyTransferValidRequest()
		{
			// The start date defaults to the current time from DateHelper; callers normally
			// replace it.
			StartDate = DateHelper.Now();
			// Yard and currency start as Guid.Empty, meaning none selected; both are required
			// members on the wire.
			YardId = Guid.Empty;
			CurrencyId = Guid.Empty;
		}

		/// <summary>
		/// StartDate
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime StartDate { get; set; }

		/// <summary>
		/// YardId
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }

		/// <summary>
		/// CurrencyId
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid CurrencyId { get; set; }
	}

	/// <summary>
	/// Is Buy Transfer Valid Response
	/// </summary>
	public class IsBuyTransferValidResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public IsBuyTransferValidResponse()
		{
			// Defaults to not valid, so the transfer counts as valid only when the service sets
			// this.
			IsValid = false;
			DateCollection = new List<DateTime>();
		}

		/// <summary>
		/// IsValid
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool IsValid { get; set; }

		/// <summary>
		/// Date Collection
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<DateTime> DateCollection { get; set; }
	}
}
