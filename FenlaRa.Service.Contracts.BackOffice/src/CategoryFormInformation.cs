/*
 * Pairs an int category code with an int form type under its own Guid;
 * FormCategoryParameterInformation wraps one of these with the parameter types for that pairing.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CategoryFormInformation
    {
        public CategoryFormInformation()
        {
            // Each instance built in code gets a new Id, so code that updates an existing pairing
            // must copy the stored Id over it.
            Id = Guid.NewGuid();
            Category = 0;
            FormType = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public int Category { get; set; }

        [DataMember(IsRequired = true)]
        public int FormType { get; set; }
    }
}
