/*
 * Describes one field of a ticket list view. Flags say whether it serves as a button or a sort
 * option in shipping and buying views, and a sequence number sets its place.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class TicketViewListFieldInformation
    {
        public TicketViewListFieldInformation()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Description = string.Empty;
            // All four flags start false and Sequence starts at 0, so a default field is marked
            // for neither shipping nor buying.
            IsShippingButton = false;
            IsShippingSort = false;
            IsBuyingButton = false;
            IsBuyingSort = false;
            Sequence = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsShippingButton { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsShippingSort { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsBuyingButton { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsBuyingSort { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
    }
}
