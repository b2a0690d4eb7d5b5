/*
 * Holds a ticket and receipt lookup row with a forward flag, time, payment type and bank code. It
 * has no Guid Id, and every field may be null or empty.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class rt_lookup
    {
        public string ticket_nbr { get; set; }
        public string receipt_nbr { get; set; }
        public Nullable<int> needs_forward { get; set; }
        public Nullable<System.DateTime> date_time { get; set; }
        public string payment_type { get; set; }
        public string bank_code { get; set; }
    }
}
