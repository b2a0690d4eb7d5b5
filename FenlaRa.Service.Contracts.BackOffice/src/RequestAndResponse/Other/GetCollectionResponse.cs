/*
 * Generic base for responses that return many information objects of type T through a single
 * ICollection data member.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{

    public abstract class GetCollectionResponse<T> : BaseResponse
    {
        protected GetCollectionResponse()
        {
            // Starts as an empty Collection<T>. The setter accepts any ICollection<T>, such as a
            // List<T>.
            InformationCollection = new Collection<T>();
        }

        /// <summary>
        /// InformationCollection 
        /// </summary>
        [DataMember]
        public ICollection<T> InformationCollection { get; set; }


    }
}
