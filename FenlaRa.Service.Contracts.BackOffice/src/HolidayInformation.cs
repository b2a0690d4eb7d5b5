/*
 * Names a holiday and its date under a Guid.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class HolidayInformation
    {
        public HolidayInformation()
        {
            // Unlike most types here, Id starts as Guid.Empty rather than a new Guid, so a fresh
            // holiday has no identity until one is assigned; Date defaults to today's local date
            // at midnight.
            Id = Guid.Empty;
            HolidayName = string.Empty;
            Date = DateTime.Today;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string HolidayName { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime Date { get; set; }
    }
}
