/*
 * Holds the settings that open one batch and renders them as a single fixed-width line whose type
 * code is 5. IsValid checks the attribute rules on the name, identification, description,
 * effective date and originating routing fields on a worker thread, and returns the collected
 * messages in a ValidationResponse. Besides printing itself, this record feeds EntryDetailRecord,
 * which reads OriginatingDfiIdentification from its batch's header to build every trace number, so
 * that value should be set before any entry in the batch is rendered. Both dates are written with
 * the six-character format shared through NachaFile.DATE_FORMAT.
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
    public class BatchHeaderRecord
    {
        public Batch.ServiceClassCodes ServiceClassCode { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Yard Name is missing")]
        public String CompanyName { get; set; }
        public String CompanyDiscretionaryData { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Federal Tax Id Number is missing")]
        public String CompanyIdentification { get; set; }
        public StandardEntryClassCodes StandardEntryClassCode { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Entry Description is missing")]
        public String CompanyEntryDescription { get; set; }
        public DateTime CompanyDescriptiveDate { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Effective Entry Date is missing")]
        public DateTime EffectiveEntryDate { get; set; }
        /// <summary>
        /// The value is written verbatim into this line and, through EntryDetailRecord, at the
        /// start of every entry's trace number. Its length therefore sets the width of both fields,
        /// which is why the length and digit rules below matter.
        /// </summary>
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Yard Routing Number is missing")]
        [StringLength(8, 8, TextBindingName.CustomerList, ErrorMessage = "Yard Routing Number is not a length of 9.")]
        [Digits(TextBindingName.CustomerList, ErrorMessage = "Yard Routing Number is not all digits.")]
        public String OriginatingDfiIdentification { get; set; }
        public int BatchNumber { get; set; }
        public BatchHeaderRecord()
        {
            // Defaults give a credits-only batch of CCD entries with the descriptive date set to
            // now and the effective date set to one day later. Both come from the local clock at
            // construction, so a record built before midnight and rendered after it still carries
            // the earlier dates.
            ServiceClassCode = Batch.ServiceClassCodes.AchCreditsOnly;
            CompanyName = string.Empty;
            CompanyDiscretionaryData = string.Empty;
            CompanyIdentification = string.Empty;
            StandardEntryClassCode = StandardEntryClassCodes.CCD;
            CompanyEntryDescription = string.Empty;
            CompanyDescriptiveDate = DateTime.Now;
            EffectiveEntryDate = DateTime.Now.AddDays(1);
            OriginatingDfiIdentification = string.Empty;
            BatchNumber = 1;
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
            // Text fields are upper-cased. The name and the entry description are padded and then
            // cut to exactly 16 and 10 characters, so a 20-character name keeps only its first 16.
            // The discretionary data is only padded, to 20, and the identification is padded to 10
            // after the leading "1", so longer values widen the line. The entry class is written
            // as the enum member's name, for example CCD. The settlement date is three blanks, and
            // the routing value is written as given.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}"
                                                , 5 //Record Type Code
                                                , (int)this.ServiceClassCode //Service Class Code
                                                , this.CompanyName.ToUpper().PadRight(16).Substring(0, 16) //Company Name
                                                , this.CompanyDiscretionaryData.ToUpper().PadRight(20) //Company Discretionary Data
                                                , ("1" + this.CompanyIdentification).PadRight(10) //Company Identification
                                                , Enum.GetName(typeof(StandardEntryClassCodes), this.StandardEntryClassCode).ToUpper() //Standard Entry Class Code
                                                , this.CompanyEntryDescription.ToUpper().PadRight(10).Substring(0, 10) //Company Entry Description
                                                , this.CompanyDescriptiveDate.ToString(NachaFile.DATE_FORMAT) //Company Descriptive Date
                                                , this.EffectiveEntryDate.ToString(NachaFile.DATE_FORMAT) //Effective Entry Date
                                                , string.Empty.PadLeft(3) //Settlement Date
                                                , "1" //Originator Status Code
                                                , this.OriginatingDfiIdentification //Originating DFI Identification
                                                , this.BatchNumber.ToString().PadLeft(7, '0')); //Batch Number
        }
        /// <summary>
        /// Members take the default values 0 to 15, but only the name reaches the output, through
        /// Enum.GetName, so reordering members leaves rendered lines unchanged. A value outside the
        /// defined members makes GetName return null, and the following ToUpper call then throws.
        /// </summary>
        public enum StandardEntryClassCodes : int
        {
            ARC,
            BOC,
            CBR,
            CCD,
            CIE,
            CTX,
            DNE,
            IAT,
            PBR,
            POP,
            POS,
            PPD,
            RCK,
            TEL,
            WEB,
            XCK
        }
    }
}
