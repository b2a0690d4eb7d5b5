/*
 * Stores one parameter value inside a form setting: a bool value plus Guids tying it to its
 * FormSettingsInformation and to the form parameter it sets.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class FormSettingsParameterInformation
    {
        public FormSettingsParameterInformation()
        {
            Id = Guid.NewGuid();
            FormSettingsId = Guid.Empty;
            FormParameterId = Guid.Empty;
            BoolValue = false;
            // ParameterValue gets its own new FormParameterInformation with a fresh Id that is
            // separate from FormParameterId; nothing here keeps the two in step.
            ParameterValue = new FormParameterInformation();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public bool BoolValue { get; set; }

        [DataMember(IsRequired = true)]
        public Guid FormSettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid FormParameterId { get; set; }

        [DataMember(IsRequired = true)]
        public FormParameterInformation ParameterValue { get; set; }
    }
}
