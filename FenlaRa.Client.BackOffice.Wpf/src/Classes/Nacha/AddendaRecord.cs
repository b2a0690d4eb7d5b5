using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Threading.Tasks;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    /// <summary>
    /// ACH addenda record tied to the entry whose trace number it carries.
    /// </summary>
    public class AddendaRecord
    {
        private EntryDetailRecord _parent;
        public string PaymentRelatedInformation { get; set; }
        public int SequenceNumber { get; set; }

        public AddendaRecord(EntryDetailRecord parent)
        {
            _parent = parent;
            PaymentRelatedInformation = string.Empty;
            SequenceNumber = 1;
        }

        public Task<ValidationResponse> IsValid()
        {
            return Task.Run(() =>
            {
                var response = new ValidationResponse();
                
                var validationResults = new List<ValidationResult>();
                // Runs data-annotation attributes on all properties; any message marks the record
                // invalid.
                Validator.TryValidateObject(this, new ValidationContext(this, null, null), validationResults, true);
                var errorMessageBuilder = new StringBuilder();
                foreach (var validationResult in validationResults)
                {
                    errorMessageBuilder.AppendLine(validationResult.ErrorMessage);
                }
                response.FailureMessage = errorMessageBuilder.ToString();
                response.IsValid = response.FailureMessage.Length == 0;
                
                return response;
            });
        }

        /// <summary>
        /// Fields are joined with no fixed width, so the record length depends on
        /// PaymentRelatedInformation. PadLeft adds zeros before the sequence digits, e.g. sequence 1 gives
        /// "0001".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}{1}{2}{3}{4}",
                "7", // Addenda type code
                "05", // Payment relate information type code 
                PaymentRelatedInformation, // Payment related information 80 chars
                SequenceNumber.ToString().PadLeft(4, '0'), // Addenda sequence number
                _parent.TraceNumber.ToString().PadLeft(7,'0')); // entry detail sequence number
        }
    }
}
