/*
 * Holds the settings of one column row in a flat-file template as bindable properties: an optional
 * link to a flat-file field by FlatFileFieldId, the template id, header, Sequence, format, static
 * value, expression and default value, with flags for which of format, static value and expression
 * are used. Each setter stores the value and raises NotifyChanged with the property name, without
 * an equality check. The two commands do no work themselves; they send an alert carrying this
 * row's Id, and the owning screen decides what to do with it. As an ITile the row exposes in Text1
 * whether a field id is set.
 */
using System;
using System.Windows.Input;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class FlatFileTemplateFieldModel : ViewModelLite, ITile
    {
        private DateTime _dateCreated;

        private DateTime? _dateModified;

        private string _defaultValue;

        private FieldType _defaultValueType;

        private string _expression;

        private Guid? _flatFileFieldId;

        private Guid _flatFileTemplateId;

        private string _format;

        private string _header;

        private Guid _id;

        private bool _isAmount;

        private bool _isDoubleEntryAccountPlaceHolder;

        private bool _isExpressionUsed;

        private bool _isFormatUsed;

        private bool _isStaticValueUsed;

        private string _propertyName;

        private int _sequence;

        private string _staticValue;

        private bool _isFlatFileArgsValue;

        private bool _isFromInvoiceHead;

        /// <summary>
        /// Besides the defaults below, the constructor leaves Id at Guid.Empty and IsAmount,
        /// IsDoubleEntryAccountPlaceHolder and IsFromInvoiceHead at false. FlatFileFieldId starts
        /// null, so Text1 reads "False" until a field id is assigned.
        /// </summary>
        public FlatFileTemplateFieldModel()
        {
            FlatFileTemplateId = Guid.Empty;
            FlatFileFieldId = null;
            PropertyName = string.Empty;
            IsFlatFileArgsValue = false;
            Sequence = 0;
            Header = string.Empty;
            IsFormatUsed = false;
            Format = string.Empty;
            IsStaticValueUsed = false;
            StaticValue = string.Empty;
            IsExpressionUsed = false;
            Expression = string.Empty;
            DefaultValue = string.Empty;
            DefaultValueType = FieldType.NoMapping;
            // DateCreated is stamped from DateHelper.Now() when the row is built; DateModified
            // stays null until a caller sets it.
            DateCreated = DateHelper.Now();
            DateModified = null;

            // Both lambdas read Id when the command runs, not when it is created, so an Id
            // assigned after construction is the one sent with the alert. The alert type tells the
            // listener which request was made: EditMultiLineString for the expression editor,
            // RemoveItem for removal.
            EditExpressionCommand = new ViewActionLite(a => SendAlert(AlertType.EditMultiLineString, Id));
            RemoveCommand = new ViewActionLite(a => SendAlert(AlertType.RemoveItem, Id));
        }

        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }

        public DateTime? DateModified
        {
            get { return _dateModified; }
            set
            {
                _dateModified = value;
                NotifyChanged("DateModified");
            }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
            set
            {
                _defaultValue = value;
                NotifyChanged("DefaultValue");
            }
        }

        public FieldType DefaultValueType
        {
            get { return _defaultValueType; }
            set
            {
                _defaultValueType = value;
                NotifyChanged("DefaultValueType");
            }
        }

        public ICommand EditExpressionCommand { get; set; }

        public string Expression
        {
            get { return _expression; }
            set
            {
                _expression = value;
                NotifyChanged("Expression");
            }
        }

        /// <summary>
        /// Nullable: null means no flat-file field id is set. Text1 turns this into the string
        /// "True" or "False".
        /// </summary>
        public Guid? FlatFileFieldId
        {
            get { return _flatFileFieldId; }
            set
            {
                _flatFileFieldId = value;
                NotifyChanged("FlatFileFieldId");
            }
        }

        public Guid FlatFileTemplateId
        {
            get { return _flatFileTemplateId; }
            set
            {
                _flatFileTemplateId = value;
                NotifyChanged("FlatFileTemplateId");
            }
        }

        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                NotifyChanged("Format");
            }
        }

        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                NotifyChanged("Header");
            }
        }

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public bool IsAmount
        {
            get { return _isAmount; }
            set
            {
                _isAmount = value;
                NotifyChanged("IsAmount");
            }
        }

        public bool IsDoubleEntryAccountPlaceHolder
        {
            get { return _isDoubleEntryAccountPlaceHolder; }
            set
            {
                _isDoubleEntryAccountPlaceHolder = value;
                NotifyChanged("IsDoubleEntryAccountPlaceHolder");
            }
        }

        public bool IsExpressionUsed
        {
            get { return _isExpressionUsed; }
            set
            {
                _isExpressionUsed = value;
                NotifyChanged("IsExpressionUsed");
            }
        }

        public bool IsFormatUsed
        {
            get { return _isFormatUsed; }
            set
            {
                _isFormatUsed = value;
                NotifyChanged("IsFormatUsed");
            }
        }

        public bool IsStaticValueUsed
        {
            get { return _isStaticValueUsed; }
            set
            {
                _isStaticValueUsed = value;
                NotifyChanged("IsStaticValueUsed");
            }
        }

        public string PropertyName
        {
            get { return _propertyName; }
            set
            {
                _propertyName = value;
                NotifyChanged("PropertyName");
            }
        }

        public bool IsFlatFileArgsValue
        {
            get { return _isFlatFileArgsValue; }
            set
            {
                _isFlatFileArgsValue = value;
                NotifyChanged("IsFlatFileArgsValue");
            }
        }

        public ICommand RemoveCommand { get; set; }

        /// <summary>
        /// Sequence is stored as given; no check for duplicates or negative values is made here, so
        /// ordering among rows rests on whoever sets it.
        /// </summary>
        public int Sequence
        {
            get { return _sequence; }
            set
            {
                _sequence = value;
                NotifyChanged("Sequence");
            }
        }

        public string StaticValue
        {
            get { return _staticValue; }
            set
            {
                _staticValue = value;
                NotifyChanged("StaticValue");
            }
        }

        public bool IsFromInvoiceHead
        {
            get { return _isFromInvoiceHead; }
            set
            {
                _isFromInvoiceHead = value;
                NotifyChanged("IsFromInvoiceHead");
            }
        }

        /// <summary>
        /// Computed on each get from FlatFileFieldId.HasValue, giving "True" or "False". Setting
        /// FlatFileFieldId raises a change for FlatFileFieldId only, not for Text1.
        /// </summary>
        public string Text1 { get { return FlatFileFieldId.HasValue.ToString(); } }

        /// <summary>
        /// Text2 to Text4 have private setters and this class assigns them nowhere, so they keep
        /// their default of null.
        /// </summary>
        public string Text2 { get; private set; }

        public string Text3 { get; private set; }

        public string Text4 { get; private set; }
    }
}
