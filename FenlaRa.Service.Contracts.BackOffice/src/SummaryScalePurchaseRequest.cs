/*
 * Carries the id, payment-method and scale-type filters, plus the report parameters, for the
 * summary scale purchase report. SummaryScalePurchaseExtendedRequest inherits all of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SummaryScalePurchaseRequest : BaseRequest
    {
        public SummaryScalePurchaseRequest()
        {
            // Only Parameters is created here. AccountManagerIds, AccountTypeIds, PaymentMethods
            // and ScaleType stay null until a caller sets them.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> AccountManagerIds { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> AccountTypeIds { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public List<PaymentMethod> PaymentMethods { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleType { get; set; }
    }
}
