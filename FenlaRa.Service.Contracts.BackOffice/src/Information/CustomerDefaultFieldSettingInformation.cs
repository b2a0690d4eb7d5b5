/*
 * Links a default field to a customer template with a per-template default value and a required
 * flag. Instances are held in the FieldSettings list of CustomerTemplateInformation.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class CustomerDefaultFieldSettingInformation
    {
        public CustomerDefaultFieldSettingInformation()
        {
            // Each new instance gets a fresh Id, while both foreign ids start as Guid.Empty until
            // the caller points them at a field and a template.
            this.Id = Guid.NewGuid();
            this.CustomerDefaultFieldId = Guid.Empty;
            this.CustomerTemplateId = Guid.Empty;
            this.FieldName = string.Empty;
            this.DefaultValue = string.Empty;
            this.IsRequired = false;
        }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public Guid CustomerDefaultFieldId { get; set; }

        [DataMember(IsRequired=true)]
        public string DefaultValue { get; set; }

        [DataMember(IsRequired=true)]
        public bool IsRequired { get; set; }

        [DataMember(IsRequired=true)]
        public string FieldName { get; set; }

        [DataMember(IsRequired=true)]
        public Guid CustomerTemplateId { get; set; }
    }
}
