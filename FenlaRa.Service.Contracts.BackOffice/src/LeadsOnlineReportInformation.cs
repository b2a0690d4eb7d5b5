/*
 * Holds the parameters for one LeadsOnline report run: a begin date, an end date, four exemption
 * flags and a yard. Both dates default to local midnight today and every flag defaults to false.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class LeadsOnlineReportInformation
    {
        public LeadsOnlineReportInformation()
        {
            // Uses DateTime.Today rather than DateHelper.Now(), so the default comes straight from
            // the local system clock with the time set to midnight.
            NewBeginDate = DateTime.Today;
            NewEndDate = DateTime.Today;
            IsCityExempt = false;
            IsCommodityExempt = false;
            IsPriceExempt = false;
            IsStateExempt = false;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public DateTime NewBeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime NewEndDate { get; set; }

        public bool IsCityExempt { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsStateExempt { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsCommodityExempt { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPriceExempt { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
