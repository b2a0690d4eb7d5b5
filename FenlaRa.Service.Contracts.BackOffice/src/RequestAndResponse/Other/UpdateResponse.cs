/*
 * Abstract base for update replies, adding an EntityId Guid to BaseResponse; if it is never set,
 * it stays Guid.Empty.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{
    public abstract class UpdateResponse : BaseResponse
    {
        #region Data

        [DataMember]
        public System.Guid EntityId { get; set; }

        #endregion
    }
}
