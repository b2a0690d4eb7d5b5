/*
 * A bindable government-reporting tab item holding a brush string, a tab type and a display text.
 * Each setter raises a change notification so bound views refresh.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting {
    public class GovernmentReportTabItem : ViewModelLite {
        private string _brush;
        private GovernmentTabType _tabType;
        private string _text1;

        public string Brush {
            get { return _brush; }
            set {
                _brush = value;
                NotifyChanged("Brush");
            }
        }

        public GovernmentTabType TabType {
            get { return _tabType; }
            set {
                _tabType = value;
                NotifyChanged("TabType");
            }
        }

        /// <summary>
        /// NotifyChanged takes the property name as a literal string. Renaming a property therefore
        /// also requires changing that string, or the bound views stop updating.
        /// </summary>
        public string Text1 {
            get { return _text1; }
            set {
                _text1 = value;
                NotifyChanged("Text1");
            }
        }
    }
}
