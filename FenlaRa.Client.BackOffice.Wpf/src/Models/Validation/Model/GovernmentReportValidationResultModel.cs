/*
 * Holds one government-report validation result as a bindable row that also acts as a tile with
 * four text lines. Each setter stores its value and raises change notice for itself. Setting
 * ResultType also raises notice for both brush properties, because those are recomputed from it on
 * every read rather than stored. Each brush is looked up by resource key through
 * GetBrushFromResource, with a background and a foreground key for each of the three known result
 * kinds. EditCommand is built in the constructor and sends a correction alert carrying this
 * instance.
 */
using System;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;
using System.Windows.Media;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model
{
    public class GovernmentReportValidationResultModel : ViewModelLite, ITile
    {
        /// <summary>
        /// A new row starts as an Invalid, FieldRequired result with empty ids and strings and no
        /// value. RequiredFieldId keeps Guid.Empty, while Description and Template stay null, so
        /// Text1 shows Field until a Description is set.
        /// </summary>
        public GovernmentReportValidationResultModel()
        {
            RefId = Guid.Empty;
            Type = GovernmentReportValidationType.FieldRequired;
            AssociatedTemplateId = Guid.Empty;
            AssociatedTemplateName = string.Empty;
            Field = string.Empty;
            ResultType = GovernmentReportValidationResultType.Invalid;
            Value = null;
            // The lambda ignores the command parameter and passes this row itself, so handlers of
            // CorrectValidation receive the whole result object rather than whatever argument the
            // view supplies.
            EditCommand = new ViewActionLite(o => SendAlert(AlertType.CorrectValidation, this));
        }
        public Guid RefId {
            get {
                return _refId;
            }
            set {
                _refId = value;
                NotifyChanged(() => RefId);
            }
        }
        public Guid RequiredFieldId
        {
            get
            {
                return _requiredFieldId;
            }
            set
            {
                _requiredFieldId = value;
                NotifyChanged(() => RequiredFieldId);
            }
        }

        public GovernmentReportValidationType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                NotifyChanged(() => Type);
            }
        }

        public Guid AssociatedTemplateId
        {
            get
            {
                return _associatedTemplateId;
            }
            set
            {
                _associatedTemplateId = value;
                NotifyChanged(() => AssociatedTemplateId);
            }
        }

        public string AssociatedTemplateName
        {
            get
            {
                return _associatedTemplateName;
            }
            set
            {
                _associatedTemplateName = value;
                NotifyChanged(() => AssociatedTemplateName);
            }
        }

        public string Field
        {
            get
            {
                return _field;
            }
            set
            {
                _field = value;
                NotifyChanged(() => Field);
            }
        }

        public GovernmentReportValidationResultType ResultType {
            get {
                return _resultType;
            }

            // The two extra notices are needed because the brush properties have no setters.
            // Without them, bound colours would keep showing the previous result after ResultType
            // changes.
            set {
                _resultType = value;
                NotifyChanged(() => ResultType);
                NotifyChanged(() => ValidationResultBrush);
                NotifyChanged(() => ValidationResultForegroundBrush);
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
                NotifyChanged(() => Value);
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
                NotifyChanged(() => Description);
            }
        }

        public SolidColorBrush ValidationResultBrush
        {
            get
            {
                // Every read performs a new resource lookup. The as cast yields null when the
                // found resource is not a SolidColorBrush, and any result kind outside the three
                // listed also yields null, leaving the binding without a brush.
                switch (ResultType)
                {
                    case GovernmentReportValidationResultType.Valid:
                        return GetBrushFromResource("CompletedBackgroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.Invalid:
                        return GetBrushFromResource("ErrorBackgroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.InvalidButNotRequired:
                        return GetBrushFromResource("WarningBackgroundColor") as SolidColorBrush;
                    default:
                        return null;
                }
            }
        }


        public GovernmentReportValidationFieldInformation Template {
            get { return _template; }
            // The property name is passed as a string here, so renaming Template means updating
            // this literal as well, or bound views stop refreshing.
            set { _template = value; NotifyChanged("Template"); }
        }

        public SolidColorBrush ValidationResultForegroundBrush
        {
            get
            {
                switch (ResultType)
                {
                    case GovernmentReportValidationResultType.Valid:
                        return GetBrushFromResource("CompletedForegroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.Invalid:
                        return GetBrushFromResource("ErrorForegroundColor") as SolidColorBrush;
                    case GovernmentReportValidationResultType.InvalidButNotRequired:
                        return GetBrushFromResource("WarningForegroundColor") as SolidColorBrush;
                    default:
                        return null;
                }
            }
        }


        private object _value;
        private GovernmentReportValidationResultType _resultType;
        private string _field;
        private string _associatedTemplateName;
        private Guid _associatedTemplateId;
        private GovernmentReportValidationType _type;
        private Guid _refId;
        private Guid _requiredFieldId;
        private string _description;
        private GovernmentReportValidationFieldInformation _template;

        #region ITile Members

        public string Text1
        {
            get
            {
                // A Description made only of whitespace counts as absent. For example, with
                // Description "  " and Field "Date", the tile shows "Date".
                if (!string.IsNullOrWhiteSpace(Description))
                    return Description;

                return Field;
            }
        }

        /// <summary>
        /// Text1 and Text2 raise no change notice of their own and are computed again on each read
        /// from Description, Field and Value.
        /// </summary>
        public string Text2
        {
            get
            {
                // A null Value shows as an empty string, and any other value shows through its own
                // ToString, so a boxed 42 shows as "42".
                if (Value == null)
                    return string.Empty;
                return Value.ToString();
            }
        }

        /// <summary>
        /// The tile's third and fourth lines are always empty for validation results.
        /// </summary>
        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        #endregion

        /// <summary>
        /// The public setter lets callers replace the constructor's command, which drops the
        /// CorrectValidation alert.
        /// </summary>
        public ViewActionLite EditCommand { get; set; }
    }
}
