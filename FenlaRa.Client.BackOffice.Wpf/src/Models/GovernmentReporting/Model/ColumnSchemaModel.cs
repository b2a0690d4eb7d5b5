/*
 * Describes one database column as a bindable model: name, type, nullability, default value, fixed
 * length, maximum length, precision and scale. TableSchemaModel keeps these in its column
 * collection. Every setter raises a change notification under its own property name.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model {
    public class ColumnSchemaModel : ViewModelLite {
        /// <summary>
        /// Scale and Precision are bytes, so each is limited to 0 through 255.
        /// </summary>
        private byte _scale;
        private byte _precision;
        private int _maxLength;
        private bool _isFixedLength;
        /// <summary>
        /// DefaultValue is typed as object so it can hold a value of any column type. Null means no
        /// default was set.
        /// </summary>
        private object _defaultValue;
        private bool _isNullable;
        private string _type;
        private string _name;

        /// <summary>
        /// Defaults go through the property setters, so each one raises a notification. The results
        /// are empty strings, false flags, a null default, and zero for length, precision and
        /// scale.
        /// </summary>
        public ColumnSchemaModel() {
            Name = string.Empty;
            Type = string.Empty;
            IsNullable = false;
            DefaultValue = null;
            IsFixedLength = false;
            MaxLength = 0;
            Precision = 0;
            Scale = 0;
        }

        public string Name {
            get { return _name; }
            set {
                _name = value;
                NotifyChanged("Name");
            }
        }

        public string Type {
            get { return _type; }
            set {
                _type = value;
                NotifyChanged("Type");
            }
        }

        public bool IsNullable {
            get { return _isNullable; }
            set {
                _isNullable = value;
                NotifyChanged("IsNullable");
            }
        }

        public object DefaultValue {
            get { return _defaultValue; }
            set {
                _defaultValue = value;
                NotifyChanged("DefaultValue");
            }
        }

        public bool IsFixedLength {
            get { return _isFixedLength; }
            set {
                _isFixedLength = value;
                NotifyChanged("IsFixedLength");
            }
        }

        /// <summary>
        /// A MaxLength of 0, the constructor's default, is used when no length has been assigned.
        /// </summary>
        public int MaxLength {
            get { return _maxLength; }
            set {
                _maxLength = value;
                NotifyChanged("MaxLength");
            }
        }

        public byte Precision {
            get { return _precision; }
            set {
                _precision = value;
                NotifyChanged("Precision");
            }
        }

        public byte Scale {
            get { return _scale; }
            set {
                _scale = value;
                NotifyChanged("Scale");
            }
        }
    }
}
