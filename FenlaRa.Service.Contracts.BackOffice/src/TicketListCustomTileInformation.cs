/*
 * Carries the data for one ticket tile in a list: the ticket id and number, company name,
 * description, four free text slots and a date used for filtering. The constructor fills every
 * member, so no member is null on a new instance.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TicketListCustomTileInformation
    {
        public TicketListCustomTileInformation()
        {
            this.Id = Guid.NewGuid();
            this.TicketNumber = 0;
            this.CompanyName = string.Empty;
            this.Description = string.Empty;
            // DateInFilter defaults to DateHelper.Now() and Id to a fresh Guid, so both differ
            // between instances built at different moments. A caller wanting a specific ticket or
            // filter date must set them.
            this.DateInFilter = DateHelper.Now();
            this.Text1 = string.Empty;
            this.Text2 = string.Empty;
            this.Text3 = string.Empty;
            this.Text4 = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Text1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Text2 { get; set; }

        [DataMember(IsRequired = true)]
        public string Text3 { get; set; }

        [DataMember(IsRequired = true)]
        public string Text4 { get; set; }

        [DataMember(IsRequired = true)]
        public string CompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateInFilter { get; set; }
    }
}
