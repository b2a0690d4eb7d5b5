/*
 * A short form of a user-defined list value with its id, code, report description and a selection
 * flag.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserDefinedListValueQuickInformation
    {
        public UserDefinedListValueQuickInformation()
        {
            this.Id = Guid.NewGuid();
            this.CodeValue = string.Empty;
            this.IsSelected = false;
            this.ReportDescription = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string CodeValue { get; set; }

        /// <summary>
        /// IsSelected and ReportDescription are optional in the contract, so incoming data may omit
        /// them while still meeting it.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsSelected { get; set; }

        [DataMember(IsRequired = false)]
        public string ReportDescription { get; set; }
    }
}
