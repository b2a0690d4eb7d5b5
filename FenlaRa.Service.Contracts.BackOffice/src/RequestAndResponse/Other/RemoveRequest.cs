/*
 * Abstract base for remove requests; the target record is named by its Guid in Id.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{
    public abstract class RemoveRequest : BaseRequest
    {
        #region Data

        [DataMember]
        public System.Guid Id { get; set; }

        #endregion
    }
}
