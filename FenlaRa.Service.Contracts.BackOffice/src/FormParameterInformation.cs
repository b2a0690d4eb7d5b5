/*
 * Describes one parameter type of a category/form pairing: its own Guid, an int parameter-type
 * code and a CategoryFormId Guid that ties it to a pairing.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class FormParameterInformation
    {
        public FormParameterInformation()
        {
            Id = Guid.NewGuid();
            // CategoryFormId starts as Guid.Empty, so the caller must set it before the parameter
            // is tied to any pairing.
            CategoryFormId = Guid.Empty;
            ParameterTypeEnum = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CategoryFormId { get; set; }

        [DataMember(IsRequired = true)]
        public int ParameterTypeEnum { get; set; }
    }
}
