/*
 * Holds the identities of the sending and receiving parties and renders them as the opening
 * fixed-width line whose type code is 1. IsValid checks the required, length and digit rules on
 * the two nine-character numbers and the required rule on the two names on a worker thread,
 * joining their messages into a ValidationResponse. The file ID modifier letter is derived from
 * FileCount through NachaHelper.GetAlphabetForNumber, and the transmission date and time both come
 * from FileCreationDate using NachaFile's shared formats.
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
    public class FileHeaderRecord
    {
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "The Yard Routing Number is missing")]
        [StringLength(9, 9, TextBindingName.CustomerList, ErrorMessage = "The Yard Routing Number is not a length of 9.")]
        [Digits(TextBindingName.CustomerList, ErrorMessage = "The Yard Routing Number is not all digits.")]
        public String ImmediateDestination { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "Federal Tax Id Number is missing")]
        [StringLength(9, 9, TextBindingName.CustomerList, ErrorMessage = "Federal Tax Id Number is not a length of 9.")]
        [Digits(TextBindingName.CustomerList, ErrorMessage = "Federal Tax Id Number is not all digits.")]
        public String ImmediateOrigin { get; set; }
        public DateTime FileCreationDate { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays 0, which GetAlphabetForNumber rejects by
        /// throwing. It must be set to a value from 1 to 26 before ToString is called.
        /// </summary>
        public int FileCount { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "The Yard Bank Name is missing")]
        public String ImmediateDestinationName { get; set; }
        [Required(true, TextBindingName.CustomerList, AllowEmptyStrings = false, ErrorMessage = "The Yard Name is is missing")]
        public String ImmediateOriginName { get; set; }
        public FileHeaderRecord()
        {
            // FileCreationDate is stamped from the local clock at construction and supplies both
            // the transmission date and the transmission time.
            ImmediateDestination = string.Empty;
            ImmediateOrigin = string.Empty;
            FileCreationDate = DateTime.Now;
            ImmediateDestinationName = string.Empty;
            ImmediateOriginName = string.Empty;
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
            // The destination is prefixed with a space and the origin with "1", which turns the
            // nine-character values required by validation into ten-character fields. Both names
            // are upper-cased and forced to exactly 23 characters. For example, FileCount 3 gives
            // modifier C, and a creation time of 14:05 prints 1405.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}" 
                                                , 1 //Record Type Code
                                                , "01" //Priority Code
                                                , " " + this.ImmediateDestination //Immediate Destination
                                                , "1" + this.ImmediateOrigin //Immediate Origin
                                                , this.FileCreationDate.ToString(NachaFile.DATE_FORMAT) //Transmission Date
                                                , this.FileCreationDate.ToString(NachaFile.TIME_FORMAT) //Transmission Time
                                                , NachaHelper.GetAlphabetForNumber(this.FileCount).ToUpper() //File ID Modifier
                                                , "094" //Record Size
                                                , "10" //Blocking Factor
                                                , "1" //Format Code
                                                , this.ImmediateDestinationName.ToUpper().PadRight(23).Substring(0, 23) //Immediate Destination Name
                                                , this.ImmediateOriginName.ToUpper().PadRight(23).Substring(0, 23) //Immediate Origin Name
                                                , string.Empty.PadRight(8)); //Reference Code
        }
    }
}
