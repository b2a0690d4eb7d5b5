/*
 * Adds change notification to a user menu quick-information record for binding. Id and Text1 are
 * read-only views of the inherited UserMenuItemId and Caption, and only IsInPosition raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UserMenu
{
    public class UserMenuButton : FenlaRa.Service.Contracts.BackOffice.UserMenuQuickInformation, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Guid Id { get { return UserMenuItemId; } }


        private bool _isInPosition;
        public bool IsInPosition
        {
            get { return _isInPosition; }
            // Raises the event on every assignment, even when the value is unchanged.
            set { _isInPosition = value; OnPropertyChanged("IsInPosition"); }
        }

        public string Text1 { get { return Caption; } }

        public void OnPropertyChanged(string property)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

    }
}
