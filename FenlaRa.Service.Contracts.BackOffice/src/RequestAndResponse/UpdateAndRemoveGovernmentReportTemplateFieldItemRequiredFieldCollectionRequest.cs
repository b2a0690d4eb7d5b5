#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Replaces the required-field set of one government report field-to-template link. Items in
    /// the collection are updated and the rest are removed.
    /// </summary>
    public class UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest : BaseRequest
    {
        public UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest()
        {
            // Guid.Empty names no link, so it must be set to the link being edited.
            GovernmentReportFieldItemReportTemplateXLinkId = System.Guid.Empty;

            // An empty collection is a valid value for this member.
            GovernmentReportTemplateFieldItemRequiredFieldCollection =
                new List<GovernmentReportTemplateFieldItemRequiredFieldInformation>();
        }

        /// <summary>
        ///     Gets or sets the government report field item report template X link id.
        /// </summary>
        /// <value>The government report field item report template X link id.</value>
        [DataMember(IsRequired = true)]
        public System.Guid GovernmentReportFieldItemReportTemplateXLinkId { get; set; }


        /// <summary>
        ///     Gets or sets the government report template field item required field collection.
        /// </summary>
        /// <value>The government report template field item required field collection.</value>
        [DataMember(IsRequired = true)]
        public ICollection<GovernmentReportTemplateFieldItemRequiredFieldInformation>
            GovernmentReportTemplateFieldItemRequiredFieldCollection { get; set; }
    }
}
