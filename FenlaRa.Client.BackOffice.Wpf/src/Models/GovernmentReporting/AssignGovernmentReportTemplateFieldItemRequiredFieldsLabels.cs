/*
 * Supplies the caption texts for the view that assigns required fields to a government report
 * template field item, with one read-only string property per label. Each getter calls
 * Helper.GetTextOptionsText with its own TextBindingName key every time it is read. Nothing is
 * stored in the class itself, so whatever that helper returns at read time is what a binding
 * shows.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    public class AssignGovernmentReportTemplateFieldItemRequiredFieldsLabels
    {
        public string ViewTitle
        {
            // The title is the only label with a key named after this view; the other labels use
            // general keys such as Description and FieldType that carry no view name.
            get { return Helper.GetTextOptionsText(TextBindingName.AssignGovernmentReportTemplateFieldItemRequiredFieldsViewTitle); }
        }

        public string FieldAttributesLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldAttributes); }
        }

        public string TechnicalFieldLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TechnicalField); }
        }

        public string DescriptionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }

        public string FieldExpressionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldExpression); }
        }

        public string GovernmentReportValidationTypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GovernmentReportValidationType); }
        }

        public string FieldTableLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldTable); }
        }

        public string FieldColumnLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldColumn); }
        }

        public string IsRequiredLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsRequired); }
        }

        public string UserDefinedListForValidationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UserDefinedListForValidation); }
        }

        public string IsValidationUsedLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsValidationUsed); }
        }

        public string BaseColumnLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BaseColumn); }
        }

        public string FieldTypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FieldType); }
        }

        public string IsAssociatedWithVehicleLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsAssociatedWithVehicle); }
        }

        public string ScreenTypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ScreenType); }
        }
    }
}
