/*
 * Request and response pair for searching attached scales. The request takes an id and search
 * text, both empty by default, and the response returns a list of AttachedScalesListInformation
 * that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Because each class has DataContract, DataContractSerializer writes only the members that are
    /// marked DataMember.
    /// </summary>
    [DataContract]
    public class SearchAttachedScalesListRequest : RequestAndResponse.BaseRequest
    {
        public SearchAttachedScalesListRequest()
        {
            Id = Guid.Empty;
            SearchText = string.Empty;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid Id { get; set; }//Variable for yard Id
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string SearchText { get; set; }//Variable for SearchName
    }
    [DataContract]
    public class SearchAttachedScalesListResponse : RequestAndResponse.BaseResponse
    {
        public SearchAttachedScalesListResponse()
        {
            AttachedScalesList = new List<AttachedScalesListInformation>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<AttachedScalesListInformation> AttachedScalesList { get; set; }
    }
}
