/*
 * Base request for the payment report calls; the cash, check, EzCash and write-off requests derive
 * from it without adding members. It carries a default currency, a payment method and a list of
 * report parameters, with the list starting empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGeneralLedgerPaymentsRequest : BaseRequest
    {
        public GetGeneralLedgerPaymentsRequest()
        {
            DefaultCurrencyId = Guid.Empty;
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        /// <summary>
        /// PaymentMethod is not set in the constructor, so it holds the enum's zero value until
        /// assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PaymentMethod PaymentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
