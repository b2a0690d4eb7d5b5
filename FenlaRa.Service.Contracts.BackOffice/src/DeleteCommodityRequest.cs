/*
 * Request naming one commodity to delete by its Guid. It builds on DeleteRequest rather than
 * BaseRequest, and Id starts at Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteCommodityRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.DeleteRequest
    {
        public DeleteCommodityRequest()
            : base()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
