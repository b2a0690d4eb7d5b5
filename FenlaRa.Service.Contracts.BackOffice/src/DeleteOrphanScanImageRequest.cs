/*
 * Names the customer whose orphan scan images are to be deleted. CustomerId stays Guid.Empty until
 * the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteOrphanScanImageRequest : BaseRequest
    {
        public DeleteOrphanScanImageRequest()
            : base()
        {
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
