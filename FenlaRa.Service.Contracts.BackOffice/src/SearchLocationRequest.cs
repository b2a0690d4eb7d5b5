/*
 * Location search request: search text plus a list of yard ids. The constructor sets the text to
 * an empty string and the list to an empty list, so a request built in code sends neither as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SearchLocationRequest : BaseRequest
    {
        public SearchLocationRequest()
        {
            SearchText = string.Empty;
            Yards = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
