using CODE.Framework.Core.Utilities;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Drawer entity
	/// </summary>
	/// <remarks>
	/// IMPORTANT: Whenever adding a property to this DataContract, you MUST modify the GetHashCode method in the DataContracts.cs file!!!
	/// </remarks>
	[DataContract]
	public class InnerClosedDrawerReportInformation
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InnerClosedDrawerReportInformation()
		{
			// Nullable money fields start as null rather than zero, so "no amount recorded" stays
			// distinct from a real zero amount. These defaults apply only to objects built in
			// code. DataContractSerializer does not run this constructor when it deserializes, so
			// incoming values come only from the message.
			AddRemoveAmount = null;
			// Non-nullable totals start at decimal.Zero so a report line built in code can be
			// summed without null checks. Every member is IsRequired, so a message that leaves one
			// out fails to deserialize instead of falling back to these defaults.
			Cash = decimal.Zero;
			CashOverShortAmount = null;
			TotalCheck = decimal.Zero;
			// Text fields that are set here start as empty strings rather than null. Members the
			// constructor does not list keep the CLR default: null for strings, zero for decimals
			// and DateTime.MinValue for PaidTime.
			DrawerName = string.Empty;
			TotalEzCash = decimal.Zero;
			TotalInvoice = decimal.Zero;
			PaidAmount = null;
			// PaidDate is nullable and starts as null, so an unpaid line carries no date.
			PaidDate = null;
			Operator = string.Empty;
			ReceiptNumber = string.Empty;
			// TicketNumber is a nullable long, so a line with no ticket is null rather than 0.
			TicketNumber = null;
			TotalCash = decimal.Zero;
			UserName = string.Empty;
			VoidedAmount = null;
			TotalWriteOff = decimal.Zero;
			TransactionType = string.Empty;
			// The Open* totals are a separate set of zero-based figures next to the Total* fields.
			// Keep both sets initialised together when one of them gets a new member.
			OpenTotalCash = decimal.Zero;
			OpenTotalEzCash = decimal.Zero;
			OpenTotalInvoice = decimal.Zero;
			OpenTotalCheck = decimal.Zero;
			OpenTotalWriteOff = decimal.Zero;
		}

		#region Properties Cash int

		/// <summary>
		/// Cash int
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal Cash { get; set; }
		#endregion 
		#region Properties TotalCheck money

		/// <summary>
		/// TotalCheck money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal TotalCheck { get; set; }
		#endregion 
		#region Properties CurrentDrawerStatus string

		/// <summary>
		/// CurrentDrawerStatus string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string CurrentDrawerStatus { get; set; }
		#endregion 
		#region Properties DrawerDescription string

		/// <summary>
		/// DrawerDescription string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string DrawerDescription { get; set; }
		#endregion 
		#region Properties DrawerName string

		/// <summary>
		/// DrawerName string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string DrawerName { get; set; }
		#endregion 
		#region Properties TotalEzCash money

		/// <summary>
		/// TotalEzCash money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal TotalEzCash { get; set; }
		#endregion 
		#region Properties Fullname string

		/// <summary>
		/// Fullname string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Fullname { get; set; }
		#endregion 
		#region Properties TotalInvoice money

		/// <summary>
		/// TotalInvoice money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal TotalInvoice { get; set; }
		#endregion 
		#region Properties PaidOffAmount money

		/// <summary>
		/// PaidOffAmount money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal PaidOffAmount { get; set; }
		#endregion 
		#region Properties PaidOffMethod int

		/// <summary>
		/// PaidOffMethod int
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal PaidOffMethod { get; set; }
		#endregion 
		#region Properties PaidDate datetime

		/// <summary>
		/// PaidDate datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? PaidDate { get; set; }
		#endregion 
		#region Properties PaidTime datetime

		/// <summary>
		/// PaidTime datetime
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime PaidTime { get; set; }
		#endregion 
		#region Properties Operator string

		/// <summary>
		/// Operator string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Operator { get; set; }
		#endregion 
		#region Properties ReceiptNumber string

		/// <summary>
		/// ReceiptNumber string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ReceiptNumber { get; set; }
		#endregion 
		#region Properties TicketNumber bigint

		/// <summary>
		/// TicketNumber bigint
		/// </summary>
		[DataMember(IsRequired = true)]
		public long? TicketNumber { get; set; }
		#endregion 
		#region Properties TotalCash money

		/// <summary>
		/// TotalCash money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal TotalCash { get; set; }
		#endregion  Properties
		#region Properties UserName string

		/// <summary>
		/// UserName string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string UserName { get; set; }
		#endregion 
		#region Properties TotalWriteOff money

		/// <summary>
		/// TotalWriteOff money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal TotalWriteOff { get; set; }
		#endregion 
		#region Properties TransactionType string

		/// <summary>
		/// TransactionType string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string TransactionType { get; set; }
		#endregion 
		#region Properties AddRemoveAmount money

		/// <summary>
		/// AddRemoveAmount money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? AddRemoveAmount { get; set; }
		#endregion 
		#region Properties CashOverShortAmount money

		/// <summary>
		/// CashOverShortAmount money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? CashOverShortAmount { get; set; }
		#endregion 
		#region Properties PaidAmount money

		/// <summary>
		/// PaidAmount money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? PaidAmount { get; set; }
		#endregion 
		#region Properties VoidedAmount money

		/// <summary>
		/// VoidedAmount money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal? VoidedAmount { get; set; }
		#endregion 
		#region Properties OpenTotalWriteOff money

		/// <summary>
		/// OpenTotalWriteOff money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal OpenTotalWriteOff { get; set; }
		#endregion 
		#region Properties OpenTotalCheck money

		/// <summary>
		/// OpenTotalCheck money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal OpenTotalCheck { get; set; }
		#endregion 
		#region Properties OpenTotalInvoice money

		/// <summary>
		/// OpenTotalInvoice money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal OpenTotalInvoice { get; set; }
		#endregion 
		#region Properties OpenTotalEzCash money

		/// <summary>
		/// OpenTotalEzCash money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal OpenTotalEzCash { get; set; }
		#endregion 
		#region Properties OpenTotalCash money

		/// <summary>
		/// OpenTotalCash money
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal OpenTotalCash { get; set; }
		#endregion  Properties
	}
}
