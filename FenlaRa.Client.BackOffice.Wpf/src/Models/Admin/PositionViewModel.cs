using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    /// <summary>
    /// One position; mapped to and from PositionInformation by like-named properties. SelectedYards
    /// holds the yards a user has in this position.
    /// </summary>
    public class PositionViewModel : ViewModel
    {
        private bool _userIsInPosition;

        public PositionViewModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            SelectedYards = new List<Guid>();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsExternalUser { get; set; }

        public bool UserIsInPosition
        {
            get { return _userIsInPosition; }
            set
            {
                _userIsInPosition = value;
                NotifyChanged("UserIsInPosition");
            }
        }

        public bool RoleIsInPosition { get; set; }

        /// <summary>Membership as loaded, so only changed memberships are saved.</summary>
        public bool OriginalRoleIsInPosition { get; set; }

        /// <summary>True when the position was loaded for an existing user.</summary>
        public bool IsEdit { get; set; }

        public List<Guid> SelectedYards { get; set; }
    }
}
