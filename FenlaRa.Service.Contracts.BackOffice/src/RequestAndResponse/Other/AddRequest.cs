/*
 * Generic base for add requests, carrying one information object of type T as a data member.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{

    public abstract class AddRequest<T> : BaseRequest
    {
        /// <summary>
        /// Information 
        /// </summary>
        [DataMember]
        public T Information { get; set; }

    }
}
