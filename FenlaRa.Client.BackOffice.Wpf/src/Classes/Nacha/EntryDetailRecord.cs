/*
 * Represents one payment line in a batch and renders it as a fixed-width line whose type code is
 * 6. The receiving routing number is entered whole through ReceivingDfi, whose setter splits it
 * into the eight-character identification and the check digit that ToString writes as separate
 * fields. The record keeps the owning Batch passed to its constructor, because the trace number at
 * the end of the line is that batch header's originating routing value followed by this record's
 * seven-digit TraceNumber. Attached AddendaRecords are only flagged here, while NachaFile prints
 * them after this line and counts them in its block and entry totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    // Inside the namespace so these attributes win over the DataAnnotations ones of the same name.
    using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;
    public class EntryDetailRecord
    {
        /// <summary>
        /// ToString casts the chosen member to int and writes it directly, so CheckingCredit prints
        /// 22. Every value must stay two digits to keep the field width.
        /// </summary>
        public enum TransactionCodes : int
        {
            CheckingCreditNocReturn = 21,
            CheckingCredit = 22,
            CheckingCreditPrenotification = 23,
            CheckingCreditZeroDollarWithRemittanceData = 24,
            CheckingDebitNocReturn = 26,
            CheckingDebit = 27,
            CheckingDebitPrenotification = 28,
            CheckingDebitZeroDollarWithRemittanceData = 29,
            SavingsCreditNocReturn = 31,
            SavingsCredit = 32,
            SavingsCreditPrenotification = 33,
            SavingsCreditZeroDollarWithRemittanceData = 34,
            SavingsDebitNocReturn = 36,
            SavingsDebit = 37,
            SavingsDebitPrenotification = 38,
            SavingsDebitZeroDollarWithRemittanceData = 39,
            GlCreditNocReturn = 41,
            GlCredit = 42,
            GlCreditPrenotification = 43,
            GlCreditZeroDollarWithRemittanceData = 44,
            GlDebitNocReturn = 46,
            GlDebit = 47,
            GlDebitPrenotification = 48,
            GlDebitZeroDollarWithRemittanceData = 49,
            LoanCreditNocReturn = 51,
            LoanCredit = 52,
            LoanCreditPrenotification = 53,
            LoanCreditZeroDollarWithRemittanceData = 54,
            LoanDebit = 55,
            LoanDebitNocReturn = 56
        }
        /// <summary>
        /// The owning batch. ToString dereferences its BatchHeaderRecord, so a null parent makes
        /// rendering throw.
        /// </summary>
        private Batch _parent;
        private string _receivingDfi;
        public TransactionCodes TransactionCode { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Customer Routing Number is missing")]
        [StringLength(9, 9, TextBindingName.CustomerList, ErrorMessage = "Customer Routing Number is not a length of 9.")]
        [Digits(TextBindingName.CustomerList, ErrorMessage = "Customer Routing Number is not all digits.")]
        public string ReceivingDfi 
        {
            get { return _receivingDfi; } 
            // Only a value of exactly nine characters is split. For example, 123456789 gives
            // ReceivingDfiIdentification 12345678 and CheckDigit 9. Any other length leaves both
            // parts at their previous values, and a null value throws on Length.
            set 
            { 
                _receivingDfi = value;
                if (_receivingDfi.Length == 9)
                {
                    ReceivingDfiIdentification = _receivingDfi.Substring(0, 8);
                    CheckDigit = _receivingDfi.Substring(8, 1);
                }
            } 
        }
        /// <summary>
        /// Set only by the ReceivingDfi setter or by the constructor. The constructor never assigns
        /// ReceivingDfi itself, so ReceivingDfi stays null until a caller sets it.
        /// </summary>
        public String ReceivingDfiIdentification { get; private set; }
        public String CheckDigit { get; private set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Customer Account Number is missing")]
        [StringLength(17, 0, TextBindingName.CustomerList, ErrorMessage = "Customer Account Number is greater than 17 characters.")]
        [Digits(TextBindingName.CustomerList, ErrorMessage = "Customer Account Number is not all digits.")]
        public String DfiAccountNumber { get; set; }
        public long Amount { get; set; }
        public String IndividualIdentificationNumber { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Customer Name is missing")]
        public String IndividualName { get; set; }
        public int TraceNumber { get; set; }
        public List<AddendaRecord> AddendaRecords { get; set; }
        public String CheckNumber { get; set; }
        public EntryDetailRecord(Batch parent)
        {
            // Defaults describe a checking credit with a zero amount and empty text.
            // AddendaRecords starts as an empty list, so ToString and NachaFile's sums can
            // enumerate it without a null check.
            _parent = parent;
            TransactionCode = TransactionCodes.CheckingCredit;
            ReceivingDfiIdentification = string.Empty;
            CheckDigit = string.Empty;
            DfiAccountNumber = string.Empty;
            Amount = 0;
            IndividualIdentificationNumber = string.Empty;
            IndividualName = string.Empty;
            TraceNumber = 0;
            CheckNumber = string.Empty;
            AddendaRecords = new List<AddendaRecord>();
        }
        public Task<ValidationResponse> IsValid()
        {
            return Task.Run(() =>
            {
                ValidationResponse response = new ValidationResponse();
                var results = new List<ValidationResult>();
                // With validateAllProperties set to true, failures of all attributes on all
                // properties are collected. The ignored return value is replaced by the check on
                // the joined message length below.
                Validator.TryValidateObject(this, new ValidationContext(this, null, null), results, true);
                StringBuilder sbResults = new StringBuilder();
                foreach (var result in results)
                {
                    sbResults.AppendLine(result.ErrorMessage);
                }
                response.FailureMessage = sbResults.ToString();
                response.IsValid = response.FailureMessage.Length == 0;
                return response;
            });
        }
        public override string ToString()
        {
            // The account number is padded to 17, the amount is zero-padded to 10, the
            // identification number is padded to 15, and the name is upper-cased and cut to
            // exactly 22. Two blank discretionary characters follow, then 1 if any addenda exist
            // and 0 otherwise. Only the name is truncated, so a longer account or identification
            // number widens the line. For example, TraceNumber 42 with a header routing value of
            // 12345678 ends the line with 123456780000042.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}"
                                                , 6 //Record Type Code
                                                , (int)this.TransactionCode //Transaction Code
                                                , this.ReceivingDfiIdentification //Receiving DFI Identification
                                                , this.CheckDigit //Check Digit
                                                , this.DfiAccountNumber.PadRight(17) //DFI Account Number
                                                , this.Amount.ToString().PadLeft(10, '0')//Amount
                                                , this.IndividualIdentificationNumber.PadRight(15)//Individual Identification Number
                                                , this.IndividualName.ToUpper().PadRight(22).Substring(0, 22) //Individual Name
                                                , string.Empty.PadRight(2) //Discretionary Data
                                                , this.AddendaRecords.Any() ? 1 : 0 //Addenda Record Indicator
                                                , this._parent.BatchHeaderRecord.OriginatingDfiIdentification + this.TraceNumber.ToString().PadLeft(7, '0')); //Trace Number
        }
    }
}
