/*
 * Generic base for single-item responses. Information is default(T), which is null for reference
 * types, until it is set.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{

    public abstract class GetResponse<T> : BaseResponse
    {

        /// <summary>
        /// Information 
        /// </summary>
        [DataMember]
        public T Information { get; set; }
    }
}
