/*
 * Assembles a complete payment file from a header, an ordered list of batches and a control
 * record, and writes it out as text. The intended sequence is to fill in the header and batches,
 * call GenerateFileControlFields so the control record reflects them, optionally await IsValid,
 * and then call ToString. The control totals depend on each batch's control record already
 * carrying its own hash and amounts, because the generators only sum those values. ToString pads
 * the output with lines of nines up to a multiple of ten lines, using the BlockCount the generator
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    public class NachaFile
    {
        /// <summary>
        /// Two-digit year, month and day, six characters in all. Both header records use it.
        /// </summary>
        public const string DATE_FORMAT = "yyMMdd";
        /// <summary>
        /// 24-hour hours and minutes, so 2:05 PM prints as 1405.
        /// </summary>
        public const string TIME_FORMAT = "HHmm";
        public FileHeaderRecord FileHeaderRecord { get; set; }
        public List<Batch> Batches { get; set; }
        public FileControlRecord FileControlRecord { get; set; }
        public NachaFile()
        {
            FileHeaderRecord = new FileHeaderRecord();
            Batches = new List<Batch>();
            FileControlRecord = new FileControlRecord();
        }
        public Task<ValidationResponse> IsValid()
        {
            // Each part is awaited in turn, so messages appear in file order: the header first,
            // then each batch, then the control record. The batch label counts from 1 by list
            // position, not from the batch's BatchNumber.
            return Task.Run(async () =>
            {
                ValidationResponse response = new ValidationResponse();
                StringBuilder sb = new StringBuilder();
                var fileHeaderRecordValidation = await FileHeaderRecord.IsValid();
                if (!fileHeaderRecordValidation.IsValid)
                {
                    sb.AppendLine("File Header Record Conflicts:");
                    sb.AppendLine(fileHeaderRecordValidation.FailureMessage);
                }
                var batchNumber = 1;
                foreach (var batch in Batches)
                {
                    var batchValidation = await batch.IsValid();
                    if (!batchValidation.IsValid)
                    {
                        sb.AppendLine(string.Format("Batch Number {0} Conflicts:", batchNumber));
                        sb.AppendLine(batchValidation.FailureMessage);
                    }
                    batchNumber += 1;
                }
                var fileControlValidation = await FileControlRecord.IsValid();
                if (!fileControlValidation.IsValid)
                {
                    sb.AppendLine("File Control Record Conflicts:");
                    sb.AppendLine(fileControlValidation.FailureMessage);
                }
                response.FailureMessage = sb.ToString();
                response.IsValid = response.FailureMessage.Length == 0;
                return response;
            });
        }
        private int GenerateBlockCount()
        {
            // Each batch contributes its entries, their addenda, and 2 lines for its own header
            // and control; the leading 2 covers the file header and control. Lines are grouped ten
            // to a block, rounding up. For example, one batch with 5 entries and 1 addendum gives
            // 2 + 5 + 1 + 2 = 10 lines, which is exactly 1 block, while a sixth entry makes 11
            // lines and 2 blocks.
            var blockCount = 2 + Batches
                                    .Sum(batch =>
                                                batch.EntryDetailRecords.Count
                                                + batch.EntryDetailRecords.Sum(entry => entry.AddendaRecords.Count)
                                                + 2);
            var result = blockCount / 10;
            if ((blockCount % 10) != 0)
            {
                result = result + 1;
            }
            return result;
        }
        private int GenerateEntryAddendaCount()
        {
            // Counts entry lines plus addenda lines across all batches, leaving out batch and file
            // headers and controls.
            return Batches
                    .Sum(batch => batch.EntryDetailRecords.Count
                                + batch.EntryDetailRecords.Sum(entry => entry.AddendaRecords.Count));
        }
        private long GenerateEntryHash()
        {
            // Sums the batch hashes and keeps the low ten digits to fit the ten-digit field. For
            // example, a sum of 12345678901 becomes 2345678901.
            return Batches.Sum(batch => batch.BatchControlRecord.EntryHash) % 10000000000L;
        }
        private long GenerateTotalDebit()
        {
            return Batches.Sum(batch => batch.BatchControlRecord.TotalDebit);
        }
        private long GenerateTotalCredit()
        {
            return Batches.Sum(batch => batch.BatchControlRecord.TotalCredit);
        }
        /// <summary>
        /// Call this only after all batches, entries and addenda are final, because ToString's
        /// filler count depends on the BlockCount and EntryAddendaCount computed here.
        /// </summary>
        public void GenerateFileControlFields()
        {
            FileControlRecord.BatchCount = Batches.Count();
            FileControlRecord.BlockCount = GenerateBlockCount();
            FileControlRecord.EntryAddendaCount = GenerateEntryAddendaCount();
            FileControlRecord.EntryHash = GenerateEntryHash();
            FileControlRecord.TotalDebit = GenerateTotalDebit();
            FileControlRecord.TotalCredit = GenerateTotalCredit();
        }
        public override string ToString()
        {
            // Lines are emitted in nesting order: the file header, then for each batch its header,
            // each entry followed by its addenda, and its control, and finally the file control.
            // AppendLine uses Environment.NewLine, so line endings follow the platform.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(FileHeaderRecord.ToString());
            foreach (var batch in this.Batches)
            {
                sb.AppendLine(batch.BatchHeaderRecord.ToString());
                foreach (var entry in batch.EntryDetailRecords)
                {
                    sb.AppendLine(entry.ToString());
                    foreach (var addendum in entry.AddendaRecords)
                    {
                        sb.AppendLine(addendum.ToString());
                    }
                }
                sb.AppendLine(batch.BatchControlRecord.ToString());
            }
            sb.AppendLine(FileControlRecord.ToString());
            // Lines of nines fill the last block; the counts come from the control fields.
            var fillerCount = FileControlRecord.BlockCount * 10 - (2 + FileControlRecord.EntryAddendaCount + 2 * Batches.Count);
            // For example, 11 written lines give BlockCount 2, so 20 - 11 = 9 filler lines of 94
            // nines are added. If BlockCount is still 0 because GenerateFileControlFields was
            // never called, fillerCount is negative and the loop adds nothing.
            var filler = new string('9', 94);
            for (var i = 0; i < fillerCount; i++)
            {
                sb.AppendLine(filler);
            }
            return sb.ToString();
        }
    }
}
