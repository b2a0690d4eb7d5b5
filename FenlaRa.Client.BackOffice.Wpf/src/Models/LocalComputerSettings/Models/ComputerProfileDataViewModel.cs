/*
 * A CODE.Framework ViewModel for a saved computer profile, holding an id, name, description and
 * last-update time; NameDisplay adds the prefix "Profile Name: " to the name for display.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
    public class ComputerProfileDataViewModel : ViewModel
    {
        private string _name;

        public ComputerProfileDataViewModel()
        {
            // Each new instance gets a fresh Guid and the current local time, while the other
            // models here start their ids at Guid.Empty.
            Id = Guid.NewGuid();
            Name = string.Empty;
            Description = string.Empty;
            LastUpdate = DateTime.Now;
        }

        public string Description { get; set; }

        public Guid Id { get; set; }

        public DateTime LastUpdate { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // The setter notifies NameDisplay, the text built from Name; setting Name to
                // "Front" makes NameDisplay read "Profile Name: Front".
                NotifyChanged("NameDisplay");
            }
        }

        public string NameDisplay
        {
            get { return "Profile Name: " + Name; }
        }
    }
}
