/*
 * Holds one yard tab's kind, caption text and tooltip, and reports each change through the
 * inherited NotifyChanged with the property's name.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    public class YardTabItem : ViewModelLite
    {
        public YardTabType YardTabType
        {
            get { return _yardTabType; }
            set
            {
                // Unlike Text1 and ToolTipText, this setter has no equality check, so assigning
                // the current value still raises a notification.
                _yardTabType = value;
                NotifyChanged("YardTabType");
            }
        }

        public string Text1
        {
            get { return _text1; }
            set
            {
                // String == compares contents, and null equals null, so assigning an equal value
                // returns before any notification.
                if (_text1 == value)
                {
                    return;
                }

                _text1 = value;
                NotifyChanged("Text1");
            }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                if (_toolTipText == value)
                {
                    return;
                }

                _toolTipText = value;
                NotifyChanged("ToolTipText");
            }
        }

        // Private fields ///////////////////////////////////////////////////////

        // ReSharper disable once InconsistentNaming
        private string _text1;
        // ReSharper disable once InconsistentNaming
        private string _toolTipText;
        private YardTabType _yardTabType;
    }
}
