/*
 * Holds one outgoing message: subject, body, optional attachment file names and an optional
 * reference id, each optional part paired with a flag saying whether it is present, plus the
 * recipient address.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class EmailSendInformation
    {
        public EmailSendInformation()
        {
            HasAttachments = false;
            // The flag and the list are set separately, so HasAttachments can be false while file
            // names are present. A reader should decide on the flag.
            AttachmentFileNameList = new List<string>();
            Body = string.Empty;
            Subject = string.Empty;
            HasReferenceId = false;
            ReferenceId = Guid.Empty;
            // EmailAddress alone starts as null rather than an empty string, so reading it before
            // assignment gives null.
            EmailAddress = null;
        }

        #region Data Members
        [DataMember(IsRequired = true)]
        public bool HasAttachments { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> AttachmentFileNameList { get; set; }

        [DataMember(IsRequired = true)]
        public string Body { get; set; }

        [DataMember(IsRequired = true)]
        public string Subject { get; set; }

        [DataMember(IsRequired = true)]
        public bool HasReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public string EmailAddress { get; set; }
        #endregion
    }
}
