/*
 * Abstract update request bases: the plain one adds nothing to BaseRequest, and UpdateRequest<T>
 * derives from BaseRequest directly, not from UpdateRequest, carrying a typed Information payload.
 */
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other
{
    public abstract class UpdateRequest : BaseRequest
    {
    }

    public abstract class UpdateRequest<T> : BaseRequest
    {
        #region Data
        [DataMember]
        public T Information { get; set; }
        #endregion
    }
}
