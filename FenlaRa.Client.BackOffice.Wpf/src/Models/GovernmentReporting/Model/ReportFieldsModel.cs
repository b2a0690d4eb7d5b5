/*
 * ReportFieldsModel is a tile entry for one report field, identified by table, field name and
 * description, with its layout details held in a ReportFieldsDetailModel. The detail model
 * describes how the field appears in a template: header, source expression, fill side and fill
 * character, length, order, XPath, and its required-field rules. Its setters keep three option
 * groups mutually exclusive: field expression, function call or literal; left or right fill;
 * space, zero or other character. Setting Header can also fill in the parent view model's
 * selected-field description while that description is still empty.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model {
    /// <summary>
    /// As a tile, only Text1 carries content (the description). Text2 through Text4 are always
    /// empty.
    /// </summary>
    public class ReportFieldsModel : ViewModelLite, ITile {
        private string _description;
        private string _fieldName;
        private string _fieldTable;
        private Guid _id;
        private ReportFieldsDetailModel _reportFieldItems;

        /// <summary>
        /// Assigning TechnicalFieldName only raises its notification. The setter ignores the value,
        /// and the getter derives the name from FieldTable and FieldName.
        /// </summary>
        public ReportFieldsModel() {
            Id = Guid.Empty;
            FieldTable = string.Empty;
            FieldName = string.Empty;
            Description = string.Empty;
            TechnicalFieldName = string.Empty;
            ReportFieldItems = new ReportFieldsDetailModel();
            FieldFormat = string.Empty;
            FieldType = 0;
        }

        public string Description {
            get { return _description; }
            set {
                _description = value;
                NotifyChanged("Description");
                // Text1 returns Description, so it is notified here too, which lets a tile bound
                // to Text1 refresh.
                NotifyChanged("Text1");
            }
        }

        /// <summary>
        /// FieldFormat and FieldType are auto-properties with no change notification. Bindings see
        /// their values only when they read them.
        /// </summary>
        public string FieldFormat { get; set; }

        public string FieldName {
            get { return _fieldName; }
            set {
                _fieldName = value;
                NotifyChanged("FieldName");
            }
        }

        /// <summary>
        /// TechnicalFieldName depends on this value but is not notified here. Bindings to it
        /// refresh only when its own notification is raised.
        /// </summary>
        public string FieldTable {
            get { return _fieldTable; }
            set {
                _fieldTable = value;
                NotifyChanged("FieldTable");
            }
        }

        public int FieldType { get; set; }

        public Guid Id {
            get { return _id; }
            set {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public ReportFieldsDetailModel ReportFieldItems {
            get { return _reportFieldItems; }
            set {
                _reportFieldItems = value;
                NotifyChanged("ReportFieldItems");
            }
        }

        public string TechnicalFieldName {
            // FieldTable "Orders" and FieldName "Total" give "Orders.Total". With both empty, as
            // after construction, the result is ".".
            get { return FieldTable + "." + FieldName; }
            set { NotifyChanged("TechnicalFieldName"); }
        }

        public string Text1 {
            get { return Description; }
        }

        public string Text2 {
            get { return string.Empty; }
        }

        public string Text3 {
            get { return string.Empty; }
        }

        public string Text4 {
            get { return string.Empty; }
        }
    }

    public class ReportFieldsDetailModel : ViewModelLite {
        private string _fieldExpression;
        private string _fieldFormat;
        private int _fieldOrder;
        private int _fieldType;
        private string _fieldXPath;
        private ICollection<GovernmentReportTemplateFieldItemRequiredFieldModel> _governmentReportTemplateFieldItemRequiredFieldCollection;
        private string _header;
        private Guid _id;
        private bool _isAttribute;
        private bool _isFieldExpression;
        private bool _isFunctionCall;
        private bool _isLeftFill;
        private bool _isLiteral;
        private bool _isOther;
        private bool _isRightFill;
        private bool _isSpace;
        private bool _isZero;
        private int _length;
        private string _otherCharacter;
        private Guid? _reportFieldId;
        private Guid _reportTemplateId;
        private string _staticName;

        /// <summary>
        /// The flags are set to false through their setters. Clearing happens only when a setter
        /// receives true, so none of these assignments affects another flag. Parent is null at this
        /// point, so setting Header does not touch any parent.
        /// </summary>
        public ReportFieldsDetailModel() {
            Id = Guid.Empty;
            ReportTemplateId = Guid.Empty;
            ReportFieldId = null;
            StaticName = string.Empty;
            Header = string.Empty;
            FieldExpression = string.Empty;
            IsFieldExpression = false;
            IsFunctionCall = false;
            IsLiteral = false;
            IsLeftFill = false;
            IsRightFill = false;
            IsSpace = false;
            IsZero = false;
            IsOther = false;
            OtherCharacter = string.Empty;
            Length = 0;
            FieldOrder = 0;
            Parent = null;
            FieldXPath = string.Empty;
            IsAttribute = false;
            // HaveRequiredFieldsBeenEdited is a plain flag without notification. It starts false
            // and nothing in this class changes it.
            HaveRequiredFieldsBeenEdited = false;
            FieldFormat = string.Empty;
            FieldType = 0;
            // The required-field rules start in an empty List, not an observable collection, so
            // adding an item does not notify bound lists. Only replacing the whole collection
            // does.
            GovernmentReportTemplateFieldItemRequiredFieldCollection =
                new List<GovernmentReportTemplateFieldItemRequiredFieldModel>();
        }

        public string FieldExpression {
            get { return _fieldExpression; }
            set {
                _fieldExpression = value;
                NotifyChanged("FieldExpression");
            }
        }

        public string FieldFormat {
            get { return _fieldFormat; }
            set {
                _fieldFormat = value;
                NotifyChanged("FieldFormat");
            }
        }

        public int FieldOrder {
            get { return _fieldOrder; }
            set {
                _fieldOrder = value;
                NotifyChanged("FieldOrder");
            }
        }

        public int FieldType {
            get { return _fieldType; }
            set {
                _fieldType = value;
                NotifyChanged("FieldType");
            }
        }

        public string FieldXPath {
            get { return _fieldXPath; }
            set {
                _fieldXPath = value;
                NotifyChanged("FieldXPath");
            }
        }

        public ICollection<GovernmentReportTemplateFieldItemRequiredFieldModel> GovernmentReportTemplateFieldItemRequiredFieldCollection {
            get { return _governmentReportTemplateFieldItemRequiredFieldCollection; }
            set {
                _governmentReportTemplateFieldItemRequiredFieldCollection = value;
                NotifyChanged("GovernmentReportTemplateFieldItemRequiredFieldCollection");
            }
        }

        public bool HaveRequiredFieldsBeenEdited { get; set; }

        public string Header {
            get { return _header; }
            set {
                _header = value;

                // Once Parent is set, its SelectedField must be non-null, or this check throws.
                // The header is copied only while the description equals string.Empty. For
                // example, typing "A" then "Am" sets the description to "A" and leaves it there,
                // because after the first copy the description is no longer empty. A null
                // description is not replaced either.
                if (Parent != null && Parent.SelectedField.Description == string.Empty) {
                    Parent.SelectedField.Description = value;
                }

                NotifyChanged("Header");
                NotifyChanged("SelectedFields");
            }
        }

        public Guid Id {
            get { return _id; }
            set {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public bool IsAttribute {
            get { return _isAttribute; }
            set {
                _isAttribute = value;
                NotifyChanged("IsAttribute");
            }
        }

        public bool IsFieldExpression {
            get { return _isFieldExpression; }
            set {
                _isFieldExpression = value;

                // Setting true clears the other two source kinds. Setting false clears nothing, so
                // all three can be false. Because the other setters are called with false, they do
                // not call back, and the mutual clearing cannot loop.
                if (value) {
                    IsFunctionCall = false;
                    IsLiteral = false;
                }

                NotifyChanged("IsFieldExpression");
            }
        }

        public bool IsFunctionCall {
            get { return _isFunctionCall; }
            set {
                _isFunctionCall = value;

                // Example: with IsLiteral true, setting IsFunctionCall true sets IsFieldExpression
                // false (which clears nothing) and IsLiteral false, leaving only IsFunctionCall
                // set.
                if (value) {
                    IsFieldExpression = false;
                    IsLiteral = false;
                }

                NotifyChanged("IsFunctionCall");
            }
        }

        public bool IsLeftFill {
            get { return _isLeftFill; }
            set {
                _isLeftFill = value;

                // Left fill and right fill exclude each other in the same way. Setting either one
                // false leaves the other unchanged, so a field can have no fill side.
                if (value) {
                    IsRightFill = false;
                }

                NotifyChanged("IsLeftFill");
            }
        }

        public bool IsLiteral {
            get { return _isLiteral; }
            set {
                _isLiteral = value;

                if (value) {
                    IsFunctionCall = false;
                    IsFieldExpression = false;
                }

                NotifyChanged("IsLiteral");
            }
        }

        public bool IsOther {
            get { return _isOther; }
            set {
                _isOther = value;

                // Selecting "other" clears space and zero. The fill character itself is then taken
                // from OtherCharacter.
                if (value) {
                    IsSpace = false;
                    IsZero = false;
                }

                NotifyChanged("IsOther");
            }
        }

        public bool IsRightFill {
            get { return _isRightFill; }
            set {
                _isRightFill = value;

                if (value) {
                    IsLeftFill = false;
                }

                NotifyChanged("IsRightFill");
            }
        }

        public bool IsSpace {
            get { return _isSpace; }
            set {
                _isSpace = value;

                if (value) {
                    IsZero = false;
                    IsOther = false;
                }

                NotifyChanged("IsSpace");
            }
        }

        public bool IsZero {
            get { return _isZero; }
            set {
                _isZero = value;

                if (value) {
                    IsSpace = false;
                    IsOther = false;
                }

                NotifyChanged("IsZero");
            }
        }

        public int Length {
            get { return _length; }
            set {
                _length = value;
                NotifyChanged("Length");
            }
        }

        public string OtherCharacter {
            get { return _otherCharacter; }
            set {
                _otherCharacter = value;
                NotifyChanged("OtherCharacter");
            }
        }

        /// <summary>
        /// Parent is null by default and is only read by the Header setter, which skips its
        /// write-through while Parent is null.
        /// </summary>
        public GetReportFieldsViewModel Parent { get; set; }

        /// <summary>
        /// Null means the detail is not linked to a stored report field, which is the constructor's
        /// default.
        /// </summary>
        public Guid? ReportFieldId {
            get { return _reportFieldId; }
            set {
                _reportFieldId = value;
                NotifyChanged("ReportFieldId");
            }
        }

        public Guid ReportTemplateId {
            get { return _reportTemplateId; }
            set {
                _reportTemplateId = value;
                NotifyChanged("ReportTemplateId");
            }
        }

        public string StaticName {
            get { return _staticName; }
            set {
                _staticName = value;
                NotifyChanged("StaticName");
            }
        }
    }
}
