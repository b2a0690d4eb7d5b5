/*
 * Identifies one required-field record by its Guid for removal. The response declares no members
 * beyond BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField
{
    using System;
    using System.Runtime.Serialization;

    public class RemoveGovernmentReportTemplateFieldItemRequiredFieldRequest : BaseRequest
    {
        #region Public Constructors

        public RemoveGovernmentReportTemplateFieldItemRequiredFieldRequest()
        {
            // Guid.Empty is the unset value. Nothing in this class rejects it, so a request sent
            // without assigning an identifier carries the all-zero Guid.
            GovernmentReportTemplateFieldItemRequiredFieldId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid GovernmentReportTemplateFieldItemRequiredFieldId { get; set; }

        #endregion Public Properties
    }

    public class RemoveGovernmentReportTemplateFieldItemRequiredFieldResponse : BaseResponse
    {
        #region Public Constructors

        public RemoveGovernmentReportTemplateFieldItemRequiredFieldResponse()
        {
        }

        #endregion Public Constructors
    }
}
