/*
 * Holds the totals that close one batch and renders them as a single fixed-width line whose type
 * code is 8. The count, hash and amount fields are plain settable values and nothing here computes
 * them, so they must be set before ToString for the line to carry real totals. NachaFile later
 * sums EntryHash, TotalDebit and TotalCredit across batches into the file control record. IsValid
 * checks the attribute rules on the two identification fields on a worker thread and joins their
 * messages into one ValidationResponse.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    // Inside the namespace so these attributes win over the DataAnnotations ones of the same name.
    using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;
    public class BatchControlRecord
    {
        public Batch.ServiceClassCodes ServiceClassCode { get; set; }
        public int EntryAddendaCount { get; set; }
        public long EntryHash { get; set; }
        public long TotalDebit { get; set; }
        public long TotalCredit { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Federal Tax Id Number is missing")]
        public String CompanyIdentification { get; set; }
        [Required(false, TextBindingName.CustomerList)]
        public String OriginatingDfiIdentification { get; set; }
        public int BatchNumber { get; set; }
        public BatchControlRecord()
        {
            // Defaults describe an empty credits-only batch numbered 1 with zero counts and
            // totals.
            ServiceClassCode = Batch.ServiceClassCodes.AchCreditsOnly;
            EntryAddendaCount = 0;
            EntryHash = 0;
            TotalDebit = 0;
            TotalCredit = 0;
            CompanyIdentification = String.Empty;
            OriginatingDfiIdentification = String.Empty;
            BatchNumber = 1;
        }
        public Task<ValidationResponse> IsValid()
        {
            return Task.Run(() =>
            {
                ValidationResponse response = new ValidationResponse();
                var results = new List<ValidationResult>();
                // The boolean result is ignored. With validateAllProperties set to true, every
                // property's validation attributes are evaluated and each failure is added to
                // results, so validity is decided from the collected messages instead.
                Validator.TryValidateObject(this, new ValidationContext(this, null, null), results, true);
                StringBuilder sbResults = new StringBuilder();
                foreach (var result in results)
                {
                    sbResults.AppendLine(result.ErrorMessage);
                }
                response.FailureMessage = sbResults.ToString();
                // AppendLine adds a line break even for an empty message, so any single failure
                // makes the length nonzero and IsValid false. No failures leave an empty string
                // and IsValid true.
                response.IsValid = response.FailureMessage.Length == 0;
                return response;
            });
        }
        public override string ToString()
        {
            // Fields are joined with no separators, so each width matters. The counts and amounts
            // are zero-padded on the left to 6, 10, 12 and 12 digits, while the identification
            // fields are written as given. For example, EntryAddendaCount 3 and TotalCredit 12345
            // print as 000003 and 000000012345. PadLeft never truncates, so a value wider than its
            // field lengthens the line.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}"
                                            , 8 //Record Type Code
                                            , (int)this.ServiceClassCode //Service Class Code
                                            , this.EntryAddendaCount.ToString().PadLeft(6, '0') //Entry/Addenda Count
                                            , this.EntryHash.ToString().PadLeft(10, '0') //Entry Hash
                                            , this.TotalDebit.ToString().PadLeft(12, '0') //Total Amount of Debit Entries
                                            , this.TotalCredit.ToString().PadLeft(12, '0') //Total Amount of Credit Entries
                                            , "1" + this.CompanyIdentification //Company Identification
                                            , string.Empty.PadLeft(19) //Message Authentication Code
                                            , string.Empty.PadLeft(6) //Reserved
                                            , this.OriginatingDfiIdentification //Originating DFI Identification
                                            , this.BatchNumber.ToString().PadLeft(7, '0')); //Batch Number
        }
    }
}
