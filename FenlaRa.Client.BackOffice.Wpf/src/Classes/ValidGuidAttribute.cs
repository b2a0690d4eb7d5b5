/*
 * Data-annotation attribute that accepts only a non-empty Guid and otherwise reports an error
 * naming the field.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ValidGuidAttribute : ValidationAttribute
    {
        private const string DEFAULT_ERROR_MESSAGE = "The {0} field does not contain a valid guid";

        public ValidGuidAttribute()
            : base(DEFAULT_ERROR_MESSAGE)
        {
        }

        /// <summary>
        /// Null, any non-Guid value and Guid.Empty all fail. Returning null is
        /// ValidationResult.Success, and the failure message fills {0} with the context's display
        /// name.
        /// </summary>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            {
                var isValid = (value != null);
                if (value is Guid)
                {
                    if ((Guid)value == Guid.Empty)
                    {
                        isValid = false;
                    }
                }
                else
                {
                    isValid = false;
                }

                if (isValid)
                    return null;

                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
            }
        }
    }
}
