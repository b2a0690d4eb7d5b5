/*
 * Bundles a certificate type's list data with facts about one customer. These are whether the
 * customer has a valid certificate of that type, the related certificate, the commodity
 * restrictions and a payment restriction text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CertificateTypeForTicketListInformation
    {
        #region Constructor

        public CertificateTypeForTicketListInformation()
        {
            // CertificateTypeInfo starts as a fresh, empty object. CustomerRelatedCertificate and
            // RestrictedCommodities start as null, so readers must null-check those two before
            // using them.
            CertificateTypeInfo = new CertificateTypeListInformation();
            CustomerHasValidType = false;
            CustomerRelatedCertificate = null;
            RestrictsAllCommodities = false;
            RestrictedCommodities = null;
            PaymentRestriction = string.Empty;
        }

        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public bool CustomerHasValidType { get; set; }

        [DataMember(IsRequired = true)]
        public CertificateListInformation CustomerRelatedCertificate { get; set; }

        [DataMember(IsRequired = true)]
        public CertificateTypeListInformation CertificateTypeInfo { get; set; }

        [DataMember(IsRequired = true)]
        public bool RestrictsAllCommodities { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> RestrictedCommodities { get; set; }

        [DataMember(IsRequired = true)]
        public string PaymentRestriction { get; set; }

        #endregion
    }
}
