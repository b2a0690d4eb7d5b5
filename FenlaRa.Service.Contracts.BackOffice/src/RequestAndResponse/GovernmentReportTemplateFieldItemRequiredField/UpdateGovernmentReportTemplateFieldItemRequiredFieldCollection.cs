/*
 * Batch form of the single-record update. The request carries a collection of required-field
 * records, and the response adds nothing to BaseResponse. The collection is typed as ICollection
 * but created as a Collection<T>, so callers can add records without assigning one first.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

    public class UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest()
        {
            // Empty by default, so a request sent without adding anything carries zero records
            // rather than null.
            GovernmentReportTemplateFieldItemRequiredFieldCollection = new Collection<GovernmentReportTemplateFieldItemRequiredFieldInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public ICollection<GovernmentReportTemplateFieldItemRequiredFieldInformation> GovernmentReportTemplateFieldItemRequiredFieldCollection { get; set; }

        #endregion Public Properties
    }

    public class UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse : BaseResponse
    {
        #region Public Constructors

        public UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse()
        {
        }

        #endregion Public Constructors
    }
}
