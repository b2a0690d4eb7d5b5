/*
 * Sends a cash drawer and its counted denominations to close the drawer out, together with an
 * IsPreview flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CloseOutDrawerRequest : BaseRequest
    {
        /// <summary>
        /// Both members start as empty objects, so a caller can fill in the drawer and append
        /// denominations without creating them first.
        /// </summary>
        public CloseOutDrawerRequest()
        {
            CashDrawer = new CashDrawerInformation();
            Denominations = new List<DenominationInformation>();
        }

        [DataMember(IsRequired = true)]
        public CashDrawerInformation CashDrawer { get; set; }

        [DataMember(IsRequired = true)]
        public List<DenominationInformation> Denominations { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPreview { get; set; }
    }
}
