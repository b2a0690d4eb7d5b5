using System;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Class ReportParameterViewModel.
    /// </summary>
    public class ReportParameterViewModel : StandardViewModel, ICloneable
    {
        /// <summary>
        /// The _bool value
        /// </summary>
        private bool _boolValue;

        /// <summary>
        /// The _caption
        /// </summary>
        private string _caption;

        /// <summary>
        /// The _caption2
        /// </summary>
        private string _caption2;

        /// <summary>
        /// The _caption3
        /// </summary>
        private string _caption3;

        /// <summary>
        /// The _date value
        /// </summary>
        private DateTime _dateValue;

        /// <summary>
        /// The _default value
        /// </summary>
        private string _defaultValue;

        /// <summary>
        /// The _enum value
        /// </summary>
        private int _enumValue;

        /// <summary>
        /// The _generic value
        /// </summary>
        private object _genericValue;

        /// <summary>
        /// The _unique identifier value
        /// </summary>
        private Guid _guidValue;

        /// <summary>
        /// The id
        /// </summary>
        private Guid _id;

        /// <summary>
        /// The _image value
        /// </summary>
        private byte[] _imagevalue;

        /// <summary>
        /// The _is optional
        /// </summary>
        private bool _isOptional;

        /// <summary>
        /// The _is disabled
        /// </summary>
        private bool _isDisabled;

        /// <summary>
        /// The _parameter name
        /// </summary>
        private string _parameterName;

        /// <summary>
        /// The _parameter type
        /// </summary>
        private ReportParameterControlTypes _parameterType;

        /// <summary>
        /// The report identifier
        /// </summary>
        private Guid _reportId;

        /// <summary>
        /// The _seconddate value
        /// </summary>
        private DateTime _secondarydateValue;

        /// <summary>
        /// The _sequence
        /// </summary>
        private int _sequence;

        /// <summary>
        /// The _text value
        /// </summary>
        private string _textValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameterViewModel" /> class.
        /// </summary>
        public ReportParameterViewModel()
        {
            // The options collection is created here so bindings and callers can add items without
            // a null check; the setter can still replace it, and that replacement raises no change
            // notice.
            AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>();
            ReportId = Guid.Empty;
            ParameterName = string.Empty;
            // ColorPicker is the starting control type; callers are expected to set the real type
            // after construction.
            ParameterType = ReportParameterControlTypes.ColorPicker;
            Caption = string.Empty;
            DefaultValue = string.Empty;
            IsOptional = false;
            // IsFilter is an auto-property, so setting it here and later raises no change notice
            // and the screen will not refresh on its own.
            IsFilter = false;
            // Id and ReportId start as Guid.Empty, which marks a parameter not yet tied to a
            // stored record or report.
            Id = Guid.Empty;
            TextValue = string.Empty;
            EnumValue = 0;
            // DateValue, SecondaryDateValue, GuidValue, BoolValue, ImageValue and Sequence are
            // left at their type defaults, so a new parameter has dates of DateTime.MinValue and a
            // null image.
            GenericValue = null;
            Caption2 = string.Empty;
            Caption3 = string.Empty;
            IsDisabled = false;
        }

        /// <summary>
        /// Gets or sets the bool value.
        /// </summary>
        /// <value>The bool value.</value>
        public bool BoolValue
        {
            get
            {
                return _boolValue;
            }
            set
            {
                _boolValue = value;
                NotifyChanged("BoolValue");
            }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                NotifyChanged("Caption");
            }
        }

        /// <summary>
        /// Gets or sets the caption2.
        /// </summary>
        /// <value>The caption2.</value>
        public string Caption2
        {
            get
            {
                return _caption2;
            }
            set
            {
                _caption2 = value;
                NotifyChanged("Caption2");
            }
        }

        /// <summary>
        /// Gets or sets the caption3.
        /// </summary>
        /// <value>The caption3.</value>
        public string Caption3
        {
            get
            {
                return _caption3;
            }
            set
            {
                _caption3 = value;
                NotifyChanged("Caption3");
            }
        }

        /// <summary>
        /// Gets or sets the date value.
        /// </summary>
        /// <value>The date value.</value>
        public DateTime DateValue
        {
            get
            {
                return _dateValue;
            }
            set
            {
                _dateValue = value;
                NotifyChanged("DateValue");
            }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                NotifyChanged("DefaultValue");
            }
        }

        /// <summary>
        /// Gets or sets the enum value.
        /// </summary>
        /// <value>The enum value.</value>
        public int EnumValue
        {
            get
            {
                return _enumValue;
            }
            set
            {
                _enumValue = value;
                NotifyChanged("EnumValue");
            }
        }

        /// <summary>
        /// Gets or sets the generic value.
        /// </summary>
        /// <value>The generic value.</value>
        public object GenericValue
        {
            get
            {
                return _genericValue;
            }
            set
            {
                _genericValue = value;
                NotifyChanged("GenericValue");
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier value.
        /// </summary>
        /// <value>The unique identifier value.</value>
        public Guid GuidValue
        {
            get
            {
                return _guidValue;
            }
            set
            {
                _guidValue = value;
                NotifyChanged("GuidValue");
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        /// <summary>
        /// Gets or sets the image value.
        /// </summary>
        /// <value>The image value.</value>
        public byte[] ImageValue
        {
            get
            {
                return _imagevalue;
            }
            set
            {
                _imagevalue = value;
                NotifyChanged("ImageValue");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is filter.
        /// </summary>
        /// <value><c>true</c> if this instance is filter; otherwise, <c>false</c>.</value>
        public bool IsFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is optional.
        /// </summary>
        /// <value><c>true</c> if this instance is optional; otherwise, <c>false</c>.</value>
        public bool IsOptional
        {
            get
            {
                return _isOptional;
            }
            set
            {
                _isOptional = value;
                NotifyChanged("IsOptional");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value><c>true</c> if this instance is disabled; otherwise, <c>false</c>.</value>
        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                NotifyChanged("IsDisabled");
            }
        }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>The name of the parameter.</value>
        public string ParameterName
        {
            get
            {
                return _parameterName;
            }
            set
            {
                _parameterName = value;
                NotifyChanged("ParameterName");
            }
        }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public ReportParameterControlTypes ParameterType
        {
            get
            {
                return _parameterType;
            }
            set
            {
                _parameterType = value;
                NotifyChanged("ParameterType");
            }
        }

        /// <summary>
        /// Gets or sets the report identifier.
        /// </summary>
        /// <value>The report identifier.</value>
        public Guid ReportId
        {
            get
            {
                return _reportId;
            }
            set
            {
                _reportId = value;
                NotifyChanged("ReportId");
            }
        }

        /// <summary>
        /// Gets or sets the secondary date value.
        /// </summary>
        /// <value>The secondary date value.</value>
        public DateTime SecondaryDateValue
        {
            get
            {
                return _secondarydateValue;
            }
            set
            {
                _secondarydateValue = value;
                NotifyChanged("SecondaryDateValue");
            }
        }

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        /// <value>The sequence.</value>
        public int Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                _sequence = value;
                NotifyChanged("Sequence");
            }
        }

        /// <summary>
        /// Gets or sets the available options.
        /// </summary>
        /// <value>The available options.</value>
        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        /// <summary>
        /// Gets the control type.
        /// </summary>
        /// <value>The text1.</value>
        public override string Text1
        {
            // Text1 is built from ParameterType, and changes to ParameterType raise no notice for
            // Text1, so a bound list line keeps its old text until refreshed.
            get
            {
                return "Control Type: " + ParameterType;
            }
        }

        /// <summary>
        /// Gets the text2.
        /// </summary>
        /// <value>The text2.</value>
        public override string Text2
        {
            // Text2 depends on Caption but no notice is raised for Text2 when Caption changes;
            // with a null Caption it reads "Caption: " alone.
            get
            {
                return "Caption: " + Caption;
            }
        }

        /// <summary>
        /// Holds the user's text entry for text-type parameters, separate from DefaultValue, which
        /// keeps the configured starting value.
        /// </summary>
        public string TextValue
        {
            get
            {
                return _textValue;
            }
            set
            {
                _textValue = value;
                NotifyChanged("TextValue");
            }
        }

        #region ICloneable

        /// <summary>
        /// MemberwiseClone copies fields one level deep: AvailableOptions, ImageValue and
        /// GenericValue are shared with the copy, so adding an option or changing image bytes in
        /// one shows up in the other. Strings, Guids, dates and numbers are copied by value. The
        /// copy also shares any state held by the base view model, including event subscribers
        /// present at the time of cloning.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
