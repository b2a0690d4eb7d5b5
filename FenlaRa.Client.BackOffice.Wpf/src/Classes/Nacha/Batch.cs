/*
 * Groups one batch's header, entry detail and control records, checks them, and fills the control
 * record's totals from the entries. IsValid awaits the header, then each entry, then the control
 * record, and gathers their failure text under section captions. GenerateBatchControlFields
 * derives the entry and addenda count, the entry hash and the debit and credit totals from
 * EntryDetailRecords and writes them into BatchControlRecord. It must therefore run after the
 * entries and their addenda are final.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    public class Batch
    {
        /// <summary>
        /// The values are the NACHA batch service class codes.
        /// </summary>
        public enum ServiceClassCodes
        {
            AchMixedDebitsAndCredits = 200,
            AchCreditsOnly = 220,
            AchDebitsOnly = 225,
            AchAutomatedAccountingAdvices = 280
        }
        public BatchHeaderRecord BatchHeaderRecord { get; set; }
        public List<EntryDetailRecord> EntryDetailRecords { get; set; }
        public BatchControlRecord BatchControlRecord { get; set; }
        
        public Batch()
        {
            BatchHeaderRecord = new BatchHeaderRecord();
            EntryDetailRecords = new List<EntryDetailRecord>();
            BatchControlRecord = new BatchControlRecord();
        }

        /// <summary>
        /// The batch is valid only when no part appended failure text, since the result tests
        /// whether the combined text is empty. Each failing entry is labelled by its check number.
        /// </summary>
        public Task<ValidationResponse> IsValid()
        {
            return Task.Run(async () =>
            {
                var response = new ValidationResponse();
                var sb = new StringBuilder();
                var headerResponse = await BatchHeaderRecord.IsValid();
                if (!headerResponse.IsValid)
                {
                    sb.AppendLine("Batch Header Conflicts:");
                    sb.AppendLine(headerResponse.FailureMessage);
                }
                foreach (var entry in EntryDetailRecords)
                {
                    var entryResponse = await entry.IsValid();
                    if (!entryResponse.IsValid)
                    {
                        sb.AppendLine(string.Format("Entry Details Record for Check Number {0}", entry.CheckNumber));
                        sb.AppendLine(entryResponse.FailureMessage);
                    }
                }
                var controlResponse = await BatchControlRecord.IsValid();
                if (!controlResponse.IsValid)
                {
                    sb.AppendLine("Batch Control Conflicts:");
                    sb.AppendLine(controlResponse.FailureMessage);
                }
                response.FailureMessage = sb.ToString();
                response.IsValid = response.FailureMessage.Length == 0;
                return response;
            });
        }

        /// <summary>
        /// The control fields are a snapshot, so adding or changing entries afterwards leaves them
        /// stale until this runs again. The four steps are independent, so their order does not
        /// matter.
        /// </summary>
        public void GenerateBatchControlFields()
        {
            
            GenerateEntryAddendaCount();
            GenerateHash();
            GenerateTotalDebit();
            GenerateTotalCredit();
        }

        private void GenerateEntryAddendaCount()
        {
            // Counts each entry plus its addenda. For example, three entries with 1, 0 and 2
            // addenda give 3 + 3 = 6.
            BatchControlRecord.EntryAddendaCount = EntryDetailRecords.Count + EntryDetailRecords.Sum(entry => entry.AddendaRecords.Count);
        }

        private void GenerateHash()
        {
            // Keeps only the low ten digits of the sum. For example, a sum of 12345678901 gives
            // 2345678901.
            BatchControlRecord.EntryHash = GenerateHashNumber() % 10000000000;
        }

        private long GenerateHashNumber()
        {
            long hash = 0;
            foreach (var entry in EntryDetailRecords)
            {
                long entryNumber;
                // A ReceivingDfiIdentification that does not parse as a number adds nothing to the
                // hash.
                if (long.TryParse(entry.ReceivingDfiIdentification, out entryNumber))
                {
                    hash += entryNumber;
                }
            }
            return hash;
        }

        private void GenerateTotalDebit()
        {
            BatchControlRecord.TotalDebit = GenerateTotalDebitNumber();
        }

        private long GenerateTotalDebitNumber()
        {
            // An entry counts as a debit when the enum name of its TransactionCode contains
            // "Debit". A code with no enum name matches neither this list nor the credit list.
            // Credits below use the same test with "Credit".
            var debitTransactionCodes = Enum.GetNames(typeof (EntryDetailRecord.TransactionCodes)).Cast<object>().Where(item => ((string) item).Contains("Debit"));
            return (EntryDetailRecords.Where(entry => debitTransactionCodes.Any(x => x == Enum.GetName(typeof(EntryDetailRecord.TransactionCodes), entry.TransactionCode)))).Sum(entry => entry.Amount);
        }

        private void GenerateTotalCredit()
        {
            BatchControlRecord.TotalCredit = GenerateTotalCreditNumber();
        }

        private long GenerateTotalCreditNumber()
        {
            var creditTransactionCodes = Enum.GetNames(typeof (EntryDetailRecord.TransactionCodes)).Cast<object>().Where(item => ((string) item).Contains("Credit"));
            return (EntryDetailRecords.Where(entry => creditTransactionCodes.Any(x => x == Enum.GetName(typeof(EntryDetailRecord.TransactionCodes), entry.TransactionCode)))).Sum(entry => entry.Amount);
        }
    }
}
