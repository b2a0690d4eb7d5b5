/*
 * Holds one field that a flat-file layout can offer, as a bindable object: a property name, its
 * FlatFileType, and flags for whether it is an amount or a double-entry account placeholder. Every
 * setter stores its value and then raises NotifyChanged with the property's name, even when the
 * value is unchanged. As an ITile it shows only PropertyName, in Text1, while Text2 to Text4 are
 * always empty strings.
 */
using System;
using System.Dynamic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.GeneralLedger.Objects;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class FlatFileFieldModel : ViewModelLite, ITile
    {
        private bool _isDoubleEntryAccountPlaceHolder;

        private bool _isAmount;

        private string _propertyName;

        private FlatFileType _flatFileType;

        private Guid _id;

        /// <summary>
        /// The constructor sets the type to String, the name to empty and both flags to false, but
        /// it does not set Id, so a new instance has Guid.Empty as its Id until a caller assigns
        /// one.
        /// </summary>
        public FlatFileFieldModel()
        {
            FlatFileType = FlatFileType.String;
            PropertyName = string.Empty;
            IsAmount = false;
            IsDoubleEntryAccountPlaceHolder = false;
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

        public FlatFileType FlatFileType
        {
            get { return _flatFileType; }
            set
            {
                _flatFileType = value;
                NotifyChanged("FlatFileType");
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

        /// <summary>
        /// Text1 reads PropertyName on each get rather than keeping a copy, so the tile text
        /// follows later name changes; only a PropertyName change event is raised, none for Text1
        /// itself.
        /// </summary>
        public string Text1
        {
            get { return PropertyName; }
        }

        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }
    }
}
