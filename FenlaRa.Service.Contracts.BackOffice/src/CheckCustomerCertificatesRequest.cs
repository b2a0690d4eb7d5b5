/*
 * Carries a customer id and a list of certificate type ids for a certificate check. The
 * constructor sets Guid.Empty and an empty list, so neither member is null on a new instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCustomerCertificatesRequest : BaseRequest
    {
        public CheckCustomerCertificatesRequest()
            : base()
        {
            CustomerId       = Guid.Empty;
            CertificateTypes = new List<Guid>();
        }


        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> CertificateTypes { get; set; }
    }
}
