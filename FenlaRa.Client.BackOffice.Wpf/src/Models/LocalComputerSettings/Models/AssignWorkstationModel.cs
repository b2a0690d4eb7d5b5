/*
 * Holds the state behind picking a workstation: a list of assigned workstations, a bindable
 * collection of available ones, the current selection and a settings id. Every property setter
 * except SettingsId raises PropertyChanged with its own name, so bound views refresh after each
 * assignment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
    public class AssignWorkstationModel : INotifyPropertyChanged
    {
        private List<BasicClientRegistryInformation> _assignedWorkstations;
        private ObservableCollection<BasicClientRegistryInformation> _availableWorkstations;
        private BasicClientRegistryInformation _selectedWorkstation;

        public AssignWorkstationModel()
        {
            // The available collection starts empty rather than null, so views can bind to it at
            // once, while AssignedWorkstations stays null until a caller sets it.
            AvailableWorkstations = new ObservableCollection<BasicClientRegistryInformation>();
            SelectedWorkstation = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public List<BasicClientRegistryInformation> AssignedWorkstations
        {
            get { return _assignedWorkstations; }
            set
            {
                _assignedWorkstations = value;
                NotifyChanged("AssignedWorkstations");
            }
        }

        public ObservableCollection<BasicClientRegistryInformation> AvailableWorkstations
        {
            get { return _availableWorkstations; }
            set
            {
                _availableWorkstations = value;
                NotifyChanged("AvailableWorkstations");
            }
        }

        public BasicClientRegistryInformation SelectedWorkstation
        {
            get { return _selectedWorkstation; }
            set
            {
                _selectedWorkstation = value;
                NotifyChanged("SelectedWorkstation");
            }
        }

        /// <summary>
        /// This auto-property raises no notification, so bound views do not learn when it changes.
        /// </summary>
        public Guid SettingsId { get; set; }

        public void NotifyChanged(string property)
        {
            // Raising is skipped when no handler is subscribed, since invoking a null delegate
            // would throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
