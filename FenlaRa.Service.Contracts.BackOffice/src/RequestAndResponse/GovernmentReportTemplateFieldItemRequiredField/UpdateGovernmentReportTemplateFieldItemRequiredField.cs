/*
 * Same shape as the add contract in this folder, one
 * GovernmentReportTemplateFieldItemRequiredFieldInformation record in the request and a response
 * with no members of its own, here for an update. Any outcome comes back only through
 * BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

    public class UpdateGovernmentReportTemplateFieldItemRequiredFieldRequest : BaseRequest
    {
        #region Public Constructors

        public UpdateGovernmentReportTemplateFieldItemRequiredFieldRequest()
        {
            // Non-null from construction, so callers can set fields on the record directly instead
            // of building and assigning a new one.
            GovernmentReportTemplateFieldItemRequiredField = new GovernmentReportTemplateFieldItemRequiredFieldInformation();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public GovernmentReportTemplateFieldItemRequiredFieldInformation GovernmentReportTemplateFieldItemRequiredField { get; set; }

        #endregion Public Properties
    }

    public class UpdateGovernmentReportTemplateFieldItemRequiredFieldResponse : BaseResponse
    {
        #region Public Constructors

        public UpdateGovernmentReportTemplateFieldItemRequiredFieldResponse()
        {
        }

        #endregion Public Constructors
    }
}
