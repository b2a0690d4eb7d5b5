/*
 * Supplies the display labels for a report-field view. Each read-only property passes one
 * TextBindingName key to Helper.GetTextOptionsText and returns the text unchanged. Nothing is
 * stored, so every read repeats the lookup. The class raises no change notifications, so a bound
 * view shows a label as it was read when the binding was evaluated.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    /// <summary>
    /// To add a label, follow the same pattern: a getter that passes the matching TextBindingName
    /// value to the helper and returns its text.
    /// </summary>
    public class GetReportFieldsLabels
    {
        public string AvailableFieldsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AvailableFieldsLabel); }
        }

        public string DescriptionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DescriptionLabel); }
        }

        public string FieldAttributesLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldsAttributesLabel); }
        }

        public string FieldExpressionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldExpressionLabel); }
        }

        public string FieldFormatLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldFormatLabel); }
        }

        public string FieldTypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldTypeLabel); }
        }

        public string FieldXPathLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldXPathLabel); }
        }

        public string FillCharacterLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FillCharacterLabel); }
        }

        public string IsValidatedLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsValidatedLabel); }
        }

        public string LengthLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.LengthLabel); }
        }

        public string ReportHeaderLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ReportHeaderLabel); }
        }

        public string SelectedFieldsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SelectedFieldsLabel); }
        }

        public string StaticNameLabel
        {
            get { return  Helper.GetTextOptionsText(TextBindingName.StaticNameLabel); }
        }

        public string TechnicalFieldLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TechnicalFieldLabel); }
        }

        public string ValidationListLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ValidationListLabel); }
        }

        /// <summary>
        /// The view title is read through the same per-read lookup as the field labels, under the
        /// ViewTitle key.
        /// </summary>
        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ViewTitle); }
        }
    }
}
