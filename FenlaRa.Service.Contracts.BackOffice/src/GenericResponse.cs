/*
 * Response types for calls that return either nothing beyond BaseResponse or a single typed value.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GenericResponse : BaseResponse 
    {
        public GenericResponse() { }
    }

    /// <summary>
    /// No constructor sets Value, so it holds default(T), such as null for a class type, until it
    /// is assigned.
    /// </summary>
    public class GenericResponse<T> : BaseResponse
    {
        [DataMemberAttribute(IsRequired = true)]
        public T Value { get; set; }
    }
}
