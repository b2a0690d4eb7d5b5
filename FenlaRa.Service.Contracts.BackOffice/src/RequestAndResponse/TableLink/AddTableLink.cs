/*
 * Wraps one TableLinkInformation record for an add call. The response adds nothing to
 * BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;

    public class AddTableLinkRequest : BaseRequest
    {
        #region Public Constructors

        public AddTableLinkRequest()
        {
            // Created up front so a caller can set the link's fields directly. Nothing here stops
            // the property from being replaced with null.
            TableLink = new TableLinkInformation();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public TableLinkInformation TableLink { get; set; }

        #endregion Public Properties
    }

    public class AddTableLinkResponse : BaseResponse
    {
        #region Public Constructors

        public AddTableLinkResponse()
        {
        }

        #endregion Public Constructors
    }
}
