/*
 * Reply to the business-day query: a day count plus a list of holidays, starting at zero and an
 * empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBusinessDaysResponse : BaseResponse
    {
        public GetBusinessDaysResponse()
        {
            // Creating the list here means Holidays is non-null on a fresh response.
            Holidays = new List<HolidayInformation>();
            NumberOfBusinessDays = 0;
        }

        [DataMember(IsRequired = true)]
        public List<HolidayInformation> Holidays { get; set; }

        [DataMember(IsRequired = true)]
        public int NumberOfBusinessDays { get; set; }
    }
}
