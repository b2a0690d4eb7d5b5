/*
 * Groups a ticket head with its customer and pay-to customer as one data contract; the three
 * members are optional data members and start null, so any of them may be null after construction
 * or deserialisation.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TicketHeadPayInformation
    {
        public TicketHeadPayInformation()
        {
            TicketHead = null;
            PayToCustomer = null;
            Customer = null;
        }

        [DataMember]
        public MiddleTier.TicketHead TicketHead { get; set; }

        [DataMember]
        public MiddleTier.Customer PayToCustomer { get; set; }

        [DataMember]
        public MiddleTier.Customer Customer { get; set; }
    }
}
