/*
 * Request pairing one cash drawer Guid, CashDrawerId, with a list of DenominationInformation
 * entries; the constructor starts them as Guid.Empty and an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDenominationCountRequest : BaseRequest
    {
        public GetDenominationCountRequest()
        {
            CashDrawerId = Guid.Empty;
            DenominationList = new List<DenominationInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid CashDrawerId { get; set; }

        /// <summary>
        /// GetDenominationCountResponse carries a list of this same element type back.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<DenominationInformation> DenominationList { get; set; }
    }
}
