/*
 * Holds one selectable list value. Its Id and texts default to empty, and its IsChecked flag
 * notifies bindings when it is set.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using CODE.Framework.Wpf.Mvvm;

    /// <summary>
    /// Row for one user-defined list value in a combo list.
    /// </summary>
    public class UserDefinedComboListViewModel : ViewModel
    {
        public UserDefinedComboListViewModel()
        {
            Id = Guid.Empty;
            CodeValue = string.Empty;
            ReportDescription = string.Empty;
        }

        public Guid Id { get; set; }

        public string CodeValue { get; set; }

        public string ReportDescription { get; set; }

        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The change notice is raised on every set, even when the value does not change.
                _isChecked = value;
                NotifyChanged("IsChecked");
            }
        }
    }
}
