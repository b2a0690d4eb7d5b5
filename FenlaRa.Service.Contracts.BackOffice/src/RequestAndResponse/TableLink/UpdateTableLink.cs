/*
 * Wraps one TableLinkInformation record for an update, mirroring AddTableLinkRequest. The response
 * adds nothing to BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;

    public class UpdateTableLinkRequest : BaseRequest
    {
        #region Public Constructors

        public UpdateTableLinkRequest()
        {
            // Pre-created so callers can fill the link's fields in place without assigning a new
            // instance.
            TableLink = new TableLinkInformation();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public TableLinkInformation TableLink { get; set; }

        #endregion Public Properties
    }

    public class UpdateTableLinkResponse : BaseResponse
    {
        #region Public Constructors

        public UpdateTableLinkResponse()
        {
        }

        #endregion Public Constructors
    }
}
