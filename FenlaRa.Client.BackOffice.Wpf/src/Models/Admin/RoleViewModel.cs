using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    /// <summary>
    /// One security role; mapped to and from RoleInformation by like-named properties.
    /// </summary>
    public class RoleViewModel : ViewModel
    {
        public RoleViewModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            RoleType = string.Empty;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsDisabled { get; set; }

        /// <summary>Role group name (e.g. "Restrictive"), used to filter the role lists.</summary>
        public string RoleType { get; set; }

        public RoleType RoleTypeNumber { get; set; }

        public bool RoleIsInPosition { get; set; }

        /// <summary>Membership as loaded, so only changed memberships are saved.</summary>
        public bool OriginalRoleIsInPosition { get; set; }
    }
}
