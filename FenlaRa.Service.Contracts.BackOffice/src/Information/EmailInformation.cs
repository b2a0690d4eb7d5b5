/*
 * Describes one email entry: its own Id, the record it refers to through RefId and RefType, a send
 * type, the address and description, an active flag, timestamps and a list of dispatch entries.
 * The constructor gives each new entry a fresh Guid, marks it inactive and sets RefType to Custom.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    /// <summary>
    /// Data transfer for Email Information
    /// </summary>
    [DataContract]
    public class EmailInformation
    {
        public EmailInformation()
        {
            // Guid.NewGuid gives each entry built in code a distinct Id before it is stored. A
            // deserialized entry keeps the Id from the message instead, because the constructor
            // does not run then.
            Id = Guid.NewGuid();
            RefId = Guid.Empty;
            RefType = EmailType.Custom;
            Name = string.Empty;
            Email = string.Empty;
            Description = string.Empty;
            IsActive = false;
            DateCreated = DateHelper.Now();
            DateModified = DateHelper.Now();
        }

        #region Data Members

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid RefId { get; set; }

        [DataMember(IsRequired = true)]
        public EmailType RefType { get; set; }

        [DataMember(IsRequired = true)]
        public EmailSendType SendType { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Email { get; set; }

        [DataMember(IsRequired = true)]
        public string UnChangedEmail { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsActive { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// DateModified is nullable while DateCreated is not, so only the modified stamp can arrive
        /// as null. The constructor still assigns both.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }

        [DataMember(IsRequired = true)]
        public List<DispatchEmailInformation> DispatchEmailInfo { get; set; }

        #endregion
    }
}
