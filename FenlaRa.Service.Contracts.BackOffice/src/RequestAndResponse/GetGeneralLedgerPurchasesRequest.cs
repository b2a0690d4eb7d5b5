/*
 * Paginated request for the general ledger purchases report, carrying a default currency, a scale
 * weight unit, report parameters and an optional customer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGeneralLedgerPurchasesRequest : RequestAndResponse.Other.PaginatedRequest
    {
        public GetGeneralLedgerPurchasesRequest()
        {
            // The scale weight unit defaults to LB when the caller does not choose one.
            DefaultScaleWeight = BackOffice.DefaultScaleWeight.LB;
            // CustomerId is nullable and starts null. Parameters is not created here, so it is
            // null until the caller assigns a list.
            CustomerId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public DefaultScaleWeight DefaultScaleWeight { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CustomerId { get; set; }
    }
}
