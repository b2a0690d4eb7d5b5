/*
 * Request filtering drawers by a list of yards, an optional currency, the current user's Guid and
 * two flags, IncludeInactive and OpenDrawerOnly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDrawerListRequest : BaseRequest
    {
        public GetDrawerListRequest()
        {
            YardList = new List<YardListInformation>();
            CurrentUser = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }

        /// <summary>
        /// CurrencyId is nullable, so null is a value distinct from Guid.Empty here; the
        /// constructor leaves it null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrentUser { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }

        [DataMember(IsRequired = true)]
        public bool OpenDrawerOnly { get; set; }
    }
}
