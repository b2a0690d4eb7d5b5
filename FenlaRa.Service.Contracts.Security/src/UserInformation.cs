using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security
{
    /// <summary>
    /// Full user record used when reading or saving a user, including credentials to set, yards,
    /// seal and license.
    /// </summary>
    public class UserInformation
    {
        /// <summary>
        /// Text fields start empty rather than null and YardIds starts as an empty list. Id gets a
        /// fresh Guid, so a new instance is never Guid.Empty.
        /// </summary>
        public UserInformation()
        {
            this.Id = Guid.NewGuid();
            this.UserName = string.Empty;
            this.IsDisabled = false;
            this.Email = string.Empty;
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.Comments = string.Empty;

            // The password and PIN fields start null, unlike the other text fields, so null is
            // what a save request carries when no new value is given.
            this.SetPassword = null;
            this.SetLockPinNumber = null;
            this.LockPinNumber = null;
            this.YardIds = new List<Guid>();

            // The seal starts null, meaning no seal image is held.
            this.UserSeal = null;
            this.WeighMasterLicense = string.Empty;

        }
        [DataMember(IsRequired = true)]
        public Guid Id            { get; set; }
        [DataMember(IsRequired = true)]
        public string UserName    { get; set; }//This is required anytime we add or save a user
        [DataMember(IsRequired = true)]
        public string Email       { get; set; }//This is required anytime we add or save a user
        [DataMember(IsRequired = true)]
        public string FirstName   { get; set; }//This is required anytime we add or save a user
        [DataMember(IsRequired = true)]
        public string LastName    { get; set; }//This is required anytime we add or save a user
        [DataMember(IsRequired = true)]
        public string Comments    { get; set; }//This is required anytime we add or save a user
        [DataMember(IsRequired=true)]
        public bool IsDisabled { get; set; }//This is required anytime we add or save a user
        [DataMember(IsRequired = true)]
        public bool UserIsInPosition { get; set; }//This is required anytime we add or save a user
        /// <summary>
        /// Carries a new password to set, not the stored one.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SetPassword { get; set; }
        [DataMember(IsRequired = true)]
        public string SetLockPinNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string LockPinNumber { get; set; }
        /// <summary>
        /// Ids of the yards this user is linked to. Empty means none.
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<Guid> YardIds { get; set; }
        [DataMember(IsRequired = true)]
        public byte[] UserSeal { get; set; }
        [DataMember(IsRequired = true)]
        public string WeighMasterLicense { get; set; }
    }
}
