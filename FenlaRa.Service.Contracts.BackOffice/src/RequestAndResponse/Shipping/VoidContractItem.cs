/*
 * Sends one contract item identifier to be voided. The response has no members beyond
 * BaseResponse, so any outcome is reported only through what that base carries.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Request to void an existing contract item.
    /// </summary>
    public class VoidContractItemRequest : BaseRequest
    {
        #region Public Constructors

        public VoidContractItemRequest()
        {
            // Guid.Empty is the unset value. Because the property is a required data member, it
            // must still appear in a payload even when it holds that value.
            ContractItemId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }

        #endregion Public Properties
    }

    /// <summary>
    /// Response for VoidContractItemRequest.
    /// </summary>
    public class VoidContractItemResponse : BaseResponse
    {
        #region Public Constructors

        public VoidContractItemResponse()
        {
        }

        #endregion Public Constructors
    }
}
