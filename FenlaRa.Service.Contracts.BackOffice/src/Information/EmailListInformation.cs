/*
 * Carries a named email list for a yard together with its EmailInformation entries, a count and
 * timestamps. The constructor starts the list empty with a zero count, so callers can add entries
 * without checking for null first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    /// <summary>
    /// Responsible for Transferring information between services and clients
    /// </summary>
    [DataContract]
    public class EmailListInformation
    {
        public EmailListInformation()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            // Each instance gets its own list, so two lists built in code never share entries.
            EmailInformationList = new List<EmailInformation>();
            DateCreated = DateHelper.Now();
            DateModified = DateHelper.Now();
            EmailCount = 0;
        }

        #region Data Members

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsActive { get; set; }

        [DataMember(IsRequired = true)]
        public List<EmailInformation> EmailInformationList { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }

        /// <summary>
        /// EmailCount is stored separately from EmailInformationList.Count. Whoever fills the
        /// object sets it, and nothing here keeps the two equal, so a count of 3 can travel with an
        /// empty list.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int EmailCount { get; set; }

        #endregion
    }
}
