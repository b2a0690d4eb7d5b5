/*
 * Slim user record for lists: names, a Password member, and flags for disabled, mobile buy, mobile
 * dispatch and dispatch use. The constructor sets most members but leaves Password null, and
 * IsDispatchUser and RoleIsInUser at their default of false.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security
{
    [DataContract]
    public class UserListInformation
    {
        public UserListInformation()
        {
            // Each instance built in code gets a new random Id; a deserialized instance takes its
            // Id from the message, since constructors are not run for data contracts.
            this.Id = Guid.NewGuid();
            this.UserName = string.Empty;
            this.IsDisabled = false;
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.IsMobileBuyUser = false;
            this.IsMobileDispatchUser = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }
        /// <summary>
        /// Left null by the constructor, so an entry built in code sends a null password unless one
        /// is assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Password { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        /// <summary>
        /// RoleIsInUser is not set in the constructor and starts false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool RoleIsInUser { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsMobileBuyUser { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsMobileDispatchUser { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDispatchUser { get; set; }
    }
}
