/*
 * Holds one selectable code entry (code value, description and a selection flag) for binding in a
 * WPF view. Each setter stores the value and then raises a change notification under the
 * property's own name.
 */
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    public class ExclusionSelectionViewModel:ViewModel
    {
        private string _codeValue;
        private string _description;
        private bool _isSelected;

        public string CodeValue
        {
            get { return _codeValue; }
            set
            {
                _codeValue = value;
                NotifyChanged("CodeValue");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// The setter raises the notification even when the new value equals the old one, so a
        /// bound view is told of every assignment.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyChanged("IsSelected");
            }
        }
    }
}
