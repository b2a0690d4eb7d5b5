using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    /// <summary>
    /// One user; mapped from UserListInformation and to and from UserInformation by like-named
    /// properties. NewPassword and NewLockPinNumber hold what the user typed, sent only when set.
    /// </summary>
    public class UserViewModel : ViewModel
    {
        private byte[] _userSeal;

        public UserViewModel()
        {
            Id = Guid.Empty;
            UserName = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Email = string.Empty;
            Comments = string.Empty;
        }

        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Comments { get; set; }

        public bool IsDisabled { get; set; }

        /// <summary>The stored (encrypted) pin, sent back unchanged on save.</summary>
        public string LockPinNumber { get; set; }

        public string OldLockPinNumber { get; set; }

        public string NewLockPinNumber { get; set; }

        public string NewPassword { get; set; }

        public string WeighMasterLicense { get; set; }

        public byte[] UserSeal
        {
            get { return _userSeal; }
            set
            {
                _userSeal = value;
                NotifyChanged("UserSeal");
            }
        }
    }
}
