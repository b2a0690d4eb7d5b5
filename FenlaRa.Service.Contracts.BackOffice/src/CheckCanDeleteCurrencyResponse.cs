/*
 * Response to the delete check for a currency; CanDelete starts false, so a response that is never
 * filled in reads as not deletable.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCanDeleteCurrencyResponse : BaseResponse
    {
        public CheckCanDeleteCurrencyResponse()
        {
            CanDelete = false;
        }

        [DataMember(IsRequired = true)]
        public bool CanDelete { get; set; }
    }
}
