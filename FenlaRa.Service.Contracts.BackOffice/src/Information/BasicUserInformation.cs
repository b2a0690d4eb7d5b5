/*
 * Carries a user's id, user name, first and last name and email; the constructor sets the id to
 * Guid.Empty and every string to empty, so none is null on a freshly built instance.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class BasicUserInformation
    {
        public BasicUserInformation()
        {
            Id = Guid.Empty;
            UserName = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Email = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }


        [DataMember(IsRequired = true)]
        public string Email { get; set; }
    }
}
