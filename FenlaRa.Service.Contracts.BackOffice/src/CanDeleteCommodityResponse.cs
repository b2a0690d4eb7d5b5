/*
 * Answer to the can-delete check: CanDelete holds the verdict and starts false, so a fresh
 * instance that is never filled in reads as not deletable.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class CanDeleteCommodityResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public CanDeleteCommodityResponse()
            : base()
        {
            CanDelete = false;
        }

        [DataMember(IsRequired = true)]
        public bool CanDelete { get; set; }
    }
}
