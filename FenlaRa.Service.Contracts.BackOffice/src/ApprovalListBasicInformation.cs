/*
 * Carries a named approval list with its disabled flag, creation date, and two lists of
 * UserDefinedListValueInformation for users and customers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ApprovalListBasicInformation
    {
        /// <summary>
        /// Gives objects built in code empty strings and empty lists, so callers can add to them at
        /// once; a deserialized copy takes these values from the message instead.
        /// </summary>
        public ApprovalListBasicInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            Users = new List<UserDefinedListValueInformation>();
            Customers = new List<UserDefinedListValueInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// DateCreated has no default, so it is DateTime.MinValue unless it is set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueInformation> Users { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueInformation> Customers { get; set; }
    }
}
