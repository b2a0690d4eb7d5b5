/*
 * Holds the file-wide totals and renders them as the closing fixed-width line whose type code is
 * 9. NachaFile.GenerateFileControlFields fills its values from the batches, and NachaFile.ToString
 * reads BlockCount and EntryAddendaCount back to decide how many filler lines follow. The
 * generator must therefore run after the batches are complete and before the file is rendered.
 * IsValid runs the attribute validator on a worker thread, but no property here carries a
 * validation attribute, so the response reports valid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    public class FileControlRecord
    {
        public int BatchCount { get; set; }
        public int BlockCount { get; set; }
        public int EntryAddendaCount { get; set; }
        public long EntryHash { get; set; }
        public long TotalDebit { get; set; }
        public long TotalCredit { get; set; }
        public FileControlRecord()
        {
            // These stay zero until GenerateFileControlFields runs, so rendering before that
            // prints all-zero counts and totals.
            BatchCount = 0;
            BlockCount = 0;
            EntryAddendaCount = 0;
            EntryHash = 0;
            TotalDebit = 0;
            TotalCredit = 0;
        }
        public Task<ValidationResponse> IsValid()
        {
            return Task.Run(() =>
            {
                ValidationResponse response = new ValidationResponse();
                var results = new List<ValidationResult>();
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
            // Counts are zero-padded to 6, 6 and 8 digits, the hash to 10 and the totals to 12,
            // followed by 39 blanks. For example, BatchCount 2 and BlockCount 1 print as
            // 000002000001. GenerateEntryHash reduces the hash modulo 10000000000, which keeps a
            // non-negative sum within ten digits.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}"
                                                , 9 //Record Type Code
                                                , this.BatchCount.ToString().PadLeft(6, '0') //Batch Count
                                                , this.BlockCount.ToString().PadLeft(6, '0') //Block Count
                                                , this.EntryAddendaCount.ToString().PadLeft(8, '0') //Entry/Addenda Count
                                                , this.EntryHash.ToString().PadLeft(10, '0') //Entry Hash
                                                , this.TotalDebit.ToString().PadLeft(12, '0') //Total Debit
                                                , this.TotalCredit.ToString().PadLeft(12, '0') //Total Credit
                                                , string.Empty.PadRight(39)); //Reserved
        }
    }
}
