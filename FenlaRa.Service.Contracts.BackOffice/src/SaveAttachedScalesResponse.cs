/*
 * Response contract for saving attached scales, marked as a data contract but adding no members of
 * its own.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// No fields beyond BaseResponse.
    /// </summary>
    [DataContract]
    public class SaveAttachedScalesResponse : BaseResponse
    {
        /// <summary>
        /// Adds nothing beyond what the base constructor sets.
        /// </summary>
        public SaveAttachedScalesResponse()
        {
        }

    }
}
