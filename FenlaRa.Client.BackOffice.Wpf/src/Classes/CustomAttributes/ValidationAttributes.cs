/*
 * Validation attributes for view-model properties, each taking its error text from the loaded text
 * options by binding name. Required and StringLength extend the data-annotation attributes,
 * Digits, Numeric, Min and Max share a base that turns the value into invariant text and lets
 * empty values pass, and RegexExpression checks IP addresses or phone numbers. The message is
 * looked up when an attribute is constructed, so it uses the text options loaded at that moment.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes
{
    /// <summary>
    /// A required value, unless isRequired is false. With a binding name and no error message,
    /// the message is the binding name's text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RequiredAttribute : System.ComponentModel.DataAnnotations.RequiredAttribute
    {
        /// <summary>
        /// When false, the attribute accepts any value, null included.
        /// </summary>
        private readonly bool _isRequired;

        public RequiredAttribute(bool isRequired)
        {
            _isRequired = isRequired;
        }

        public RequiredAttribute(bool isRequired, TextBindingName bindingName) : this(isRequired)
        {
            ErrorMessage = Helper.GetTextOptionsText(bindingName);
        }

        public override bool IsValid(object value)
        {
            // With isRequired false the base check never runs; with true the base rules apply, so
            // null fails and so does an empty or whitespace-only string unless AllowEmptyStrings
            // is set.
            return !_isRequired || base.IsValid(value);
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class StringLengthAttribute : System.ComponentModel.DataAnnotations.StringLengthAttribute
    {
        /// <summary>
        /// Only the maximum is set; without a message the framework's default text is used.
        /// </summary>
        public StringLengthAttribute(int maximumLength) : base(maximumLength)
        {
        }

        public StringLengthAttribute(int maximumLength, int minimumLength, TextBindingName bindingName) : base(maximumLength)
        {
            // MinimumLength is a settable property of the base, so it is set after the base
            // constructor. With maximum 10 and minimum 2: "a" fails, "ab" passes, eleven
            // characters fail, and null passes as the base allows.
            MinimumLength = minimumLength;
            ErrorMessage = Helper.GetTextOptionsText(bindingName);
        }
    }

    /// <summary>
    /// Base of the checks below: an empty value passes and the message is the binding name's text.
    /// </summary>
    public abstract class TextBindingValidationAttribute : ValidationAttribute
    {
        protected TextBindingValidationAttribute(TextBindingName bindingName)
        {
            ErrorMessage = Helper.GetTextOptionsText(bindingName);
        }

        public override bool IsValid(object value)
        {
            // Values become text with the invariant culture, so a decimal 1.5 is checked as "1.5"
            // whatever the user's culture; null becomes an empty string and passes.
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(text) || IsValidText(text);
        }

        protected abstract bool IsValidText(string text);

        protected static bool TryGetNumber(string text, out double number)
        {
            // NumberStyles.Number allows surrounding spaces, a leading sign, a decimal point and
            // thousands separators by invariant rules, so "1,234.5" parses while "1e3" does not,
            // since exponents are not allowed.
            return double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DigitsAttribute : TextBindingValidationAttribute
    {
        public DigitsAttribute(TextBindingName bindingName) : base(bindingName)
        {
        }

        protected override bool IsValidText(string text)
        {
            // char.IsDigit accepts any Unicode decimal digit; a sign, space or decimal point
            // fails, so "-5" and "1.0" are rejected.
            return text.All(char.IsDigit);
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NumericAttribute : TextBindingValidationAttribute
    {
        public NumericAttribute(TextBindingName bindingName) : base(bindingName)
        {
        }

        protected override bool IsValidText(string text)
        {
            double number;
            // Only parsing is checked, so any size of number passes.
            return TryGetNumber(text, out number);
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MinAttribute : TextBindingValidationAttribute
    {
        private readonly double _minimum;

        public MinAttribute(double minimum, TextBindingName bindingName) : base(bindingName)
        {
            _minimum = minimum;
        }

        protected override bool IsValidText(string text)
        {
            double number;
            // Text that doesn't parse fails as well; with minimum 0, "-0.5" fails, "0" passes and
            // "abc" fails.
            return TryGetNumber(text, out number) && number >= _minimum;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MaxAttribute : TextBindingValidationAttribute
    {
        private readonly double _maximum;

        public MaxAttribute(double maximum, TextBindingName bindingName) : base(bindingName)
        {
            _maximum = maximum;
        }

        protected override bool IsValidText(string text)
        {
            double number;
            // The bound is inclusive: with maximum 100, "100" passes and "100.01" fails.
            return TryGetNumber(text, out number) && number <= _maximum;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RegexExpressionAttribute : ValidationAttribute
    {
        public enum RegexExpressionTypes
        {
            IpAddress,
            PhoneNumber
        }

        private readonly Regex _regex;

        public RegexExpressionAttribute(RegexExpressionTypes expressionType)
        {
            _regex = expressionType == RegexExpressionTypes.IpAddress
                ? new Regex(@"^((25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(25[0-5]|2[0-4]\d|1?\d?\d)$")
                : new Regex(@"^\(?\d{3}\)?[-. ]?\d{3}[-. ]?\d{4}$");
        }

        public RegexExpressionAttribute(RegexExpressionTypes expressionType, TextBindingName bindingName) : this(expressionType)
        {
            ErrorMessage = Helper.GetTextOptionsText(bindingName);
        }

        public override bool IsValid(object value)
        {
            // Non-string values become null here and pass, as do empty strings; only non-empty
            // strings are matched against the pattern.
            var text = value as string;
            return string.IsNullOrEmpty(text) || _regex.IsMatch(text);
        }
    }
}
