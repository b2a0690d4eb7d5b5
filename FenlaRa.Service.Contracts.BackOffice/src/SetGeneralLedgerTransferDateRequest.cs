/*
 * Request naming one general ledger transfer by id, a transfer item type and a list of report
 * rows. The constructor sets the id to Guid.Empty and starts the list empty; GlTransferType is not
 * set there and keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SetGeneralLedgerTransferDateRequest : BaseRequest
    {
        public SetGeneralLedgerTransferDateRequest()
        {
            GeneralLedgerTransferId = Guid.Empty;
            // The element type is written as Information.GlPurchasesAndPaymentsReportInformation
            // because that namespace is not imported here; it resolves under this file's own
            // namespace.
            GlPurchasesAndPaymentsReportInformation = new List<Information.GlPurchasesAndPaymentsReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid GeneralLedgerTransferId { get; set; }

        [DataMember(IsRequired = true)]
        public GlTransferItemType GlTransferType { get; set; }

        [DataMember(IsRequired = true)]
        public List<Information.GlPurchasesAndPaymentsReportInformation> GlPurchasesAndPaymentsReportInformation { get; set; }
    }
}
