/*
 * Returns the values of one user-defined list, looked up by the list id that the matching request
 * carries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Response of UserDefinedListValue Information
    /// </summary>
    public class GetUserDefinedListValueCollectionResponse : BaseResponse
    {
        public GetUserDefinedListValueCollectionResponse()
        {
            // The property is typed as ICollection, but its default is an empty List; callers may
            // assign any other ICollection implementation in its place.
            UserDefinedListValueCollection = new List<UserDefinedListValueInformation>();
        }

        /// <summary>
        /// UserDefinedListValueCollection
        /// </summary>
        [DataMember]
        public ICollection<UserDefinedListValueInformation> UserDefinedListValueCollection { get; set; }
    }
}
