/*
 * Response returning each category/form pairing together with its parameter types.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCategoryFormListResponse : BaseResponse
    {
        public GetCategoryFormListResponse()
        {
            // The list starts empty rather than null, so a response with no pairings can be
            // iterated without a null check.
            CategoryFormList = new List<FormCategoryParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<FormCategoryParameterInformation> CategoryFormList { get; set; }
    }
}
