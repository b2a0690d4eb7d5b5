/*
 * Holds one row of an inventory transaction report, with per-transaction figures (Amount, Weight,
 * TransactionCost, Loose, Packed) next to cumulative ones (CumulativeCost, CumulativeLoose,
 * CumulativePacked), plus yard, operator and date-range text. The constructor fills each member
 * with empty text, zero or a DateHelper.Now() value, except CAverage, TAmount and TAverage, which
 * keep the decimal default of zero. Every property is marked required, so the
 * DataContractSerializer rejects a payload that leaves any of them out.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class MTDInvTranswithBalancesReportInformation
	{
		/// <summary>
		/// These defaults apply only to instances built in code. The DataContractSerializer creates
		/// objects without running constructors, so a deserialized row holds only what the payload
		/// carried.
		/// </summary>
		public MTDInvTranswithBalancesReportInformation()
		{
			AdjustmentDescription = string.Empty;
			AdjustmentInfo = string.Empty;
			AdjustmentType = 0;
			Movements = string.Empty;
			Amount = 0.0M;
			// DateOfAdjustment, DateOfAdjustmentDay and EntryDate each come from a separate
			// DateHelper.Now() call, and nothing in this class makes them equal to one another.
			DateOfAdjustment = DateHelper.Now();
			DateOfAdjustmentDay = DateHelper.Now();
			Operator = string.Empty;
			TransactionNumber = 0;
			TWeight = 0.0M;
			Weight = 0.0M;
			StartDateValue = string.Empty;
			EndDateValue = string.Empty;
			CDen = 0.0M;
			TDen = 0.0M;
			Yardname = string.Empty;
			CumulativeCostAverage = 0.0M;
			CumulativeCost = 0.0M;
			TransactionCost = 0.0M;
			TransactionCostAverage = 0.0M;
			currentinventoryviewed = string.Empty;
			EntryDate = DateHelper.Now();
			CumulativeLoose = 0.0M;
			CumulativePacked = 0.0M;
			Loose = 0.0M;
			Packed = 0.0M;

		}

		#region Public Properties

		/// <summary>
		/// IsRequired = true on each member means deserialization throws a SerializationException
		/// when any member is absent, so every producer of this contract must send any property
		/// added here.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Int32 AdjustmentType { get; set; }

		[DataMember(IsRequired = true)]
		public string Movements { get; set; }

		[DataMember(IsRequired = true)]
		public string AdjustmentInfo { get; set; }

		[DataMember(IsRequired = true)]
		public string AdjustmentDescription { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Amount { get; set; }

		/// <summary>
		/// CAverage, TAmount and TAverage are not set in the constructor and start at 0.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Decimal CAverage { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateOfAdjustment { get; set; }

		[DataMember(IsRequired = true)]
		public string Operator { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TAmount { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TAverage { get; set; }

		[DataMember(IsRequired = true)]
		public Int64 TransactionNumber { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TWeight { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Weight { get; set; }

		[DataMember(IsRequired = true)]
		public string Yardname { get; set; }

		[DataMember(IsRequired = true)]
		public string StartDateValue { get; set; }

		[DataMember(IsRequired = true)]
		public string EndDateValue { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal CDen { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TDen { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal CumulativeCost { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal CumulativeCostAverage { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TransactionCostAverage { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal TransactionCost { get; set; }

		[DataMember(IsRequired = true)]
		public string currentinventoryviewed { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateOfAdjustmentDay { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime EntryDate { get; set; }
		
		[DataMember(IsRequired = true)]
		public Decimal CumulativeLoose { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal CumulativePacked { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Loose { get; set; }

		[DataMember(IsRequired = true)]
		public Decimal Packed { get; set; }
		
		#endregion
	}
}
