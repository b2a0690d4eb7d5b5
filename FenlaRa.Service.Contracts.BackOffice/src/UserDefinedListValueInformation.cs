/*
 * Describes one value of a user-defined list: its code, report text, disabled flag, last-update
 * time, a list name and a ListId.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserDefinedListValueInformation
    {
        public UserDefinedListValueInformation()
        {
            this.Id = Guid.NewGuid();
            // Id is a fresh Guid, but ListId stays Guid.Empty, so the owning list's id must be set
            // by the caller.
            this.ListId = Guid.Empty;
            this.CodeValue = string.Empty;
            this.ReportDescription = string.Empty;
            this.IsDisabled = false;
            this.LastUpdate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ListId { get; set; }

        [DataMember(IsRequired = true)]
        public string CodeValue { get; set; }

        [DataMember(IsRequired = true)]
        public string ReportDescription { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// ListName is not set by the constructor and stays null on a new instance.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ListName { get; set; }
    }
}
