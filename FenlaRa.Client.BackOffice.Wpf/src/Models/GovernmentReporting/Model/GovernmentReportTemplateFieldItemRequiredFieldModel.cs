/*
 * A bindable model for one required-field rule of a report template field item. It holds the
 * linked table and column names, validation settings, two table schemas, and commands for removing
 * the row and editing the table link. Setting GovernmentReportValidationType or FieldTable sends
 * an alert that carries this item. Both commands also act only by sending alerts, so the actual
 * work is done by whatever receives them. The constructor assigns both alerting properties, so
 * alerts already go out during construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model {
    public class GovernmentReportTemplateFieldItemRequiredFieldModel : ViewModelLite {
        private DateTime? _dateModified;
        private DateTime _dateCreated;
        private bool _isUserDefinedListUsedForValidation;
        private Guid? _userDefinedListForValidationId;
        private bool _isRequired;
        private string _description;
        private string _baseColumn;
        private string _fieldColumn;
        private string _fieldTable;
        /// <summary>
        /// GovernmentReportValidationType, FieldType and ValidationScreenType are stored as plain
        /// ints, not enums.
        /// </summary>
        private int _governmentReportValidationType;
        private Guid _governmentReportFieldItemReportTemplateXLinkId;
        private Guid _id;
        private int _validationScreenType;
        private TableSchemaModel _tableSchema;
        private TableSchemaModel _baseTableSchema;
        private int _fieldType;
        private bool _isAssociatedWithVehicle;

        /// <summary>
        /// BaseColumn is not assigned here and starts as null, so EditTableLinkCommand cannot
        /// execute until it gets a value.
        /// </summary>
        public GovernmentReportTemplateFieldItemRequiredFieldModel() {
            Id = Guid.Empty;
            GovernmentReportFieldItemReportTemplateXLinkId = Guid.Empty;
            GovernmentReportValidationType = 0;
            Description = string.Empty;
            FieldTable = string.Empty;
            FieldColumn = string.Empty;
            IsRequired = false;
            UserDefinedListForValidationId = null;
            IsUserDefinedListUsedForValidation = false;
            DateCreated = DateHelper.Now();
            DateModified = null;
            // Removing a row only sends a RemoveItem alert that passes this item. The item does
            // not remove itself from any collection.
            RemoveRowCmd = new ViewActionLite(o => SendAlert(AlertType.RemoveItem, this));
            // The command can execute only when both BaseColumn and FieldTable are non-empty. For
            // example, FieldTable "Orders" with a null BaseColumn leaves it disabled.
            EditTableLinkCommand = new ViewActionLite(o => SendAlert(AlertType.EditTableLink, this), o => !string.IsNullOrEmpty(BaseColumn) &&
                                                                                                           !string.IsNullOrEmpty(FieldTable));
            TableSchema = new TableSchemaModel();
            BaseTableSchema = new TableSchemaModel();
        }

        public Guid Id {
            get { return _id; }
            set {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public Guid GovernmentReportFieldItemReportTemplateXLinkId {
            get { return _governmentReportFieldItemReportTemplateXLinkId; }
            set {
                _governmentReportFieldItemReportTemplateXLinkId = value;
                NotifyChanged("GovernmentReportFieldItemReportTemplateXLinkId");
            }
        }

        public int GovernmentReportValidationType {
            get { return _governmentReportValidationType; }
            set {
                _governmentReportValidationType = value;
                NotifyChanged("GovernmentReportValidationType");
                // The BaseTableChanged alert is sent on every assignment, even when the value does
                // not change, and during construction when the value is set to 0.
                SendAlert(AlertType.BaseTableChanged, this);
            }
        }

        public string Description {
            get { return _description; }
            set {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public string BaseColumn {
            get { return _baseColumn; }
            set {
                _baseColumn = value;
                NotifyChanged("BaseColumn");
            }
        }

        public string FieldTable {
            get { return _fieldTable; }
            set {
                _fieldTable = value;
                NotifyChanged("FieldTable");
                // The TableChanged alert fires on every assignment, including the constructor's
                // string.Empty, so receivers have to handle an empty table name.
                SendAlert(AlertType.TableChanged, this);
            }
        }

        public string FieldColumn {
            get { return _fieldColumn; }
            set {
                _fieldColumn = value;
                NotifyChanged("FieldColumn");
            }
        }

        public bool IsRequired {
            get { return _isRequired; }
            set {
                _isRequired = value;
                NotifyChanged("IsRequired");
            }
        }

        /// <summary>
        /// Null means no user-defined list is linked, which is the constructor's default.
        /// </summary>
        public Guid? UserDefinedListForValidationId {
            get { return _userDefinedListForValidationId; }
            set {
                _userDefinedListForValidationId = value;
                NotifyChanged("UserDefinedListForValidationId");
            }
        }

        public bool IsUserDefinedListUsedForValidation {
            get { return _isUserDefinedListUsedForValidation; }
            set {
                _isUserDefinedListUsedForValidation = value;
                NotifyChanged("IsUserDefinedListUsedForValidation");
            }
        }

        public DateTime DateCreated {
            get { return _dateCreated; }
            set {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }

        public DateTime? DateModified {
            get { return _dateModified; }
            set {
                _dateModified = value;
                NotifyChanged("DateModified");
            }
        }

        /// <summary>
        /// Both schemas start as empty TableSchemaModel instances rather than null, so bindings to
        /// their Name or columns work before any schema is loaded.
        /// </summary>
        public TableSchemaModel TableSchema {
            get { return _tableSchema; }
            set {
                _tableSchema = value;
                NotifyChanged("TableSchema");
            }
        }

        public TableSchemaModel BaseTableSchema {
            get { return _baseTableSchema; }
            set {
                _baseTableSchema = value;
                NotifyChanged("BaseTableSchema");
            }
        }

        public int FieldType {
            get { return _fieldType; }
            set {
                _fieldType = value;
                NotifyChanged("FieldType");
            }
        }

        public bool IsAssociatedWithVehicle {
            get { return _isAssociatedWithVehicle; }
            set {
                _isAssociatedWithVehicle = value;
                // This setter uses the expression form of NotifyChanged, so the reported name
                // follows a property rename, unlike the string-based setters.
                NotifyChanged(() => IsAssociatedWithVehicle);
            }
        }

        public int ValidationScreenType {
            get { return _validationScreenType; }
            set {
                _validationScreenType = value;
                NotifyChanged("ValidationScreenType");
            }
        }

        public ViewActionLite RemoveRowCmd { get; set; }

        public ViewActionLite EditTableLinkCommand { get; set; }
    }
}
