/*
 * Response contract for the copy that carries only what BaseResponse defines.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CopyAttachedScalesResponse : BaseResponse
    {
        public CopyAttachedScalesResponse()
        {
        }
    }
}
