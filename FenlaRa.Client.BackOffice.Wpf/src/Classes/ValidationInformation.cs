/*
 * Holds the outcome of ViewModelWithErrors.Validate: the overall pass flag and the data-annotation
 * results collected for the whole object.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ValidationInformation
    {
        public bool IsValid { get; set; }

        public List<ValidationResult> Results { get; set; }
    }
}
