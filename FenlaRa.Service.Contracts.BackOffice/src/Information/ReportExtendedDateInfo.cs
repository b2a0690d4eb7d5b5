/*
 * Holds a report date range plus a comparative flag. Both dates default to the date part of
 * DateHelper.Now(), normally a single-day range, and IsComparative defaults to false.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ReportExtendedDateInfo
    {
        public ReportExtendedDateInfo()
        {
            StartDate = DateHelper.Now().Date;
            EndDate = DateHelper.Now().Date;
            IsComparative = false;
        }

        [DataMember(IsRequired=true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired=true)]
        public bool IsComparative { get; set; }
    }
}
