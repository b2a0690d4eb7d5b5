/*
 * Holds one deduction on a ticket item, with fields for weight, a dollar amount in two currencies
 * and a percentage, plus status and type codes kept as integers.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketItem
{
	/// <summary>
	/// Represents a deduction to be taken off from a price.
	/// </summary>
	public class TicketItemDeductionInformation
	{
		public TicketItemDeductionInformation()
		{
			Id = System.Guid.Empty;
			TicketItemId = System.Guid.Empty;
			DeductWeight = 0;
			DeductWeightDescription = string.Empty;
			// DeductDollarAmountDescription is not set here, so it is null on a new instance while
			// DeductWeightDescription is empty.
			DeductDollarAmount = 0;
			DeductDollarAmountInAssignedCurrency = 0;
			TicketItemDeductionStatus = 0;
			DeductionType = 0;
			PercentageAmount = 0;
			CurrencyId = System.Guid.Empty;
		}

		[DataMember]
		public System.Guid Id { get; set; }

		[DataMember]
		public System.Guid TicketItemId { get; set; }

		[DataMember]
		public decimal DeductWeight { get; set; }

		[DataMember]
		public string DeductWeightDescription { get; set; }

		[DataMember]
		public decimal DeductDollarAmount { get; set; }

		[DataMember]
		public decimal DeductDollarAmountInAssignedCurrency { get; set; }

		[DataMember]
		public string DeductDollarAmountDescription { get; set; }

		[DataMember]
		public int TicketItemDeductionStatus { get; set; }

		[DataMember]
		public int DeductionType { get; set; }

		/// <summary>
		/// PercentageAmount is an int, so it holds whole percentages only.
		/// </summary>
		[DataMember]
		public int PercentageAmount { get; set; }

		[DataMember]
		public System.Guid CurrencyId { get; set; }
	}
}
