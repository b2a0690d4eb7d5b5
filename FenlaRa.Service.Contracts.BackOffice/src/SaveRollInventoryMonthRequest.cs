/*
 * Carries a yard identifier and a beginning and end date for an inventory month roll, as required
 * members added to BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to save an inventory month information
    /// </summary>
    public class SaveRollInventoryMonthRequest : BaseRequest
    {
        public SaveRollInventoryMonthRequest()
        {
            YardId = Guid.Empty;
            // DateHelper.Now is called once for each date, so both dates default to the time of
            // construction as that helper reports it.
            BeginningDate = DateHelper.Now();
            EndDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
