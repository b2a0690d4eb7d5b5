/*
 * Requests the required-field records tied to one link identifier and returns them as a
 * collection. The request holds only GovernmentReportFieldItemRportTemplateXLinkId, defaulting to
 * Guid.Empty. The response exposes an ICollection backed by a Collection<T> that starts empty.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

    public class GetGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public GetGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest()
        {
            GovernmentReportFieldItemRportTemplateXLinkId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// DataMember sets no Name, so the property name itself is the serialized member name, and
        /// renaming it changes the wire contract.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid GovernmentReportFieldItemRportTemplateXLinkId { get; set; }

        #endregion Public Properties
    }

    public class GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse : BaseResponse
    {
        #region Public Constructors

        public GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse()
        {
            // Starting empty rather than null means callers can enumerate or add to the result
            // without a null check, and zero matches reads as an empty collection.
            GovernmentReportTemplateFieldItemRequiredFieldCollection = new Collection<GovernmentReportTemplateFieldItemRequiredFieldInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public ICollection<GovernmentReportTemplateFieldItemRequiredFieldInformation> GovernmentReportTemplateFieldItemRequiredFieldCollection { get; set; }

        #endregion Public Properties
    }
}
