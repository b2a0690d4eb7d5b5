/*
 * Groups one category/form pairing with the parameter types that belong to it;
 * GetCategoryFormListResponse returns a list of these.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class FormCategoryParameterInformation
    {
        public FormCategoryParameterInformation()
        {
            FormCategory = new CategoryFormInformation();
            // The constructor allocates FormCategory, but ParameterTypes starts null rather than
            // empty, so readers of a fresh instance must null-check it before iterating.
            ParameterTypes = null;
        }

        [DataMember(IsRequired = true)]
        public CategoryFormInformation FormCategory { get; set; }

        [DataMember(IsRequired = true)]
        public List<FormParameterInformation> ParameterTypes { get; set; }
    }
}
