/*
 * Identifies one table link by Guid for removal. The response declares nothing beyond
 * BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink
{
    using System;
    using System.Runtime.Serialization;

    public class RemoveTableLinkRequest : BaseRequest
    {
        #region Public Constructors

        public RemoveTableLinkRequest()
        {
            // Guid.Empty marks the identifier as unset. This class accepts it like any other
            // value.
            TableLinkId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid TableLinkId { get; set; }

        #endregion Public Properties
    }

    public class RemoveTableLinkResponse : BaseResponse
    {
        #region Public Constructors

        public RemoveTableLinkResponse()
        {
        }

        #endregion Public Constructors
    }
}
