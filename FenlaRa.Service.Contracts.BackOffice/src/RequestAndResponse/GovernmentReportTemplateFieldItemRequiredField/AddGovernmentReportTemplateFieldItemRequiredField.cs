/*
 * Wraps one GovernmentReportTemplateFieldItemRequiredFieldInformation record for an add call. The
 * response declares no members of its own, so anything returned comes from BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

    public class AddGovernmentReportTemplateFieldItemRequiredFieldRequest : BaseRequest
    {
        #region Public Constructors

        public AddGovernmentReportTemplateFieldItemRequiredFieldRequest()
        {
            // Creating the record up front lets a caller set its fields directly without first
            // assigning a new instance. Nothing here stops the property from later being set to
            // null.
            GovernmentReportTemplateFieldItemRequiredField = new GovernmentReportTemplateFieldItemRequiredFieldInformation();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public GovernmentReportTemplateFieldItemRequiredFieldInformation GovernmentReportTemplateFieldItemRequiredField { get; set; }

        #endregion Public Properties
    }

    public class AddGovernmentReportTemplateFieldItemRequiredFieldResponse : BaseResponse
    {
        #region Public Constructors

        public AddGovernmentReportTemplateFieldItemRequiredFieldResponse()
        {
        }

        #endregion Public Constructors
    }
}
