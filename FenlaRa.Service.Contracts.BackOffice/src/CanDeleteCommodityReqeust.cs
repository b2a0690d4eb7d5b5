/*
 * Carries one commodity Guid for a check on whether it can be deleted; CommodityId starts at
 * Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class CanDeleteCommodityReqeust
    {
        public CanDeleteCommodityReqeust()
        {
            CommodityId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
   }
}
