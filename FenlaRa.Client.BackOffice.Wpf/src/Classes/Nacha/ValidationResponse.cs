/*
 * The result of an IsValid call: a flag plus the joined failure text, starting invalid with an
 * empty message until the caller sets both.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    public class ValidationResponse
    {
        public Boolean IsValid { get; set; }
        public String FailureMessage { get; set; }
        public ValidationResponse()
        {
            IsValid = false;
            FailureMessage = string.Empty;
        }
    }
}
