/*
 * Pairs a user id with a new password on top of BaseInformation's members; Password is null until
 * set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.User
{
    public class PasswordUpdateInformation : BaseInformation
    {
        [DataMember]
        public Guid UserId { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
}
