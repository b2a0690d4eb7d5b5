/*
 * Request naming a yard by Guid to fetch its taxes; YardId starts at Guid.Empty until the caller
 * sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTaxesRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetTaxesRequest()
            : base()
        {
            YardId = Guid.Empty;
        }

        /// <summary>
        /// Gets/sets the Yard ID
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
